/*
 * Holds the state of one road view: the road and network view models, one selection collection for
 * each kind of road item, and the Lanes and Nodes collections derived from the selected lane
 * sections and shapes. The road view's list and chart panels bind to these same collection
 * instances, so every panel shows and changes one shared selection.
 */
using System.Collections.ObjectModel;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// The view manager of a road view: the road, its network and what is selected in the panels.
    /// </summary>
    public class RoadViewManager : BaseViewManager
    {
        public RoadViewManager(VMRoad road, VMRoadNetwork roadNetwork)
        {
            Road = road;
            RoadNetwork = roadNetwork;
            SelectedSegments = Selection<VMSegment>();
            SelectedLaneSections = Selection<VMRoadLaneSection>();
            // The element type is VMBasicLane, the same as that of Lanes, so LaneSectionList's
            // second grid can select rows of the derived lane list.
            SelectedLanes = Selection<VMBasicLane>();
            SelectedSceneries = Selection<VMScenery>();
            SelectedSurfaces = Selection<VMRoadSurface>();
            SelectedPositionMarkers = Selection<VMRoadPositionMarker>();
            SelectedTrafficObjects = Selection<VMRoadObject>();
            SelectedShapes = Selection<VMRoadShape>();
            SelectedNodes = Selection<VMRoadNode>();
            SelectedHeightPoints = Selection<VMHeightPoint>();
            SelectedLateralSlopePoints = Selection<VMLateralSlopePoint>();
            // These two must come after the selection collections are assigned, because Children
            // receives SelectedLaneSections and SelectedShapes as arguments and would otherwise
            // get null.
            Lanes = Children(SelectedLaneSections, section => section.Lanes);
            Nodes = Children(SelectedShapes, shape => shape.Nodes);
        }

        public VMRoad Road { get; }

        public VMRoadNetwork RoadNetwork { get; }

        /// <summary>
        /// The lanes of the selected lane sections.
        /// </summary>
        public ObservableCollection<VMBasicLane> Lanes { get; }

        /// <summary>
        /// The nodes of the selected shapes.
        /// </summary>
        public ObservableCollection<VMRoadNode> Nodes { get; }

        public ObservableCollection<VMSegment> SelectedSegments { get; }
        public ObservableCollection<VMRoadLaneSection> SelectedLaneSections { get; }
        public ObservableCollection<VMBasicLane> SelectedLanes { get; }
        public ObservableCollection<VMScenery> SelectedSceneries { get; }
        public ObservableCollection<VMRoadSurface> SelectedSurfaces { get; }
        public ObservableCollection<VMRoadPositionMarker> SelectedPositionMarkers { get; }
        public ObservableCollection<VMRoadObject> SelectedTrafficObjects { get; }
        public ObservableCollection<VMRoadShape> SelectedShapes { get; }
        public ObservableCollection<VMRoadNode> SelectedNodes { get; }
        public ObservableCollection<VMHeightPoint> SelectedHeightPoints { get; }
        public ObservableCollection<VMLateralSlopePoint> SelectedLateralSlopePoints { get; }
    }
}
