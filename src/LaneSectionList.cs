using torneTec.ModelDesk.RoadGenerator.GUI.Data;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// The lane sections of the road (or of the document's roads), and the lanes of the selected ones.
    /// </summary>
    public class LaneSectionList : ListBase
    {
        public LaneSectionList(RoadViewManager viewManager) : base(viewManager, viewManager.Road.LaneSections, viewManager.SelectedLaneSections)
        {
            AddGrid(viewManager.Lanes, viewManager.SelectedLanes);
        }

        public LaneSectionList(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.LaneSections, viewModel.SelectedLaneSections)
        {
            AddGrid(viewModel.Lanes, viewModel.SelectedLanes);
        }
    }
}
