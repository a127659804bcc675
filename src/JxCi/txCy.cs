namespace JxCi
{
    /// <summary>
    /// What a save-file dialog shows and what the user chose (build C; the readable twin is
    /// Quaratia.Platform.Component.Commands.SaveFileDialogCommand): the title, the filter and
    /// its selected entry, the folder and file it starts with and the default extension. gWXf
    /// shows the dialog through the platform services, which write the chosen file name and
    /// filter entry back.
    /// </summary>
    public class txCy : kxCb.lxCR
    {
        private string title;
        private string filter;
        private int filterIndex;
        private string initialDirectory;
        private string fileName;
        private string defaultExtension;

        public txCy()
        {
            VxDz.txDm.oWct5B();
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Filter
        {
            get { return filter; }
        }

        /// <summary>
        /// Sets the filter from display names and patterns that alternate, e.g. "Text", "*.txt"
        /// gives "Text|*.txt".
        /// </summary>
        public void xWXF(params string[] namesAndExts)
        {
            filter = string.Join("|", namesAndExts);
        }

        /// <summary>The selected filter entry (1 for the first).</summary>
        public int CWXS()
        {
            return filterIndex;
        }

        public void aWXn(int value)
        {
            filterIndex = value;
        }

        /// <summary>The folder the dialog starts in.</summary>
        public string RWXL()
        {
            return initialDirectory;
        }

        public void rWXz(string value)
        {
            initialDirectory = value;
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>The extension added to a file name typed without one.</summary>
        public string KWAM()
        {
            return defaultExtension;
        }

        public void rWAy(string value)
        {
            defaultExtension = value;
        }

        /// <summary>
        /// Shows the dialog; the chosen file name and filter entry are written back even when the
        /// user cancels, so callers check the result first.
        /// </summary>
        public Quaratia.Platform.AxDialogResult gWXf()
        {
            return AppRuntime.AppHost.Services.VCtd(this);
        }
    }
}
