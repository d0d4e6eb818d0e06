/*
 * Provides fixtures shared by the test classes. A recording property grid replaces the real one
 * through ServiceProviderAdapter.XGrid. A factory builds a small RoadNetwork from scratch on each
 * call, so no test sees another's edits. Item names carry their road or junction name as a prefix,
 * so assertions can tell which owner an item came from.
 */
using System.Collections.Generic;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.Visualization.PropertyGrid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RoadGenerator.Tests
{
    /// <summary>
    /// A property grid that counts what the editor asks of it.
    /// </summary>
    internal class RecordingXGrid : IXGrid
    {
        /// <summary>
        /// Tests read this back directly; null means the grid was cleared.
        /// </summary>
        public object[] SelectedObjects { get; set; }
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Both counters start at zero for each new instance, so every call to UseGrid gives fresh
        /// counts.
        /// </summary>
        public int BroughtToFront { get; private set; }
        public int Refreshed { get; private set; }

        public void Refresh() => Refreshed++;

        public void BringToFront() => BroughtToFront++;
    }

    internal static class TestNetwork
    {
        /// <summary>
        /// Call this before the code under test reaches the grid; each call replaces the grid
        /// installed before it.
        /// </summary>
        public static RecordingXGrid UseGrid()
        {
            RecordingXGrid grid = new RecordingXGrid();
            ServiceProviderAdapter.XGrid = grid;
            return grid;
        }

        /// <summary>
        /// Each road has two segments, 10 and 5 long with the second curved at 0.1, and one lane
        /// section holding one lane 3.5 wide. It also has a two-node shape from x 0 to 10, and one
        /// item in each remaining list.
        /// </summary>
        public static Road Road(string name) => new Road
        {
            Name = name,
            Segments = { new Segment { Name = name + "-s1", Length = 10 }, new Segment { Name = name + "-s2", Length = 5, Curvature = 0.1 } },
            LaneSections = { new LaneSection { Name = name + "-ls", Lanes = { new Lane { Name = name + "-lane", Width = 3.5 } } } },
            Sceneries = { new Scenery { Name = name + "-scenery" } },
            Surfaces = { new Surface { Name = name + "-surface" } },
            PositionMarkers = { new PositionMarker { Name = name + "-marker", S = 2 } },
            TrafficObjects = { new TrafficObject { Name = name + "-object", S = 3 } },
            Shapes = { new Shape { Name = name + "-shape", Nodes = { new Node { X = 0, Y = 0 }, new Node { X = 10, Y = 0 } } } },
            HeightPoints = { new HeightPoint { S = 0, Height = 1 } },
            LateralSlopePoints = { new LateralSlopePoint { S = 0, Slope = 0.02 } },
        };

        /// <summary>
        /// Roads A and B joined by junction J.
        /// </summary>
        public static RoadNetwork Network() => new RoadNetwork
        {
            Roads = { Road("A"), Road("B") },
            Junctions =
            {
                new Junction
                {
                    // Connection points refer to roads by name string, which is what the junction
                    // view manager matches when opening road A or B.
                    Name = "J",
                    ConnectionPoints = { new ConnectionPoint { Name = "J-A", Road = "A" }, new ConnectionPoint { Name = "J-B", Road = "B" } },
                    PositionMarkers = { new PositionMarker { Name = "J-marker" } },
                    TrafficObjects = { new TrafficObject { Name = "J-object" } },
                    Shapes = { new Shape { Name = "J-shape", Nodes = { new Node { X = 10, Y = 0 } } } },
                },
            },
            Routes = { new Route { Name = "A-B" } },
            SignalGroups = { new SignalGroup { Name = "G1" } },
        };
    }
}
