namespace Ruv
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Quaratia.DocumentModel.Edit;

	/// <summary>
	/// Tree-map tree whose rows are edited through tree edits (the interaction and annotation
	/// trees): the selected model node, a root node that limits the rows to one subtree, extra rows
	/// after the model's rows, and the row level kept for new entries. Build A holds the same as
	/// the editing part of orZX.OutlineTreeControl.
	/// </summary>
	public abstract class du2 : dax.tas
	{
		public int zt7K;
		private iFk.TreeMapNode rootNode;
		private bool hideRootNode;

		protected du2()
		{
			VxDz.txDm.oWct5B();
		}

		/// <summary>
		/// Model node of the selected row; null when nothing or a row without a node is selected.
		/// </summary>
		public iFk.TreeMapNode JtDS()
		{
			Ou9.euE row = GetSelectedItem() as Ou9.euE;
			return row != null ? row.ltDO() : null;
		}

		/// <summary>
		/// Selects the row of the node; a node without a row leaves the selection as it is.
		/// </summary>
		public void KtDn(iFk.TreeMapNode node)
		{
			tQX.ElementBase row = btDV(node);
			if (row != null)
			{
				NFg(row);
			}
		}

		public tQX.ElementBase btDV(iFk.TreeMapNode node)
		{
			return node == null ? null : y9g(node.EmsJ());
		}

		public iFk.TreeMapNode gtD6()
		{
			return rootNode;
		}

		/// <summary>
		/// Whether the root node's own row is left out, so that its children are the top rows
		/// (build A's OutlineTreeControl.HideRootNode).
		/// </summary>
		public bool gtDX()
		{
			return hideRootNode;
		}

		/// <summary>
		/// Limits the rows to the node's subtree; null shows the whole model again. Setting the same
		/// root again skips the rebuild.
		/// </summary>
		public void XtDr(iFk.TreeMapNode node)
		{
			if (rootNode == node)
			{
				return;
			}
			rootNode = node;
			QCRL();
		}

		/// <summary>
		/// After the model's rows are built, rows outside the root's subtree are dropped, then the
		/// subclass adds its extra rows.
		/// </summary>
		protected override void OCRK()
		{
			base.OCRK();
			if (rootNode != null)
			{
				foreach (Ou9.euE row in hVH.QyDo().OfType<Ou9.euE>().Where(row => !IsInRoot(row.ltDO())).ToList())
				{
					hVH.Remove(row);
					row.Dispose();
				}
			}
			XCDP();
		}

		private bool IsInRoot(iFk.TreeMapNode node)
		{
			for (; node != null; node = node.IsRoot() ? null : node.ParentNode)
			{
				if (node == rootNode)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Rows added after the model's rows on every rebuild; the base adds none.
		/// </summary>
		public virtual List<tQX.ElementBase> XCDP()
		{
			return new List<tQX.ElementBase>();
		}

		/// <summary>
		/// Keeps zt7K between 0 and one deeper than the first visible row that is not a new entry;
		/// with no such row it is pinned to 0.
		/// </summary>
		public void EtDE()
		{
			Ou9.euE first = hVH.OfType<Ou9.euE>().FirstOrDefault(row => !row.KtDu());
			int indent = first == null ? -1 : first.Indent;
			zt7K = Math.Min(Math.Max(zt7K, 0), indent + 1);
		}

		public virtual bool EditNode()
		{
			return true;
		}

		public virtual void gCD2()
		{
		}

		/// <summary>
		/// Adds a node holding the item after the selected node, or at the end of the model when no
		/// node is selected.
		/// </summary>
		public void FtDZ(object item)
		{
			iFk.TreeMapNode selected = JtDS();
			iFk.TreeMapNode parent = selected != null ? selected.ParentNode : CCD8().Tree;
			int index = selected != null ? selected.IndexInParent + 1 : parent.GetChildrenCount();
			xEr.TreeEdit edit = ctD5(TreeEditType.AddNode, parent);
			edit.InsertIndex = index;
			edit.NodeData = new[] { item };
			JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(edit));
		}

		public xEr.TreeEdit ctD5(TreeEditType type, iFk.TreeMapNode node)
		{
			return new xEr.TreeEdit(type, CCD8(), new[] { node });
		}

		/// <summary>
		/// The edit reports back to xCDM once it is committed or rolled back, so undo and redo also
		/// refresh the tree.
		/// </summary>
		public override void JCDQ(S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> changes)
		{
			if (changes.Value != null)
			{
				changes.Value.Committed += xCDM;
				changes.Value.RolledBack += xCDM;
			}
			base.JCDQ(changes);
		}

		/// <summary>
		/// Refreshes the tree and selects the node the edit is about: the last added node, or the
		/// edited node for a delete, move or rename. For a composite edit its last edit decides.
		/// </summary>
		protected virtual void xCDM(object sender, EventArgs e)
		{
			gcD.wce composite = sender as gcD.wce;
			xEr.TreeEdit treeEdit = (composite != null ? composite.LastOrDefault() : sender) as xEr.TreeEdit;
			Guid nodeId = Guid.Empty;
			if (treeEdit != null)
			{
				switch (treeEdit.Type)
				{
					case TreeEditType.AddNode:
						nodeId = treeEdit.AddedNodes.Last().EmsJ();
						break;
					case TreeEditType.DeleteNode:
					case TreeEditType.MoveNode:
					case TreeEditType.RenameNode:
						nodeId = treeEdit.EditNode.EmsJ();
						break;
				}
			}
			SHR(nodeId);
		}

		/// <summary>
		/// Model nodes of the rows, in row order.
		/// </summary>
		public static List<iFk.TreeMapNode> qtD9(IEnumerable<tQX.ElementBase> rows)
		{
			return rows.Cast<Ou9.euE>().Select(row => row.ltDO()).ToList();
		}
	}
}
