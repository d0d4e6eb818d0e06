using System.Globalization;
using System.Resources;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("torneTec.ModelDesk.RoadGenerator.GUI.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// The warning icon (16x16 PNG); the art is missing, so it is blank.
        /// </summary>
        internal static byte[] Warning => (byte[])ResourceManager.GetObject("Warning", Culture);

        internal static string View_LineCurvatureTypeExactEnabled => ResourceManager.GetString("View_LineCurvatureTypeExactEnabled", Culture);
    }
}
