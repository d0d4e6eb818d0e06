/*
 * Charts a road's lateral slope profile from its lateral slope points, with the slope point
 * selection of the view manager.
 */
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The road's lateral slope over s.
    /// </summary>
    public class LateralSlopeProfileChart : ChartBase
    {
        private readonly RoadViewManager viewManager;

        public LateralSlopeProfileChart(RoadViewManager viewManager) : base(viewManager, viewManager.SelectedLateralSlopePoints)
        {
            this.viewManager = viewManager;
        }

        protected override IEnumerable<ChartLine> GetLines()
        {
            // Each point gives S as its place along the road and Slope as its value; the points
            // come from the road itself, not from the selection.
            return ProfileLines(viewManager.Road.LateralSlopePoints, point => point.S, point => point.Slope);
        }
    }
}
