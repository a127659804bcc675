namespace xAo
{
    /// <summary>
    /// Base of the panels that edit one interaction action (build B): holds the edited item and
    /// refills the panel from it whenever it is set. Build C's twin is jGp.oGD, build A's
    /// kgcm.lgct.
    /// </summary>
    public abstract class HAa<TTarget> : sO9.UIBase
    {
        /// <summary>Fills the panel's fields from the edited item.</summary>
        protected abstract void QFwD();

        /// <summary>
        /// True while QFwD fills the fields, so change handlers do not write back to the item.
        /// </summary>
        protected bool tjNe;

        private TTarget target;

        protected HAa()
        {
        }

        protected HAa(Qw3.kwG content)
        {
            Content = content;
        }

        public TTarget BjNc() => target;

        /// <summary>
        /// Setting the item always refills the panel, even when the same item is set again; the
        /// panel is enabled only while it has an item.
        /// </summary>
        public void YjNI(TTarget value)
        {
            target = value;
            VYLW(BjNc() != null);
            Refresh();
        }

        private void Refresh()
        {
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdating), tjNe))
            {
                QFwD();
            }
        }

        private void SetUpdating(bool value)
        {
            tjNe = value;
        }
    }
}
