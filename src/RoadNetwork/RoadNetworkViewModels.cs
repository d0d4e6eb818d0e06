/*
 * View-model wrappers for a road network and its routes and signal groups. VMRoadNetwork builds
 * one view model per road, junction, route and signal group in its constructor, so its collections
 * are filled once from the data lists. Every property reads and writes straight through to the
 * wrapped data object. RoadNetworkShowPropertyReferenceEventArgs carries a view model and its
 * owner to whoever handles the network view's request to show it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using RoadData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork
{
    /// <summary>
    /// How the network links line curvature; only SweepSpline is the exact representation.
    /// </summary>
    public enum VMLineCurvatureLinkTypes
    {
        /// <summary>
        /// LineCurvatureLink converts between this enum and the data enum by numeric value, so each
        /// member must keep the same value as its data counterpart.
        /// </summary>
        Polynomial = LineCurvatureLinkType.Polynomial,
        SweepSpline = LineCurvatureLinkType.SweepSpline,
    }

    /// <summary>
    /// A road network: its roads and junctions as RoadNetworkItems, its routes and signal groups.
    /// </summary>
    public class VMRoadNetwork : VMBase
    {
        private readonly RoadData.RoadNetwork data;

        /// <summary>
        /// The network is a root object, so it passes a null owner.
        /// </summary>
        public VMRoadNetwork(RoadData.RoadNetwork data) : base(null)
        {
            this.data = data;
            // Roads come first, then junctions, each in data order. The cast to
            // VMRoadNetworkElement gives Concat one element type for both kinds.
            // RoadNetworkViewManager rebuilds its marker and traffic object lists whenever this
            // collection raises CollectionChanged.
            RoadNetworkItems = new ObservableCollection<VMRoadNetworkElement>(
                data.Roads.Select(road => (VMRoadNetworkElement)new VMRoad(road)).Concat(data.Junctions.Select(junction => new VMJunction(junction))));
            Routes = new ObservableCollection<VMRoute>(data.Routes.Select(route => new VMRoute(route)));
            SignalGroups = new ObservableCollection<VMSignalGroup>(data.SignalGroups.Select(group => new VMSignalGroup(group)));
        }

        public override string Name { get => data.Name; set => data.Name = value; }

        public VMLineCurvatureLinkTypes LineCurvatureLink
        {
            get => (VMLineCurvatureLinkTypes)data.LineCurvatureLink;
            set => data.LineCurvatureLink = (LineCurvatureLinkType)value;
        }

        public ObservableCollection<VMRoadNetworkElement> RoadNetworkItems { get; }
        public ObservableCollection<VMRoute> Routes { get; }
        public ObservableCollection<VMSignalGroup> SignalGroups { get; }
    }

    /// <summary>
    /// A road or a junction of the network.
    /// </summary>
    public abstract class VMRoadNetworkElement : VMBase
    {
        protected VMRoadNetworkElement(VMBase owner) : base(owner)
        {
        }
    }

    public class VMRoute : VMBase
    {
        private readonly Route data;

        /// <summary>
        /// Routes and signal groups are built with a null Owner, so a show request for one of them
        /// carries no owner.
        /// </summary>
        public VMRoute(Route data) : base(null)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double Length { get => data.Length; set => data.Length = value; }
    }

    public class VMSignalGroup : VMBase
    {
        private readonly SignalGroup data;

        public VMSignalGroup(SignalGroup data) : base(null)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double CycleTime { get => data.CycleTime; set => data.CycleTime = value; }
    }

    /// <summary>
    /// Asks the network view to open the owner of a view model and select it there.
    /// </summary>
    public class RoadNetworkShowPropertyReferenceEventArgs : System.EventArgs
    {
        /// <summary>
        /// RoadNetworkViewManager passes viewModel.Owner here, which is the road or junction the
        /// view must open before selecting ViewModel.
        /// </summary>
        public RoadNetworkShowPropertyReferenceEventArgs(VMBase owner, VMBase viewModel)
        {
            Owner = owner;
            ViewModel = viewModel;
        }

        public VMBase Owner { get; }

        public VMBase ViewModel { get; }
    }
}
