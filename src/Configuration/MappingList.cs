namespace torneTec.ModelDesk.RoadGenerator.GUI.Configuration
{
    /// <summary>
    /// The mappings of the import configuration.
    /// </summary>
    public class MappingList : ListBase
    {
        public MappingList(ConfigurationViewManager viewManager) : base(viewManager, viewManager.Mappings, viewManager.SelectedMappings)
        {
        }
    }
}
