namespace Dialogs
{
    /// <summary>
    /// Provides facility for showing various dialog boxes to the user.
    /// </summary>
    public abstract class DialogService
    {
        #region Private methods

        /// <summary>
        /// Creates the dialog window that fits the view model.
        /// </summary>
        private static CNUY.lNUB CreateDialog(object viewModel, bool forceResize,
            bool isOkButtonEnabled, bool isTilePatternPath, object resolver)
        {
            // A forced resize always uses the McVG window, ignoring the other options and the
            // resolver.
            if (forceResize)
                return new ocVE.McVG((Accounts.LoginAccount)viewModel, false);

            // A view model whose GetLoginType() value is not the default gets the KglV window instead of the
            // standard wcIs window.
            if (((Accounts.LoginAccount)viewModel).GetLoginType() != default)
                return new hglI.KglV((Accounts.LoginAccount)viewModel);

            return new NcI9.wcIs((Accounts.LoginAccount)viewModel,
                isOkButtonEnabled, isTilePatternPath, (rVnT.aVnH)resolver);
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Shows the dialog box.
        /// </summary>
        public static Quaratia.Platform.AxDialogResult ShowDialog(object viewModel,
                bool forceResize = false, bool isOkButtonEnabled = false,
                bool isTilePatternPath = false)
        {
            rVnT.aVnH resolver = null;
            NcI9.wcIs window = null;

            // When this check holds no dialog is shown and None is returned.
            if (DebugTools.DebugSettings.Switch9)
            {
                return Quaratia.Platform.AxDialogResult.None;
            }

            resolver = eVaz.mVap.WV7Y<rVnT.aVnH>(ClientApp.AppHost.GetInstance().XLvX());
            CNUY.lNUB dialog = CreateDialog(viewModel,
                forceResize, isOkButtonEnabled, isTilePatternPath, resolver);
            var result = dialog.cNUw();
            window = dialog as NcI9.wcIs;
            if (window != null)
            {
                // If the standard window reports after closing that it needs resizing, the dialog
                // is shown again as a forced-resize window and that second result is returned.
                if (window.scyi())
                {
                    return CreateDialog(viewModel,
                        true, isOkButtonEnabled, isTilePatternPath, resolver).cNUw();
                }
            }

            // Otherwise the result of the first dialog stands.
            return result;
        }

        #endregion
    }
}
