using Quaratia.Platform;

namespace Quaratia.Platform.Utilities {
    /// <summary>
    /// Settings for a file open dialog.
    /// Use SetFilter to set up an extension based set to 
    /// screen the user of files that can be imported
    /// </summary>
    public class OpenFileDialog : EnumFilter 
    {
        private string _initialDirectory;
        private string _fileName;
        private string _defaultExtension;

        public string InitialDirectory
        {
            get { return _initialDirectory; }
            set { _initialDirectory = value; }
        }

        public string FileName 
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Plain storage; nothing here checks the value against the filter.
        /// </summary>
        public string DefaultExtension
        {
            get { return _defaultExtension; }
            set { _defaultExtension = value; }
        }
    }
}
