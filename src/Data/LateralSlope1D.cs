/*
 * Charts lateral slope over s like the height chart: one gray line per owning road through its
 * slope points sorted by s, and a selectable dot per point, marked red while
 * SelectedLateralSlopePoints holds it.
 */
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Data
{
    /// <summary>
    /// The lateral slope of the document's roads over s.
    /// </summary>
    public class LateralSlope1D : ChartBase
    {
        private readonly RoadGeneratorViewModel viewModel;

        public LateralSlope1D(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.SelectedLateralSlopePoints)
        {
            this.viewModel = viewModel;
        }

        protected override IEnumerable<ChartLine> GetLines()
        {
            return ProfileLines(viewModel.LateralSlopePoints, point => point.S, point => point.Slope);
        }
    }
}
