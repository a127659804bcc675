/*
 * Passes one tree node to event handlers; the node is stored exactly as it is given.
 */
using System;
using byyy;
using dLvA;

namespace MelsaVan.Project.Documents
{
	public class TreeNodeEventArgs : EventArgs
	{
		private readonly NyyI treeNode;

		public TreeNodeEventArgs(NyyI node)
		{
			DLvO.MTTr();
			treeNode = node;
		}

		public NyyI NewTreeNode
		{
			get
			{
				return treeNode;
			}
		}
	}
}
