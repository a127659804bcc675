namespace Ou9
{
	using System;

	/// <summary>
	/// Row of a tree that stands for one node of a tree-map model; the tree binds the node after
	/// creating the row.
	/// </summary>
	public abstract class euE : tQX.ElementBase
	{
		private iFk.TreeMapNode treeNode;

		public iFk.TreeMapNode ltDO()
		{
			return treeNode;
		}

		internal void SetTreeNode(iFk.TreeMapNode node)
		{
			treeNode = node;
		}

		/// <summary>
		/// True for a row not yet bound to a model node (a new entry that is not committed).
		/// </summary>
		public bool KtDu()
		{
			return treeNode == null;
		}

		/// <summary>
		/// The model node's id; Guid.Empty while no node is bound.
		/// </summary>
		public override Guid GetId()
		{
			return treeNode != null ? treeNode.EmsJ() : Guid.Empty;
		}
	}
}
