using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The traffic light phases of the junction.
    /// </summary>
    public class V2XTrafficLightPhases : ListBase
    {
        public V2XTrafficLightPhases(JunctionViewManager viewManager) : base(viewManager, viewManager.Junction.TrafficLightPhases, viewManager.SelectedTrafficLightPhases)
        {
        }
    }
}
