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

	public partial class maA : dax.tas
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
		private global::Quaratia.SizeD pageSize;

		public maA()
		{
			VxDz.txDm.oWct5B();
			this.AttachCommandHandlers();
			this.CreateMenuItems();
		}

		public override wYP.wYl CCD8()
		{
			return base.CCD8();
		}

		public override void QCDk(wYP.wYl value)
		{
			base.QCDk(value);
		}

		/// <summary>
		/// The header text is built only when GH6() is zero and the name is not empty; cC2p runs
		/// first in every case, so an earlier header is always handled before the early return.
		/// </summary>
		protected override void KCRo(string name)
		{
			bool isEmpty = global::MelsaVan.StringExtensions.IsEmpty(name);

			this.cC2p(this.gV9);

			if (this.GH6() != 0 || isEmpty)
			{
				return;
			}

			this.gV9.Y = 20d;

			x2q.j27 prefix = new x2q.j27(hVv.VV2.DT1g(wxDc.FxDB.bJku(66954)), null);
			prefix.Typeface = this.gV9.Font.Om5e();
			prefix.Color = norratra.HtN.avcn().MediumTextColor;

			x2q.j27 nameSegment = new x2q.j27(name ?? "", null);
			nameSegment.Typeface = this.gV9.Font.Pm5K().Om5e();
			nameSegment.Color = norratra.HtN.avcn().PrimaryTextColor;

			x2q.j27 suffix = new x2q.j27(hVv.VV2.DT1g(wxDc.FxDB.bJku(38276)), null);
			suffix.Typeface = this.gV9.Font.Om5e();
			suffix.Color = norratra.HtN.avcn().MediumTextColor;

			this.gV9.AttributedString = new Y2a.I2u(new T2Q.M2A[] {
				new T2Q.M2A(new x2q.j27[] { prefix, nameSegment, suffix }, AxStringAlignment.Center, 0d, default(global::TextLists.TextListStyle))
			});

			// The width is matched to the pane so the centered paragraph is laid out across the
			// full pane.
			this.gV9.Width = this.Width;
			this.AddControl(this.gV9, true);
		}
		
		public PM6.RMZ DiagramEditor
		{
			get
			{
				var client = Client;
				return (PM6.RMZ) client?.DiagramEditor;
			}
		}

		/// <summary>
		/// Returns false when the client's FaP() is true; otherwise true when this pane's center
		/// lies to the right of the diagram editor's center.
		/// </summary>
		protected override bool ShowPopupLeftSide
		{
			get
			{
				if (this.Client != null && this.Client.FaP())
				{
					return false;
				}

				return GetCenter(this).X > GetCenter(this.DiagramEditor).X;
			}
		}

		protected override xuz.Rum WC69()
		{
			return new saH.aad();
		}

		/// <summary>
		/// A new page gets a matching definition with the same PackageId, and that definition is
		/// added to the document before the page is returned.
		/// </summary>
		protected override yFn.SFf WC6f(string name)
		{
			dFt.oFv page = new dFt.oFv((wxsG.ixs8) this.yt8W(), Client.aCAs());

			VJc.ProjectDocument document = this.yt8W();
			vzf.wzO definition = new vzf.wzO((wxsG.ixs8) this.yt8W());
			definition.PackageId = page.PackageId;
			definition.Mmhd(wxDc.FxDB.bJku(13500));
			definition.QmhF(name);
			document.im0a(definition);

			return page;
		}

		public override CommandContext wCDK()
		{
			return CommandContext.Sitemap;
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
		/// package that fails the Y02P check both show a message first. Generation only starts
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

			// In a team project the target page's package must pass the Y02P check before shapes
			// are added; otherwise the user gets a message and nothing changes.
			if (this.Client.PCAU().Team.FvBh())
			{
				if (!this.Client.PCAU().Team.BvsA(page.PackageId).Y02P())
				{
					AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(67112)));
					return;
				}
			}

			var dialog = new sRj.SRC();
			if (dialog.Khp2() != AxDialogResult.OK)
			{
				return;
			}

			FlowGenerator generator = new FlowGenerator(dialog.XMxp());

			PM6.RMZ pageEditor = mainWindow.Editor;

			// The flow is built from the focused branch root against the whole sitemap, and the
			// result is placed in the main window's editor, not in this pane's DiagramEditor.
			IEnumerable<YJv.oJ2> nodes = generator.GenerateTreeFlowToDiagram(branchRoot, this.Client.rCA5().Sitemap, page);

			pageEditor.DMYs(nodes, default(global::Geometry.Vector2D), null, null, null, default(int?), false);
		}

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
				mxTP.VxTl.PW8R,
				this.etoI(),
				this.UtoF(),
				this.NtoC(),
				this.Btod(),
				this.sto7(),
				this.Itof()
			});
			this.contextMenu = menu;
		}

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

		protected override wYP.wYl CC6K()
		{
			return this.Client.rCA5().Sitemap;
		}

		/// <summary>
		/// When a client is present, the expanded-node state is read from and written to the
		/// document settings rather than the base storage; TCRV and xCRC follow the same rule.
		/// </summary>
		public override Jr9.brh<Guid> wCRj()
		{
			if (this.Client != null)
			{
				return this.DocumentSettings.c0oM();
			}

			return base.wCRj();
		}

		public override void xCRC(tQX.ElementBase node)
		{
			if (this.Client != null)
			{
				this.DocumentSettings.k07W(node.GetId());
				return;
			}

			base.xCRC(node);
		}

		public override void TCRV(tQX.ElementBase node)
		{
			if (this.Client == null)
			{
				base.TCRV(node);
				return;
			}

			this.DocumentSettings.K07m(node.GetId());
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
		
		/// <summary>
		/// Dragging one page onto an open diagram puts a 100 by 60 rectangle flow shape, linked to
		/// that page or folder by id, onto the clipboard in two forms: as a typed object and as a
		/// serialized stream. A multi-node drag, or no open diagram, adds nothing.
		/// </summary>
		protected override void CheckFilters(List<tQX.ElementBase> dragObjects, I2Z.b24 structuredClipboard)
		{
			if (Client.cCAx() != null && dragObjects.Count == 1)
			{
				object itemGuid = Client.rCA5().Sitemap.J01S(((Ou9.euE) dragObjects[0]).ltDO());
				// J01S returns an object; only a Guid result builds a shape, so nodes without an
				// id are skipped.
				if (itemGuid is Guid)
				{
					VectorShape element = new VectorShape(Client.cCAx().Vmsi(), Shape.Rectangle, "", VectorLegacyType.FlowShape, true);
					element.G0hG(new global::Quaratia.SizeD(100d, 60d), false, true);
					element.ReferencePageOrFolderId = (Guid) itemGuid;
					pJE.tJh def = new pJE.tJh(Client.cCAx().Vmsi());
					def.DiagramObjects.Add(element);
					structuredClipboard.kvRO(typeof(pJE.tJh), def);
					// The stream is disposed as soon as gvR4 returns, so the clipboard has to
					// finish reading it inside this block.
					using (ox7b.IImage stream = def.V0wu(false, false))
					{
						structuredClipboard.gvR4(wxDc.FxDB.bJku(66654), stream);
					}
				}
			}
		}

		public override bool yCDR()
		{
			return this.yCDR(false);
		}

		/// <summary>
		/// In silent mode the confirmation is skipped and the base delete always runs. Otherwise,
		/// if any selected node fails v0Of(), the user must confirm or nothing is deleted.
		/// </summary>
		protected override bool yCDR(bool p_Silent)
		{
			if (this.OCUj())
			{
				List<iFk.TreeMapNode> selectedNodes = this.Kt7M();
				if (Wgh.zgc.WTqi<iFk.TreeMapNode>(selectedNodes, node => !node.IsLeafNode()) && !p_Silent)
				{
					if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(67514)), null))
					{
						return false;
					}
				}
			}
			// Calls the parameterless overload, which passes false back into this method.
			return base.yCDR();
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

		/// <summary>
		/// Page size is restored only when Et8t() is false and the opened node is a saH.aad page
		/// node with an active diagram.
		/// </summary>
		protected override void Open(xuz.Rum ptn)
		{
			base.Open(ptn);

			if (!this.Et8t())
			{
				this.ApplyPageSize(ptn as saH.aad);
			}
		}

		private void ApplyPageSize(saH.aad target)
		{
			if (target != null)
			{
				if (this.HasActiveDiagram)
				{
					this.ApplyStoredPageSize();
				}
			}
		}

		/// <summary>
		/// The stored size is cleared first so that a value from an earlier page is never applied
		/// later, even when Et8t() stops the new size from being stored.
		/// </summary>
		protected override void MCDO()
		{
			base.MCDO();

			this.ClearPageSize();

			if (this.Et8t())
			{
				return;
			}

			this.StorePageSize();
		}

		private void ClearPageSize()
		{
			this.pageSize = global::Quaratia.SizeD.Zero;
		}

		private void StorePageSize()
		{
			this.pageSize = this.GetPageSize();
		}

		private bool HasActiveDiagram
		{
			get
			{
				if (this.Client.cCAx() != null)
				{
					return this.Client.OxA() != null;
				}

				return false;
			}
		}

		/// <summary>
		/// Prefers the size of the open diagram; otherwise asks the client for the size of the
		/// selected node's definition; gWu3 means no size is known.
		/// </summary>
		private global::Quaratia.SizeD GetPageSize()
		{
			if (this.HasActiveDiagram)
			{
				return Client.OxA().Size;
			}

			hdw.Xdn client = this.Client;
			saH.aad oneSelectedTreeNode = this.GetOneSelectedTreeNode();
			vzf.wzO oneSelectedTreeLibraryDefinition = oneSelectedTreeNode?.AC6u();
			global::Quaratia.SizeD? diagramSize = client.JRh(oneSelectedTreeLibraryDefinition);
			
			if (diagramSize.HasValue)
			{
				return diagramSize.Value;
			}

			return global::Quaratia.SizeD.Zero;
		}

		/// <summary>
		/// gWu3 is the marker for "nothing stored", so nothing is applied. The size is applied only
		/// to the page currently shown by OxA().
		/// </summary>
		private void ApplyStoredPageSize()
		{
			if (this.pageSize == global::Quaratia.SizeD.Zero)
			{
				return;
			}

			PM6.RMZ editor = this.Client.Editor;
			
			Dictionary<yFn.SFf, global::Quaratia.SizeD> dictionary = new Dictionary<yFn.SFf, global::Quaratia.SizeD>();

			var page = Client.OxA();
			dictionary[page] = this.pageSize;
			editor.mMUh(new KEH.eEd(dictionary), false);
		}

		/// <summary>
		/// The focused node wins when it is a page node; otherwise the pane falls back to UHp()
		/// when GH6() reports a selection, and returns null otherwise.
		/// </summary>
		private saH.aad GetOneSelectedTreeNode()
		{
			if (this.lFl())
			{
				saH.aad focusedNode = this.yFC() as saH.aad;
				if (focusedNode != null)
				{
					return focusedNode;
				}
			}

			if (this.GH6() <= 0)
			{
				return null;
			}

			return this.UHp() as saH.aad;
		}

		/// <summary>
		/// The location is converted with vsDY before half the size is added. For example, a
		/// location of (10, 20) with size 100×60 gives a center of (60, 50).
		/// </summary>
		internal static global::Geometry.Vector2D GetCenter(object control)
		{
			GnV.JnP element = (GnV.JnP) control;
			global::Geometry.Vector2D location = element.PointToScreen(element.Location);
			global::Quaratia.SizeD size = element.Size;
			return location + size.ToPoint() * 0.5;
		}
	}
}
