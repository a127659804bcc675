namespace Quaratia.Platform.Configuration
{
    /// <summary>
    /// Represents an individual cloud library.
    /// </summary>
    public class CloudLibraryJs
    {
        private string shortcutValue;

        /// <summary>
        /// The id is an opaque string. It is not parsed into a number or Guid, so two ids compare
        /// as plain text.
        /// </summary>
        private string idValue;

        private string nameValue;

        /// <summary>
        /// The file type is free text. No set of allowed values is enforced by this class.
        /// </summary>
        private string fileTypeValue;

        /// <summary>
        /// Gets or sets the shortcut.
        /// </summary>
        public string shortcut
        {
            get
            {
                return this.shortcutValue;
            }

            set
            {
                this.shortcutValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public string id
        {
            get
            {
                return this.idValue;
            }

            set
            {
                this.idValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string name
        {
            get
            {
                return this.nameValue;
            }

            set
            {
                this.nameValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        public string fileType
        {
            get
            {
                return this.fileTypeValue;
            }

            set
            {
                this.fileTypeValue = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudLibraryJs"/> class.
        /// </summary>
        public CloudLibraryJs()
        {
        }
    }
}
