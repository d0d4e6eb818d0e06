/*
 * Wraps a road's data object and every item in its lists in view model objects whose properties
 * read and write that data directly. VMRoad builds all of its child wrappers once, in its
 * constructor; lane sections in turn build wrappers for their lanes. The road passes itself as the
 * owner of its direct children. Collections are marked Browsable(false), so ListBase shows only
 * the plain values as columns. The small subclasses add no members and give road items types of
 * their own, apart from the junction ones.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using RoadData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI.Road
{
    /// <summary>
    /// A road with view models of all its items, created once so that every panel and every
    /// selection refers to the same instances.
    /// </summary>
    public class VMRoad : VMRoadNetworkElement
    {
        private readonly RoadData.Road data;

        /// <summary>
        /// A road has no owner above it in this chain, so null is passed.
        /// </summary>
        public VMRoad(RoadData.Road data) : base(null)
        {
            this.data = data;
            // Each ObservableCollection copies the projected data once. Later changes to the data
            // lists do not appear here, and adding to these collections does not add to the data.
            Segments = new ObservableCollection<VMSegment>(data.Segments.Select(item => new VMSegment(item, this)));
            LaneSections = new ObservableCollection<VMRoadLaneSection>(data.LaneSections.Select(item => new VMRoadLaneSection(item, this)));
            Sceneries = new ObservableCollection<VMScenery>(data.Sceneries.Select(item => new VMScenery(item, this)));
            Surfaces = new ObservableCollection<VMRoadSurface>(data.Surfaces.Select(item => new VMRoadSurface(item, this)));
            PositionMarkers = new ObservableCollection<VMRoadPositionMarker>(data.PositionMarkers.Select(item => new VMRoadPositionMarker(item, this)));
            TrafficObjects = new ObservableCollection<VMRoadObject>(data.TrafficObjects.Select(item => new VMRoadObject(item, this)));
            Shapes = new ObservableCollection<VMRoadShape>(data.Shapes.Select(item => new VMRoadShape(item, this)));
            HeightPoints = new ObservableCollection<VMHeightPoint>(data.HeightPoints.Select(item => new VMHeightPoint(item, this)));
            LateralSlopePoints = new ObservableCollection<VMLateralSlopePoint>(data.LateralSlopePoints.Select(item => new VMLateralSlopePoint(item, this)));
        }

        public override string Name { get => data.Name; set => data.Name = value; }

        /// <summary>
        /// Hidden from generated grid columns; the panels show these items in grids of their own.
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<VMSegment> Segments { get; }
        [Browsable(false)]
        public ObservableCollection<VMRoadLaneSection> LaneSections { get; }
        [Browsable(false)]
        public ObservableCollection<VMScenery> Sceneries { get; }
        [Browsable(false)]
        public ObservableCollection<VMRoadSurface> Surfaces { get; }
        [Browsable(false)]
        public ObservableCollection<VMRoadPositionMarker> PositionMarkers { get; }
        [Browsable(false)]
        public ObservableCollection<VMRoadObject> TrafficObjects { get; }
        [Browsable(false)]
        public ObservableCollection<VMRoadShape> Shapes { get; }
        [Browsable(false)]
        public ObservableCollection<VMHeightPoint> HeightPoints { get; }
        [Browsable(false)]
        public ObservableCollection<VMLateralSlopePoint> LateralSlopePoints { get; }
    }

    public class VMSegment : VMBase
    {
        private readonly Segment data;

        public VMSegment(Segment data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        /// <summary>
        /// No copy of the name is kept; a grid edit writes straight into the segment data.
        /// </summary>
        public override string Name { get => data.Name; set => data.Name = value; }
        public double Length { get => data.Length; set => data.Length = value; }
        /// <summary>
        /// Length and Curvature pass through unchecked, so zero or a negative value is stored as
        /// entered.
        /// </summary>
        public double Curvature { get => data.Curvature; set => data.Curvature = value; }
    }

    public class VMRoadLaneSection : VMBase
    {
        private readonly LaneSection data;

        public VMRoadLaneSection(LaneSection data, VMBase owner) : base(owner)
        {
            this.data = data;
            // Each lane gets the section's own owner, the road, not the section itself. The
            // wrappers are made once here, so every read of Lanes, including the view manager's
            // derived Lanes list, sees the same instances.
            Lanes = new ObservableCollection<VMBasicLane>(data.Lanes.Select(lane => new VMBasicLane(lane, owner)));
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        /// <summary>
        /// S is passed through as given; nothing here keeps the sections in order of S or apart
        /// from each other.
        /// </summary>
        public double S { get => data.S; set => data.S = value; }

        [Browsable(false)]
        public ObservableCollection<VMBasicLane> Lanes { get; }
    }

    public class VMBasicLane : VMBase
    {
        private readonly Lane data;

        public VMBasicLane(Lane data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        /// <summary>
        /// Width is written to the lane data without any range check.
        /// </summary>
        public double Width { get => data.Width; set => data.Width = value; }
    }

    public class VMScenery : VMBase
    {
        private readonly Scenery data;

        public VMScenery(Scenery data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        /// <summary>
        /// S is passed through to the scenery data as given.
        /// </summary>
        public double S { get => data.S; set => data.S = value; }
    }

    public class VMHeightPoint : VMBase
    {
        private readonly HeightPoint data;

        public VMHeightPoint(HeightPoint data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double S { get => data.S; set => data.S = value; }
        /// <summary>
        /// Each height point pairs an S with a Height; HeightProfileChart reads exactly these two
        /// values.
        /// </summary>
        public double Height { get => data.Height; set => data.Height = value; }
    }

    public class VMLateralSlopePoint : VMBase
    {
        private readonly LateralSlopePoint data;

        public VMLateralSlopePoint(LateralSlopePoint data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double S { get => data.S; set => data.S = value; }
        /// <summary>
        /// Each lateral slope point pairs an S with a Slope; LateralSlopeProfileChart reads exactly
        /// these two values.
        /// </summary>
        public double Slope { get => data.Slope; set => data.Slope = value; }
    }

    public class VMRoadSurface : VMSurface
    {
        public VMRoadSurface(Surface data, VMBase owner) : base(data, owner)
        {
        }
    }

    public class VMRoadPositionMarker : VMPositionMarker
    {
        public VMRoadPositionMarker(PositionMarker data, VMBase owner) : base(data, owner)
        {
        }
    }

    public class VMRoadObject : VMTrafficObject
    {
        public VMRoadObject(TrafficObject data, VMBase owner) : base(data, owner)
        {
        }
    }

    public class VMRoadShape : VMShape<VMRoadNode>
    {
        /// <summary>
        /// The factory turns a node and an owner into a VMRoadNode, so a road shape's nodes match
        /// the element type of the view manager's Nodes and SelectedNodes collections.
        /// </summary>
        public VMRoadShape(Shape data, VMBase owner) : base(data, owner, (node, road) => new VMRoadNode(node, road))
        {
        }
    }

    public class VMRoadNode : VMNode
    {
        public VMRoadNode(Node data, VMBase owner) : base(data, owner)
        {
        }
    }
}
