namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The position markers of the road.
    /// </summary>
    public class RoadPositionMarkerList : ListBase
    {
        public RoadPositionMarkerList(RoadViewManager viewManager) : base(viewManager, viewManager.Road.PositionMarkers, viewManager.SelectedPositionMarkers)
        {
        }
    }
}
