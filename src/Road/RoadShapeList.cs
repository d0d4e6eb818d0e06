namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The shapes of the road, and the nodes of the selected ones.
    /// </summary>
    public class RoadShapeList : ListBase
    {
        public RoadShapeList(RoadViewManager viewManager) : base(viewManager, viewManager.Road.Shapes, viewManager.SelectedShapes)
        {
            AddGrid(viewManager.Nodes, viewManager.SelectedNodes);
        }
    }
}
