/*
 * Wraps a junction's data object and every item in its lists in view model objects whose
 * properties read and write that data directly. VMJunction builds all child wrappers in its
 * constructor and passes itself as their owner, so the junction is the top of the ownership chain.
 * The child collections are marked Browsable(false), and ListBase drops such properties when it
 * generates columns, so a junction row shows only its plain values. The small subclasses add no
 * members of their own; they give junction items types of their own, apart from the road ones.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using RoadData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Junction
{
    /// <summary>
    /// A junction with view models of all its items, created once so that every panel and every
    /// selection refers to the same instances.
    /// </summary>
    public class VMJunction : VMRoadNetworkElement
    {
        private readonly RoadData.Junction data;

        /// <summary>
        /// The junction gets null as its owner because nothing above it in this chain owns it.
        /// </summary>
        public VMJunction(RoadData.Junction data) : base(null)
        {
            this.data = data;
            // Each ObservableCollection copies the projected sequence once, here. Items added to
            // or removed from the data lists later do not show up in these collections, and
            // changes to these collections do not reach the data.
            ConnectionPoints = new ObservableCollection<VMJunctionConnectionPoint>(data.ConnectionPoints.Select(item => new VMJunctionConnectionPoint(item, this)));
            Borders = new ObservableCollection<VMJunctionBorder>(data.Borders.Select(item => new VMJunctionBorder(item, this)));
            Surfaces = new ObservableCollection<VMJunctionSurface>(data.Surfaces.Select(item => new VMJunctionSurface(item, this)));
            PositionMarkers = new ObservableCollection<VMJunctionPositionMarker>(data.PositionMarkers.Select(item => new VMJunctionPositionMarker(item, this)));
            TrafficObjects = new ObservableCollection<VMJunctionObject>(data.TrafficObjects.Select(item => new VMJunctionObject(item, this)));
            Shapes = new ObservableCollection<VMJunctionShape>(data.Shapes.Select(item => new VMJunctionShape(item, this)));
            TrafficLightPhases = new ObservableCollection<VMTrafficLightPhase>(data.TrafficLightPhases.Select(item => new VMTrafficLightPhase(item, this)));
        }

        /// <summary>
        /// No copy of the name is kept; reading and writing go straight to the data object, so an
        /// edit in a grid cell changes the junction data at once.
        /// </summary>
        public override string Name { get => data.Name; set => data.Name = value; }

        [Browsable(false)]
        public ObservableCollection<VMJunctionConnectionPoint> ConnectionPoints { get; }
        [Browsable(false)]
        public ObservableCollection<VMJunctionBorder> Borders { get; }
        [Browsable(false)]
        public ObservableCollection<VMJunctionSurface> Surfaces { get; }
        [Browsable(false)]
        public ObservableCollection<VMJunctionPositionMarker> PositionMarkers { get; }
        [Browsable(false)]
        public ObservableCollection<VMJunctionObject> TrafficObjects { get; }
        [Browsable(false)]
        public ObservableCollection<VMJunctionShape> Shapes { get; }
        [Browsable(false)]
        public ObservableCollection<VMTrafficLightPhase> TrafficLightPhases { get; }
    }

    /// <summary>
    /// Where a junction meets a road; Road is that road's name.
    /// </summary>
    public class VMConnectionPoint : VMBase
    {
        private readonly ConnectionPoint data;

        public VMConnectionPoint(ConnectionPoint data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        /// <summary>
        /// The connected road is held by its name as a plain string, not as a reference to its view
        /// model.
        /// </summary>
        public string Road { get => data.Road; set => data.Road = value; }
    }

    public class VMJunctionConnectionPoint : VMConnectionPoint
    {
        public VMJunctionConnectionPoint(ConnectionPoint data, VMBase owner) : base(data, owner)
        {
        }
    }

    public class VMJunctionBorder : VMBase
    {
        private readonly Border data;

        public VMJunctionBorder(Border data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double Length { get => data.Length; set => data.Length = value; }
    }

    public class VMTrafficLightPhase : VMBase
    {
        private readonly TrafficLightPhase data;

        public VMTrafficLightPhase(TrafficLightPhase data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        /// <summary>
        /// The value is passed to the phase data as given; nothing here checks the range, so zero
        /// or a negative duration is stored as entered.
        /// </summary>
        public double Duration { get => data.Duration; set => data.Duration = value; }
    }

    public class VMJunctionSurface : VMSurface
    {
        public VMJunctionSurface(Surface data, VMBase owner) : base(data, owner)
        {
        }
    }

    public class VMJunctionPositionMarker : VMPositionMarker
    {
        public VMJunctionPositionMarker(PositionMarker data, VMBase owner) : base(data, owner)
        {
        }
    }

    public class VMJunctionObject : VMTrafficObject
    {
        public VMJunctionObject(TrafficObject data, VMBase owner) : base(data, owner)
        {
        }
    }

    public class VMJunctionShape : VMShape<VMJunctionNode>
    {
        /// <summary>
        /// The factory turns a node and an owner into a VMJunctionNode, so the nodes of a junction
        /// shape are VMJunctionNode instances rather than VMRoadNode ones.
        /// </summary>
        public VMJunctionShape(Shape data, VMBase owner) : base(data, owner, (node, junction) => new VMJunctionNode(node, junction))
        {
        }
    }

    public class VMJunctionNode : VMNode
    {
        public VMJunctionNode(Node data, VMBase owner) : base(data, owner)
        {
        }
    }
}
