/*
 * Maintains an ordered tree of nodes, where each node holds its parent, its own child list and the
 * shared TreeMap root. A node built without a parent becomes its own root, while a child node
 * takes its parent's root and inserts itself into the parent's list at a given index.
 * AddChildAtIndex is the one place that links a child to a parent, and it requires both to have
 * the same root. Traversal, removal and moves all work on the private children list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using gzw;
using LF3;
using pxsC;
using Wgh;
using wxDc;

namespace iFk
{
	public partial class TreeMapNode : gxsT
	{
		private TreeMapNode parentNode;

		private List<TreeMapNode> children;

		private TreeMap tree;

		protected TreeMapNode(qzn application)
			: this(application, (TreeMapNode)null)
		{
		}

		public TreeMapNode(qzn application, Guid id)
			: base(application, id)
		{
			this.children = new List<TreeMapNode>();
		}

		/// <summary>
		/// Appends the new node as the parent's last child.
		/// </summary>
		private TreeMapNode(qzn application, TreeMapNode parent)
			: this(application, parent, parent == null ? 0 : parent.children.Count)
		{
		}

		private TreeMapNode(qzn application, TreeMapNode parent, int index)
			: base(application)
		{
			this.children = new List<TreeMapNode>();
			if (parent != null)
			{
				this.Tree = parent.Tree;
				parent.AddChildAtIndex(this, index);
				return;
			}
			// A parentless node is its own root, so this cast throws InvalidCastException unless
			// the instance is a TreeMap.
			this.Tree = (TreeMap)this;
		}

		public override void Dispose()
		{
			this.parentNode = null;
			if (this.children != null)
			{
				zgc.tTq0<TreeMapNode>(this.children);
				this.children = null;
			}
		}

		public TreeMapNode ParentNode
		{
			get
			{
				if (this.IsRoot())
				{
					throw new InvalidOperationException(FxDB.bJku(296788));
				}
				return this.parentNode;
			}
		}

		public List<TreeMapNode> Children
		{
			get
			{
				return zgc.ITqD<TreeMapNode>(this.children);
			}
		}

		public bool IsRoot()
		{
			return this.parentNode == null;
		}

		public bool IsLeafNode()
		{
			return this.children == null || this.children.Count == 0;
		}

		public int IndexOfChild(TreeMapNode child)
		{
			return this.children.IndexOf(child);
		}

		public int IndexInParent
		{
			get
			{
				// Roots return -1, the same value List.IndexOf gives for an absent item.
				if (this.parentNode == null)
				{
					return -1;
				}
				return this.parentNode.IndexOfChild(this);
			}
		}

		/// <summary>
		/// Counts ancestors recursively: a root is 0, its child 1, a grandchild 2.
		/// </summary>
		public int Depth()
		{
			if (this.parentNode == null)
			{
				return 0;
			}
			return this.parentNode.Depth() + 1;
		}

		public TreeMap Tree
		{
			get
			{
				return this.tree;
			}
			private set
			{
				this.tree = value;
			}
		}

		public void UpdateTree(TreeMap tree)
		{
			this.Tree = tree;
		}

		public int GetChildrenCount()
		{
			return this.children.Count;
		}

		public TreeMapNode CreateChild()
		{
			return new TreeMapNode(this.Vmsi(), this);
		}

		public TreeMapNode CreateChildAt(int index)
		{
			return new TreeMapNode(this.Vmsi(), this, index);
		}

		public void AddChildAtIndex(TreeMapNode child, int index)
		{
			if (child.Tree != this.Tree)
			{
				throw new InvalidOperationException(FxDB.bJku(296864));
			}
			// Insert throws ArgumentOutOfRangeException for an index below zero or above Count,
			// and in that case the parent link below is never set.
			this.children.Insert(index, child);
			child.parentNode = this;
		}

		public void RemoveFromParent()
		{
			// A root has no parent, so reading its children here throws NullReferenceException.
			TreeMapNode parent = this.parentNode;
			List<TreeMapNode> siblings = parent.children;
			if (!siblings.Contains(this))
			{
				return;
			}
			if (siblings.Count == 1)
			{
				parent.children.Clear();
				return;
			}
			if (siblings.IndexOf(this) >= 0)
			{
				siblings.RemoveAt(this.IndexInParent);
			}
		}

		public override string TypeName
		{
			get
			{
				return FxDB.bJku(296992);
			}
		}

		/// <summary>
		/// Pre-order depth-first collection, so the array from GetAllNodesInSubTree starts with
		/// this node itself.
		/// </summary>
		private void CollectSubTree(IList nodes)
		{
			nodes.Add(this);
			if (this.IsLeafNode())
			{
				return;
			}
			foreach (TreeMapNode child in this.children)
			{
				child.CollectSubTree(nodes);
			}
		}

		public TreeMapNode[] GetAllNodesInSubTree()
		{
			ArrayList nodes = new ArrayList();
			this.CollectSubTree(nodes);
			return (TreeMapNode[])nodes.ToArray(typeof(TreeMapNode));
		}

		/// <summary>
		/// Unlike GetAllNodesInSubTree, this excludes the node itself and yields lazily in
		/// pre-order over the list returned by Children.
		/// </summary>
		public IEnumerable<TreeMapNode> GetAllNodesInSubTreeViaPreOrderTraversal()
		{
			foreach (TreeMapNode child in this.Children)
			{
				yield return child;
				foreach (TreeMapNode descendant in child.GetAllNodesInSubTreeViaPreOrderTraversal())
				{
					yield return descendant;
				}
			}
		}

		public void MoveTo(TreeMapNode newParent, int index)
		{
			// Removing the node first shifts later siblings down. For example, with children
			// A,B,C,D, moving B to 3 becomes index 2, giving A,C,B,D. ParentNode throws for a
			// root, so a root cannot be moved.
			if (newParent == this.ParentNode && this.IndexInParent < index)
			{
				index = index - 1;
			}
			this.RemoveFromParent();
			// Clamping turns any index past the end into an append as the last child.
			index = Math.Min(index, newParent.GetChildrenCount());
			newParent.AddChildAtIndex(this, index);
		}
	}
}
