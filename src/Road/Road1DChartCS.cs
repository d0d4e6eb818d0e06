using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The road's segments along s by their length, at the height of their curvature.
    /// </summary>
    public class Road1DChartCS : ChartBase
    {
        private readonly RoadViewManager viewManager;

        public Road1DChartCS(RoadViewManager viewManager) : base(viewManager, viewManager.SelectedSegments)
        {
            this.viewManager = viewManager;
        }

        protected override IEnumerable<ChartLine> GetLines()
        {
            return SegmentLines(viewManager.Road.Segments);
        }
    }
}
