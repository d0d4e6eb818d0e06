using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The network from above; the road's own shapes are selectable, a double-click on another element's shape opens it.
    /// </summary>
    public class Road2DChartCS : ChartBase
    {
        private readonly RoadViewManager viewManager;

        public Road2DChartCS(RoadViewManager viewManager) : base(viewManager, viewManager.SelectedShapes)
        {
            this.viewManager = viewManager;
        }

        protected override bool KeepAspectRatio => true;

        protected override IEnumerable<ChartLine> GetLines()
        {
            return ShapeLines(viewManager.RoadNetwork.RoadNetworkItems, shape => shape.Owner == viewManager.Road ? shape : null);
        }
    }
}
