/*
 * Backs the older road document with one road or every road of a network, flattening the items of
 * those roads into one collection per kind for the panels to list and chart. The item collections
 * are filled in the constructor from the roads as they are at that moment. Each kind also gets a
 * Selected* collection from BaseViewManager.Selection, so any change there sends its items to the
 * property grid. Lanes is the one derived list, refilled from the lanes of the selected lane
 * sections.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using RoadData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Data
{
    /// <summary>
    /// The view manager of the older road document: one road, or every road of a network, with
    /// their items gathered for the panels.
    /// </summary>
    public class RoadGeneratorViewModel : BaseViewManager
    {
        /// <summary>
        /// The road or road network the document was opened for.
        /// </summary>
        private readonly VMBase root;

        public RoadGeneratorViewModel(RoadData.Road road) : this(new VMRoad(road))
        {
        }

        /// <summary>
        /// Only the VMRoad items of the network are used; its junctions are skipped.
        /// </summary>
        public RoadGeneratorViewModel(RoadData.RoadNetwork roadNetwork) : this(new VMRoadNetwork(roadNetwork))
        {
        }

        private RoadGeneratorViewModel(VMBase root)
        {
            this.root = root;
            // The cast cannot fail here: the two public constructors pass only a VMRoad or a
            // VMRoadNetwork.
            Roads = root is VMRoadNetwork network ? network.RoadNetworkItems.OfType<VMRoad>().ToList() : new List<VMRoad> { (VMRoad)root };
            // SelectMany keeps road order, so the first road's segments come before the second
            // road's, and Preview1D lays them out along s in this order.
            Segments = new ObservableCollection<VMSegment>(Roads.SelectMany(road => road.Segments));
            LaneSections = new ObservableCollection<VMRoadLaneSection>(Roads.SelectMany(road => road.LaneSections));
            Sceneries = new ObservableCollection<VMScenery>(Roads.SelectMany(road => road.Sceneries));
            Surfaces = new ObservableCollection<VMRoadSurface>(Roads.SelectMany(road => road.Surfaces));
            HeightPoints = new ObservableCollection<VMHeightPoint>(Roads.SelectMany(road => road.HeightPoints));
            LateralSlopePoints = new ObservableCollection<VMLateralSlopePoint>(Roads.SelectMany(road => road.LateralSlopePoints));
            SelectedSegments = Selection<VMSegment>();
            SelectedLaneSections = Selection<VMRoadLaneSection>();
            SelectedLanes = Selection<VMBasicLane>();
            SelectedSceneries = Selection<VMScenery>();
            SelectedSurfaces = Selection<VMRoadSurface>();
            SelectedShapes = Selection<VMRoadShape>();
            SelectedHeightPoints = Selection<VMHeightPoint>();
            SelectedLateralSlopePoints = Selection<VMLateralSlopePoint>();
            // Children subscribes to SelectedLaneSections, so it must come after that collection
            // exists; Lanes starts empty and is rebuilt whole on each selection change.
            Lanes = Children(SelectedLaneSections, section => section.Lanes);
        }

        /// <summary>
        /// A plain list filled once by ToList, so roads added to the network afterwards do not
        /// appear here.
        /// </summary>
        public List<VMRoad> Roads { get; }

        public ObservableCollection<VMSegment> Segments { get; }
        public ObservableCollection<VMRoadLaneSection> LaneSections { get; }
        public ObservableCollection<VMScenery> Sceneries { get; }
        public ObservableCollection<VMRoadSurface> Surfaces { get; }
        public ObservableCollection<VMHeightPoint> HeightPoints { get; }
        public ObservableCollection<VMLateralSlopePoint> LateralSlopePoints { get; }

        /// <summary>
        /// The lanes of the selected lane sections.
        /// </summary>
        public ObservableCollection<VMBasicLane> Lanes { get; }

        public ObservableCollection<VMSegment> SelectedSegments { get; }
        public ObservableCollection<VMRoadLaneSection> SelectedLaneSections { get; }
        public ObservableCollection<VMBasicLane> SelectedLanes { get; }
        public ObservableCollection<VMScenery> SelectedSceneries { get; }
        public ObservableCollection<VMRoadSurface> SelectedSurfaces { get; }
        public ObservableCollection<VMRoadShape> SelectedShapes { get; }
        public ObservableCollection<VMHeightPoint> SelectedHeightPoints { get; }
        public ObservableCollection<VMLateralSlopePoint> SelectedLateralSlopePoints { get; }

        /// <summary>
        /// Shows the document's road or road network in the property grid and brings it forward.
        /// </summary>
        public void ShowRoadProperties()
        {
            if (ServiceProviderAdapter.XGrid != null)
            {
                // Shows the root instead of the selected items; the next change to any Selected*
                // collection replaces it with that collection's items.
                ServiceProviderAdapter.XGrid.SelectedObjects = new object[] { root };
                ServiceProviderAdapter.XGrid.BringToFront();
            }
        }
    }
}
