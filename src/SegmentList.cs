using torneTec.ModelDesk.RoadGenerator.GUI.Data;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// The segments of the road (or of the document's roads).
    /// </summary>
    public class SegmentList : ListBase
    {
        public SegmentList(RoadViewManager viewManager) : base(viewManager, viewManager.Road.Segments, viewManager.SelectedSegments)
        {
        }

        public SegmentList(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.Segments, viewModel.SelectedSegments)
        {
        }
    }
}
