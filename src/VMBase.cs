using System.ComponentModel;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Base of every view model: it wraps one data object, exposes its properties read/write for the
    /// lists and the property grid, and knows the road network element that owns it.
    /// </summary>
    public abstract class VMBase
    {
        protected VMBase(VMBase owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// The road or junction this element belongs to; null for roads, junctions and network items.
        /// </summary>
        [Browsable(false)]
        public VMBase Owner { get; }

        public abstract string Name { get; set; }
    }
}
