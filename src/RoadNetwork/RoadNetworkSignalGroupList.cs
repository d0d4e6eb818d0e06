namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// The signal groups of the network.
    /// </summary>
    public class RoadNetworkSignalGroupList : ListBase
    {
        public RoadNetworkSignalGroupList(RoadNetworkViewManager viewManager) : base(viewManager, viewManager.RoadNetwork.SignalGroups, viewManager.SelectedSignalGroups)
        {
        }
    }
}
