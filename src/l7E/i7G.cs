namespace l7E
{
    /// <summary>
    /// Build A's element that shows one row of the tree list SZF.TZL, tied to the row it shows;
    /// the virtual hooks default to doing nothing. Build B holds the same class as
    /// bV0.OwnedItem.
    /// </summary>
    public class i7G : XOFN.YOFg
    {
        private readonly fD0.rDe owner;

        public i7G(fD0.rDe owner)
        {
            this.owner = owner;
        }

        /// <summary>The row this element shows.</summary>
        public fD0.rDe h7t()
        {
            return this.owner;
        }

        /// <summary>Whether this element shows the given row.</summary>
        public bool eVxo(fD0.rDe row)
        {
            return this.owner == row;
        }

        /// <summary>Whether the row is expanded.</summary>
        protected bool i7m()
        {
            return this.owner.bLX2();
        }

        internal virtual void KLZN(global::Quaratia.Geometry.Vector2D a)
        {
        }

        internal virtual void nLZx(global::Quaratia.Geometry.Vector2D a)
        {
        }

        public virtual void XLZg(global::Quaratia.Geometry.Vector2D a)
        {
        }

        internal virtual void nLZr(global::Quaratia.Geometry.Vector2D a)
        {
        }

        internal virtual void BLZc(global::Quaratia.Geometry.Vector2D a)
        {
        }

        internal virtual void OLZV()
        {
        }

        public virtual void QLZI()
        {
        }

        public virtual void KLZy(xAkU.PAk1 a)
        {
        }

        /// <summary>The area the element claims; none by default.</summary>
        public virtual global::Geometry.Rect dLZ1()
        {
            return global::Geometry.Rect.Empty;
        }

        public virtual void bLZU(S18i.p18b a)
        {
        }

        internal virtual void lLZO()
        {
        }
    }
}
