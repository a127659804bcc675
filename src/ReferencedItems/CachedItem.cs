/*
 * Represents an item with two long values and two text fields. Static helpers turn a Guid string
 * into a lookup through FindById and manage a dictionary keyed by Guid that all instances share.
 * The static constructor creates that dictionary before any static member runs.
 */
using gzw;
using qoX;
using System;
using System.Collections.Generic;
using VxDz;

namespace ReferencedItems
{
	public class CachedItem : qzn
	{
		public long FirstValue;

		public long SecondValue;

		private string primaryText;

		private string secondaryText;

		private static readonly Dictionary<Guid, CachedItem> cache;

		[System.Runtime.CompilerServices.SpecialName]
		public string GetPrimaryText()
		{
			return primaryText;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetPrimaryText(string text)
		{
			primaryText = text;
		}

		public CachedItem(Guid firstId, Guid secondId)
			: base(firstId, secondId)
		{
			txDm.oWct5B();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string GetSecondaryText()
		{
			return secondaryText;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetSecondaryText(string text)
		{
			secondaryText = text;
		}

		public override string TypeName
		{
			get
			{
				return wxDc.FxDB.bJku(301596);
			}
		}

		public static CachedItem FromValue(object value, Dop source = null)
		{
			if (value == null)
			{
				return null;
			}
			Guid result;
			// A non-null value that is not a string throws on the cast, while a malformed Guid
			// string returns null.
			if (!Guid.TryParse((string)value, out result))
			{
				return null;
			}
			return FindById(result, source);
		}

		public static CachedItem FindById(Guid id, Dop source = null)
		{
			return null;
		}

		public static void ClearCache()
		{
			cache.Clear();
		}

		public static void RemoveFromCache(Guid id)
		{
			// Removing an id that is not in the cache does nothing.
			cache.Remove(id);
		}

		static CachedItem()
		{
			txDm.oWct5B();
			cache = new Dictionary<Guid, CachedItem>();
		}
	}
}
