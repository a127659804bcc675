/*
 * Extension methods here convert between ValueList, an xO6V that wraps a list of xO6V elements,
 * and plain sequences of Guids, scalars, RORG references, pO6L package values and key/value pairs.
 * Helpers taking object cast it to ValueList, or to DOKO in GetOrAdd, so passing any other type
 * throws InvalidCastException. ToPairList and AddPairs share a flat layout of alternating keys and
 * values. The rest of the file holds store lookup-or-create, a two-Guid key with value equality,
 * event arguments and an entry type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cOam;
using DO63;
using DocumentModel.Entries;
using eOKA;
using jO6I;
using QOuy;
using UO6F;
using wORE;
using YOPF;

namespace ValueModel.Extensions
{
	public static class ValueListExtensions
	{
		/// <summary>
		/// The cast runs when this is called, so a wrong type fails at once; the selector runs only
		/// as the result is enumerated.
		/// </summary>
		public static IEnumerable<T> SelectValues<T>(this object list, Func<xO6V, T> selector)
		{
			return ((ValueList)list).Select(selector);
		}

		public static ValueList ToReferenceList(this IEnumerable<RORG> items)
		{
			return new ValueList(items.Select(item => new InternalObjectReference(item)));
		}

		public static IEnumerable<T> SelectReferences<T>(this object list) where T : RORG
		{
			return ((ValueList)list).Select(value => value.wO6y<T>());
		}

		public static IEnumerable<T> ResolveReferences<T>(this IEnumerable<xO6V> values) where T : RORG
		{
			return values.Select(value => value.wO6y<T>());
		}

		public static ValueList ToIdList(this IEnumerable<Guid> ids)
		{
			return new ValueList(ids.Select(id => new TO6Y(id)));
		}

		public static List<Guid> ToGuidList(this object list)
		{
			return ((ValueList)list).Select(id => id.XO6U()).ToList();
		}

		/// <summary>
		/// Each pair becomes two consecutive elements: the key wrapped by mOPL.Create, then a
		/// reference to the value. For example, two pairs give the four elements k1, r1, k2, r2.
		/// </summary>
		public static ValueList ToPairList<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> pairs) where TValue : RORG
		{
			ValueList valueList = new ValueList();
			using (IEnumerator<KeyValuePair<TKey, TValue>> enumerator = pairs.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<TKey, TValue> current = enumerator.Current;
					valueList.Add(new xO6V[]
					{
						mOPL.Create(current.Key),
						new InternalObjectReference(current.Value)
					});
				}
			}
			return valueList;
		}

		public static void AddPairs<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, object list) where TValue : RORG
		{
			ValueList valueList = (ValueList)list;
			// Steps by two, reading the key at i and the value at i + 1, matching ToPairList's
			// layout. An odd count makes valueList[i + 1] throw ArgumentOutOfRangeException, and a
			// repeated key makes Dictionary.Add throw ArgumentException.
			for (int i = 0; i < valueList.Count; i += 2)
			{
				dictionary.Add((TKey)((mOPL)valueList[i]).NOP9(), valueList[i + 1].wO6y<TValue>());
			}
		}

		public static ValueList ToScalarList<T>(this IEnumerable<T> items)
		{
			return new ValueList(items.Select(item => mOPL.Create(item)));
		}

		public static IEnumerable<T> MapValues<T>(this object list, Func<xO6V, T> selector)
		{
			return ((ValueList)list).Select(scalar => selector(scalar));
		}

		public static T[] MapToArray<T>(this object list, Func<xO6V, T> selector)
		{
			// The array is sized from Count up front, and the selector runs eagerly once per
			// element in index order, unlike the lazy MapValues.
			T[] array = new T[((ValueList)list).Count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = selector(((ValueList)list)[i]);
			}
			return array;
		}

		public static ValueList ToPackageList(this IEnumerable<Guid> ids, Func<Guid, string> getName)
		{
			return new ValueList(ids.Select(id => new pO6L(id, getName(id))));
		}

		public static IEnumerable<Guid> GetPackageIds(this object list)
		{
			// Every element must be a pO6L, such as those ToPackageList builds; any other element
			// throws InvalidCastException during enumeration.
			return ((ValueList)list).Select(packageId => ((pO6L)packageId).Value);
		}
	}
}

namespace ValueModel
{
	public class ValueList : xO6V, IEnumerable<xO6V>, IEnumerable
	{
		private readonly List<xO6V> values;

		public ValueList()
		{
			this.values = new List<xO6V>();
		}

		public ValueList(IEnumerable<xO6V> a)
		{
			// The List constructor copies the sequence, so later changes to the source do not
			// reach this list.
			this.values = new List<xO6V>(a);
		}

		public ValueList(params xO6V[] values)
		{
			this.values = new List<xO6V>(values);
		}

		public xO6V this[int index]
		{
			get
			{
				return this.values[index];
			}
		}

		public int Count
		{
			get
			{
				return this.values.Count;
			}
		}

		public IEnumerator<xO6V> GetEnumerator()
		{
			return this.values.GetEnumerator() as IEnumerator<xO6V>;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.values.GetEnumerator();
		}

		public void Append(xO6V value)
		{
			this.values.Add(value);
		}

		public void Add(xO6V item)
		{
			this.values.Add(item);
		}

		public void Add(params xO6V[] items)
		{
			this.values.AddRange(items);
		}

		public void Add(IEnumerable<xO6V> items)
		{
			this.values.AddRange(items);
		}
	}
}

namespace DocumentModel.Extensions
{
	public static class StoreExtensions
	{
		public static GOad GetOrAdd(this object store, Guid key, Guid subKey = default, GOad template = null)
		{
			GOad entry;
			// A null result from the indexer means no entry exists for this key pair; only then is
			// tL66 called with the template, and its result is returned without a second lookup.
			if ((entry = ((eOKA.DOKO)store)[key, subKey]) == null)
			{
				entry = ((eOKA.DOKO)store).tL66(key, subKey, template);
			}
			return entry;
		}
	}
}

namespace DocumentModel.Keys
{
	public struct CompositeKey
	{
		private readonly Guid key;

		public readonly Guid Key
		{
			get
			{
				return this.key;
			}
		}

		public readonly Guid SubKey
		{
			get
			{
				return this.subKey;
			}
		}

		/// <summary>
		/// subKey defaults to Guid.Empty, so a key-only CompositeKey equals one built with an
		/// explicit empty subKey.
		/// </summary>
		public CompositeKey(Guid key, Guid subKey = default)
		{
			this.key = key;
			this.subKey = subKey;
		}

		public static bool operator ==(CompositeKey a, CompositeKey b)
		{
			return EqualityComparer<Guid>.Default.Equals(a.Key, b.Key) && EqualityComparer<Guid>.Default.Equals(a.SubKey, b.SubKey);
		}

		public static bool operator !=(CompositeKey a, CompositeKey b)
		{
			return !(a == b);
		}

		public bool Equals(CompositeKey other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			// Null, or a boxed value of any other type, gives false; otherwise the value is
			// unboxed and compared field by field.
			return obj != null && obj is CompositeKey && this.Equals((CompositeKey)obj);
		}

		public override int GetHashCode()
		{
			// Multiplies the Key hash by 397 and XORs in the SubKey hash. Equal keys give equal
			// hashes, which keeps hashing consistent with ==.
			return this.Key.GetHashCode() * 397 ^ this.SubKey.GetHashCode();
		}

		private readonly Guid subKey;
	}
}

namespace DocumentModel.Events
{
	public class EntryEventArgs : EventArgs
	{
		private readonly Guid key;

		private readonly Entry entry;

		private readonly IEnumerable<KeyValuePair<Guid, Entry>> entries;

		public Guid Key
		{
			get
			{
				return this.key;
			}
		}

		public Entry Entry
		{
			get
			{
				return this.entry;
			}
		}

		public IEnumerable<KeyValuePair<Guid, Entry>> Entries
		{
			get
			{
				return this.entries;
			}
		}

		public EntryEventArgs(Guid key, Entry entry, IEnumerable<KeyValuePair<Guid, Entry>> entries)
		{
			this.key = key;
			this.entry = entry;
			// ToList enumerates the source once here and stores a snapshot, so handlers see the
			// entries as they were when the event was built.
			this.entries = entries.ToList<KeyValuePair<Guid, Entry>>();
		}
	}
}

namespace DocumentModel.Entries
{
	public class Entry
	{
		private GOad current;

		private readonly Dictionary<Guid, GOad> items;

		public GOad Current
		{
			get
			{
				return this.current;
			}
			set
			{
				this.current = value;
			}
		}

		public Dictionary<Guid, GOad> Items
		{
			get
			{
				return this.items;
			}
		}
	}
}
