namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The sceneries of the road.
    /// </summary>
    public class SceneryList : ListBase
    {
        public SceneryList(RoadViewManager viewManager) : base(viewManager, viewManager.Road.Sceneries, viewManager.SelectedSceneries)
        {
        }
    }
}
