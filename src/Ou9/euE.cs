namespace Ou9
{
	using System;

	/// <summary>
	/// Row of a tree that stands for one node of a tree-map model. The tree binds the node after
	/// creating the row; a new row that is not committed yet has no node and reports KtDu.
	/// </summary>
	public abstract class euE : tQX.ElementBase
	{
		private iFk.TreeMapNode treeNode;
		private bool isNew;

		public virtual hdw.Xdn Client { get; set; }

		public iFk.TreeMapNode ltDO()
		{
			return treeNode;
		}

		public void htDR(iFk.TreeMapNode node)
		{
			treeNode = node;
		}

		/// <summary>
		/// True for a new entry whose edit is not committed yet.
		/// </summary>
		public bool KtDu()
		{
			return isNew;
		}

		public void itDq(bool value)
		{
			isNew = value;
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
