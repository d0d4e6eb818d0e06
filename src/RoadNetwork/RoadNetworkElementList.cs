namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// The roads and junctions of the network; a double-click opens one.
    /// </summary>
    public class RoadNetworkElementList : ListBase
    {
        public RoadNetworkElementList(RoadNetworkViewManager viewManager) : base(viewManager, viewManager.RoadNetwork.RoadNetworkItems, viewManager.SelectedRoadsOrJunctions, item => viewManager.OpenElement((VMBase)item))
        {
        }
    }
}
