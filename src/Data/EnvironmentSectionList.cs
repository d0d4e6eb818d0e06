namespace torneTec.ModelDesk.RoadGenerator.GUI.Data
{
    /// <summary>
    /// The sceneries of the document's roads.
    /// </summary>
    public class EnvironmentSectionList : ListBase
    {
        public EnvironmentSectionList(RoadGeneratorViewModel viewModel) : base(viewModel, viewModel.Sceneries, viewModel.SelectedSceneries)
        {
        }
    }
}
