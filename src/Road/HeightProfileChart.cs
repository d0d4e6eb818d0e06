/*
 * Charts a road's height profile from its height points, with the height point selection of the
 * view manager.
 */
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The road's height over s.
    /// </summary>
    public class HeightProfileChart : ChartBase
    {
        private readonly RoadViewManager viewManager;

        public HeightProfileChart(RoadViewManager viewManager) : base(viewManager, viewManager.SelectedHeightPoints)
        {
            this.viewManager = viewManager;
        }

        protected override IEnumerable<ChartLine> GetLines()
        {
            // Each point gives S as its place along the road and Height as its value; the points
            // come from the road itself, not from the selection.
            return ProfileLines(viewManager.Road.HeightPoints, point => point.S, point => point.Height);
        }
    }
}
