/*
 * Stores qzn holders per context Guid. Each context is an Entry whose izk carries a main holder
 * and holders keyed by package Guid, plus an izk for each other key it has borrowed from. Entries
 * live both in the bl0 cache, for keyed access, and in the brh list, which lookups scan in order.
 * Kmtb and bmt8 create entries and set the current one; Dmt9, SetCore and zCY7 copy holders into
 * that current entry, so current must be set before them. The callback attached to the cache drops
 * the entry from the list and raises CollectionChanged when no remaining entry still holds its
 * key.
 */
using System;
using System.Collections.Generic;
using GzJ;
using gzw;
using hzV;
using Jr9;
using Lg5;
using lzI;
using Nlc;
using pxdB;
using pzN;
using Rln;
using szl;
using Wgh;
using wxHC;
using YgM;

namespace fzY
{
	public class AzF : xz1, IDisposable
	{
		private readonly bl0<Guid, Entry> cache;

		/// <summary>
		/// The same entries as the cache, scanned in order by Dmt9 and ContainsKey, so the first
		/// match wins.
		/// </summary>
		private readonly brh<Entry> entries;

		private readonly Func<CzP, qzn, qzn> traceCallback;

		/// <summary>
		/// True from bmt8 until its returned object is disposed, while current is in neither the
		/// cache nor the list.
		/// </summary>
		private bool isBatching;

		private Entry current;

		/// <summary>
		/// Pairs that zCY7 is resolving, used to stop a pair from resolving itself again.
		/// </summary>
		private readonly Stack<CzP> resolving;

		public new event EventHandler<Nz3> CollectionChanged;

