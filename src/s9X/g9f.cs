using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 1591

namespace s9X
{
    /// <summary>
    /// A node of a stored tree; a node without a parent is the root and is itself the tree.
    /// </summary>
    public class g9f : MryA.pryg
    {
        /// <summary>
        /// Null exactly when this node is the root.
        /// </summary>
        private g9f parentNode;

        private List<g9f> children;

        private u9d.B93 tree;

        protected g9f(SzW.rz2 context)
            : this(context, (g9f)null, 0)
        {
        }

        public g9f(SzW.rz2 context, Guid id)
            : base(context, id)
        {
            children = new List<g9f>();
        }

        private g9f(SzW.rz2 context, g9f parent, int index)
            : base(context)
        {
            children = new List<g9f>();
            if (parent != null)
            {
                // Tree is set before mgu4, whose tree check would otherwise fail.
                Tree = parent.Tree;
                parent.mgu4(this, index);
                return;
            }
            // A parentless node is its own tree, so this cast holds only for a B93.
            Tree = (u9d.B93)this;
        }

        public override void Dispose()
        {
            parentNode = null;
            if (children != null)
            {
                // Children are cleared before the list is dropped, so later calls that touch
                // children throw.
                children.Clear();
                children = null;
            }
        }

        public g9f ParentNode
        {
            get
            {
                if (Rgux())
                {
                    throw new InvalidOperationException();
                }
                return parentNode;
            }
        }

        /// <summary>
        /// Callers get a copy, never the list itself.
        /// </summary>
        public List<g9f> Children
        {
            get
            {
                return new List<g9f>(children);
            }
        }

        public bool Rgux()
        {
            return parentNode == null;
        }

        public bool ygum()
        {
            return children == null || children.Count == 0;
        }

        public int IndexOfChild(g9f child)
        {
            return children.IndexOf(child);
        }

        public int IndexInParent
        {
            get
            {
                if (parentNode == null)
                {
                    return -1;
                }
                return parentNode.IndexOfChild(this);
            }
        }

        public int aguL()
        {
            if (parentNode == null)
            {
                return 0;
            }
            // Recursive, so a cycle in parent links never returns.
            return parentNode.aguL() + 1;
        }

        public u9d.B93 Tree
        {
            get
            {
                return tree;
            }
            private set
            {
                tree = value;
            }
        }

        public void ngu5(u9d.B93 tree)
        {
            Tree = tree;
        }

        public int tguf()
        {
            return children.Count;
        }

        public g9f pguy()
        {
            return new g9f(TngZ(), this, tguf());
        }

        public g9f MguJ(int index)
        {
            return new g9f(TngZ(), this, index);
        }

        public void mgu4(g9f child, int index)
        {
            // Nodes from different trees cannot be linked.
            if (child.Tree != Tree)
            {
                throw new InvalidOperationException();
            }
            children.Insert(index, child);
            child.parentNode = this;
        }

        public void ngud()
        {
            g9f parent = parentNode;
            // Throws on a root, since parentNode is null there.
            List<g9f> siblings = parent.children;
            if (!siblings.Contains(this))
            {
                // A node not in its parent's list is left as is.
                return;
            }
            if (siblings.Count == 1)
            {
                // parentNode is never cleared here, so the node still reports its old parent until
                // re-added.
                parent.children.Clear();
                return;
            }
            if (siblings.IndexOf(this) >= 0)
            {
                siblings.RemoveAt(IndexInParent);
            }
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(296642);
            }
        }

        /// <summary>
        /// Pre-order, including this node itself.
        /// </summary>
        private void CollectSubTree(IList nodes)
        {
            nodes.Add(this);
            if (ygum())
            {
                return;
            }
            foreach (g9f child in children)
            {
                child.CollectSubTree(nodes);
            }
        }

        public g9f[] RguZ()
        {
            ArrayList nodes = new ArrayList();
            CollectSubTree(nodes);
            return (g9f[])nodes.ToArray(typeof(g9f));
        }

        /// <summary>
        /// Lazy pre-order that leaves out this node; the tree must not change while it is
        /// enumerated.
        /// </summary>
        public IEnumerable<g9f> SguW()
        {
            foreach (g9f child in Children)
            {
                yield return child;
                foreach (g9f descendant in child.SguW())
                {
                    yield return descendant;
                }
            }
        }

        public void eguA(g9f newParent, int index)
        {
            // Removing the node first shifts later siblings down by one; moving from 0 to 3 under
            // the same parent lands at 2. ParentNode throws if this is a root.
            if (newParent == ParentNode && IndexInParent < index)
            {
                index = index - 1;
            }
            ngud();
            // Clamps too-large indexes to an append; negative ones still throw in Insert.
            index = Math.Min(index, newParent.tguf());
            newParent.mgu4(this, index);
        }
    }
}
