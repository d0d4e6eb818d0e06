/*
 * Holds one junction together with the network it lies in, and gives each kind of junction item a
 * Selected* collection from BaseViewManager.Selection, so a change there shows those items in the
 * property grid. Nodes follows SelectedShapes and lists the nodes of the chosen shapes. The
 * network is kept for drawing the other elements around the junction and for finding the road that
 * a connection point names.
 */
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Junction
{
    /// <summary>
    /// The view manager of a junction view: the junction, its network and what is selected in the panels.
    /// </summary>
    public class JunctionViewManager : BaseViewManager
    {
        public JunctionViewManager(VMJunction junction, VMRoadNetwork roadNetwork)
        {
            Junction = junction;
            RoadNetwork = roadNetwork;
            SelectedConnectionPoints = Selection<VMConnectionPoint>();
            SelectedBorders = Selection<VMJunctionBorder>();
            SelectedSurfaces = Selection<VMJunctionSurface>();
            SelectedPositionMarkers = Selection<VMJunctionPositionMarker>();
            SelectedTrafficObjects = Selection<VMJunctionObject>();
            SelectedTrafficLightPhases = Selection<VMTrafficLightPhase>();
            SelectedShapes = Selection<VMJunctionShape>();
            SelectedNodes = Selection<VMNode>();
            // Built after SelectedShapes because Children subscribes to it; Cast throws if a node
            // is not a VMNode.
            Nodes = Children(SelectedShapes, shape => shape.Nodes.Cast<VMNode>());
        }

        public VMJunction Junction { get; }

        public VMRoadNetwork RoadNetwork { get; }

        /// <summary>
        /// The nodes of the selected shapes.
        /// </summary>
        public ObservableCollection<VMNode> Nodes { get; }

        public ObservableCollection<VMConnectionPoint> SelectedConnectionPoints { get; }
        public ObservableCollection<VMJunctionBorder> SelectedBorders { get; }
        public ObservableCollection<VMJunctionSurface> SelectedSurfaces { get; }
        public ObservableCollection<VMJunctionPositionMarker> SelectedPositionMarkers { get; }
        public ObservableCollection<VMJunctionObject> SelectedTrafficObjects { get; }
        public ObservableCollection<VMTrafficLightPhase> SelectedTrafficLightPhases { get; }
        public ObservableCollection<VMJunctionShape> SelectedShapes { get; }
        public ObservableCollection<VMNode> SelectedNodes { get; }

        /// <summary>
        /// Opens the road of the network that the connection point names.
        /// </summary>
        public void OpenConnectedRoad(VMConnectionPoint connectionPoint)
        {
            // Matching is by exact name, and the first road wins when names repeat; if none
            // matches, OpenElement gets null, which is neither a road nor a junction, so no view
            // opens.
            OpenElement(RoadNetwork.RoadNetworkItems.OfType<VMRoad>().FirstOrDefault(road => road.Name == connectionPoint.Road));
        }
    }
}
