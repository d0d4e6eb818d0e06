// Stands in for the junction's 3D rendering, which is not rebuilt: it draws the junction's shapes from above.
using System.Collections.Generic;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The junction's shapes seen from above.
    /// </summary>
    public class Junction3DVisualization : ChartBase
    {
        private readonly JunctionViewManager viewManager;

        public Junction3DVisualization(JunctionViewManager viewManager) : base(viewManager, viewManager.SelectedShapes)
        {
            this.viewManager = viewManager;
        }

        protected override bool KeepAspectRatio => true;

        protected override IEnumerable<ChartLine> GetLines()
        {
            return ShapeLines(new[] { viewManager.Junction }, shape => shape);
        }
    }
}
