/*
 * Binds ListBase to the junction's Borders as its items and to the manager's SelectedBorders as
 * its selection.
 */
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;

namespace torneTec.ModelDesk.RoadGenerator.GUI.views.junction
{
    /// <summary>
    /// The borders of the junction.
    /// </summary>
    public class BorderList : ListBase
    {
        public BorderList(JunctionViewManager viewManager) : base(viewManager, viewManager.Junction.Borders, viewManager.SelectedBorders)
        {
        }
    }
}
