/*
 * Keeps a tree of g9f nodes, maps each node to an item object, and raises WeakEvent-based
 * notifications when nodes are added, removed or relocated, or when a batch update ends.
 * Subclasses supply node naming and item conversion through the abstract members. Inserting a node
 * goes through egJo: it places or creates the node, stores the item, assigns a name, then raises
 * the added event. Every add, remove and relocate event is followed by the changed event. Dispose
 * disposes the stored pryg items and the tree, after which Tree throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using BGc;
using DfF;
using EventHelpers;
using dryh;
using WeakEvents;
using FHt;
using fraD;
using kHp;
using m9H;
using MryA;
using NIu;
using rHg;
using s9X;
using SzW;
using u9d;

namespace fIG {
	public abstract class OIq : pryg {
		/// <summary>
		/// Holds at most one item per node; it is set to null by Dispose.
		/// </summary>
		private Dictionary<g9f, object> nodeItems;
		private WeakEvent<HI6> nodeAddedHandlers;
		private WeakEvent<HI6> nodeRemovedHandlers;
		private WeakEvent<HI6> nodeRelocatedHandlers;
		private WeakEvent refreshHandlers;
		private WeakEvent changedHandlers;
		private bool isDisposed;
		private B93 tree;
		private bool isUpdating;
		/// <summary>
		/// When a subclass sets this, SgJZ detaches nodes without raising the removal or changed
		/// events.
		/// </summary>
		protected bool cg4F;

		public abstract void dFZx(g9f node, string name);
		public abstract string CFZV(g9f node);
		public abstract string gFZ5(g9f node);
		protected abstract Vryk HFZQ(object item);
		protected abstract object cFZW(Vryk value);


		/// <summary>
		/// Each event creates its handler list on first subscription; removing a handler that was
		/// never added does nothing.
		/// </summary>
		public event EventHandler<HI6> KPSX {
			add {
				if (nodeAddedHandlers == null) {
					nodeAddedHandlers = new WeakEvent<HI6>();
				}

				nodeAddedHandlers.Add(value, true);
			}
			remove {
				WeakEvent<HI6> handlers = nodeAddedHandlers;
				if (handlers != null) {
					handlers.Remove(value);
				}
			}
		}

		public event EventHandler<HI6> KPdY {
			add {
				if (nodeRemovedHandlers == null) {
					nodeRemovedHandlers = new WeakEvent<HI6>();
				}

				nodeRemovedHandlers.Add(value, true);
			}
			remove {
				WeakEvent<HI6> handlers = nodeRemovedHandlers;
				if (handlers != null) {
					handlers.Remove(value);
				}
			}
		}

		public event EventHandler<HI6> LrBc {
			add {
				if (nodeRelocatedHandlers == null) {
					nodeRelocatedHandlers = new WeakEvent<HI6>();
				}

				nodeRelocatedHandlers.Add(value, true);
			}
			remove {
				WeakEvent<HI6> handlers = nodeRelocatedHandlers;
				if (handlers != null) {
					handlers.Remove(value);
				}
			}
		}

		public event EventHandler UGOf {
			add {
				if (refreshHandlers == null) {
					refreshHandlers = new WeakEvent();
				}

				refreshHandlers.Add(value, true);
			}
			remove {
				WeakEvent handlers = refreshHandlers;
				if (handlers != null) {
					handlers.Remove(value);
				}
			}
		}

		public event EventHandler UFOS {
			add {
				if (changedHandlers == null) {
					changedHandlers = new WeakEvent();
				}

				changedHandlers.Add(value, true);
			}
			remove {
				WeakEvent handlers = changedHandlers;
				if (handlers != null) {
					handlers.Remove(value);
				}
			}
		}
		/// <summary>
		/// The three node raisers fire their own event and then cgJ6, so changed subscribers run
		/// after every add, remove or relocate.
		/// </summary>
		protected void jgJ4(HI6 args) {
			WeakEvent<HI6> handlers = nodeRemovedHandlers;
			handlers?.Raise(this, args);
			cgJ6();
		}

		protected void TgJd(HI6 args) {
			WeakEvent<HI6> handlers = nodeAddedHandlers;
			handlers?.Raise(this, args);
			cgJ6();
		}

		protected void tgJk(HI6 args) {
			WeakEvent<HI6> handlers = nodeRelocatedHandlers;
			handlers?.Raise(this, args);
			cgJ6();
		}

		/// <summary>
		/// Unlike TgJh, this raises only the refresh event and not the changed event.
		/// </summary>
		public void LgJA(EventArgs args) {
			WeakEvent handlers = refreshHandlers;
			handlers?.Raise(this, args);
		}

		public void cgJ6() {
			WeakEvent handlers = changedHandlers;
			handlers?.Raise(this, EventArgs.Empty);
		}
		protected OIq(rz2 owner): base(owner) {
			nodeItems = new Dictionary<g9f, object>();
			Tree = new B93(owner);
		}

		/// <summary>
		/// This constructor leaves tree null, so zgJp returns true and Tree throws for instances
		/// built this way.
		/// </summary>
		protected OIq(rz2 owner, Guid id): base(owner, id) {
			nodeItems = new Dictionary<g9f, object>();
		}


		/// <summary>
		/// True once disposed or while no tree exists; Tree checks it before returning.
		/// </summary>
		public bool zgJp() {
			if (!isDisposed) {
				return tree == null;
			}
			return true;
		}

		public B93 Tree {
			get {
				if (zgJp()) {
					throw new Exception(string.Format(xraI.qESJ(304264), this, tree));
				}

				return tree;
			}
			private set {
				tree = value;
			}
		}

		public bool BgJb() {
			return isUpdating;
		}

		/// <summary>
		/// Only YgJL and TgJh change this flag; in this class, only BgJb reads it.
		/// </summary>
		private void SetUpdating(bool updating) {
			isUpdating = updating;
		}


		/// <summary>
		/// Marks the instance disposed first, so Tree throws from then on, then disposes any pryg
		/// items before dropping both references.
		/// </summary>
		public override void Dispose() {
			isDisposed = true;
			if (nodeItems != null) {
				foreach (object value in nodeItems.Values) {
					if (value is pryg disposable) {
						disposable.Dispose();
					}
				}
			}

			if (tree != null) {
				tree.Dispose();
			}

			nodeItems = null;
			tree = null;
			base.Dispose();
		}
		/// <summary>
		/// Removing before assigning gives the same result as the indexer alone; any existing item
		/// for the node is replaced.
		/// </summary>
		public virtual void LFif(g9f node, object item) {
			if (nodeItems.ContainsKey(node)) {
				nodeItems.Remove(node);
			}

			nodeItems[node] = item;
		}

		public object agJs(g9f node) {
			return jHD.G21f(nodeItems, node, null);
		}

		/// <summary>
		/// Maps each node through agJs, in the order the nodes are given.
		/// </summary>
		public IEnumerable<object> fgJx(IEnumerable<g9f> nodes) {
			return jHD.Select(nodes, agJs);
		}

		public IEnumerable<object> rgJ9() {
			g9f[] nodes = Tree.RguZ();
			return fgJx(nodes);
		}

		/// <summary>
		/// Returns the first node from Tree.SguW() whose stored item Equals item. The indexer
		/// throws for a visited node that has no entry.
		/// </summary>
		public g9f SgJm(object item) {
			return jHD.i2e2(Tree.SguW(), (g9f node) => nodeItems[node].Equals(item));
		}

		/// <summary>
		/// Checks each entry in dictionary order for a Guid item, a C9U FolderId, or an IxCase or
		/// IxEvent vngU() equal to id. Returns the first matching node, or null.
		/// </summary>
		public g9f TgJU(Guid id) {
			foreach (KeyValuePair<g9f, object> entry in nodeItems) {
				if (entry.Value is Guid guid && guid == id) {
					return entry.Key;
				}

				if (entry.Value is C9U folder && folder.FolderId == id) {
					return entry.Key;
				}

				if (entry.Value is IxCase ixCase && ixCase.vngU() == id) {
					return entry.Key;
				}

				if (entry.Value is IxEvent ixEvent && ixEvent.vngU() == id) {
					return entry.Key;
				}
			}

			return null;
		}

		/// <summary>
		/// Uses the same matching rules as TgJU but returns the item instead of its node.
		/// </summary>
		public object GgJQ(Guid id) {
			foreach (object item in nodeItems.Values) {
				if (item is Guid guid && guid == id) {
					return item;
				}

				if (item is C9U folder && folder.FolderId == id) {
					return item;
				}

				if (item is IxCase ixCase && ixCase.vngU() == id) {
					return item;
				}

				if (item is IxEvent ixEvent && ixEvent.vngU() == id) {
					return item;
				}
			}

			return null;
		}

		public void YgJL() {
			SetUpdating(true);
		}

		/// <summary>
		/// Ends a batch started by YgJL, then raises refresh with EventArgs.Empty, followed by
		/// changed.
		/// </summary>
		public void TgJh() {
			SetUpdating(false);
			WeakEvent handlers = refreshHandlers;
			handlers?.Raise(this, EventArgs.Empty);
			cgJ6();
		}

		/// <summary>
		/// A null node is created by parent.MguJ at index; an existing node is inserted there with
		/// mgu4. The node is then named by NFi2 and the added event is raised.
		/// </summary>
		public g9f egJo(g9f node, g9f parent, int index, object item, IGt<string> usedNames, string baseName = null) {
			if (node == null) {
				node = parent.MguJ(index);
			} else {
				parent.mgu4(node, index);
			}

			LFif(node, item);
			dFZx(node, NFi2(node, item, usedNames, baseName));
			TgJd(new HI6(node));
			return node;
		}

		/// <summary>
		/// Each item is placed right after the previous one: index 2 with three nodes gives 2, 3
		/// and 4. Items are read by node position, so there must be at least as many items as
		/// nodes. All nodes share one usedNames set.
		/// </summary>
		public IEnumerable<g9f> HgJK(IEnumerable<g9f> nodes, g9f parent, int index, IEnumerable<object> items, IGt<string> usedNames, string baseName = null) {
			List<g9f> result = new List<g9f>();
			List<g9f> nodeList = jHD.c2ed(nodes);
			List<object> itemList = jHD.c2ed(items);
			for (int i = 0; i < nodeList.Count; i++) {
				result.Add(egJo(nodeList[i], parent, index++, itemList[i], usedNames, baseName));
			}

			return result;
		}

		/// <summary>
		/// Passes a new empty IGt, so no names count as already used.
		/// </summary>
		public g9f SgJf(g9f node, g9f parent, int index, object item) {
			return egJo(node, parent, index, item, new IGt<string>());
		}

		/// <summary>
		/// Moves the node without changing its item or name.
		/// </summary>
		public void FgJT(g9f node, g9f parent, int index) {
			parent.mgu4(node, index);
			TgJd(new HI6(node));
		}

		/// <summary>
		/// Detaches the node but leaves its entry in nodeItems.
		/// </summary>
		public void SgJZ(g9f node) {
			node.ngud();
			if (!cg4F) {
				jgJ4(new HI6(node));
			}
		}

		public void dgJP(IEnumerable<g9f> nodes) {
			jHD.y21F(nodes, SgJZ);
		}

		public void fgJW(g9f node, g9f parent, int index) {
			node.eguA(parent, index);
			tgJk(new HI6(node));
		}

		/// <summary>
		/// Tries suffixes 1 to 9999 with baseName and returns the first candidate not in usedNames.
		/// With an empty set, suffix 1 is returned; if every candidate is taken, the suffix-9999
		/// text is returned.
		/// </summary>
		public static string NgJw(object baseName, IGt<string> usedNames) {
			string text = "";
			for (int i = 1; i < 10000; i++) {
				text = DfF.nf1.i2JE(string.Format(xraI.qESJ(141324), baseName, i));
				if (!usedNames.Contains(text)) {
					return text;
				}
			}

			return text;
		}

		/// <summary>
		/// A non-empty name from CFZV wins. Guid and C9U items get a numbered default unless
		/// baseName is given. Other items get a fixed text that is not checked against usedNames.
		/// </summary>
		protected virtual string NFi2(g9f node, object item, IGt<string> usedNames, string baseName = null) {
			string text = CFZV(node);
			if (text.Length > 0) {
				return text;
			}

			if (item is Guid) {
				object obj = baseName;
				if (baseName == null) {
					obj = DfF.nf1.i2JE(xraI.qESJ(304384));
				}

				return NgJw(obj, usedNames);
			}

			if (item is C9U) {
				object obj2 = baseName;
				if (baseName == null) {
					obj2 = DfF.nf1.i2JE(xraI.qESJ(304404));
				}

				return NgJw(obj2, usedNames);
			}

			return DfF.nf1.i2JE(xraI.qESJ(20938));
		}

		/// <summary>
		/// Copies the nodes into an ArrayList for lFdk, whose base implementation always returns
		/// false.
		/// </summary>
		public bool igJM(IEnumerable<g9f> nodes, g9f target) {
			return lFdk(new ArrayList(new List<g9f>(nodes)), target);
		}

		public virtual bool lFdk(ArrayList nodes, g9f target) {
			return false;
		}

		/// <summary>
		/// The node itself becomes the parent. With a null node, the index comes from Tree.tguf()
		/// instead.
		/// </summary>
		public void BgJa(g9f node, out g9f parent, out int index) {
			parent = node;
			index = ((node != null) ? node.tguf() : Tree.tguf());
		}

		/// <summary>
		/// Returns true only if ancestor is found above the node. The walk stops after a node whose
		/// Rgux() is true, but that node is still compared first. The node itself never counts.
		/// </summary>
		public static bool xgJH(object node, object ancestor) {
			g9f current = (g9f)node;
			if (current.ong5((pryg)ancestor)) {
				return false;
			}

			current = current.ParentNode;
			while (current != null) {
				if (current.ong5((pryg)ancestor)) {
					return true;
				}

				if (current.Rgux()) {
					return false;
				}

				current = current.ParentNode;
			}

			return false;
		}

		/// <summary>
		/// Subclasses must override this before calling it.
		/// </summary>
		public virtual Guid bFit(g9f node) {
			throw new Exception(xraI.qESJ(304550));
		}
		/// <summary>
		/// Skips nodes where Rgux() is true. C9U items are keyed by FolderId and other items are
		/// cast to Guid, so any other item type throws. A duplicate id throws from Dictionary.Add.
		/// </summary>
		public static Dictionary<Guid, g9f> XgJV(object model) {
			Dictionary<Guid, g9f> dictionary = new Dictionary<Guid, g9f>();
			g9f[] array = ((OIq)model).Tree.RguZ();
			foreach (g9f node in array) {
				if (!node.Rgux()) {
					object obj = ((OIq)model).agJs(node);
					if (obj is C9U folder) {
						dictionary.Add(folder.FolderId, node);
					} else {
						dictionary.Add((Guid)obj, node);
					}
				}
			}

			return dictionary;
		}

		/// <summary>
		/// Builds the reverse of XgJV's mapping, keyed by node, with the same skipping and cast
		/// rules.
		/// </summary>
		public static Dictionary<g9f, Guid> LgJD(object model) {
			Dictionary<g9f, Guid> dictionary = new Dictionary<g9f, Guid>();
			g9f[] array = ((OIq)model).Tree.RguZ();
			foreach (g9f node in array) {
				if (!node.Rgux()) {
					object obj = ((OIq)model).agJs(node);
					if (obj is C9U folder) {
						dictionary.Add(node, folder.FolderId);
					} else {
						dictionary.Add(node, (Guid)obj);
					}
				}
			}

			return dictionary;
		}
	}
}
