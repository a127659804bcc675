namespace IKm
{
    /// <summary>
    /// The view is the content of a child window (Ep3.kpV.Create puts it in the window's host and
    /// hands the window back through yyEZ; build A: qc50.hc5e.Vc5P); KKc.DKB opens, checks and
    /// closes it.
    /// </summary>
    public partial class vKw : GnV.JnP
    {
        private readonly Des.RepeaterView model;
        private Ep3.kpV window;

        public vKw(Des.RepeaterView model)
        {
            VxDz.txDm.oWct5B();
            this.model = model;
        }

        /// <summary>
        /// Records the child window the view is shown in.
        /// </summary>
        public void yyEZ(Ep3.kpV value)
        {
            window = value;
        }

        /// <summary>
        /// Whether the view is shown in an open window.
        /// </summary>
        public bool NyEo()
        {
            return window != null;
        }

        /// <summary>
        /// Refreshes the shown data when the client asks (KKc.DKB). Guess: the same refresh of the
        /// model's list editor that DKB runs after showing the view.
        /// </summary>
        public void xyEP()
        {
            model.Editor.YtxN();
        }

        /// <summary>
        /// Closes the window; the view is kept, so a later bCvn shows it again.
        /// </summary>
        public void Close()
        {
            Ep3.kpV shown = window;
            window = null;
            shown.CloseWindow();
        }
    }
}
