namespace nQS
{
    /// <summary>
    /// The view of one row of an element tree (fQd.wQx): a control bound to its element. The tree
    /// forwards pointer events to the row under the pointer through the hooks below, in row
    /// coordinates; they do nothing unless a row type handles them.
    /// </summary>
    public abstract class jQM : GnV.JnP
    {
        private readonly tQX.ElementBase element;

        protected jQM(tQX.ElementBase a)
        {
            VxDz.txDm.oWct5B();
            element = a;
        }

        /// <summary>The element this row shows.</summary>
        public tQX.ElementBase Aes()
        {
            return element;
        }

        /// <summary>The area of the row's text, where a click starts editing; empty here (B's OwnedItem.TFmD).</summary>
        public virtual gxqi.Qxqy tCRO()
        {
            return gxqi.Qxqy.rWyH;
        }

        /// <summary>Lays the row out again after its place or the tree's width changed; nothing here (B's OwnedItem.oFml).</summary>
        public virtual void PCRH()
        {
        }

        /// <summary>A left press on the row.</summary>
        internal virtual void VCRx(global::Geometry.Vector2D a)
        {
        }

        /// <summary>A press with another button than the left one.</summary>
        public virtual void KCRy(global::Geometry.Vector2D a)
        {
        }

        /// <summary>The release of a press that started on this row.</summary>
        internal virtual void pCRG(global::Geometry.Vector2D a)
        {
        }

        /// <summary>A double click on the row.</summary>
        internal virtual void ECRE(global::Geometry.Vector2D a)
        {
        }

        /// <summary>The pointer moved over the row.</summary>
        internal virtual void mCRh(global::Geometry.Vector2D a)
        {
        }

        /// <summary>The pointer left the row.</summary>
        internal virtual void GCRd()
        {
        }

        /// <summary>The row is about to be removed from the tree and disposed.</summary>
        internal virtual void aCRm()
        {
        }
    }
}
