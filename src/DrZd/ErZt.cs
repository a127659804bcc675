using System;

namespace DrZd
{
    /// <summary>
    /// Row of a tree that stands for one node of an outline model (the sitemap or the masters
    /// tree). The tree binds the node after creating the row; a new row that is not committed yet
    /// reports NrZm. Build C holds the same class as Ou9.euE.
    /// </summary>
    public abstract class ErZt : fD0.rDe
    {
        private byyy.NyyI treeNode;
        private bool isNew;

        public byyy.NyyI NrZQ()
        {
            return treeNode;
        }

        public void SetOutlineNode(byyy.NyyI node)
        {
            treeNode = node;
        }

        /// <summary>
        /// True for a new entry whose edit is not committed yet.
        /// </summary>
        public bool NrZm()
        {
            return isNew;
        }

        public void drZh(bool value)
        {
            isNew = value;
        }

        /// <summary>
        /// The model node's id; Guid.Empty while no node is bound.
        /// </summary>
        public override Guid XLZw()
        {
            return treeNode != null ? treeNode.bORZ() : Guid.Empty;
        }

        public virtual qsM.MsA Client { get; set; }
    }
}
