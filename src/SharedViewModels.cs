using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// A shape node; roads and junctions each have their own kind.
    /// </summary>
    public abstract class VMNode : VMBase
    {
        private readonly Node data;

        protected VMNode(Node data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double X { get => data.X; set => data.X = value; }
        public double Y { get => data.Y; set => data.Y = value; }
    }

    /// <summary>
    /// A shape of a road or junction with its nodes.
    /// </summary>
    public abstract class VMShape<TNode> : VMBase where TNode : VMNode
    {
        private readonly Shape data;

        protected VMShape(Shape data, VMBase owner, Func<Node, VMBase, TNode> createNode) : base(owner)
        {
            this.data = data;
            Nodes = new ObservableCollection<TNode>(data.Nodes.Select(node => createNode(node, owner)));
        }

        public override string Name { get => data.Name; set => data.Name = value; }

        [Browsable(false)]
        public ObservableCollection<TNode> Nodes { get; }
    }

    /// <summary>
    /// A position marker of a road or junction.
    /// </summary>
    public abstract class VMPositionMarker : VMBase
    {
        private readonly PositionMarker data;

        protected VMPositionMarker(PositionMarker data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double S { get => data.S; set => data.S = value; }
    }

    /// <summary>
    /// A traffic object placed on a road or junction.
    /// </summary>
    public abstract class VMTrafficObject : VMBase
    {
        private readonly TrafficObject data;

        protected VMTrafficObject(TrafficObject data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double S { get => data.S; set => data.S = value; }
    }

    /// <summary>
    /// A surface of a road or junction.
    /// </summary>
    public abstract class VMSurface : VMBase
    {
        private readonly Surface data;

        protected VMSurface(Surface data, VMBase owner) : base(owner)
        {
            this.data = data;
        }

        public override string Name { get => data.Name; set => data.Name = value; }
        public double Friction { get => data.Friction; set => data.Friction = value; }
    }
}
