namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// The routes of the network.
    /// </summary>
    public class RouteList : ListBase
    {
        public RouteList(RoadNetworkViewManager viewManager) : base(viewManager, viewManager.RoadNetwork.Routes, viewManager.SelectedRoutes)
        {
        }
    }
}
