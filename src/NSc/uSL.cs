using System.Collections;

namespace NSc
{
	/// <summary>
	/// The entries of a group (sSt.fSD items), read back through Entries.EntryEnumerator.
	/// </summary>
	public class uSL : CollectionBase
	{
		public Entries.EntryEnumerator pjwd()
		{
			return new Entries.EntryEnumerator(this);
		}
	}
}
