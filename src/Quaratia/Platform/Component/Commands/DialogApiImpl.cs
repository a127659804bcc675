namespace Quaratia.Platform.Component.Commands
{
    /// <summary>
    /// Shows the file dialog that a file dialog command describes, with the Windows Forms dialogs
    /// (as build C's ixjn.Fxjf does for its dialog infos), and writes the choice back into it.
    /// </summary>
    public class DialogApiImpl
    {
        public static readonly DialogApiImpl Instance = new DialogApiImpl();

        public AxDialogResult DoShowDialog(FileDialogCommandBase command)
        {
            var open = command as OpenFileDialogCommand;
            if (open != null)
            {
                var dialog = new System.Windows.Forms.OpenFileDialog
                {
                    Filter = open.Filter,
                    FilterIndex = open.FilterIndex,
                    Multiselect = open.Multiselect
                };
                if (open.Title != null)
                    dialog.Title = open.Title;
                // Results are copied before the dialog closes so a FileOk handler can veto the
                // choice; setting its value keeps the dialog open.
                dialog.FileOk += (sender, args) =>
                {
                    if (open.Multiselect)
                        open.FileNames = dialog.FileNames;
                    else
                        open.FileName = dialog.FileName;
                    open.FilterIndex = dialog.FilterIndex;
                    var cancel = new h2J.VariableEventArgs(false);
                    open.OnFileOk(cancel);
                    args.Cancel = cancel.Value;
                };
                var result = (AxDialogResult)dialog.ShowDialog();
                dialog.Dispose();
                return result;
            }
            var save = (SaveFileDialogCommand)command;
            var saveDialog = new System.Windows.Forms.SaveFileDialog();
            saveDialog.Filter = save.Filter;
            saveDialog.FilterIndex = save.FilterIndex;
            saveDialog.InitialDirectory = save.InitialDirectory;
            if (save.FileName != null)
                saveDialog.FileName = save.FileName;
            if (save.DefaultExtension != null)
                saveDialog.DefaultExt = save.DefaultExtension;
            if (save.Title != null)
                saveDialog.Title = save.Title;
            // FileName and FilterIndex are copied back even when the user cancels, so the caller
            // must check the result first.
            var saveResult = (AxDialogResult)saveDialog.ShowDialog();
            save.FileName = saveDialog.FileName;
            save.FilterIndex = saveDialog.FilterIndex;
            saveDialog.Dispose();
            return saveResult;
        }
    }
}
