using System;
using System.Collections.Generic;

namespace DxCS
{
    /// <summary>
    /// What an open-file dialog shows and what the user chose (build C; the readable twin is
    /// Quaratia.Platform.Component.Commands.OpenFileDialogCommand): the filter and its selected
    /// entry, whether several files may be chosen, and the chosen file or files. gWXf shows the
    /// dialog through the platform services; before the dialog closes they write the choice back
    /// and raise FileOk, whose handlers can keep the dialog open by setting the args' Value.
    /// </summary>
    public class ixCM : kxCb.lxCR
    {
        private string filter;
        private int filterIndex;
        private bool multiselect;
        private IEnumerable<string> fileNames;
        private string fileName;
        private string initialDirectory;

        public ixCM()
        {
            VxDz.txDm.oWct5B();
        }

        public event EventHandler<h2J.VariableEventArgs> FileOk;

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

        /// <summary>Whether several files may be chosen.</summary>
        public bool pWAW()
        {
            return multiselect;
        }

        /// <summary>Stores the chosen files of a multiple choice.</summary>
        public void VWAq(IEnumerable<string> value)
        {
            fileNames = value;
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>The folder the dialog starts in.</summary>
        public string InitialDirectory
        {
            get { return initialDirectory; }
            set { initialDirectory = value; }
        }

        /// <summary>
        /// Raises FileOk; with no handler nothing happens.
        /// </summary>
        public void AWAm(h2J.VariableEventArgs e)
        {
            EventHandler<h2J.VariableEventArgs> handler = FileOk;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public Quaratia.Platform.AxDialogResult gWXf()
        {
            return AppRuntime.AppHost.Services.VCtd(this);
        }
    }
}
