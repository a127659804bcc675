/*
 * Wraps a NSc.uSL's enumerator to hand out elements typed as sSt.fSD; every member forwards to the
 * one enumerator taken at construction.
 */
using System.Collections;

namespace Entries
{
	#region Enumerator

	public class EntryEnumerator: IEnumerator
	{
		#region Variable Storage

		private readonly IEnumerator enumerator;
		private readonly IEnumerable source;

		#endregion

		#region Constructor

		public EntryEnumerator(NSc.uSL entries)
		{
			source = entries; enumerator = source.GetEnumerator();
		}
		#endregion

		#region IEnumerator Members

		/// <summary>
		/// The cast runs on each read, so an element that isn't an sSt.fSD throws
		/// InvalidCastException here, not in MoveNext.
		/// </summary>
		public sSt.fSD Current => (sSt.fSD)enumerator.Current;
		object IEnumerator.Current => enumerator.Current;
		public bool MoveNext() => enumerator.MoveNext();
		bool IEnumerator.MoveNext() => enumerator.MoveNext();
		public void Reset()
		{
			enumerator.Reset();
		}
		void IEnumerator.Reset()
		{
			enumerator.Reset();
		}

		#endregion
	}

	#endregion
}
