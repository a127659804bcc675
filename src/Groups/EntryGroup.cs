/*
 * Holds a named, switchable group of entries; the NSc.uSL list is created once and its reference
 * can't be replaced.
 */
namespace Groups
{
	#region Entry Group

	public class EntryGroup
	{
        #region Variable Storage

        private bool enabled;
        private readonly NSc.uSL entries;
        private string name;

        #endregion

        #region Properties

        public bool Enabled {
			get {
				return enabled;
			}
			set {
				enabled = value;
			}
		}
		public NSc.uSL Entries => entries; 
		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		#endregion

		#region Constructor
		public EntryGroup()
		{
            // Name starts empty rather than null, and Enabled starts false.
            entries = new NSc.uSL(); name = "";
        }

        #endregion
    }

	#endregion
}
