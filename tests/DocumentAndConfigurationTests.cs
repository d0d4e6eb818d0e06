/*
 * Checks three pieces of the editor against the shared test network. The network view model is
 * expected to flatten per-road items into single lists and to put the network itself into the
 * property grid. The configuration view manager is expected to write edits through to the config
 * object it wraps. The message adapter is expected to record a message's text in
 * MessageHandler.Messages and return the caller's default answer.
 */
using System.Linq;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI.Configuration;
using torneTec.ModelDesk.RoadGenerator.GUI.Data;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;
using torneTec.ModelDesk.RoadGenerator.Messages;
using Xunit;

namespace RoadGenerator.Tests
{
    public class DocumentAndConfigurationTests
    {
        [Fact]
        public void NetworkDocumentGathersTheItemsOfEveryRoadAndShowsItsRoot()
        {
            // The grid is installed first because the view model finds it through the static
            // ServiceProviderAdapter.XGrid slot when ShowRoadProperties runs.
            RecordingXGrid grid = TestNetwork.UseGrid();
            RoadGeneratorViewModel viewModel = new RoadGeneratorViewModel(TestNetwork.Network());

            // Each road in the test network has two segments, one scenery and one height point.
            // The two roads therefore yield four segments in road order, A before B, and two of
            // each of the others.
            Assert.Equal(new[] { "A-s1", "A-s2", "B-s1", "B-s2" }, viewModel.Segments.Select(segment => segment.Name));
            Assert.Equal(2, viewModel.Sceneries.Count);
            Assert.Equal(2, viewModel.HeightPoints.Count);

            // Expects the root network view model as the only selected object, and exactly one
            // BringToFront call.
            viewModel.ShowRoadProperties();

            Assert.IsType<VMRoadNetwork>(grid.SelectedObjects.Single());
            Assert.Equal(1, grid.BroughtToFront);
        }

        [Fact]
        public void EditingAMappingChangesTheConfiguration()
        {
            OpenDriveConfig config = new OpenDriveConfig { Mappings = { new ObjectMapping { OpenDriveType = "pole", TrafficObjectName = "Pole" } } };
            ConfigurationViewManager manager = new ConfigurationViewManager(config);

            // The edit goes through the manager's mapping wrapper, yet the assertion reads the
            // original config, so the wrapper must write into the ObjectMapping itself and not a
            // copy.
            manager.Mappings[0].TrafficObjectName = "Street lamp";

            Assert.Equal("Street lamp", config.Mappings[0].TrafficObjectName);
        }

        [Fact]
        public void LayoutMessageReachesTheHostAndAnswersTheDefault()
        {
            // Cancel is passed as the default, and the test expects that same value back as the
            // answer.
            MessageHandler.DialogResultCode answer = RoadGeneratorMessageManagerAdapter.Instance.Submit(new GUI_LAYOUT_NOT_LOADED(), MessageHandler.DialogResultCode.Cancel);

            Assert.Equal(MessageHandler.DialogResultCode.Cancel, answer);
            // A fresh GUI_LAYOUT_NOT_LOADED supplies the expected text, so this relies on every
            // instance carrying the same Text.
            Assert.Equal(new GUI_LAYOUT_NOT_LOADED().Text, MessageHandler.Messages.Last());
        }
    }
}
