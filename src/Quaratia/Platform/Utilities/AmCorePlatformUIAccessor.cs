namespace Quaratia.Platform.Utilities
{
    /// <summary>
    /// Shows the file dialogs that EnumFilter settings describe, with the Windows Forms open dialog
    /// (as build C's ixjn.Fxjf does for its dialog infos), and writes the choice back.
    /// </summary>
    public class AmCorePlatformUIAccessor
    {
        private static readonly AmCorePlatformUIAccessor accessor = new AmCorePlatformUIAccessor();

        public static AmCorePlatformUIAccessor GetCorePlatformUIAccessor()
        {
            return accessor;
        }

        /// <summary>
        /// OpenFileDialog is the only kind of settings; the cast throws for any other.
        /// </summary>
        public AxDialogResult ShowFileDialog(EnumFilter filter)
        {
            var settings = (OpenFileDialog)filter;
            var dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = settings.Filter;
            dialog.FilterIndex = settings.DefaultSelectionIndex;
            dialog.InitialDirectory = settings.InitialDirectory;
            if (settings.FileName != null)
                dialog.FileName = settings.FileName;
            if (settings.DefaultExtension != null)
                dialog.DefaultExt = settings.DefaultExtension;
            if (settings.Title != null)
                dialog.Title = settings.Title;
            // The file name and filter index are copied back even when the user cancels, so the
            // caller must check the result first.
            var result = (AxDialogResult)dialog.ShowDialog();
            settings.FileName = dialog.FileName;
            settings.DefaultSelectionIndex = dialog.FilterIndex;
            dialog.Dispose();
            return result;
        }
    }
}
