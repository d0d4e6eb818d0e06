/*
 * Binds ListBase to the traffic objects on the junction as its items and to SelectedTrafficObjects
 * as its selection.
 */
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The traffic objects on the junction.
    /// </summary>
    public class JunctionTrafficObjectList : ListBase
    {
        public JunctionTrafficObjectList(JunctionViewManager viewManager) : base(viewManager, viewManager.Junction.TrafficObjects, viewManager.SelectedTrafficObjects)
        {
        }
    }
}
