/*
 * Lays all gathered segments end to end on one running s, each drawn flat at the height of its
 * curvature; a second road continues where the first ends, so Side street starts at s = 150.
 */
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Data
{
    /// <summary>
    /// The segments of the document's roads along s.
    /// </summary>
    public class Preview1D : ChartBase
    {
        private readonly RoadGeneratorViewModel viewModel;

        public Preview1D(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.SelectedSegments)
        {
            this.viewModel = viewModel;
        }

        protected override IEnumerable<ChartLine> GetLines()
        {
            return SegmentLines(viewModel.Segments);
        }
    }
}
