namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The traffic objects on the road.
    /// </summary>
    public class RoadTrafficObjectList : ListBase
    {
        public RoadTrafficObjectList(RoadViewManager viewManager) : base(viewManager, viewManager.Road.TrafficObjects, viewManager.SelectedTrafficObjects)
        {
        }
    }
}
