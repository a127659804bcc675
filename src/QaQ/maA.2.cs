namespace QaQ
{
	#region Usings

	using System;
	using System.Collections.Generic;

	using Quaratia.DocumentModel;
	using Quaratia.DocumentModel.Objects;
	using Quaratia.Platform;
	using Quaratia.Platform.ObjectPersistanceContext;

	#endregion

	/// <summary>
	/// The sitemap pane's commands and context menu, on the tree commands of cxCd.qxCx
	/// (qxCx.2.cs). The team menu items and the flow generation are in maA.3.cs: the team items of
	/// dax.tas (etoI, UtoF, NtoC, Btod, sto7, Itof) each need a hidden string of build C that no
	/// code in the tree names, and FlowGenerator.GenerateTreeFlowToDiagram needs the lost FlowNode
	/// tree.
	/// </summary>
	public partial class maA
	{
		private yxTX.GxTp contextMenu;
		private mxTP.VxTl addChildItem;
		private mxTP.VxTl addBeforeItem;
		private mxTP.VxTl addAfterItem;
		private mxTP.VxTl indentItem;
		private mxTP.VxTl outdentItem;
		private mxTP.VxTl pageCommandItem;
		private SxTg.ExTU pageOptionsMenu;
		private SxTg.ExTU diagramTypeMenu;
		private mxTP.VxTl createFlowItem;
		private mxTP.VxTl pageOptionItem;

		public maA()
		{
			VxDz.txDm.oWct5B();
			this.AttachCommandHandlers();
			this.CreateMenuItems();
		}

		private void AttachCommandHandlers()
		{
			HVl.UWrw().hWds(new EventHandler(this.SetPageAsWireframe));
			HVl.dWrh().hWds(new EventHandler(this.SetPageAsFlow));
			HVl.RWry().hWds(new EventHandler(this.CreateFlowFromPageBranch));
		}

		private void SetPageAsWireframe(object sender, EventArgs e)
		{
			this.SetPageAsWireframe();
		}

		private void SetPageAsFlow(object sender, EventArgs e)
		{
			this.SetPageAsFlow();
		}

		private void CreateFlowFromPageBranch(object sender, EventArgs e)
		{
			this.CreateFlowFromPageBranch();
		}

		private void SetPageAsWireframe()
		{
			List<iFk.TreeMapNode> allSelectedNodes = this.Kt7M();
			if (allSelectedNodes.Count <= 0)
			{
				return;
			}

			tYX.SiteTreeMapEditContext command = new tYX.SiteTreeMapEditContext((yYg.SiteTreeMap) this.CCD8(), allSelectedNodes, SiteTreeMapEditType.SetDiagramType);
			command.DiagramType = DiagramType.Wireframe;
			this.JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(command));
		}

		private void SetPageAsFlow()
		{
			List<iFk.TreeMapNode> selectedNodes = this.Kt7M();
			if (selectedNodes.Count > 0)
			{
				tYX.SiteTreeMapEditContext command = new tYX.SiteTreeMapEditContext((yYg.SiteTreeMap) this.CCD8(), selectedNodes, SiteTreeMapEditType.SetDiagramType);
				command.DiagramType = DiagramType.Flow;
				this.JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(command));
			}
		}

		/// <summary>
		/// Each guard returns without feedback except two: a dynamic panel target and a team
		/// package that fails the CanSubmit check both show a message first. Generation only starts
		/// after the dialog returns OK.
		/// </summary>
		private void CreateFlowFromPageBranch()
		{
			if (this.Client.cCAx() is DynamicPanel)
			{
				AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(67010)));
				return;
			}

			if (!this.lFl())
			{
				return;
			}

			iFk.TreeMapNode branchRoot = ((Ou9.euE) this.yFC()).ltDO();
			if (branchRoot == null)
			{
				return;
			}

			yFn.SFf page = this.Client.cCAx() as yFn.SFf;

			var mainWindow = (iHx.QHs) this.Client.nCA0();

			if (page == null)
			{
				return;
			}

			if (mainWindow == null)
			{
				return;
			}

			// In a team project the target page's package must pass the CanSubmit check before shapes
			// are added; otherwise the user gets a message and nothing changes.
			if (this.Client.PCAU().Team.FvBh())
			{
				if (!this.Client.PCAU().Team.BvsA(page.PackageId).CanSubmit)
				{
					AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(67112)));
					return;
				}
			}

			this.GenerateFlow(branchRoot, page, mainWindow);
		}

		// Asks for the flow style and adds the generated flow to the page (maA.3.cs).
		partial void GenerateFlow(iFk.TreeMapNode branchRoot, yFn.SFf page, iHx.QHs mainWindow);

		private void CreateMenuItems()
		{
			this.addChildItem = new mxTP.VxTl(HVl.sWYA(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67238)), uvO.Hv0.qvHb());
			this.addBeforeItem = new mxTP.VxTl(HVl.TWYL(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67264)), uvO.Hv0.fvH7());
			this.addAfterItem = new mxTP.VxTl(HVl.UW6w(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67292)), uvO.Hv0.FvH8());

			SxTg.ExTU addMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(65356)), 0);
			addMenu.aWoN(new mxTP.VxTl[] {
				new mxTP.VxTl(HVl.NW6x(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65368)), uvO.Hv0.add_folder),
				this.addBeforeItem,
				this.addAfterItem,
				this.addChildItem
			});

			this.indentItem = new mxTP.VxTl(HVl.DWY6(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65554)), uvO.Hv0.indent_16);
			this.outdentItem = new mxTP.VxTl(HVl.nWYp(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65572)), uvO.Hv0.outdent_16);

			SxTg.ExTU moveMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(65496)), 0);
			moveMenu.aWoN(new mxTP.VxTl[] {
				new mxTP.VxTl(HVl.QWYS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65510)), uvO.Hv0.move_dynamic_panel_state_up),
				new mxTP.VxTl(HVl.cWYU(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65530)), uvO.Hv0.move_dynamic_panel_state_down),
				this.indentItem,
				this.outdentItem
			});

			this.pageOptionItem = new mxTP.VxTl(HVl.kW6i(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67318)), null);

			SxTg.ExTU optionsMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(65616)), 0);
			optionsMenu.aWoN(new mxTP.VxTl[] {
				this.pageOptionItem,
				new mxTP.VxTl(HVl.LW6P(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65640)), null)
			});
			this.pageOptionsMenu = optionsMenu;

			SxTg.ExTU typeMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(67332)), 0);
			typeMenu.aWoN(new mxTP.VxTl[] {
				new mxTP.VxTl(HVl.UWrw(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67318)), null),
				new mxTP.VxTl(HVl.dWrh(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67362)), null)
			});
			this.diagramTypeMenu = typeMenu;

			this.pageCommandItem = new mxTP.VxTl(HVl.OW6h(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65808)), null);
			this.createFlowItem = new mxTP.VxTl(HVl.RWry(), hVv.VV2.DT1g(wxDc.FxDB.bJku(67376)), null);

			yxTX.GxTp menu = new yxTX.GxTp(null);
			menu.aWoN(new mxTP.VxTl[] {
				addMenu,
				moveMenu,
				new mxTP.VxTl(HVl.qW6y(), hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), uvO.Hv0.SvH9()),
				new mxTP.VxTl(HVl.iW6K(), hVv.VV2.DT1g(wxDc.FxDB.bJku(65944)), uvO.Hv0.cut_16),
				new mxTP.VxTl(HVl.XW63(), hVv.VV2.DT1g(wxDc.FxDB.bJku(19946)), uvO.Hv0.copy_16),
				new mxTP.VxTl(HVl.HW6G(), hVv.VV2.DT1g(wxDc.FxDB.bJku(19960)), uvO.Hv0.paste_16),
				this.pageCommandItem,
				this.pageOptionsMenu,
				mxTP.VxTl.PW8R,
				this.diagramTypeMenu,
				this.createFlowItem,
				mxTP.VxTl.PW8R
			});
			this.AddTeamItems(menu);
			this.contextMenu = menu;
		}

		// Appends the team items of dax.tas at the end of the menu (maA.3.cs).
		partial void AddTeamItems(yxTX.GxTp menu);

		public override void gC6L()
		{
			// Single selection means exactly one node from nFk(); the page command, the page
			// options and the create-flow items only make sense for one node, so they stay hidden
			// for zero or many.
			bool isSingleSelection = Wgh.zgc.Count(this.nFk()) == 1;
			bool hasSelectedPages = Wgh.zgc.PTqx<Guid>(this.Jt7m());

			this.diagramTypeMenu.Visible = hasSelectedPages;
			this.pageCommandItem.Visible = isSingleSelection;
			this.pageOptionsMenu.Visible = isSingleSelection;
			// Create-flow also needs a current diagram from cCAx(), because
			// CreateFlowFromPageBranch writes the generated shapes into that page.
			this.createFlowItem.Visible = isSingleSelection && this.Client.cCAx() != null;

			this.pageOptionItem.Text = hasSelectedPages
				? hVv.VV2.DT1g(wxDc.FxDB.bJku(67318))
				: hVv.VV2.DT1g(wxDc.FxDB.bJku(65368));

			// The base call runs last, so any visibility it sets wins over the values set above.
			base.gC6L();
		}

		/// <summary>
		/// Refreshes item visibility through gC6L before handing back the one shared menu instance,
		/// because the same contextMenu object is reused for every node and its items' Visible and
		/// Text values are left over from the previous popup.
		/// </summary>
		public override yxTX.GxTp xCR9(tQX.ElementBase node)
		{
			// MAKE SURE TO CALL UPDATE COMMANDS BEFORE COMPILING THE LIST AS THIS METHOD CONTROLS THE VISIBILITY OF SOME OF THE ITEMS
			this.gC6L();

			return this.contextMenu;
		}

		private DesignDocumentType GetDocToolbar()
		{
			if (Client != null)
			{
				if (this.Client.rCA5() != null)
				{
					return this.Client.rCA5().sm03();
				}
			}
			return DesignDocumentType.Standard;
		}

		/// <summary>
		/// Widget library documents get their own add-item captions and hide indent, outdent, page
		/// options, diagram type and create-flow. Any other document type leaves the items as they
		/// are.
		/// </summary>
		protected override void SCDT()
		{
			if (this.GetDocToolbar() == DesignDocumentType.Standard)
			{
				this.addChildItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(67238));
				this.addBeforeItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(67264));
				this.addAfterItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(67292));

				this.indentItem.Visible = true;
				this.outdentItem.Visible = true;
				this.pageOptionsMenu.Visible = true;
				this.diagramTypeMenu.Visible = true;
				this.createFlowItem.Visible = true;
			}
			else if (this.GetDocToolbar() == DesignDocumentType.WidgetLibrary)
			{
				this.addChildItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(67422));
				this.addBeforeItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(67452));
				this.addAfterItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(67484));

				this.indentItem.Visible = false;
				this.outdentItem.Visible = false;
				this.pageOptionsMenu.Visible = false;
				this.diagramTypeMenu.Visible = false;
				this.createFlowItem.Visible = false;
			}
		}
		protected override void sCD3(tQX.ElementBase p_UiTreeNode)
		{
			base.sCD3(p_UiTreeNode);

			if (!(p_UiTreeNode is saH.aad))
			{
				return;
			}

			if (this.Et8t())
			{
				return;
			}

			if (this.GetDocToolbar() == DesignDocumentType.Standard)
			{
				this.ShowPageStyleEditor();
			}
		}

		private void ShowPageStyleEditor()
		{
			d7b.s7R editControl = Client.fxV().V4g(wxDc.FxDB.bJku(7994)) as d7b.s7R;

			// Cases where Editor is not available or not visible
			if (editControl == null || editControl.Visible == false)
			{
				return;
			}

			Client.fxV().oCvv((AXq.IX7) editControl, true);
			editControl.PageStyleEditor.MtOu();
		}
	}
}
