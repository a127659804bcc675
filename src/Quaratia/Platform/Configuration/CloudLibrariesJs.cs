namespace Quaratia.Platform.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents cloud libraries.
    /// </summary>
    public class CloudLibrariesJs
    {
        /// <summary>
        /// The getter hands out this same list instance. Callers that add or remove entries change
        /// the contents of this object directly.
        /// </summary>
        private List<CloudLibraryJs> libraries;

        /// <summary>
        /// Gets or sets a list of default libraries.
        /// </summary>
        public List<CloudLibraryJs> defaultLibraries
        {
            get
            {
                return this.libraries;
            }

            // Assigning null replaces the list created in the constructor. After that, readers of
            // defaultLibraries get null.
            set
            {
                this.libraries = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudLibrariesJs"/> class.
        /// </summary>
        public CloudLibrariesJs()
        {
            // Starts as an empty list rather than null. An object built without input therefore
            // reports zero libraries instead of failing on enumeration.
            this.libraries = new List<CloudLibraryJs>();
        }
    }
}
