using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;
using CF1;
using iFk;
using Jr9;
using OYr;

namespace wYP
{
    /// <summary>
    /// A tree of iFk.TreeMapNode rows, each bound to an item (a page Guid, a CF1.MF5 folder, or an
    /// interaction case or event), with events for added and removed rows and for any change. The
    /// sitemap (MF2.NF9), the interaction map (IFe.lFK) and the item tree (VJX.JJp) derive from it.
    /// Build B holds the same class as fIG.OIq.
    /// </summary>
    public abstract class wYl : pxsC.gxsT
    {
        private Dictionary<TreeMapNode, object> nodeItems;
        private global::Events.WeakEvent<SiteTreeMapEventArgs> nodeAddedHandlers;
        private global::Events.WeakEvent<SiteTreeMapEventArgs> nodeRemovedHandlers;
        private global::Events.WeakEvent<EventArgs> refreshHandlers;
        private global::Events.WeakEvent<EventArgs> changedHandlers;
        private bool isDisposed;
        private bool isUpdating;
        private LF3.TreeMap tree;
        // While set, removing a row raises no removed or changed notification.
        protected bool F0K9;

        public abstract void QCFF(TreeMapNode node, string name);
        public abstract string lCFc(TreeMapNode node);
        public abstract string xCFa(TreeMapNode node);
        protected abstract QxsL.kxsj BCFY(object item);
        protected abstract object PCFi(QxsL.kxsj value);

        public void E0KO(EventHandler<SiteTreeMapEventArgs> handler)
        {
            if (nodeAddedHandlers == null)
                nodeAddedHandlers = new global::Events.WeakEvent<SiteTreeMapEventArgs>();
            nodeAddedHandlers.Add(handler, true);
        }

        public void f0KR(EventHandler<SiteTreeMapEventArgs> handler)
        {
            if (nodeAddedHandlers != null)
                nodeAddedHandlers.Remove(handler);
        }

        public void u0Ka(EventHandler<SiteTreeMapEventArgs> handler)
        {
            if (nodeRemovedHandlers == null)
                nodeRemovedHandlers = new global::Events.WeakEvent<SiteTreeMapEventArgs>();
            nodeRemovedHandlers.Add(handler, true);
        }

        public void r0Ki(EventHandler<SiteTreeMapEventArgs> handler)
        {
            if (nodeRemovedHandlers != null)
                nodeRemovedHandlers.Remove(handler);
        }

        public void m0K1(EventHandler handler)
        {
            if (refreshHandlers == null)
                refreshHandlers = new global::Events.WeakEvent<EventArgs>();
            refreshHandlers.Add(handler, true);
        }

        public void C0KK(EventHandler handler)
        {
            if (refreshHandlers != null)
                refreshHandlers.Remove(handler);
        }

        public void J0KG(EventHandler handler)
        {
            if (changedHandlers == null)
                changedHandlers = new global::Events.WeakEvent<EventArgs>();
            changedHandlers.Add(handler, true);
        }

        public void N0KE(EventHandler handler)
        {
            if (changedHandlers != null)
                changedHandlers.Remove(handler);
        }

        /// <summary>
        /// Every row event is followed by the general changed event.
        /// </summary>
        private void RaiseNodeRemoved(SiteTreeMapEventArgs args)
        {
            if (nodeRemovedHandlers != null)
                nodeRemovedHandlers.Raise(this, args);
            I01N();
        }

        private void RaiseNodeAdded(SiteTreeMapEventArgs args)
        {
            if (nodeAddedHandlers != null)
                nodeAddedHandlers.Raise(this, args);
            I01N();
        }

        public void n01c(EventArgs args)
        {
            if (refreshHandlers != null)
                refreshHandlers.Raise(this, args);
        }

        public void I01N()
        {
            if (changedHandlers != null)
                changedHandlers.Raise(this, EventArgs.Empty);
        }

        protected wYl(gzw.qzn owner) : base(owner)
        {
            nodeItems = new Dictionary<TreeMapNode, object>();
            Tree = new LF3.TreeMap(owner);
        }

        protected wYl(gzw.qzn owner, Guid id) : base(owner, id)
        {
            nodeItems = new Dictionary<TreeMapNode, object>();
        }

        /// <summary>
        /// True once disposed, or while no tree exists; the id constructor never sets one.
        /// </summary>
        public bool N0Km()
        {
            if (!isDisposed)
                return tree == null;
            return true;
        }

