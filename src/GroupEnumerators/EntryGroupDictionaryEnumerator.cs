/*
 * Walks an EntryGroupDictionary with the inner Hashtable's enumerator taken at construction,
 * casting Key to string and Value to Groups.EntryGroup; Entry and Current pass through untyped.
 */
using System.Collections;

namespace GroupEnumerators
{
	#region Enumerator

	public class EntryGroupDictionaryEnumerator: IDictionaryEnumerator
	{
        #region Variable Storage

        private readonly IDictionaryEnumerator innerEnumerator;

        #endregion

        #region Constructor

        /// <summary>
        /// This constructor is internal, so code outside the assembly gets instances from
        /// EntryGroupDictionary.GetEnumerator.
        /// </summary>
        internal EntryGroupDictionaryEnumerator(GroupCollections.EntryGroupDictionary dictionary)
		{
			innerEnumerator = dictionary.InnerHash.GetEnumerator();
		}

        #endregion
        #region IDictionaryEnumerator Members

        public string Key => (string)innerEnumerator.Key;

        object IDictionaryEnumerator.Key => Key;

        public Groups.EntryGroup Value => (Groups.EntryGroup)innerEnumerator.Value;

        object IDictionaryEnumerator.Value => Value;

        public DictionaryEntry Entry => innerEnumerator.Entry; 
		public void Reset()
		{
			((IEnumerator)innerEnumerator).Reset();
		}

		/// <summary>
		/// Hashtable's enumerator throws InvalidOperationException if the table changes during
		/// enumeration.
		/// </summary>
		public bool MoveNext() => ((IEnumerator)innerEnumerator).MoveNext(); public object Current => ((IEnumerator)innerEnumerator).Current;

        #endregion
    }

	#endregion
}
