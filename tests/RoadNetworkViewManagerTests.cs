/*
 * Tests RoadNetworkViewManager on a fresh copy of the shared network, because xUnit creates a new
 * class instance for each test. Covers how the road and junction selection is mirrored into the
 * installed property grid and stops after Dispose. Checks that position markers and traffic
 * objects of all roads and junctions are gathered into flat lists that shrink when a road is
 * removed. Also checks which elements raise road or junction view events, and that a property
 * reference is traced back to the road owning it.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using Xunit;

namespace RoadGenerator.Tests
{
    public class RoadNetworkViewManagerTests
    {
        private readonly RoadNetworkViewManager manager = new RoadNetworkViewManager(TestNetwork.Network());

        /// <summary>
        /// Looks the road up at call time, so calls after a removal see the current list; Single
        /// throws if the name is absent or repeated.
        /// </summary>
        private VMRoad Road(string name) => manager.RoadNetwork.RoadNetworkItems.OfType<VMRoad>().Single(road => road.Name == name);

        private VMJunction Junction => manager.RoadNetwork.RoadNetworkItems.OfType<VMJunction>().Single();

        [Fact]
        public void SelectionReachesThePropertyGrid()
        {
            RecordingXGrid grid = TestNetwork.UseGrid();

            // Adding to the selection alone fills the grid and refreshes it once but does not
            // bring it forward; only ShowProperties does that.
            manager.SelectedRoadsOrJunctions.Add(Road("A"));
            Assert.Equal(new object[] { Road("A") }, grid.SelectedObjects);
            Assert.Equal(1, grid.Refreshed);
            Assert.Equal(0, grid.BroughtToFront);

            manager.ShowProperties();
            Assert.Equal(1, grid.BroughtToFront);

            manager.ClearProperties();
            Assert.Null(grid.SelectedObjects);

            // After Dispose, selection changes no longer reach the grid, which stays cleared.
            manager.Dispose();
            manager.SelectedRoadsOrJunctions.Add(Road("B"));
            Assert.Null(grid.SelectedObjects);
        }

        [Fact]
        public void MarkersAndObjectsOfAllRoadsAndJunctionsAreGatheredAndFollowRemovals()
        {
            // The order is road A, road B, then junction J, following the network's item order.
            Assert.Equal(new[] { "A-marker", "B-marker", "J-marker" }, manager.PositionMarkers.Select(marker => marker.Name));
            Assert.Equal(new[] { "A-object", "B-object", "J-object" }, manager.TrafficObjects.Select(item => item.Name));

            // Removing road B drops its marker, so the gathered list tracks RoadNetworkItems
            // instead of being captured once.
            manager.RoadNetwork.RoadNetworkItems.Remove(Road("B"));

            Assert.Equal(new[] { "A-marker", "J-marker" }, manager.PositionMarkers.Select(marker => marker.Name));
        }

        [Fact]
        public void OpeningAnElementRaisesItsViewWithTheShape()
        {
            List<object> opened = new List<object>();
            manager.OpenRoadView += (road, shapes) => opened.Add((road, shapes));
            manager.OpenJunctionView += (junction, shapes) => opened.Add((junction, shapes));
            VMJunctionShape shape = Junction.Shapes[0];

            manager.OpenElement(Road("A"));
            manager.OpenElement(shape.Owner, shape);
            // A route is neither a road nor a junction, so it raises no event; that is why three
            // calls record two openings.
            manager.OpenElement(manager.RoadNetwork.Routes[0]);

            Assert.Equal(2, opened.Count);
            // Opening a road without a shape passes a null shape list, while opening through a
            // junction shape passes a list holding just that shape.
            Assert.Equal((Road("A"), (List<VMRoadShape>)null), opened[0]);
            (VMJunction junction, List<VMJunctionShape> shapes) = ((VMJunction, List<VMJunctionShape>))opened[1];
            Assert.Same(Junction, junction);
            Assert.Equal(new[] { shape }, shapes);
        }

        [Fact]
        public void ShowPropertyReferenceNamesTheOwner()
        {
            RoadNetworkShowPropertyReferenceEventArgs reference = null;
            manager.ShowPropertyReference += (sender, e) => reference = e;
            // Index 1 is B-marker, given the A, B, J order checked above.
            VMBase marker = manager.PositionMarkers[1];

            manager.FireShowPropertyReference(marker);

            Assert.Same(Road("B"), reference.Owner);
            Assert.Same(marker, reference.ViewModel);
            Assert.Contains(marker, Road("B").PositionMarkers);
        }
    }
}
