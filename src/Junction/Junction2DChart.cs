using System.Collections.Generic;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The network from above; the junction's own shapes are selectable, a double-click on another element's shape opens it.
    /// </summary>
    public class Junction2DChart : ChartBase
    {
        private readonly JunctionViewManager viewManager;

        public Junction2DChart(JunctionViewManager viewManager) : base(viewManager, viewManager.SelectedShapes)
        {
            this.viewManager = viewManager;
        }

        protected override bool KeepAspectRatio => true;

        protected override IEnumerable<ChartLine> GetLines()
        {
            return ShapeLines(viewManager.RoadNetwork.RoadNetworkItems, shape => shape.Owner == viewManager.Junction ? shape : null);
        }
    }
}
