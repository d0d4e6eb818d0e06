/*
 * Draws the gathered roads' shapes in plan at equal x and y scale; each shape selects itself into
 * SelectedShapes, so a double-click only selects it and never opens another element.
 */
using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Data
{
    /// <summary>
    /// The shapes of the document's roads from above.
    /// </summary>
    public class Preview2D : ChartBase
    {
        private readonly RoadGeneratorViewModel viewModel;

        public Preview2D(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.SelectedShapes)
        {
            this.viewModel = viewModel;
        }

        protected override bool KeepAspectRatio => true;

        protected override IEnumerable<ChartLine> GetLines()
        {
            return ShapeLines(viewModel.Roads, shape => shape);
        }
    }
}
