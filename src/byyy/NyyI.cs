/*
 * Maintains an ordered tree in which each node holds its parent, its list of children and a Tree
 * reference taken from its parent at construction. JyyO and OyyA create children through the
 * private constructor, which inserts them with hyyM, and hyyM sets the parent link. jyyF moves a
 * node by detaching it with Eyyq and then reinserting it.
 */
using cOam;
using Wyyn;
using eyyV;
using eVaz;
using lLQ0;
using wORE;
using System;
using System.Collections;
using System.Collections.Generic;

namespace byyy
{
	public class NyyI : RORG
	{
		protected NyyI(GOad diagram)
			: this(diagram, null)
		{ }

		public NyyI(GOad diagram, Guid key)
			: base(diagram, key)
		{
			children = new List<NyyI>();
		}

		NyyI parent;
		List<NyyI> children;

		public override void Dispose()
		{
			parent = null;
			if (children != null)
			{
				mVap.VVkz<NyyI>(children);
				children = null;
			}
		}

		public NyyI? ParentNode
		{
			get
			{
				if (eyyH())
				{
					throw new InvalidOperationException(ELQe.ULf1(304520));
				}
				else
				{
					return parent;
				}
			}
		}

		public List<NyyI> Children
		{
			get { return mVap.lVD1<NyyI>(children); }
		}

		public bool eyyH()
		{
			return parent == null;
		}

		public bool Myyj()
		{
			if (children != null)
				return children.Count == 0;
			else return true;
		}

		public int Eyy1(NyyI node)
		{
			return children.IndexOf(node);
		}

		public int IndexInParent
		{
			get
			{
				if (parent != null)
					return parent.Eyy1(this);
				else return -1;
			}
		}

		/// <summary>
		/// Counts the edges up to the root, so a root gives 0 and a grandchild gives 2.
		/// </summary>
		public int kyyB()
		{
			if (parent == null)
				return 0;
			else
				return parent.kyyB() + 1;
		}

		private Tyyc tree;

		public Tyyc Tree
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

		public void FyyU(Tyyc value)
		{
			Tree = value;
		}

		public int MyyE()
		{
			return children.Count;
		}

		/// <summary>
		/// The new child goes in at index 0, so children [a, b] become [new, a, b].
		/// </summary>
		public NyyI JyyO()
		{
			return new NyyI(FORD(), this);
		}

		public NyyI OyyA(int insertionIndex)
		{
			return new NyyI(FORD(), this, insertionIndex);
		}

		/// <summary>
		/// Without a parent the node becomes its own Tree, so a root must be a Tyyc or the cast
		/// throws. With a parent it first copies the parent's Tree, because hyyM rejects any child
		/// whose Tree differs.
		/// </summary>
		private NyyI(GOad diagram, NyyI? parent, int addIndex = 0)
			: base(diagram)
		{
			children = new List<NyyI>();
			if (parent != null)
			{
				Tree = parent.Tree;
				parent.hyyM(this, addIndex);
			}
			else
			{
				Tree = (Tyyc)(object)this;
			}
		}

		public void hyyM(NyyI child, int index)
		{
			if (child.Tree != Tree)
				throw new InvalidOperationException(ELQe.ULf1(304596));

			children.Insert(index, child);
			child.parent = this;
		}

		/// <summary>
		/// This only drops the node from its parent's list. The parent field stays set until hyyM
		/// overwrites it.
		/// </summary>
		public void Eyyq()
		{
			List<NyyI> siblings = parent.children;
			if (siblings.Contains(this))
			{
				if (siblings.Count == 1)
				{
					parent.children.Clear();
					return;
				}
				else
				{
					siblings.RemoveAt(IndexInParent);
					return;
				}
			}
		}

		public override String TypeName
		{
			get { return ELQe.ULf1(304724); }
		}

		/// <summary>
		/// A node keeps no stored data of its own: its place in the tree is rebuilt by the objects
		/// that own the tree (build B's twin s9X.g9f writes and reads nothing here either).
		/// </summary>
		public override void TLCO()
		{
		}

		public override void sLCA()
		{
		}

		void CollectNodes(IList nodes)
		{
			nodes.Add(this);
			if (!Myyj())
				foreach (NyyI item in children)
					item.CollectNodes(nodes);
		}

		public NyyI[] lyyt()
		{
			ArrayList nodes = new ArrayList();
			CollectNodes(nodes);

			return (NyyI[])nodes.ToArray(typeof(NyyI));
		}

		/// <summary>
		/// Yields the descendants lazily in pre-order and leaves out this node, unlike lyyt.
		/// </summary>
		public IEnumerable<NyyI> xyym()
		{
			foreach (NyyI child in Children)
			{
				yield return child;
				foreach (NyyI descendant in child.xyym())
				{
					yield return descendant;
				}
			}
		}

		/// <summary>
		/// With children [a, b, c], moving a to index 2 under the same parent leaves [b, c] after
		/// removal, and index 1 then gives [b, a, c]. Math.Min turns an index past the end into an
		/// append. ParentNode throws when this node is a root.
		/// </summary>
		public void jyyF(NyyI newparent, int addIndex)
		{
			if (newparent == ParentNode)
				{
				if (IndexInParent < addIndex)
				{
					addIndex = addIndex - 1; // because we are removing ourselves first
				}
			}
			Eyyq();
			newparent.hyyM(this, Math.Min(addIndex, newparent.MyyE()));
		}
	}
}