		private void OnCollectionChanged(Nz3 args)
		{
			// Copied to a local so that a handler removed between the check and the call cannot
			// make it null.
			EventHandler<Nz3> handler = this.CollectionChanged;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		public AzF(int size = 10, Func<CzP, qzn, qzn> traceCallback = null, Func<CzP, IxHT> delegateCollector = null)
		{
			this.resolving = new Stack<CzP>();
			this.cache = new bl0<Guid, Entry>(size, null, false);
			this.cache.kTRP(delegate(object _, glY<Guid, Entry> args)
			{
				Entry value = args.Value;
				this.entries.Remove(args.Value);
				// Runs after the list removal, so only the other entries are checked.
				if (!this.ContainsKey(args.Key, default(Guid), false))
				{
					// Only borrowed packages that no remaining entry holds are reported. For
					// example, if removed A borrowed B and C and entry D still holds C, only B is
					// listed.
					List<KeyValuePair<Guid, izk>> changedPackages = zgc.ITqD(zgc.bTuF(value.Packages, new igb<KeyValuePair<Guid, izk>, bool>((KeyValuePair<Guid, izk> a) => !this.ContainsKey(a.Key, default(Guid), false))));
					this.OnCollectionChanged(new Nz3(args.Key, args.Value.Value, changedPackages));
				}
			});
			this.entries = new brh<Entry>();
			this.traceCallback = traceCallback;
		}

		/// <summary>
		/// Creates the entry on the first use of contextId and otherwise updates it; either way the
		/// entry becomes current.
		/// </summary>
		public void Kmtb(Guid contextId, Guid packageId, qzn packageHolder)
		{
			Entry entry = this.cache[contextId];
			if (entry == null)
			{
				izk package = new izk();
				// An empty packageId stores the holder as the main one, not under Guid.Empty.
				if (packageId == Guid.Empty)
				{
					package.AmtK(packageHolder);
				}
				else
				{
					package.tmtG()[packageId] = packageHolder;
				}
				entry = new Entry(contextId, package);
				this.entries.Add(entry);
				this.cache[contextId] = entry;
			}
			else if (packageHolder.IsSubPackage)
			{
				// For an existing entry, IsSubPackage, not packageId, decides between the keyed
				// slot and the main holder.
				entry.Value.tmtG()[packageId] = packageHolder;
			}
			else
			{
				entry.Value.AmtK(packageHolder);
			}
			this.current = entry;
		}

		public void Clear()
		{
			// The keys are snapshotted because RemoveKeys changes the cache.
			List<Guid> objA = zgc.ITqD(this.cache.bTRR());
			this.RemoveKeys(objA);
			this.entries.Clear();
			this.cache.Clear();
			this.current = null;
		}

		public void gmtD(Guid packageId)
		{
			List<Guid> objA = zgc.aTu2(zgc.ITqD(this.cache.bTRR()), new igb<Guid, bool>((Guid key) => key == packageId));
			this.RemoveKeys(objA);
			// current is read without a null check, so an entry must already be current.
			if (this.current.Key != packageId)
			{
				this.current = null;
			}
		}

		public void Bmt7(IEnumerable<Guid> keys)
		{
			List<Guid> list = zgc.ITqD(keys);
			// When zgc.prs holds for the list, everything is cleared.
			if (zgc.prs(list))
			{
				this.Clear();
			}
			else
			{
				List<Guid> objA = zgc.aTu2(zgc.ITqD(this.cache.bTRR()), new igb<Guid, bool>(list.Contains));
				this.RemoveKeys(objA);
			}
			// current survives only if its key was among the keys passed in, which are the ones kept.
			if (this.current != null && !list.Contains(this.current.Key))
			{
				this.current = null;
			}
		}

		private void RemoveKeys(IEnumerable<Guid> removedItems)
		{
			IEnumerator<Guid> enumerator = removedItems.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Guid current = enumerator.Current;
					Entry value = this.cache[current];
					// Removed from the list before the cache, so a cache callback no longer sees
					// this entry through ContainsKey.
					this.entries.Remove(value);
					this.cache.Remove(current);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}

		/// <summary>
		/// Disposing the result stores packageHolder[0] as the main holder, publishes current to
		/// both stores and ends the batch.
		/// </summary>
		public IDisposable bmt8(Guid key, Guid packagePath, qzn[] packageHolder)
		{
			this.isBatching = true;
			this.current = new Entry(key, new izk());
			return new Disposables.DisposableAction(new Ogg(delegate
			{
				this.current.Value.AmtK(packageHolder[0]);
				this.entries.Add(this.current);
				this.cache[key] = this.current;
				this.isBatching = false;
			}), null);
		}

		public qzn this[Guid key, Guid packageId = default(Guid)]
		{
			get
			{
				return this.Dmt9(key, packageId, false);
			}
			set
			{
				this.SetCore(key, packageId, value);
			}
		}

		/// <summary>
		/// When key is current's own key, the holder goes under packagePath, even an empty one.
		/// Otherwise it goes into current's izk for key, which is created on demand.
		/// </summary>
		private void SetCore(Guid key, Guid packagePath, qzn packageHolder)
		{
			if (this.current.Key == key)
			{
				this.current.Value.tmtG()[packagePath] = packageHolder;
				return;
			}
			izk package = zgc.jT4N<Guid, izk>(this.current.Packages, key, null);
			if (package == null)
			{
				package = new izk();
				this.current.Packages[key] = package;
			}
			if (packagePath == Guid.Empty)
			{
				package.AmtK(packageHolder);
			}
			else
			{
				package.tmtG()[packagePath] = packageHolder;
			}
		}

		/// <summary>
		/// Search order: current's main holder while batching, then entries with this key, then
		/// current's borrowed package while batching, then packages borrowed by any entry. The
		/// first non-null result wins.
		/// </summary>
		public qzn Dmt9(Guid key, Guid packageId = default(Guid), bool autoSave = false)
		{
			qzn qzn = null;
			IEnumerator<Entry> enumerator;
			if (this.isBatching && this.current.Key.Equals(key) && packageId == Guid.Empty)
			{
				qzn = this.current.Value.Pmt1();
			}
			else
			{
				enumerator = this.entries.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						Entry current = enumerator.Current;
						// A matching entry without the holder does not stop the scan, so a later
						// entry with the same key can still supply it.
						if (current.Key == key)
						{
							if (packageId == Guid.Empty)
							{
								qzn = current.Value.Pmt1();
							}
							else
							{
								qzn = zgc.jT4N<Guid, qzn>(current.Value.tmtG(), packageId, null);
							}
							if (qzn != null)
							{
								break;
							}
						}
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
			}
			if (this.isBatching && qzn == null)
			{
				izk izk = zgc.jT4N<Guid, izk>(this.current.Packages, key, null);
				if (izk != null)
				{
					qzn = ((packageId == Guid.Empty) ? izk.Pmt1() : zgc.jT4N<Guid, qzn>(izk.tmtG(), packageId, null));
				}
			}
			if (qzn == null)
			{
				enumerator = this.entries.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						izk izk2 = zgc.jT4N<Guid, izk>(enumerator.Current.Packages, key, null);
						if (izk2 != null)
						{
							qzn = ((!(packageId == Guid.Empty)) ? zgc.jT4N<Guid, qzn>(izk2.tmtG(), packageId, null) : izk2.Pmt1());
						}
						if (qzn != null)
						{
							break;
						}
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
			}
			// With autoSave, Kmtb makes the key's own entry current. Otherwise the holder is
			// copied into current. For example, if current is A and B is found, A.Packages[B]
			// receives it, and ContainsKey(B) will then find it there too.
			if (qzn != null)
			{
				if (autoSave)
				{
					this.Kmtb(key, packageId, qzn);
				}
				else if (this.current.Key != key)
				{
					izk izk3 = zgc.jT4N<Guid, izk>(this.current.Packages, key, null);
					if (izk3 == null)
					{
						izk3 = new izk();
						this.current.Packages[key] = izk3;
					}
					if (packageId == Guid.Empty)
					{
						izk3.AmtK(qzn);
					}
					else
					{
						izk3.tmtG()[packageId] = qzn;
					}
				}
			}
			return qzn;
		}

		public bool ContainsKey(Guid key, Guid packageId = default(Guid), bool checkMaxLevel = false)
		{
			if (this.isBatching && this.current.Packages.ContainsKey(key) && (packageId == Guid.Empty || this.current.Packages[key].tmtG().ContainsKey(packageId)))
			{
				return true;
			}
			IEnumerator<Entry> enumerator = this.entries.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Entry current = enumerator.Current;
					if (current.Key.Equals(key))
					{
						// With checkMaxLevel set, entries keyed by key are skipped, so only
						// borrowed packages count.
						if (checkMaxLevel)
						{
							continue;
						}
						// Returns at the first entry with this key, even when the result is false,
						// without checking later entries.
						return packageId == Guid.Empty || current.Value.tmtG().ContainsKey(packageId);
					}
					if (current.Packages.ContainsKey(key))
					{
						if (packageId != Guid.Empty && !current.Packages[key].tmtG().ContainsKey(packageId))
						{
							continue;
						}
						return true;
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return false;
		}

		public qzn zCY7(Guid key, Guid packageId = default(Guid), qzn parentHolder = null)
		{
			CzP item = new CzP(key, packageId);
			// A pair already being resolved returns null, which ends recursion through the
			// callback.
			if (this.resolving.Contains(item))
			{
				return null;
			}
			qzn result;
			try
			{
				this.resolving.Push(item);
				qzn resolved = this.traceCallback(item, parentHolder);
				if (resolved != null)
				{
					this.SetCore(key, packageId, resolved);
				}
				result = resolved;
			}
			finally
			{
				// The pair is popped even if the callback throws.
				this.resolving.Pop();
			}
			return result;
		}

		/// <summary>
		/// As an iterator, the cache lookup runs on the first enumeration. It yields the main
		/// holder, then each borrowed package's main holder.
		/// </summary>
		public IEnumerable<qzn> fmtH(Guid key)
		{
			Entry entry = this.cache[key];
			yield return entry.Value.Pmt1();
			foreach (KeyValuePair<Guid, izk> package in entry.Packages)
			{
				yield return package.Value.Pmt1();
			}
		}

		public IPackage DCYw(Guid key, Guid packageId = default(Guid))
		{
			// Passes this store, key and packageId to czr.bmtW.
			return (IPackage)czr.bmtW(this, key, packageId, null);
		}

		/// <summary>
		/// Releases nothing; the cache and list keep their entries.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Packages holds, for each other key, the izk that the store copied into this context.
		/// </summary>
		private class Entry
		{
			private readonly Guid key;

			private readonly izk value;

			private readonly Dictionary<Guid, izk> packages;

			public Entry(Guid key, izk value)
			{
				this.value = value;
				this.key = key;
				this.packages = new Dictionary<Guid, izk>();
			}

			public Guid Key
			{
				get
				{
					return this.key;
				}
			}

			public izk Value
			{
				get
				{
					return this.value;
				}
			}

			public Dictionary<Guid, izk> Packages
			{
				get
				{
					return this.packages;
				}
			}
		}
	}
}
