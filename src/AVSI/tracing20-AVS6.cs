/*
 * Keeps a static current key string and a stack of saved keys that all kVS9 values share, and uses
 * them to pick per-key entries in each value's override maps. mVS1, hVSU and rVSO each change the
 * key or stack and return a dVSP whose Dispose restores the earlier state, so these scopes should
 * be disposed in reverse order of creation. A kVS9 holds a base value and a stack of override ids,
 * and Value reads or writes either the base or the entry for the top id and the current key. HVuc
 * gathers disposables so they can be disposed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AVSI;
using bVak;
using dLvA;
using eVaz;
using KVZ4;
using LVaf;
using rVaK;
using YVS5;

namespace AVSI
{
	public class pVSV
	{
		private static string currentKey;
		protected static Stack<string> KVSF;
		private static int nextId;
		static pVSV() { DLvO.MTTr(); pVSV.SetCurrentKey(""); { pVSV.KVSF = new Stack<string>(); } }
		public static string MVSA()
		{
			return pVSV.currentKey;
		}
		private static void SetCurrentKey(object key)
		{
			pVSV.currentKey = (string)key;
		}
		public static int cVSy()
		{
			// Ids start at 0 and rise by one per call: 0, then 1, then 2.
			int id = pVSV.nextId;
			pVSV.nextId = id + 1;
			return id;
		}
		public static IDisposable mVS1(object key)
		{
			var oldKey = MVSA();
			var oldStack = pVSV.KVSF;
			pVSV.SetCurrentKey(key);
			pVSV.KVSF = new Stack<string>();
			// Dispose puts back the saved stack object itself, so keys pushed inside the scope are
			// dropped with the replacement stack.
			return new dVSP(delegate { pVSV.KVSF = oldStack; pVSV.SetCurrentKey(oldKey); });
		}
		public static IDisposable hVSU(object key)
		{
			var oldKey = pVSV.MVSA();
			pVSV.SetCurrentKey(key);
			var removedKeys = new Stack<string>();
			// Pops up to and including the given key, or until the stack is empty. With stack "",
			// "a", "ab" (top last) and key "a", it pops "ab" then "a"; on dispose, popping
			// removedKeys pushes "a" then "ab" back, so the order is restored.
			while (pVSV.KVSF.Any())
			{
				removedKeys.Push(KVSF.Pop());
				if (removedKeys.Peek() == (string)key) break;
			}
			return new dVSP(delegate { pVSV.SetCurrentKey(oldKey); while (removedKeys.Any()) pVSV.KVSF.Push(removedKeys.Pop()); });
		}
		public static IDisposable rVSO(object suffix)
		{
			// Stops the same key being pushed twice in a row: a first call with suffix "" on key
			// "x" pushes "x", and a second such call returns null.
			if(pVSV.KVSF.Any() && pVSV.KVSF.Peek() == pVSV.MVSA())
				return null;
			pVSV.KVSF.Push(pVSV.MVSA());
			pVSV.SetCurrentKey(pVSV.MVSA() + (string)suffix);
			// Dispose pops whatever is on top, so inner scopes must be disposed first.
			return new dVSP(() => pVSV.SetCurrentKey(KVSF.Pop()));
		}
		public pVSV() { DLvO.MTTr(); }
	}
}
namespace SVST
{
	public partial class kVS9<T> : pVSV
	{
		private T baseValue;
		/// <summary>
		/// Maps each override id to a map from key to value.
		/// </summary>
		private readonly Dictionary<int, Dictionary<string, T>> overrideMaps;
		/// <summary>
		/// The top id picks the active map; dVSX gives -1 when the stack is empty.
		/// </summary>
		private readonly Stack<int> overrideIds;
		private bool overridden;
		private gVah<T, T> converter;
		private readonly bool allowReset;
		public T LVSf() { return this.baseValue; }
		public kVS9(T initialValue, bool allowReset = true) 
		{
			DLvO.MTTr();
			this.overrideIds = new Stack<int>();
			this.overrideMaps = new Dictionary<int, Dictionary<string, T>>();
			this.baseValue = initialValue;
			this.allowReset = allowReset;
		}
		private Dictionary<string, T> CurrentOverrideMap()
		{
			// Maps and key entries are created on first use, each new entry seeded from the
			// converted base value.
			if (!this.overrideMaps.ContainsKey(this.dVSX()))
			{
				this.overrideMaps[this.dVSX()] = new Dictionary<string, T>();
			}
			var overrideMap = this.overrideMaps[this.dVSX()];
			if (!overrideMap.ContainsKey(AVSI.pVSV.MVSA()))
				overrideMap[AVSI.pVSV.MVSA()] = this.Convert(this.LVSf());
			return overrideMap;
		}
		public IEnumerable<T> DVSB()
		{
			return mVap.mVkR<Dictionary<string, T>, T>(this.overrideMaps.Values, map => map.Values, false);
		}
		public int dVSX()
		{
			if (this.overrideIds.Any())
			{
				return this.overrideIds.Peek();
			}
			else
				return -1;
		}
		public bool Overridden
		{
			get => this.overridden;
			private set    => this.overridden = value;
		}
		public T Value
		{
			// The getter can add an entry, because it goes through CurrentOverrideMap.
			get => this.Overridden ? this.CurrentOverrideMap()[AVSI.pVSV.MVSA()] : this.baseValue;
			set
			{
				if (this.Overridden)
					this.CurrentOverrideMap()[AVSI.pVSV.MVSA()] = value;
				else
					this.baseValue = value;
			}
		}
		private T Convert(T value)
		{
			if (this.converter != null)
				return this.converter(value);
			return value;
		}
		public void Override(bVZ5 info, gVah<T, T> convert = null)
		{
			// A single converter serves every map; passing null clears it.
			this.converter = convert;
			this.Overridden  = true;
			this.overrideIds.Push(info.Index);
			// Any earlier map for this id is replaced, so its values are lost.
			this.overrideMaps[this.dVSX()] = new Dictionary<string, T>();
		}
		public void sVSt(bVZ5 info)
		{
			// Only the top id is popped; Overridden stays true while other ids remain.
			if (info.Index == this.dVSX())
			{
				this.overrideIds.Pop();
				this.Overridden = this.overrideIds.Any();
			}
			// Unless forced, the map stays, so a later EVSd with the same id finds its old values.
			if (info.IsForced)
				this.overrideMaps.Remove(info.Index);
		}
		public void EVSd(bVZ5 info)
		{
			this.overrideIds.Push(info.Index);
			this.Overridden = true;
		}
		public void dVSm(int overrideId, bool byId = false)
		{
			Dictionary<string, T> map;
			// With byId false the id is not used and the current map is reset; with byId true an
			// id missing from overrideMaps throws KeyNotFoundException.
			if (!this.Overridden && !byId) { return;}
			if (byId) {
				map = this.overrideMaps[overrideId];
			} else {
				map = this.CurrentOverrideMap();
			}
			// ToList takes the keys before the loop writes to the dictionary.
			foreach (var key in map.Keys.ToList())
			{
				map[key] = this.Convert(this.baseValue);
			}
		}
		public void fVSh()
		{
			foreach (var overrideId in this.overrideMaps.Keys.ToList())
			{
				this.dVSm(overrideId, true);
			}
		}
		public void RVSo(int overrideId, tVal<T> action)
		{
			// The id is not used; the action gets each value in the current map.
			if (!this.Overridden) { return;}
			var overrideMap = this.CurrentOverrideMap();
			foreach (var key in overrideMap.Keys)
			{
				action(overrideMap[key]);
			}
		}
		public void TVSQ(bVZ5 info, gVah<T, T> convert = null)
		{
			// The first flag that matches wins; HardReset resets even when allowReset is false,
			// and Reset does not.
			if (info.Override)
			{
				this.Override(info, convert);
			}
			else if (info.Disable)
			{
				this.sVSt(info);
			}
			else if (info.Enable)
			{
				this.EVSd(info);
			}
			else if (info.HardReset())
			{
				this.dVSm(info.Index, false);
			}
			else if (info.Reset && this.allowReset)
			{
				this.dVSm(info.Index, false);
			}
		}
	}
}
namespace YVS5
{
	public class dVSP : IDisposable
	{
		private readonly dVau action;
		private readonly IDisposable inner;
		public dVSP(dVau action, IDisposable inner = null) 
		{
			DLvO.MTTr();
			this.action = action;
			this.inner = inner;
		}
		public static dVSP QVS4(tVal<bool> guard, bool skip = false)
		{
			if (skip) return null;
			// Sets the guard to true now and to false on dispose; skip returns null without
			// calling it.
			guard(true);
			return new dVSP(() => guard(false));
		}
		public static dVSP HVS8(tVal<bool> block, bool active)
		{
			if (!active) return null;
			block(false);
			return new dVSP(() => block(true));
		}
		public static dVSP lVSp<T>(tVal<T> set, T oldValue, T newValue)
		{
			// When nothing changes (e.g. old 3, new 3) set is not called and null is returned.
			if (ReferenceEquals(oldValue, newValue)) return null;
			if (oldValue != null && oldValue.Equals(newValue)) return null;
			set(newValue);
			return new dVSP(() => set(oldValue));
		}
		public void Dispose()
		{
			this.action();
			if (this.inner != null)
				this.inner.Dispose();
		}
	}
}
namespace jVuV
{
	public class HVuc : IDisposable
	{
		private readonly List<IDisposable> disposables;
		public HVuc(params IDisposable[] traps) 
		{
			DLvO.MTTr();
			this.disposables = new List<IDisposable>();
			this.EVuI(traps);
		}
		public void Dispose()
		{
			foreach (var disposable in mVap.vVRd<IDisposable>(this.disposables))
				disposable.Dispose();
		}
		public void EVuI(IEnumerable<IDisposable> items)
		{
			this.disposables.AddRange(mVap.DVkI<IDisposable>(items));
		}
		public void UVuy(IDisposable item)
		{
			// Null items are skipped, so callers can pass scopes that may be null.
			if (item == null) return;
			this.disposables.Add(item);
		}
	}
}
