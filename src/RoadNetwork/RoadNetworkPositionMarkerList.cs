namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// The position markers of all roads and junctions; a double-click shows one in its road or junction.
    /// </summary>
    public class RoadNetworkPositionMarkerList : ListBase
    {
        public RoadNetworkPositionMarkerList(RoadNetworkViewManager viewManager) : base(viewManager, viewManager.PositionMarkers, viewManager.SelectedPositionMarkers, item => viewManager.FireShowPropertyReference((VMBase)item))
        {
        }
    }
}
