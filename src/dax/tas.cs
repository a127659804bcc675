namespace dax
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Quaratia.DocumentModel.Edit;
	using Quaratia.Platform;

	/// <summary>
	/// Tree of one tree-map model of a project document (the sitemap or the masters tree). One row
	/// is built for each model node; edits are not run here but handed to the owner through the
	/// edit-requested event.
	/// </summary>
	public abstract class tas : fQd.wQx
	{
		private wYP.wYl model;
		private VJc.ProjectDocument document;
		private bool opensOnSelect = true;
		private bool selectingInternally;
		protected readonly global::Events.WeakEvent<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> Et73 = new global::Events.WeakEvent<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>();
		private readonly global::Events.WeakEvent<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> editCompleted = new global::Events.WeakEvent<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>();

		protected tas()
		{
			VxDz.txDm.oWct5B();
			HVl.qW6y().hWds(new EventHandler(OnDeleteCommand));
			HVl.QWYS().hWds(new EventHandler(OnMoveUpCommand));
			HVl.cWYU().hWds(new EventHandler(OnMoveDownCommand));
			HVl.DWY6().hWds(new EventHandler(OnIndentCommand));
			HVl.nWYp().hWds(new EventHandler(OnOutdentCommand));
		}

		public virtual wYP.wYl CCD8()
		{
			return model;
		}

		/// <summary>
		/// The change handler is taken off the old model before the new one is stored, so a
		/// replaced model no longer rebuilds this tree.
		/// </summary>
		public virtual void QCDk(wYP.wYl value)
		{
			if (model != null)
			{
				model.N0KE(new EventHandler(OnModelChanged));
			}
			model = value;
			if (model != null)
			{
				model.J0KG(new EventHandler(OnModelChanged));
			}
			QCRL();
		}

		/// <summary>
		/// The model this tree shows for the current client's document.
		/// </summary>
		protected virtual wYP.wYl CC6K()
		{
			return CCD8();
		}

		/// <summary>
		/// A new client brings its document's model along.
		/// </summary>
		public override hdw.Xdn Client
		{
			get { return base.Client; }
			set
			{
				base.Client = value;
				xH1();
			}
		}

		/// <summary>
		/// Reloads the model from the client, after the client's document changed.
		/// </summary>
		public override void xH1()
		{
			QCDk(Client != null && Client.rCA5() != null ? CC6K() : null);
			SCDT();
		}

		/// <summary>
		/// Runs after the document was reloaded, so menu texts can follow the document's type.
		/// </summary>
		protected virtual void SCDT()
		{
		}

		public abstract CommandContext wCDK();

		/// <summary>
		/// Row for a page of the model; by default a plain page row.
		/// </summary>
		protected virtual xuz.Rum WC69()
		{
			return new xuz.Rum();
		}

		/// <summary>
		/// Creates a new page of this tree's kind, with its definition added to the document. Trees
		/// that hold no pages (the interaction and annotation trees of Ruv.du2) create none.
		/// </summary>
		protected virtual yFn.SFf WC6f(string name)
		{
			return null;
		}

		/// <summary>
		/// Document used when the tree has no client, as in dialogs that pick pages.
		/// </summary>
		public void Rt8B(VJc.ProjectDocument value)
		{
			document = value;
		}

		public VJc.ProjectDocument yt8W()
		{
			return Client != null ? Client.rCA5() : document;
		}

		protected doj.UoC DocumentSettings
		{
			get { return Client.DocumentSettings; }
		}

		/// <summary>
		/// Whether selecting a page opens it; dialogs that only pick pages turn this off.
		/// </summary>
		public void Yt8s(bool value)
		{
			opensOnSelect = value;
		}

		/// <summary>
		/// True while the tree changes the selection itself (restoring saved ids), as opposed to
		/// the user picking a node.
		/// </summary>
		protected bool Et8t()
		{
			return selectingInternally;
		}

		public void Et7q(EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> handler)
		{
			Et73.Add(handler, true);
		}

		public void rt74(EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> handler)
		{
			Et73.Remove(handler);
		}

		public void Gt7R(EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> handler)
		{
			editCompleted.Add(handler, true);
		}

		/// <summary>
		/// Hands an edit to the owner, which runs it; the completed event follows once the owner
		/// has returned.
		/// </summary>
		public virtual void JCDQ(S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> changes)
		{
			Et73.Raise(this, changes);
			editCompleted.Raise(this, changes);
		}

		private void OnModelChanged(object sender, EventArgs e)
		{
			QCRL();
		}

		/// <summary>
		/// Rows are rebuilt from the model before every refresh, in model order, each expanded
		/// unless its id was remembered as collapsed.
		/// </summary>
		protected override void OCRK()
		{
			base.OCRK();
			foreach (tQX.ElementBase row in hVH.QyDo())
			{
				row.Dispose();
			}
			hVH.Clear();
			if (model == null)
			{
				return;
			}
			List<tQX.ElementBase> rows = new List<tQX.ElementBase>();
			foreach (iFk.TreeMapNode child in model.Tree.Children)
			{
				AddRows(child, null, 0, rows);
			}
			HCRp(rows);
		}

		private void AddRows(iFk.TreeMapNode source, tQX.ElementBase parent, int depth, List<tQX.ElementBase> rows)
		{
			Ou9.euE row = dCDA(source, this);
			if (row == null)
			{
				return;
			}
			row.htDR(source);
			row.SetParent(parent);
			row.SetDepth(depth);
			row.SetHasChildren(source.GetChildrenCount() > 0);
			row.SetExpanded(true);
			oHu(row, rows.Count);
			rows.Add(row);
			foreach (iFk.TreeMapNode child in source.Children)
			{
				AddRows(child, row, depth + 1, rows);
			}
		}

		/// <summary>
		/// A page (an item that is a package id) gets a WC69 row bound to its definition; a folder
		/// gets a Fu0.Yut row with the folder's name (build A: krS6.FrSR, B: JnC.NamedItemNode).
		/// A page with no definition gets no row, as in both twins.
		/// </summary>
		protected internal virtual Ou9.euE dCDA(iFk.TreeMapNode source, fQd.wQx parent)
		{
			object item = model.J01S(source);
			VJc.ProjectDocument doc = yt8W();
			if (item is Guid && (doc == null || doc.Wm04((Guid) item) == null))
			{
				return null;
			}
			Ou9.euE row = item is Guid ? WC69() : new Fu0.Yut();
			row.Client = Client;
			if (item is Guid)
			{
				((xuz.Rum) row).iC6I(doc.Wm04((Guid) item));
			}
			else
			{
				row.Text = model.lCFc(source);
			}
			return row;
		}

		/// <summary>
		/// The model nodes of the selected rows, in selection order.
		/// </summary>
		public List<iFk.TreeMapNode> Kt7M()
		{
			return nFk().OfType<Ou9.euE>().Select(row => row.ltDO()).Where(node => node != null).ToList();
		}

		/// <summary>
		/// The model nodes of the selected rows, in row order (Kt7M keeps selection order).
		/// </summary>
		public List<iFk.TreeMapNode> Tt7T()
		{
			return KF1().OfType<Ou9.euE>().Select(row => row.ltDO()).Where(node => node != null).ToList();
		}

		/// <summary>
		/// Ids of the selected pages; selected folders are left out.
		/// </summary>
		public IEnumerable<Guid> Jt7m()
		{
			return Kt7M().Select(node => model.J01S(node)).OfType<Guid>().ToList();
		}

		/// <summary>
		/// Ids of the selected pages in row order (Jt7m keeps selection order); ot7t takes them
		/// back.
		/// </summary>
		public IEnumerable<Guid> Qt7w()
		{
			return KF1().OfType<Ou9.euE>().Where(row => row.ltDO() != null).Select(row => model.J01S(row.ltDO())).OfType<Guid>().ToList();
		}

		/// <summary>
		/// Id of the selected page, or Guid.Empty when the selection is no page.
		/// </summary>
		public Guid Ut8y()
		{
			Ou9.euE row = GetSelectedItem() as Ou9.euE;
			if (row == null || row.ltDO() == null)
			{
				return Guid.Empty;
			}
			object item = model.J01S(row.ltDO());
			return item is Guid ? (Guid) item : Guid.Empty;
		}

		/// <summary>
		/// Selects the row of the page with the id; Guid.Empty or an unknown id clears the
		/// selection.
		/// </summary>
		public void kt8T(Guid pageId)
		{
			selectingInternally = true;
			try
			{
				NFg(FindPageRow(pageId));
			}
			finally
			{
				selectingInternally = false;
			}
		}

		/// <summary>
		/// Selects the rows of the pages with the given ids; ids not in the tree are skipped.
		/// </summary>
		public void ot7t(IEnumerable<Guid> pageIds)
		{
			selectingInternally = true;
			try
			{
				bC25(pageIds.Select(FindPageRow).Where(row => row != null).Select(row => row.GetId()).ToList());
			}
			finally
			{
				selectingInternally = false;
			}
		}

		/// <summary>
		/// Takes the rows under the given row out of the selection, so an unticked page loses its
		/// ticked sub-pages (readable twin: the sitemap tree's UncheckDescendants).
		/// </summary>
		public void jC2G(tQX.ElementBase row)
		{
			foreach (tQX.ElementBase child in hVH.ByDK(row))
			{
				if (child.IsSelected())
				{
					child.SetSelected(false);
				}
			}
		}

		/// <summary>
		/// Ticks every page row; folder rows are left as they are (build B's import tree does the
		/// same in tFry, which VQs.tAz's first button calls).
		/// </summary>
		public void SelectAllPages()
		{
			foreach (Ou9.euE row in hVH.QyDo().OfType<Ou9.euE>().ToList())
			{
				if (model != null && row.ltDO() != null && model.J01S(row.ltDO()) is Guid && !row.IsSelected())
				{
					row.SetSelected(true);
				}
			}
		}

		/// <summary>
		/// Unticks every row (build B: iFra).
		/// </summary>
		public void DeselectAll()
		{
			foreach (tQX.ElementBase row in hVH.QyDo().ToList())
			{
				if (row.IsSelected())
				{
					row.SetSelected(false);
				}
			}
		}

		/// <summary>
		/// Ticks the given row and the rows under it; jC2G takes the rows under it out again
		/// (build B: yFrf, which ticks the node's whole subtree).
		/// </summary>
		public void SelectDescendants(tQX.ElementBase row)
		{
			if (!row.IsSelected())
			{
				row.SetSelected(true);
			}
			foreach (tQX.ElementBase child in hVH.ByDK(row))
			{
				if (!child.IsSelected())
				{
					child.SetSelected(true);
				}
			}
		}

		private tQX.ElementBase FindPageRow(Guid pageId)
		{
			if (pageId == Guid.Empty || model == null)
			{
				return null;
			}
			return hVH.QyDo().OfType<Ou9.euE>().FirstOrDefault(row => row.ltDO() != null && pageId.Equals(model.J01S(row.ltDO())));
		}

		/// <summary>
		/// Enables the tree's commands for the current selection; the add, move and delete
		/// commands need an editable tree.
		/// </summary>
		public virtual void gC6L()
		{
			bool editable = OCUj();
			bool hasSelection = HasSelection();
			HVl.sWYA().eWdI(editable);
			HVl.TWYL().eWdI(editable && hasSelection);
			HVl.UW6w().eWdI(editable);
			HVl.NW6x().eWdI(editable);
			HVl.QWYS().eWdI(editable && MoveNodes(MoveNodesDirection.Up, false));
			HVl.cWYU().eWdI(editable && MoveNodes(MoveNodesDirection.Down, false));
			HVl.DWY6().eWdI(editable && MoveNodes(MoveNodesDirection.Indent, false));
			HVl.nWYp().eWdI(editable && MoveNodes(MoveNodesDirection.Outdent, false));
			HVl.qW6y().eWdI(editable && hasSelection);
		}

		private void OnDeleteCommand(object sender, EventArgs e)
		{
			yCDR();
		}

		private void OnMoveUpCommand(object sender, EventArgs e)
		{
			MoveNodes(MoveNodesDirection.Up, true);
		}

		private void OnMoveDownCommand(object sender, EventArgs e)
		{
			MoveNodes(MoveNodesDirection.Down, true);
		}

		private void OnIndentCommand(object sender, EventArgs e)
		{
			MoveNodes(MoveNodesDirection.Indent, true);
		}

		private void OnOutdentCommand(object sender, EventArgs e)
		{
			MoveNodes(MoveNodesDirection.Outdent, true);
		}

		/// <summary>
		/// A move (from the move commands or a drop) of the rows' model nodes under the target
		/// row's node, or under the model's root when the target is the top level.
		/// </summary>
		protected override global::MelsaVanLib.Edits.CommandEditBase GCRQ(List<tQX.ElementBase> nodes, tQX.ElementBase target, int index)
		{
			List<iFk.TreeMapNode> moved = nodes.OfType<Ou9.euE>().Select(row => row.ltDO()).Where(node => node != null).ToList();
			if (model == null || moved.Count == 0)
			{
				return null;
			}
			Ou9.euE parentRow = target as Ou9.euE;
			xEr.TreeEdit edit = new xEr.TreeEdit(TreeEditType.MoveNode, model, moved);
			edit.TargetParent = parentRow != null ? parentRow.ltDO() : model.Tree;
			edit.InsertIndex = index;
			return edit;
		}

		protected override void CommitMove(global::MelsaVanLib.Edits.CommandEditBase change)
		{
			JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(change));
		}

		public override void ExecuteDropCommand(global::MelsaVanLib.Edits.CommandEditBase command)
		{
			JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(command));
		}

		/// <summary>
		/// A row's committed name renames its model node by a rename tree edit handed to the owner;
		/// a name that is unchanged once trimmed or that tC6Z refuses makes no edit. The row is looked up again
		/// afterwards, as the edit rebuilds the rows (build A: OutlineTreeControl.tLXh, B: dn7.Un5.RFdr).
		/// </summary>
		public override void uCRT(tQX.ElementBase node, string name)
		{
			iFk.TreeMapNode treeNode = ((Ou9.euE) node).ltDO();
			name = name.Trim();
			if (node.Text != name && tC6Z(name))
			{
				xEr.TreeEdit edit = new xEr.TreeEdit(TreeEditType.RenameNode, model, new[] { treeNode });
				edit.NewName = name;
				JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(edit));
			}
			tQX.ElementBase renamed = y9g(treeNode.EmsJ());
			if (renamed == null)
			{
				return;
			}
			TH0(renamed);
			qHh(renamed, new QvZ.Sv4(AxMouseButtons.Left, 0L, new global::Geometry.Vector2D(0d, 0d), 0d, 0d, 0d, 0d, false), true);
		}

		/// <summary>
		/// A name counts when it holds more than blanks; a null name throws.
		/// </summary>
		public static bool itDf(string name)
		{
			return name.Trim().Length != 0;
		}

		/// <summary>
		/// Whether a node may take the name; by default any name that is not blank.
		/// </summary>
		public virtual bool tC6Z(string name)
		{
			return itDf(name);
		}

		/// <summary>
		/// Deletes the selected nodes as one tree edit; nothing happens when the tree is not
		/// editable or nothing is selected. Subclasses that ask first override yCDR(bool) and
		/// end in this method.
		/// </summary>
		public virtual bool yCDR()
		{
			List<iFk.TreeMapNode> nodes = Kt7M();
			if (!OCUj() || nodes.Count == 0)
			{
				return false;
			}
			JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(new xEr.TreeEdit(TreeEditType.DeleteNode, model, nodes)));
			return true;
		}

		/// <summary>
		/// Delete with or without asking; this tree never asks, so both are the same here.
		/// </summary>
		protected virtual bool yCDR(bool p_Silent)
		{
			return yCDR();
		}

		protected override void oC2Y(SelectionType type)
		{
			base.oC2Y(type);
			if (GH6() > 0 && Wgh.zgc.Count(nFk()) == 1)
			{
				sCD3(GetSelectedItem());
			}
		}

		/// <summary>
		/// Runs when one row becomes the selection: a page row opens its page when the tree opens
		/// pages on select and has a client.
		/// </summary>
		protected virtual void sCD3(tQX.ElementBase p_UiTreeNode)
		{
			xuz.Rum row = p_UiTreeNode as xuz.Rum;
			if (!opensOnSelect || Client == null || row == null || row.AC6u() == null)
			{
				return;
			}
			MCDO();
			Open(row);
		}

		/// <summary>
		/// Runs before a page is opened, while the previous page is still open.
		/// </summary>
		protected virtual void MCDO()
		{
		}

		protected virtual void Open(xuz.Rum ptn)
		{
			Client.DCAH(ptn.AC6u().PackageId);
		}
	}
}
