namespace torneTec.ModelDesk.RoadGenerator.GUI.Data
{
    /// <summary>
    /// The road surfaces of the document's roads.
    /// </summary>
    public class MapList : ListBase
    {
        public MapList(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.Surfaces, viewModel.SelectedSurfaces)
        {
        }
    }
}
