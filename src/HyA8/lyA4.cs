namespace HyA8
{
    /// <summary>
    /// Build A's diagram that a widget owns (a repeater's item diagram, a panel's state diagram):
    /// it has no page of its own and sits where its owner widget sits. Build B holds the same
    /// class as E9l.U9j.
    /// </summary>
    public abstract class lyA4 : SIDp.xID2
    {
        protected lyA4(cOam.GOad package, System.Guid id) : base(package, id)
        {
        }

        /// <summary>The widget that owns this diagram, or null while it is detached.</summary>
        public abstract eI6b.FI6j pL6W();

        /// <summary>The diagram that holds the owner widget, or null without an owner.</summary>
        public SIDp.xID2 zyAp()
        {
            eI6b.FI6j owner = pL6W();
            return owner == null ? null : owner.OI4z();
        }

        /// <summary>The owner's location in the diagram that holds it.</summary>
        public global::Quaratia.Geometry.Vector2D CyMx()
        {
            return pL6W().LocationInDiagram;
        }

        /// <summary>The owner's offset up to containingRepeaterInstance (see eI6b.FI6j.FLRY).</summary>
        public global::Quaratia.Geometry.Vector2D FLRY(SIDp.xID2 containingRepeaterInstance = null)
        {
            return pL6W().FLRY(containingRepeaterInstance);
        }

        /// <summary>
        /// Where this diagram's origin lies in the editor's diagram: the owner's location summed
        /// through all its owners. A detached diagram lies at the origin.
        /// </summary>
        public virtual global::Quaratia.Geometry.Vector2D jL6X()
        {
            eI6b.FI6j owner = pL6W();
            return owner == null ? global::Quaratia.Geometry.Vector2D.Zero : owner.eI4Z();
        }
    }
}
