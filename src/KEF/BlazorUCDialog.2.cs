using Quaratia.Platform;

namespace KEF
{
    /// <summary>
    /// The rest of BlazorUCDialog (see BlazorUCDialog.cs): the members that need what mEc.hEL does
    /// not declare yet (FocusOwner, the twin of build C's k4c.Whpf, and TypeName) and the store of
    /// remembered window bounds, which this build does not declare yet (DialogStateStore stands for
    /// it; builds A and C have ClientSettings.FAY/nA3 and pdN.Yd3.tsK/nsQ).
    /// </summary>
    public partial class BlazorUCDialog
    {
        public override AxDialogResult mFEN()
        {
            // The button row is created before the modal loop starts, so that UpdateTitleBar has a
            // control to apply AllowClose and TitleBarVisible to.
            if (this.HasTitleBar && this.Window != null && this.Window.g7N1() == null)
            {
                this.Window.T7NY();
            }
            AxDialogResult axDialogResult = base.mFEN();
            // This runs after base.mFEN returns, once the dialog is closed.
            if (this.RestoreFocusOnClose && this.IsOwned)
            {
                this.Window.FocusOwner();
            }
            return axDialogResult;
        }

        /// <summary>
        /// State is keyed by the window's type name, so every dialog using the same window type
        /// shares one remembered state. KFEE uses the same key.
        /// </summary>
        public override DrxM.prxs uFEw()
        {
            return DialogStateStore.Load(this.Window.TypeName);
        }

        public override void KFEE(DrxM.prxs state)
        {
            DialogStateStore.Save(this.Window.TypeName, state);
        }
    }
}
