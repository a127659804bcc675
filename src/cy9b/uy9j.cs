using System;
using System.Collections.Generic;
using byyy;
using eyyV;
using By9s;
using Quaratia.DocumentModel.Interaction;

namespace cy9b
{
    /// <summary>
    /// Build A's model of a tree whose nodes are bound to items: page ids and folders (the site
    /// map and other page trees), or the events, cases and actions of an interaction map. Every
    /// node event is followed by the changed event. Build B holds the same class as fIG.OIq.
    /// </summary>
    public abstract class uy9j : wORE.RORG
    {
        private Dictionary<NyyI, object> nodeItems;
        private lIy9.WeakEvent<Ty9F> nodeAddedHandlers;
        private lIy9.WeakEvent<Ty9F> nodeRemovedHandlers;
        private lIy9.WeakEvent<Ty9F> nodeRelocatedHandlers;
        private pIyO.SimpleWeakEvent refreshHandlers;
        private pIyO.SimpleWeakEvent changedHandlers;
        private bool isDisposed;
        private Tyyc tree;
        private bool isUpdating;

        /// <summary>A new model with a fresh id and an empty tree.</summary>
        protected uy9j(cOam.GOad owner)
            : base(owner, Guid.NewGuid())
        {
            nodeItems = new Dictionary<NyyI, object>();
            Tree = new Tyyc(owner);
        }

        /// <summary>A model being loaded: its tree comes with the stored data.</summary>
        protected uy9j(cOam.GOad owner, Guid id)
            : base(owner, id)
        {
            nodeItems = new Dictionary<NyyI, object>();
        }

        /// <summary>
        /// Writes the model to its stored object. The keys under which the tree and the node
        /// bindings are stored are not known in this build, so nothing is written yet.
        /// </summary>
        public override void TLCO()
        {
        }

        /// <summary>Reads the model from its stored object; see TLCO.</summary>
        public override void sLCA()
        {
        }

        /// <summary>The label shown for a node, from the item bound to it.</summary>
        protected abstract string GetLabel(NyyI node);

        /// <summary>Renames the item bound to a node, where its kind of item can be renamed.</summary>
        protected abstract void SetLabel(NyyI node, string label);

        /// <summary>Removes a handler of the changed event, raised after every change.</summary>
        public void syHI(EventHandler handler)
        {
            changedHandlers?.Remove(handler);
        }

        public void GyHV(EventHandler handler)
        {
            if (changedHandlers == null)
            {
                changedHandlers = new pIyO.SimpleWeakEvent();
            }
            changedHandlers.Add(handler, true);
        }

        private void RaiseNodeAdded(NyyI node)
        {
            nodeAddedHandlers?.Raise(this, new Ty9F(node));
            RaiseChanged();
        }

        private void RaiseNodeRemoved(NyyI node)
        {
            nodeRemovedHandlers?.Raise(this, new Ty9F(node));
            RaiseChanged();
        }

        private void RaiseNodeRelocated(NyyI node)
        {
            nodeRelocatedHandlers?.Raise(this, new Ty9F(node));
            RaiseChanged();
        }

        protected void RaiseChanged()
        {
            changedHandlers?.Raise(this, EventArgs.Empty);
        }

        /// <summary>True once disposed, or while no tree exists (a model being loaded).</summary>
        public bool Ky9k()
        {
            return isDisposed || tree == null;
        }

        public Tyyc Tree
        {
            get
            {
                // The tree is not handed out once the model is disposed.
                if (Ky9k())
                {
                    throw new ObjectDisposedException(GetType().Name);
                }
                return tree;
            }
            private set
            {
                tree = value;
            }
        }

        /// <summary>True between Iy9o and vy9Q.</summary>
        public bool Uy9R()
        {
            return isUpdating;
        }

        /// <summary>Starts a batch of changes; notices still fire during the batch.</summary>
        public void Iy9o()
        {
            isUpdating = true;
        }

        /// <summary>Ends a batch: raises the refresh and changed events once.</summary>
        public void vy9Q()
        {
            isUpdating = false;
            refreshHandlers?.Raise(this, EventArgs.Empty);
            RaiseChanged();
        }

