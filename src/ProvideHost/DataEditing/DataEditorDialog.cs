/*
 * Hosts a view model in a dialog. Two exact key combinations start view model actions before the
 * usual key handling, and each input event goes to the base dialog first and then to the view
 * model.
 */
namespace ProvideHost.DataEditing
{
    /// <summary>
    /// A dialog that hosts a data view model and passes key and input events on to it.
    /// </summary>
    public class DataEditorDialog : CNUY.lNUB
    {
        #region Private fields

        private readonly igaX.dgaW viewModel;

        #endregion
        #region Public properties

        /// <summary>
        /// Returns what the view model's tgDt gives on each read; nothing is cached here.
        /// </summary>
        public RIkh.WIkm Data
        {
            get
            {
                return this.viewModel.tgDt();
            }
        }

        #endregion
        #region Public methods

        // See the comment in the base class.
        protected internal override void OL0r(S18i.p18b e)
        {
            Quaratia.Constants.AxKeys key = e.Q18m();

            // Equality matches only this exact flag combination; a key with extra flags, or only
            // some of them, gets just the base handling.
            if (key == (Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed
                | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete
                | Quaratia.Constants.AxKeys.Control))
            {
                this.viewModel.EgkH();
            }
            else if (key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.U
                | Quaratia.Constants.AxKeys.Control))
            {
                this.viewModel.sgkj();
            }

            base.OL0r(e);
        }

        protected internal override void GLaE(j1J6.r1JR e)
        {
            while (true)
            {
                base.GLaE(e);

                this.viewModel.nUXR(e);
                break;
            }
        }

        #endregion
    }
}
