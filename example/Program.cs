/*
 * Starts a WPF application that shows one road network and one import configuration in four
 * windows at once. Main first points ServiceProviderAdapter at a per-user settings folder and a
 * property grid. It then builds the data with CreateNetwork and an inline OpenDriveConfig, and
 * hands each view to Show. Show wraps a view in its own window and disposes the view when that
 * window closes; the application ends when the last of them closes.
 */
using System;
using System.IO;
using System.Windows;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.ImportConfigurationData;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.Visualization.PropertyGrid;

namespace RoadGenerator.Example
{
    /// <summary>
    /// The host's part in short: settings folder, property grid, a small road network, and one window
    /// for each view.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs the UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // With OnLastWindowClose, Run returns only once all four windows are closed, not when
            // the first one is.
            Application application = new Application { ShutdownMode = ShutdownMode.OnLastWindowClose };
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RoadGeneratorExample");
            // Creating a folder that already exists does nothing, so later starts reuse it.
            Directory.CreateDirectory(settings);
            ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath = settings;
            // BaseViewManager pushes the selected items to this grid; while it is null, its
            // property methods do nothing.
            ServiceProviderAdapter.XGrid = new XGrid();

            // The same network instance feeds the network view and both documents.
            RoadNetwork network = CreateNetwork();
            OpenDriveConfig config = new OpenDriveConfig
            {
                Mappings =
                {
                    new ObjectMapping { OpenDriveType = "pole", TrafficObjectName = "Pole" },
                    new ObjectMapping { OpenDriveType = "signal", TrafficObjectName = "Traffic sign" },
                },
            };

            RoadNetworkView networkView = new RoadNetworkView(network);
            Show("Road network", networkView, networkView.Dispose);
            ImportConfigurationView configurationView = new ImportConfigurationView(config);
            Show("Import configuration", configurationView, configurationView.Dispose);
            RoadGeneratorDocument document = new RoadGeneratorDocument(network);
            Show("Road document", document, document.Dispose);
            // Roads[0] is Main street, the first road CreateNetwork adds.
            RoadGeneratorDocumentMini mini = new RoadGeneratorDocumentMini(network.Roads[0]);
            Show("Road document (read-only)", mini, mini.Dispose);
            // Blocks here running the message loop until the last window closes.
            application.Run();
        }

        private static void Show(string title, UIElement view, Action dispose)
        {
            Window window = new Window { Title = title, Content = view, Width = 1000, Height = 700 };
            // Disposing on Closed ties each view's lifetime to its window.
            window.Closed += (sender, e) => dispose();
            // Show, unlike ShowDialog, returns at once, so all four windows open before Run.
            window.Show();
        }

        private static RoadNetwork CreateNetwork()
        {
            // Its segments run 100 + 50 = 150 m along s, which matches its last height and slope
            // points at s = 150; the stop sign at s = 140 falls in the bend.
            Road main = new Road
            {
                Name = "Main street",
                Segments = { new Segment { Name = "Straight", Length = 100 }, new Segment { Name = "Bend", Length = 50, Curvature = 0.01 } },
                LaneSections = { new LaneSection { Name = "Section 1", Lanes = { new Lane { Name = "Left", Width = 3.5 }, new Lane { Name = "Right", Width = 3.5 } } } },
                Sceneries = { new Scenery { Name = "Trees", S = 20 } },
                Surfaces = { new Surface { Name = "Asphalt", Friction = 0.9 } },
                PositionMarkers = { new PositionMarker { Name = "Start", S = 0 } },
                TrafficObjects = { new TrafficObject { Name = "Stop sign", S = 140 } },
                Shapes = { new Shape { Name = "Outline", Nodes = { new Node { Name = "N1", X = 0, Y = 0 }, new Node { Name = "N2", X = 100, Y = 0 }, new Node { Name = "N3", X = 140, Y = 15 } } } },
                HeightPoints = { new HeightPoint { Name = "H1", S = 0, Height = 0 }, new HeightPoint { Name = "H2", S = 150, Height = 4 } },
                LateralSlopePoints = { new LateralSlopePoint { Name = "L1", S = 0, Slope = 0.02 }, new LateralSlopePoint { Name = "L2", S = 150, Slope = 0.03 } },
            };
            // Its height starts at 4, where Main street's height ends, and rises to 6 over its 80
            // m.
            Road side = new Road
            {
                Name = "Side street",
                Segments = { new Segment { Name = "Straight", Length = 80 } },
                PositionMarkers = { new PositionMarker { Name = "Bus stop", S = 30 } },
                Shapes = { new Shape { Name = "Outline", Nodes = { new Node { Name = "N1", X = 160, Y = 20 }, new Node { Name = "N2", X = 160, Y = 100 } } } },
                HeightPoints = { new HeightPoint { Name = "H1", S = 0, Height = 4 }, new HeightPoint { Name = "H2", S = 80, Height = 6 } },
            };
            // Connection points name their roads by Name, and
            // JunctionViewManager.OpenConnectedRoad matches these strings against road names. The
            // area repeats (140, 15), Main street's last node, as its first and last node, which
            // closes the outline.
            Junction crossing = new Junction
            {
                Name = "Crossing",
                ConnectionPoints = { new ConnectionPoint { Name = "To main", Road = main.Name }, new ConnectionPoint { Name = "To side", Road = side.Name } },
                Borders = { new Border { Name = "Kerb", Length = 30 } },
                Surfaces = { new Surface { Name = "Cobbles", Friction = 0.7 } },
                PositionMarkers = { new PositionMarker { Name = "Centre" } },
                TrafficObjects = { new TrafficObject { Name = "Traffic light" } },
                Shapes = { new Shape { Name = "Area", Nodes = { new Node { X = 140, Y = 15 }, new Node { X = 160, Y = 10 }, new Node { X = 165, Y = 20 }, new Node { X = 140, Y = 15 } } } },
                TrafficLightPhases = { new TrafficLightPhase { Name = "Green main", Duration = 30 }, new TrafficLightPhase { Name = "Green side", Duration = 20 } },
            };
            // The route length 230 equals 150 + 80, both roads together, and the cycle time 50
            // equals the phases' 30 + 20.
            return new RoadNetwork
            {
                Name = "Example",
                Roads = { main, side },
                Junctions = { crossing },
                Routes = { new Route { Name = "Main to side", Length = 230 } },
                SignalGroups = { new SignalGroup { Name = "Crossing signals", CycleTime = 50 } },
            };
        }
    }
}
