using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// The shapes of all roads and junctions from above; a click selects the element, a double-click opens it.
    /// </summary>
    public class RoadNetwork2DChartCS : ChartBase
    {
        private readonly RoadNetworkViewManager viewManager;

        public RoadNetwork2DChartCS(RoadNetworkViewManager viewManager) : base(viewManager, viewManager.SelectedRoadsOrJunctions)
        {
            this.viewManager = viewManager;
        }

        protected override bool KeepAspectRatio => true;

        protected override IEnumerable<ChartLine> GetLines()
        {
            return ShapeLines(viewManager.RoadNetwork.RoadNetworkItems, shape => shape.Owner);
        }
    }
}
