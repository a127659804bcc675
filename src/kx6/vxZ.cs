/*
 * Wraps a TreeNodeObject, reads its root and expansion state, and walks the tree by turning each
 * child object into a vxZ through EmsJ and jhy.
 */
using System.Collections.Generic;

using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace kx6
{
    public class vxZ : pX.Lp
    {
        internal vxZ(TreeNodeObject node) : base(node)
        {
        }

        public bool IsTreeRoot
        {
            get
            {
                return this.q0F<global::Quaratia.DocumentModel.Objects.TreeNodeObject>().IsTreeRoot;
            }
        }


        public bool IsExpanded
        {
            get
            {
                return this.q0F<global::Quaratia.DocumentModel.Objects.TreeNodeObject>().IsExpanded;
            }
        }

        public void ExpandAllChildren()
        {
            TreeNodeObject treeObject = this.q0F<TreeNodeObject>();
            treeObject.ExpandChildren();
        }
        
        public IEnumerable<vxZ> ChildNodes
        {
            get
            {
                TreeNodeObject treeObject = this.q0F<TreeNodeObject>();

                foreach (TreeNodeObject childObject in treeObject.ChildNodes)
                {
                    // The loop runs lazily, so each child is converted only when a caller reaches
                    // it, and the cast throws at that point if jhy returns anything other than a
                    // vxZ.
                    yield return (vxZ)this.jhy(childObject.EmsJ());
                }
            }
        }
        
        public IEnumerable<vxZ> DescendentNodes
        {
            get
            {
                foreach (var item in this.ChildNodes)
                {
                    yield return item;
                    // The walk is depth-first, yielding each node before its own descendants: for
                    // root children A (with child A1) and B the order is A, A1, B. Each level of
                    // depth adds another nested iterator.
                    foreach (var subitem in item.DescendentNodes)
                    {
                        yield return subitem;
                    }
                }
            }
        }
    }
}
