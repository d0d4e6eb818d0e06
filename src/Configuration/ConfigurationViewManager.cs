using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Configuration
{
    /// <summary>
    /// The view manager of the import configuration view: the mappings of the configuration and the
    /// selected ones.
    /// </summary>
    public class ConfigurationViewManager : BaseViewManager
    {
        public ConfigurationViewManager(OpenDriveConfig config)
        {
            Mappings = new ObservableCollection<VMMapping>(config.Mappings.Select(mapping => new VMMapping(mapping)));
            SelectedMappings = Selection<VMMapping>();
        }

        public ObservableCollection<VMMapping> Mappings { get; }

        public ObservableCollection<VMMapping> SelectedMappings { get; }
    }

    /// <summary>
    /// One mapping of the configuration, read and written through.
    /// </summary>
    public class VMMapping : VMBase
    {
        private readonly ObjectMapping data;

        public VMMapping(ObjectMapping data) : base(null)
        {
            this.data = data;
        }

        [Browsable(false)]
        public override string Name { get => data.OpenDriveType; set => data.OpenDriveType = value; }
        public string OpenDriveType { get => data.OpenDriveType; set => data.OpenDriveType = value; }
        public string TrafficObjectName { get => data.TrafficObjectName; set => data.TrafficObjectName = value; }
    }
}
