/*
 * Builds the import configuration view. The constructor creates a ConfigurationViewManager from
 * the given config and assigns it through ViewManager. That setter places a drag-enabled explorer
 * and a MappingList bound to the manager into the two panels. Dispose releases the manager and
 * then both panel contents.
 */
using System.Windows.Controls;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI.Configuration;
using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;
using torneTec.ModelDesk.TrafficObjectManagerUI;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Interaction logic for ImportConfigurationView.xaml
    /// </summary>
    public partial class ImportConfigurationView : UserControl
    {
        private ConfigurationViewManager viewManager;

        public ConfigurationViewManager ViewManager
        {
            get { return viewManager; }
            set
            {
                // Panels are filled only when XGrid exists; otherwise they keep whatever content
                // they already had.
                viewManager = value;

                // Set the TOM explorer only in the case it is not in read-only mode
                if (ServiceProviderAdapter.XGrid != null)
                {
                    Explorer tmpTOMexplorer = (Explorer)DialogProvider.GetExplorer(ServiceProviderAdapter.XGrid);
                    tmpTOMexplorer.AllowDrag = true;

                    pnl_tom.Content = tmpTOMexplorer;
                    pnl_mappinglist.Content = new MappingList(viewManager);
                }
            }
        }

        public ImportConfigurationView(OpenDriveConfig config)
        {
            InitializeComponent();

            // Assigning the property rather than the field is what populates the panels.
            ViewManager = new ConfigurationViewManager(config);
        }

        public void Dispose()
        {
            viewManager.Dispose();
            viewManager = null;
            ((Explorer)pnl_tom.Content)?.Dispose();
            pnl_tom.Content = null;
            ((MappingList)pnl_mappinglist.Content)?.Dispose();
            pnl_mappinglist.Content = null;
        }
    }
}
