namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// The traffic objects of all roads and junctions; a double-click shows one in its road or junction.
    /// </summary>
    public class RoadNetworkTrafficObjectList : ListBase
    {
        public RoadNetworkTrafficObjectList(RoadNetworkViewManager viewManager) : base(viewManager, viewManager.TrafficObjects, viewManager.SelectedTrafficObjects, item => viewManager.FireShowPropertyReference((VMBase)item))
        {
        }
    }
}
