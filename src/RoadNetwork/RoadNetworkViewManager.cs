using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using RoadData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// The view manager of the road network view: the network, the markers and objects of all its
    /// roads and junctions, and what is selected in the panels.
    /// </summary>
    public class RoadNetworkViewManager : BaseViewManager
    {
        public RoadNetworkViewManager(RoadData.RoadNetwork roadNetwork)
        {
            RoadNetwork = new VMRoadNetwork(roadNetwork);
            SelectedRoadsOrJunctions = Selection<VMRoadNetworkElement>();
            SelectedRoutes = Selection<VMRoute>();
            SelectedPositionMarkers = Selection<VMBase>();
            SelectedTrafficObjects = Selection<VMBase>();
            SelectedSignalGroups = Selection<VMSignalGroup>();
            RoadNetwork.RoadNetworkItems.CollectionChanged += RoadNetworkItems_CollectionChanged;
            RoadNetworkItems_CollectionChanged(null, null);
        }

        /// <summary>
        /// Raised to open the owner of a view model and select the view model there.
        /// </summary>
        public event EventHandler<RoadNetworkShowPropertyReferenceEventArgs> ShowPropertyReference;

        /// <summary>
        /// Raised when the network panels must show the network anew.
        /// </summary>
        public event EventHandler UserInterfaceUpdate;

        public VMRoadNetwork RoadNetwork { get; }

        /// <summary>
        /// The position markers of all roads and junctions.
        /// </summary>
        public ObservableCollection<VMBase> PositionMarkers { get; } = new ObservableCollection<VMBase>();

        /// <summary>
        /// The traffic objects of all roads and junctions.
        /// </summary>
        public ObservableCollection<VMBase> TrafficObjects { get; } = new ObservableCollection<VMBase>();

        public ObservableCollection<VMRoadNetworkElement> SelectedRoadsOrJunctions { get; }
        public ObservableCollection<VMRoute> SelectedRoutes { get; }
        public ObservableCollection<VMBase> SelectedPositionMarkers { get; }
        public ObservableCollection<VMBase> SelectedTrafficObjects { get; }
        public ObservableCollection<VMSignalGroup> SelectedSignalGroups { get; }

        public void FireShowPropertyReference(VMBase viewModel)
        {
            ShowPropertyReference?.Invoke(this, new RoadNetworkShowPropertyReferenceEventArgs(viewModel.Owner, viewModel));
        }

        public void FireUserInterfaceUpdate()
        {
            UserInterfaceUpdate?.Invoke(this, EventArgs.Empty);
        }

        private void RoadNetworkItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PositionMarkers.Clear();
            TrafficObjects.Clear();
            foreach (VMRoadNetworkElement element in RoadNetwork.RoadNetworkItems)
            {
                VMRoad road = element as VMRoad;
                VMJunction junction = element as VMJunction;
                IEnumerable<VMBase> markers = road != null ? road.PositionMarkers : junction.PositionMarkers;
                IEnumerable<VMBase> objects = road != null ? road.TrafficObjects : junction.TrafficObjects;
                foreach (VMBase marker in markers)
                {
                    PositionMarkers.Add(marker);
                }
                foreach (VMBase trafficObject in objects)
                {
                    TrafficObjects.Add(trafficObject);
                }
            }
        }

        public override void Dispose()
        {
            RoadNetwork.RoadNetworkItems.CollectionChanged -= RoadNetworkItems_CollectionChanged;
            ShowPropertyReference = null;
            UserInterfaceUpdate = null;
            base.Dispose();
        }
    }
}
