namespace kgcm
{
    /// <summary>
    /// Base of the panels that edit one interaction action: holds the edited item and refills the
    /// panel from it whenever it is set. Build C's twin is jGp.oGD.
    /// </summary>
    public abstract class lgct<TTarget> : vUEa.oUEl
    {
        /// <summary>Fills the panel's fields from the edited item.</summary>
        protected abstract void tLKO();

        /// <summary>
        /// True while tLKO fills the fields, so change handlers do not write back to the item.
        /// </summary>
        protected bool egcZ;

        private TTarget target;

        public TTarget Wgce() => target;

        /// <summary>
        /// Holds back the item's action-changed events until disposed: with null they fire once
        /// when the scope ends, with false they are dropped. Null while no item is set.
        /// </summary>
        protected System.IDisposable sgcQ(bool? doFire = null) => (Wgce() as ggTZ.kgTX)?.Action?.TrapActionChanged(doFire);

        /// <summary>
        /// Setting the item always refills the panel, even when the same item is set again; the
        /// panel is enabled only while it has an item.
        /// </summary>
        public void Rgc0(TTarget value)
        {
            target = value;
            nO94(Wgce() != null);
            Refresh();
        }

        private void Refresh()
        {
            using (YVS5.dVSP.QVS4(SetUpdating, egcZ))
            using (sgcQ(false))
            {
                tLKO();
            }
        }

        private void SetUpdating(bool value)
        {
            egcZ = value;
        }
    }
}
