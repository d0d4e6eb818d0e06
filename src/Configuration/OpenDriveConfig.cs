using System.Collections.Generic;

namespace torneTec.ModelDesk.RoadGenerator.ImportConfigurationData
{
    /// <summary>
    /// The OpenDRIVE import configuration: which traffic object each OpenDRIVE object type becomes.
    /// </summary>
    public class OpenDriveConfig
    {
        public List<ObjectMapping> Mappings { get; set; } = new List<ObjectMapping>();
    }

    /// <summary>
    /// Maps an OpenDRIVE object type to the name of a traffic object.
    /// </summary>
    public class ObjectMapping
    {
        public string OpenDriveType { get; set; }
        public string TrafficObjectName { get; set; }
    }
}
