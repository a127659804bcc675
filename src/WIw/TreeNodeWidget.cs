/*
 * Wraps a tree node object: reports its root and expanded state, expands it on request, and lazily
 * enumerates child widgets and all descendants.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace WIw
{
	public class TreeNodeWidget : EgS.ogZ
	{
		public System.Boolean IsTreeRoot()
		{
			return this.f1D<TreeNodeObject>().IsTreeRoot;
		}

		public System.Boolean IsExpanded()
		{
			return this.f1D<TreeNodeObject>().IsExpanded;
		}

		public void Expand()
		{
			this.f1D<TreeNodeObject>().Iy2l();
		}

		public System.Collections.Generic.IEnumerable<TreeNodeWidget> GetChildren()
		{
			foreach (TreeNodeObject childNode in this.f1D<TreeNodeObject>().ChildNodes)
			{
				// Each child node is mapped back to its widget through xgl, and the result is cast
				// to TreeNodeWidget.
				yield return (TreeNodeWidget)(this.xgl(childNode.bORZ()));
			}
			yield break;
		}

		public System.Collections.Generic.IEnumerable<TreeNodeWidget> GetDescendants()
		{
			// Pre-order walk: each child is yielded before its own subtree, which is walked
			// recursively and re-read from the nodes on every call.
			foreach (TreeNodeWidget child in this.GetChildren())
			{
				yield return child;
				foreach (TreeNodeWidget descendant in child.GetDescendants())
					yield return descendant;
			}
			yield break;
		}
		internal TreeNodeWidget(Quaratia.DocumentModel.Objects.TreeNodeObject node) : base(node)
		{
		}
	}
}