        /// <summary>Disposes the bound items that are stored objects, then the tree.</summary>
        public override void Dispose()
        {
            isDisposed = true;
            if (nodeItems != null)
            {
                foreach (object item in nodeItems.Values)
                {
                    if (item is wORE.RORG disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
            if (tree != null)
            {
                tree.Dispose();
            }
            nodeItems = null;
            tree = null;
            base.Dispose();
        }

        /// <summary>Binds an item to a node; a later binding replaces the earlier one.</summary>
        public virtual void KL6B(NyyI node, object item)
        {
            nodeItems[node] = item;
        }

        /// <summary>The item bound to a node, or null.</summary>
        public object dy9E(NyyI node)
        {
            object item;
            return node != null && nodeItems.TryGetValue(node, out item) ? item : null;
        }

        public IEnumerable<object> gy9w(IEnumerable<NyyI> nodes)
        {
            return eVaz.mVap.Select<NyyI, object>(nodes, dy9E);
        }

        /// <summary>The node an item is bound to, or null.</summary>
        public NyyI qy9d(object item)
        {
            foreach (NyyI node in Tree.lyyt())
            {
                object bound;
                if (nodeItems.TryGetValue(node, out bound) && bound != null && bound.Equals(item))
                {
                    return node;
                }
            }
            return null;
        }

        private static bool HasId(object item, Guid id)
        {
            if (item is Guid guid)
            {
                return guid == id;
            }
            if (item is NyIZ.tyIX folder)
            {
                return folder.FolderId == id;
            }
            if (item is IxCase ixCase)
            {
                return ixCase.EmsJ() == id;
            }
            if (item is IxEvent ixEvent)
            {
                return ixEvent.EmsJ() == id;
            }
            return false;
        }

        /// <summary>
        /// The id of a node's item: a page id itself, a folder's id, or the id of a stored item.
        /// </summary>
        public virtual Guid EL6G(NyyI node)
        {
            object item = dy9E(node);
            if (item is Guid guid)
            {
                return guid;
            }
            if (item is NyIZ.tyIX folder)
            {
                return folder.FolderId;
            }
            return item is wORE.RORG stored ? stored.bORZ() : Guid.Empty;
        }

        /// <summary>The node whose item has the id: a page id, a folder, a case or an event.</summary>
        public NyyI Dy9m(Guid id)
        {
            foreach (KeyValuePair<NyyI, object> entry in nodeItems)
            {
                if (HasId(entry.Value, id))
                {
                    return entry.Key;
                }
            }
            return null;
        }

        /// <summary>The item with the id: a page id, a folder, a case or an event.</summary>
        public object oy9h(Guid id)
        {
            foreach (object item in nodeItems.Values)
            {
                if (HasId(item, id))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Places a node under parent at index (a new one when node is null), binds the item,
        /// names it and raises the added event last, so handlers see a named, bound node.
        /// </summary>
        public NyyI fy9f(NyyI node, NyyI parent, int index, object item, zVPW.PVPe<string> usedNames, string baseName = null)
        {
            if (node == null)
            {
                node = parent.OyyA(index);
            }
            else
            {
                parent.hyyM(node, index);
            }
            KL6B(node, item);
            SetLabel(node, NewNodeName(node, item, usedNames, baseName));
            RaiseNodeAdded(node);
            return node;
        }

        /// <summary>fy9f with no sibling names to keep the new name apart from.</summary>
        public NyyI fy9n(NyyI node, NyyI parent, int index, object item)
        {
            return fy9f(node, parent, index, item, new zVPW.PVPe<string>());
        }

        /// <summary>Removes a node from the tree and raises the removed event.</summary>
        public void dy90(NyyI node)
        {
            node.Eyyq();
            RaiseNodeRemoved(node);
        }

        /// <summary>Moves a node under another parent and raises the relocated event.</summary>
        public void MoveNode(NyyI node, NyyI parent, int index)
        {
            node.jyyF(parent, index);
            RaiseNodeRelocated(node);
        }

        /// <summary>
        /// The name of a new node: the label its item gives, else baseName made unique among
        /// usedNames, else the empty label.
        /// </summary>
        protected virtual string NewNodeName(NyyI node, object item, zVPW.PVPe<string> usedNames, string baseName)
        {
            string label = GetLabel(node) ?? "";
            if (label.Length > 0 || baseName == null)
            {
                return label;
            }
            return uy9Z(baseName, usedNames);
        }

        /// <summary>
        /// baseName with the first suffix from 1 to 9999 that is not in usedNames; when all are
        /// taken, the last one tried.
        /// </summary>
        public static string uy9Z(object baseName, zVPW.PVPe<string> usedNames)
        {
            string text = "";
            for (int i = 1; i < 10000; i++)
            {
                text = string.Concat(baseName, " ", i.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if (!usedNames.Contains(text))
                {
                    return text;
                }
            }
            return text;
        }

        /// <summary>
        /// Maps the id of every node's item (a page id or a folder's id) to the node; the root is
        /// left out. A duplicate id throws.
        /// </summary>
        public static Dictionary<Guid, NyyI> xy9l(object model)
        {
            Dictionary<Guid, NyyI> map = new Dictionary<Guid, NyyI>();
            uy9j tree = (uy9j)model;
            foreach (NyyI node in tree.Tree.lyyt())
            {
                if (node.eyyH())
                {
                    continue;
                }
                object item = tree.dy9E(node);
                map.Add(item is NyIZ.tyIX folder ? folder.FolderId : (Guid)item, node);
            }
            return map;
        }

        /// <summary>The reverse of xy9l: every node but the root to its item's id.</summary>
        public static Dictionary<NyyI, Guid> vy9a(object model)
        {
            Dictionary<NyyI, Guid> map = new Dictionary<NyyI, Guid>();
            uy9j tree = (uy9j)model;
            foreach (NyyI node in tree.Tree.lyyt())
            {
                if (node.eyyH())
                {
                    continue;
                }
                object item = tree.dy9E(node);
                map.Add(node, item is NyIZ.tyIX folder ? folder.FolderId : (Guid)item);
            }
            return map;
        }
    }
}
