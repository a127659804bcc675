namespace InteractionEditing.Window
{
    /// <summary>
    /// Base class for any window page.
    /// </summary>
    public class WindowPageBase : GN7z.hN7p
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected WindowPageBase(qsM.MsA dataContext, SIDp.xID2 caller, Quaratia.DocumentModel.Interaction.IxAction viewModel,
            NNRb.uNRj.hVsN moduleType = null)
            : base(dataContext, caller, viewModel, moduleType, false)
        {
            // The base is always given false for its last argument; moduleType defaults to null
            // when a page has no module.
            dLvA.DLvO.MTTr();
        }

        #endregion
    }
}
