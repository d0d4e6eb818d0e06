/*
 * Exercises the road and junction view managers over a VMRoadNetwork built from the shared test
 * network. The data's curvature link is set to SweepSpline before the network is wrapped. The road
 * test ties list contents to the current selections and checks that a lane width edit lands in the
 * underlying RoadNetwork. The junction test checks that opening a connection point resolves its
 * road name to the matching road view model and raises nothing for an unknown name.
 */
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using Xunit;

namespace RoadGenerator.Tests
{
    public class RoadAndJunctionViewManagerTests
    {
        private readonly RoadNetwork data = TestNetwork.Network();
        private readonly VMRoadNetwork network;

        public RoadAndJunctionViewManagerTests()
        {
            // This is set before the view model is built, so the later assertion shows the value
            // being read from the data and converted to VMLineCurvatureLinkTypes.
            data.LineCurvatureLink = LineCurvatureLinkType.SweepSpline;
            network = new VMRoadNetwork(data);
        }

        [Fact]
        public void RoadViewShowsTheLanesAndNodesOfTheSelectionAndEditsTheData()
        {
            // Items are expected in the order road A, road B, junction J, so index 0 is road A
            // here and index 2 is the junction below.
            RoadViewManager manager = new RoadViewManager((VMRoad)network.RoadNetworkItems[0], network);
            RecordingXGrid grid = TestNetwork.UseGrid();

            manager.SelectedLaneSections.Add(manager.Road.LaneSections[0]);
            manager.SelectedShapes.Add(manager.Road.Shapes[0]);
            manager.Lanes[0].Width = 3;

            Assert.Equal(new[] { "A-lane" }, manager.Lanes.Select(lane => lane.Name));
            // Both nodes of A-shape, at x 0 and 10, appear because that shape is selected.
            Assert.Equal(new[] { 0d, 10d }, manager.Nodes.Select(node => node.X));
            Assert.Equal(new object[] { manager.Road.Shapes[0] }, grid.SelectedObjects);
            Assert.Equal(3, data.Roads[0].LaneSections[0].Lanes[0].Width);
            Assert.Equal(VMLineCurvatureLinkTypes.SweepSpline, manager.RoadNetwork.LineCurvatureLink);

            manager.SelectedLaneSections.Clear();
            // Clearing the lane-section selection empties Lanes, so the lane list follows the
            // selection instead of keeping earlier contents.
            Assert.Empty(manager.Lanes);
        }

        [Fact]
        public void ConnectionPointOpensTheRoadItNames()
        {
            JunctionViewManager manager = new JunctionViewManager((VMJunction)network.RoadNetworkItems[2], network);
            VMRoad opened = null;
            manager.OpenRoadView += (road, shapes) => opened = road;

            manager.OpenConnectedRoad(manager.Junction.ConnectionPoints[1]);
            // Connection point 1 names road B, which is item 1 in the network.
            Assert.Same(network.RoadNetworkItems[1], opened);

            opened = null;
            // No road has this name, so the open request must leave the handler unraised.
            manager.Junction.ConnectionPoints[0].Road = "gone";
            manager.OpenConnectedRoad(manager.Junction.ConnectionPoints[0]);
            Assert.Null(opened);
        }
    }
}
