using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The connection points of the junction; a double-click opens the connected road.
    /// </summary>
    public class ConnectionPointList : ListBase
    {
        public ConnectionPointList(JunctionViewManager viewManager) : base(viewManager, viewManager.Junction.ConnectionPoints, viewManager.SelectedConnectionPoints, item => viewManager.OpenConnectedRoad((VMConnectionPoint)item))
        {
        }
    }
}
