/*
 * Binds ListBase to the junction's Surfaces as its items and to the manager's SelectedSurfaces as
 * its selection.
 */
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The surfaces of the junction.
    /// </summary>
    public class JunctionSurfaceList : ListBase
    {
        public JunctionSurfaceList(JunctionViewManager viewManager) : base(viewManager, viewManager.Junction.Surfaces, viewManager.SelectedSurfaces)
        {
        }
    }
}