        public LF3.TreeMap Tree
        {
            get
            {
                // Tree access throws rather than returning null after Dispose.
                if (N0Km())
                    throw new ObjectDisposedException(GetType().Name);
                return tree;
            }
            private set { tree = value; }
        }

        public void v01p()
        {
            isUpdating = true;
        }

        /// <summary>
        /// Ends a batch: clears the flag, then raises refresh and changed once. v01p only sets the
        /// flag, so notifications still fire during the batch.
        /// </summary>
        public void k01X()
        {
            isUpdating = false;
            n01c(EventArgs.Empty);
            I01N();
        }

        /// <summary>
        /// isDisposed is set first, so N0Km reports disposed while cleanup runs. Only items that are
        /// gxsT are disposed here.
        /// </summary>
        public override void Dispose()
        {
            isDisposed = true;
            if (nodeItems != null)
            {
                foreach (object value in nodeItems.Values)
                {
                    pxsC.gxsT disposable = value as pxsC.gxsT;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            if (tree != null)
                tree.Dispose();
            nodeItems = null;
            tree = null;
            base.Dispose();
        }

        /// <summary>
        /// A later binding for the same row replaces the earlier one.
        /// </summary>
        public virtual void WCa1(TreeMapNode node, object item)
        {
            nodeItems[node] = item;
        }

        public object J01S(TreeMapNode node)
        {
            object item;
            return nodeItems.TryGetValue(node, out item) ? item : null;
        }

        public IEnumerable<object> C01n(IEnumerable<TreeMapNode> nodes)
        {
            return nodes.Select(J01S);
        }

        /// <summary>
        /// The items of every row, the root first.
        /// </summary>
        public IEnumerable<object> E01U()
        {
            return Tree.GetAllNodesInSubTree().Select(J01S);
        }

        /// <summary>
        /// The first row below the root whose item equals the given one. Throws when a row has no
        /// item, because Equals runs on every row tested.
        /// </summary>
        public TreeMapNode H01Y(object item)
        {
            return Tree.GetAllNodesInSubTreeViaPreOrderTraversal().FirstOrDefault(node => nodeItems[node].Equals(item));
        }

        /// <summary>
        /// The row of a page Guid, a folder id, or a case or event id; the first match wins, and
        /// dictionary order is unspecified.
        /// </summary>
        public TreeMapNode C016(Guid id)
        {
            foreach (KeyValuePair<TreeMapNode, object> entry in nodeItems)
            {
                if (HasId(entry.Value, id))
                    return entry.Key;
            }
            return null;
        }

        public object e01r(Guid id)
        {
            foreach (object item in nodeItems.Values)
            {
                if (HasId(item, id))
                    return item;
            }
            return null;
        }

        private static bool HasId(object item, Guid id)
        {
            if (item is Guid)
                return (Guid)item == id;
            MF5 folder = item as MF5;
            if (folder != null)
                return folder.FolderId == id;
            IxCase ixCase = item as IxCase;
            if (ixCase != null)
                return ixCase.EmsJ() == id;
            IxEvent ixEvent = item as IxEvent;
            return ixEvent != null && ixEvent.EmsJ() == id;
        }

        /// <summary>
        /// A null node means a new child is created at index; otherwise the given node is inserted
        /// there. The item is bound before naming, because DCaE receives it, and the added event
        /// fires last, so handlers see a named, bound row.
        /// </summary>
        public TreeMapNode m01A(TreeMapNode node, TreeMapNode parent, int index, object item, brh<string> usedNames, string baseName = null)
        {
            if (node == null)
                node = parent.CreateChildAt(index);
            else
                parent.AddChildAtIndex(node, index);
            WCa1(node, item);
            QCFF(node, DCaE(node, item, usedNames, baseName));
            RaiseNodeAdded(new SiteTreeMapEventArgs(node));
            return node;
        }

        /// <summary>
        /// Nodes and items are paired by position, so items needs at least as many entries as
        /// nodes. Each insertion takes the next index: starting at 2, three nodes land at 2, 3 and 4.
        /// </summary>
        public IEnumerable<TreeMapNode> s01j(IEnumerable<TreeMapNode> nodes, TreeMapNode parent, int index, IEnumerable<object> items, brh<string> usedNames, string baseName = null)
        {
            List<TreeMapNode> result = new List<TreeMapNode>();
            List<TreeMapNode> nodeList = nodes.ToList();
            List<object> itemList = items.ToList();
            for (int i = 0; i < nodeList.Count; i++)
                result.Add(m01A(nodeList[i], parent, index++, itemList[i], usedNames, baseName));
            return result;
        }

        public TreeMapNode A01L(TreeMapNode node, TreeMapNode parent, int index, object item)
        {
            // A fresh, empty used-name set: the generated name is not checked against the
            // siblings' names.
            return m01A(node, parent, index, item, new brh<string>());
        }

        public void a0Kw(TreeMapNode node)
        {
            node.RemoveFromParent();
            if (!F0K9)
                RaiseNodeRemoved(new SiteTreeMapEventArgs(node));
        }

        public void o01z(TreeMapNode node, TreeMapNode parent, int index)
        {
            parent.AddChildAtIndex(node, index);
            RaiseNodeAdded(new SiteTreeMapEventArgs(node));
        }

        public void s0Kt(IEnumerable<TreeMapNode> nodes)
        {
            foreach (TreeMapNode node in nodes)
                a0Kw(node);
        }

        public void W0Kh(TreeMapNode node, TreeMapNode parent, int index)
        {
            node.MoveTo(parent, index);
            I01N();
        }

        /// <summary>
        /// Tries suffixes 1 to 9999 and returns the first formatted name not in usedNames. If all
        /// are taken, it returns the last candidate tried, even though it is already used.
        /// </summary>
        public static string D0KM(object baseName, brh<string> usedNames)
        {
            string text = "";
            for (int i = 1; i < 10000; i++)
            {
                text = hVv.VV2.DT1g(string.Format(wxDc.FxDB.bJku(141674), baseName, i));
                if (!usedNames.Contains(text))
                    return text;
            }
            return text;
        }

        /// <summary>
        /// A non-empty name from lCFc wins. Only page and folder items given a base name get a numbered
        /// unique name; any other item gets one fixed name with no uniqueness check.
        /// </summary>
        protected virtual string DCaE(TreeMapNode node, object item, brh<string> usedNames, string baseName = null)
        {
            string text = lCFc(node);
            if (text.Length > 0)
                return text;
            if ((item is Guid || item is MF5) && baseName != null)
                return D0KM(baseName, usedNames);
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(20938));
        }

        public virtual bool BCR6(ArrayList nodes, TreeMapNode target)
        {
            return false;
        }

        /// <summary>
        /// True only when ancestor is a strict ancestor of node; the walk stops with false at the
        /// root.
        /// </summary>
        public static bool j0K0(object node, object ancestor)
        {
            TreeMapNode current = (TreeMapNode)node;
            if (current.Equals(ancestor))
                return false;
            current = current.ParentNode;
            while (current != null)
            {
                if (current.Equals(ancestor))
                    return true;
                if (current.IsRoot())
                    return false;
                current = current.ParentNode;
            }
            return false;
        }

        public virtual Guid SCay(TreeMapNode node)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps the id of every row but the root to the row. Each item must be a folder or a boxed
        /// Guid, or the cast throws; a duplicate id makes Dictionary.Add throw.
        /// </summary>
        public static Dictionary<Guid, TreeMapNode> r0Kv(object model)
        {
            Dictionary<Guid, TreeMapNode> dictionary = new Dictionary<Guid, TreeMapNode>();
            foreach (TreeMapNode node in ((wYl)model).Tree.GetAllNodesInSubTree())
            {
                if (!node.IsRoot())
                    dictionary.Add(ItemId(((wYl)model).J01S(node)), node);
            }
            return dictionary;
        }

        /// <summary>
        /// The reverse of r0Kv, with the same rules.
        /// </summary>
        public static Dictionary<TreeMapNode, Guid> e0Ks(object model)
        {
            Dictionary<TreeMapNode, Guid> dictionary = new Dictionary<TreeMapNode, Guid>();
            foreach (TreeMapNode node in ((wYl)model).Tree.GetAllNodesInSubTree())
            {
                if (!node.IsRoot())
                    dictionary.Add(node, ItemId(((wYl)model).J01S(node)));
            }
            return dictionary;
        }

        private static Guid ItemId(object item)
        {
            MF5 folder = item as MF5;
            return folder != null ? folder.FolderId : (Guid)item;
        }
    }
}
