/*
 * Charts the height of every gathered road over s: ChartBase draws one gray, unselectable line per
 * owning road through its points sorted by s, plus each point as a dot that turns red while
 * SelectedHeightPoints holds it.
 */
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Data
{
    /// <summary>
    /// The height of the document's roads over s.
    /// </summary>
    public class Height1D : ChartBase
    {
        private readonly RoadGeneratorViewModel viewModel;

        public Height1D(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.SelectedHeightPoints)
        {
            this.viewModel = viewModel;
        }

        protected override IEnumerable<ChartLine> GetLines()
        {
            return ProfileLines(viewModel.HeightPoints, point => point.S, point => point.Height);
        }
    }
}
