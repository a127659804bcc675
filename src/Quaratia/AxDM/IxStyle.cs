/*
 * Holds one style per visual state in a dictionary keyed by the state's enum name, and enumerates
 * as the styles themselves. Callers read and write entries through the IxStyleState indexer, which
 * passes to a private string indexer that also stamps the key onto the style's Name. The list
 * constructor only stores its styles, and AfterJsonDeserialization must then run to key them by
 * their own Name into StateStyles. Equality and hashing work over the dictionary's values in
 * enumeration order.
 */
using System.Linq;
using System.Collections.Generic;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Controls;
using Quaratia.AxDM.MutableStyle;
using Quaratia.AxDM.StyleInternal;
using Newtonsoft.Json;
using System;

namespace Quaratia.AxDM {
	public class IxStyle : IEnumerable<IxStyleBase>, IJsonSerializationCallback {
		public Dictionary<string, IxStyleBase> StateStyles { get; }
		public IxStyle() {
			StateStyles = new Dictionary<string, IxStyleBase>();
		}

		/// <summary>
		/// Pending styles from the list constructor; null when that list was empty or once
		/// AfterJsonDeserialization has moved them into StateStyles.
		/// </summary>
		private List<IxStyleBase> MutableStylesToSerialize;
		public IxStyle(IEnumerable<eTuple<string, IxStyleBase>> copyFrom) {
			StateStyles = new Dictionary<string, IxStyleBase>();
			foreach(var kvp in copyFrom) {
				StateStyles[kvp.First] = kvp.Second();
			}
		}

		public IxStyle(IEnumerable<IxStyleBase> copyFrom) {
			StateStyles = new Dictionary<string, IxStyleBase>();
			var stylesCopy = copyFrom.ToList();
			if (stylesCopy.Any()) {
				MutableStylesToSerialize = stylesCopy;
			}
		}

		public void AfterJsonDeserialization() {
			if (MutableStylesToSerialize != null) {
				foreach (var style in MutableStylesToSerialize) {
					// A later style with the same Name replaces an earlier one.
					StateStyles[style.Name] = style;
				}
				MutableStylesToSerialize = null;
			}
		}

		private IxStyleBase this[string a] {
			get {
				return (StateStyles.TryGetValue(a, out var found49) ? found49 : null);
			}
			// Setting null deletes the entry; otherwise the style's Name is overwritten with the
			// key, so Name and key agree for entries added here.
			set {
				StateStyles.Remove(a);
				if (value != null) {
					value.Name = a;
					StateStyles[a] = value;
				}
			}
		}

		public IxStyleBase this[IxStyleState c]{
			get{
				return this[c.Name()];
			}
			set{
				this[c.Name()] = value;
			}
		}

		/// <summary>
		/// True for an empty collection, since All has nothing to reject; mutable styles count as
		/// default whatever their IsDefault says.
		/// </summary>
		public bool IsMostlyDefault() {
			return StateStyles.Values.All(s => s.IsDefault || (s is IxMutableStyle));
		}
		public bool IsEmpty() {
			return StateStyles.Values.All(s => s.IsEmpty);
		}

		public bool HasMutableStyles()
		{
			return StateStyles.Values.Any(s => s is IxMutableStyle mutableStyle);
		}

		public static bool operator ==(IxStyle a, IxStyle b) {
			if ((object)a == null)
				return (object)b == null;
			return a.Equals(b);
		}

		public static bool operator !=(IxStyle a, IxStyle b) {
			return !(a == b);
		}

		public override bool Equals(object a) {
			return Equals(a as IxStyle);
		}
		public bool Equals(IxStyle a) {
			if ((object)a == null)
				return false;
			return StateStyles.Values.SequenceEqual(a.StateStyles.Values);
		}

		public override int GetHashCode() {
			// Multiplication binds before XOR: for one style hashing to 5, the result is (1 * 397)
			// ^ 5 = 392.
			return StateStyles.Values.Aggregate(1, (current, style) => current * 397 ^ style.GetHashCode());
		}

		public object Copy(IInternalOwner newOwner = null) {
			// A null newOwner gives each copy the owner its source style reports.
			return new IxStyle(StateStyles.Select(x => new eTuple<string, IxStyleBase>(x.Key, (IxStyleBase)x.Value.Copy(newOwner ?? x.Value.FindOwner()))));
		}

		public void UpdateName(NameUpdater a){
			// Iterates a snapshot so that null entries can be removed from the dictionary inside
			// the loop.
			foreach (var entry in StateStyles.ToList()){
				if (entry.Value == null){
					StateStyles.Remove(entry.Key);
					continue;
				}
				entry.Value.IsDirty = false;
				entry.Value.UpdateName(a);
			}
		}

		public IEnumerator<IxStyleBase> GetEnumerator() {
			return StateStyles.Select(styles => styles.Value).GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
