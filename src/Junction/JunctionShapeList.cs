using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The shapes of the junction, and the nodes of the selected ones.
    /// </summary>
    public class JunctionShapeList : ListBase
    {
        public JunctionShapeList(JunctionViewManager viewManager) : base(viewManager, viewManager.Junction.Shapes, viewManager.SelectedShapes)
        {
            AddGrid(viewManager.Nodes, viewManager.SelectedNodes);
        }
    }
}
