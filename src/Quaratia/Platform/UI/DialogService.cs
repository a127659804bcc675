namespace Quaratia.Platform.UI
{
    /// <summary>
    /// Shows the file dialog that a FileDialogRequest describes, with the Windows Forms save dialog
    /// (as build C's ixjn.Fxjf does for its dialog infos), and writes the choice back.
    /// </summary>
    public class DialogService
    {
        private static readonly DialogService instance = new DialogService();

        public static DialogService GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// FileSaveRequest is the only kind of request; the cast throws for any other.
        /// </summary>
        public AxDialogResult Show(FileDialogRequest request)
        {
            var save = (FileSaveRequest)request;
            var dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.Filter = save.Filter;
            dialog.FilterIndex = save.FilterIndex;
            dialog.InitialDirectory = save.InitialDirectory;
            if (save.FileName != null)
                dialog.FileName = save.FileName;
            if (save.DefaultExt != null)
                dialog.DefaultExt = save.DefaultExt;
            if (save.Title != null)
                dialog.Title = save.Title;
            // FileName and FilterIndex are copied back even when the user cancels, so the caller
            // must check the result first.
            var result = (AxDialogResult)dialog.ShowDialog();
            save.FileName = dialog.FileName;
            save.FilterIndex = dialog.FilterIndex;
            dialog.Dispose();
            return result;
        }
    }
}
