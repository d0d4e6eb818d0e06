namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The surfaces of the road.
    /// </summary>
    public class RoadSurfaceList : ListBase
    {
        public RoadSurfaceList(RoadViewManager viewManager) : base(viewManager, viewManager.Road.Surfaces, viewManager.SelectedSurfaces)
        {
        }
    }
}
