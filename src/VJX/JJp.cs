/*
 * Keeps mJD annotations in a tree of TreeMapNode items and supports adding, removing, finding,
 * copying and reinserting them. Annotations can be found by Guid, by node, or by a path string
 * built from 1-based child indices. jTXn and NTXr work as a pair. jTXn copies the annotations of
 * selected owners into an NJe.DJK fragment with remapped owners and records the id of the node
 * above the first copy as the fragment's root. NTXr inserts a fragment's annotations under the
 * node with that id, or at the top level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using bgW;
using gzw;
using HgT;
using hzT;
using iFk;
using pxsC;
using QxsL;
using VxDz;
using Wgh;
using wxDc;
using YJW;

namespace VJX
{
	public class JJp : wYP.wYl
	{
		public JJp(qzn model) : base(model)
		{
			txDm.oWct5B();
		}

		public JJp(qzn model, Guid id) : base(model, id)
		{
			txDm.oWct5B();
		}

		public override string TypeName
		{
			get
			{
				return FxDB.bJku(290472);
			}
		}

		public override void QCFF(TreeMapNode node, string text)
		{
		}

		public override string lCFc(TreeMapNode node)
		{
			return FxDB.bJku(290522);
		}

		public override string xCFa(TreeMapNode node)
		{
			return FxDB.bJku(290522);
		}

		/// <summary>
		/// Wraps each item in an FzG, and PCFi reverses this by unwrapping through vCE1, so items
		/// passed in must be gxsT.
		/// </summary>
		protected override kxsj BCFY(object item)
		{
			return new FzG((gxsT)item);
		}

		protected override object PCFi(kxsj wrapper)
		{
			return ((FzG)wrapper).vCE1();
		}

		public IEnumerable<mJD> LTAy()
		{
			return zgc.dTqw<mJD>(zgc.fTqz<object>(this.E01U(), 1));
		}

		/// <summary>
		/// Appends the annotation after the existing top-level nodes.
		/// </summary>
		public void Add(mJD ann)
		{
			this.A01L(null, this.Tree, this.Tree.GetChildrenCount(), ann);
		}

		/// <summary>
		/// Returns false, leaving the tree unchanged, when the annotation has no node here.
		/// </summary>
		public bool Remove(mJD ann)
		{
			TreeMapNode kfn = this.H01Y(ann);
			if (kfn != null)
			{
				this.a0Kw(kfn);
				return true;
			}
			return false;
		}

		public NJe.DJK jTXn(Dictionary<Guid, Guid> ownerMap, qzn target = null)
		{
			NJe.DJK djk = new NJe.DJK(Array.Empty<mJD>());
			bool flag = true;
			this.CopyMatching(djk, ownerMap, this.Tree, null, ref flag, target);
			return djk;
		}

		/// <summary>
		/// Walks the tree depth-first. A child whose owner is a key of ownerMap is copied, given
		/// the mapped owner, added under the nearest copied ancestor (null at the top), and becomes
		/// the parent for its descendants. Unmatched children are skipped, but their subtrees are
		/// still searched. isFirst is shared through ref, so only the first match sets
		/// fragment.Root: the id of the node holding it, or Guid.Empty when that node's item is not
		/// an mJD.
		/// </summary>
		private void CopyMatching(NJe.DJK fragment, Dictionary<Guid, Guid> ownerMap, TreeMapNode node, mJD parent, ref bool isFirst, qzn target)
		{
			foreach (TreeMapNode child in node.Children)
			{
				mJD annotation = (mJD)this.J01S(child);
				mJD nextParent = parent;
				if (ownerMap.ContainsKey(annotation.OwnerId))
				{
					mJD copy;
					if (target != null)
					{
						copy = (mJD)annotation.Copy(target);
					}
					else
					{
						copy = (mJD)annotation.Copy();
					}
					copy.OwnerId = ownerMap[annotation.OwnerId];
					fragment.yTpS(copy, parent);
					nextParent = copy;
					if (isFirst)
					{
						isFirst = false;
						mJD rootAnnotation = this.J01S(node) as mJD;
						Guid guid;
						if (rootAnnotation != null)
						{
							guid = rootAnnotation.EmsJ();
						}
						else
						{
							guid = Guid.Empty;
						}
						fragment.Root = guid;
					}
				}
				this.CopyMatching(fragment, ownerMap, child, nextParent, ref isFirst, target);
			}
		}

		public int OTXY(List<Guid> ownerIds)
		{
			int num = 0;
			return this.RemoveOwned(ownerIds, this.Tree.Children, this.Tree, ref num);
		}

		/// <summary>
		/// Returns how many nodes were removed. Kept nodes move to the next slot of position under
		/// parent. A removed node's children are processed with the same parent and counter, so
		/// kept ones move up into its place. Example: root children A (owner listed) and B, with A
		/// holding C. A is removed, C moves to slot 0, B moves to slot 1, and the result is 1.
		/// </summary>
		private int RemoveOwned(List<Guid> ownerIds, IEnumerable<TreeMapNode> nodes, TreeMapNode parent, ref int position)
		{
			int num = 0;
			foreach (TreeMapNode kfn in zgc.ITqD<TreeMapNode>(nodes))
			{
				mJD annotation = (mJD)this.J01S(kfn);
				if (ownerIds.Contains(annotation.OwnerId))
				{
					this.a0Kw(kfn);
					num += 1 + this.RemoveOwned(ownerIds, kfn.Children, parent, ref position);
				}
				else
				{
					kfn.MoveTo(parent, position++);
					int childPosition = 0;
					num += this.RemoveOwned(ownerIds, kfn.Children, kfn, ref childPosition);
				}
			}
			return num;
		}

		public void NTXr(NJe.DJK fragment, Guid? ownerId)
		{
			TreeMapNode kfn = zgc.dTqq<TreeMapNode>(this.Tree.GetAllNodesInSubTree(), new ag8<TreeMapNode>(node =>
			{
				mJD candidate = this.J01S(node) as mJD;
				return candidate != null && candidate.EmsJ() == fragment.Root;
			}));
			// Also taken when fragment.Root is Guid.Empty or names no node here, so the fragment
			// lands at the top level.
			if (kfn == null)
			{
				kfn = this.Tree;
			}
			TreeMapNode parent = kfn;
			foreach (mJD annotation in fragment.yTXw())
			{
				this.InsertFragmentNode(fragment, ownerId, parent, annotation);
			}
		}

		/// <summary>
		/// Appends the annotation as the last child of parent, then inserts its fragment children
		/// under it recursively, overwriting each owner when ownerId has a value.
		/// </summary>
		private void InsertFragmentNode(NJe.DJK fragment, Guid? ownerId, TreeMapNode parent, mJD annotation)
		{
			if (ownerId.HasValue)
			{
				annotation.OwnerId = ownerId.Value;
			}
			TreeMapNode kfn = this.A01L(null, parent, parent.GetChildrenCount(), annotation);
			foreach (mJD child in fragment.mTpn(annotation))
			{
				this.InsertFragmentNode(fragment, ownerId, kfn, child);
			}
		}

		/// <summary>
		/// Computes the path of each node in pre-order until one matches, so the cost grows with
		/// tree size times depth.
		/// </summary>
		public TreeMapNode ITXX(string path)
		{
			foreach (TreeMapNode kfn in this.Tree.GetAllNodesInSubTreeViaPreOrderTraversal())
			{
				if (this.FTAw(kfn) == path)
				{
					return kfn;
				}
			}
			return null;
		}

		public TreeMapNode UTXA(Guid id)
		{
			return this.FindById(id, this.Tree);
		}

		/// <summary>
		/// The starting node itself is never compared, so the tree root is never returned.
		/// </summary>
		private TreeMapNode FindById(Guid id, TreeMapNode parent)
		{
			foreach (TreeMapNode child in parent.Children)
			{
				if (((mJD)this.J01S(child)).EmsJ() == id)
				{
					return child;
				}
				TreeMapNode found = this.FindById(id, child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public bool uTXL(mJD annotation)
		{
			return this.H01Y(annotation) != null;
		}

		/// <summary>
		/// A null target is accepted. Otherwise the move is rejected when j0K0 holds for the target
		/// and a moved node, or when the target holds the same item object as a moved node.
		/// </summary>
		public override bool BCR6(ArrayList nodes, TreeMapNode target)
		{
			if (target == null)
			{
				return true;
			}
			object obj = this.J01S(target);
			foreach (object obj2 in nodes)
			{
				TreeMapNode kfn = (TreeMapNode)obj2;
				object obj3 = this.J01S(kfn);
				if (wYP.wYl.j0K0(target, kfn))
				{
					return false;
				}
				if (obj == obj3)
				{
					return false;
				}
			}
			return true;
		}

		public string RTXz(mJD annotation)
		{
			return this.nTAt(this.qTAh(annotation));
		}

		public string FTAw(TreeMapNode node)
		{
			return this.nTAt(JJp.GetPath(node));
		}

		/// <summary>
		/// Starting from an empty seed, the lambda appends a separator and then each number;
		/// Substring(1) drops the first character of the result.
		/// </summary>
		public string nTAt(List<int> path)
		{
			string seed = "";
			System.Func<string, int, string> join = new System.Func<string, int, string>((text, index) => text + FxDB.bJku(1512) + index.ToString());
			return zgc.OT4v<int, string>(path, seed, join).Substring(1);
		}

		public List<int> qTAh(mJD annotation)
		{
			TreeMapNode kfn = this.H01Y(annotation);
			if (kfn != null)
			{
				return JJp.GetPath(kfn);
			}
			// Thrown when the annotation has no node in this tree.
			throw new IndexOutOfRangeException(FxDB.bJku(290540));
		}

		/// <summary>
		/// Climbs parent links up to, but not including, the root, inserting at the front. The list
		/// therefore runs from the top level down with 1-based indices: the second child of the
		/// first top-level node gives [1, 2].
		/// </summary>
		private static List<int> GetPath(object node)
		{
			List<int> list = new List<int>();
			for (TreeMapNode kfn = (TreeMapNode)node; kfn != null; kfn = kfn.ParentNode)
			{
				if (kfn.IsRoot())
				{
					break;
				}
				list.Insert(0, kfn.IndexInParent + 1);
			}
			return list;
		}
	}
}
