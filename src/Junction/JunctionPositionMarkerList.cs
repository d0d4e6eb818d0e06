/*
 * Binds ListBase to the junction's PositionMarkers as its items and to SelectedPositionMarkers as
 * the selection the property grid follows.
 */
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The position markers of the junction.
    /// </summary>
    public class JunctionPositionMarkerList : ListBase
    {
        public JunctionPositionMarkerList(JunctionViewManager viewManager) : base(viewManager, viewManager.Junction.PositionMarkers, viewManager.SelectedPositionMarkers)
        {
        }
    }
}
