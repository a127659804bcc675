/*
 * Drives a sitemap page tree. It builds one shared right-click menu and wires three commands: mark
 * the selected nodes as wireframe, mark them as flow, or generate a flow diagram from a page
 * branch. When a Client exists, node state is stored in DocumentSettings by node id. Menu text and
 * visibility follow the selection and the document type. Copying a single node puts a flow shape
 * that references it on the clipboard. uFID captures a page size and a later Open reapplies it, so
 * that order matters.
 */
using System;
using System.Collections.Generic;

namespace GSV
{
	public class ESK : ySr.oSy
	{
		/// <summary>
		/// Built once in the constructor and returned by HFdh after oFI0 has refreshed item
		/// visibility.
		/// </summary>
		private Vrk8.mrka contextMenu;

		/// <summary>
		/// The add, indent, outdent and grouping items are kept as fields so that oFI0 and nFNd can
		/// retitle or hide them after the menu is built.
		/// </summary>
		private urkG.hrkq addChildItem;

		private urkG.hrkq addBeforeItem;

		private urkG.hrkq addAfterItem;

		private urkG.hrkq indentItem;

		private urkG.hrkq outdentItem;

		private urkG.hrkq singleSelectionItem;

		private erkJ.MenuItem pageOptionsMenu;

		private erkJ.MenuItem diagramTypeMenu;

		private urkG.hrkq createFlowItem;

		private urkG.hrkq pageOptionsToggleItem;

		/// <summary>
		/// Page size captured by SavePageSize; xrnm.wrnp.ncIT means nothing is saved, and
		/// ApplySavedPageSize then does nothing.
		/// </summary>
		private xrnm.wrnp savedPageSize;

		public ESK()
		{
			Lraj.eraw.uYtZJ6();
			// Registers handlers on the same cPi command objects (ycXe, xcXu, LcXR) that the
			// diagram-type and create-flow menu items bind to below.
			RegisterCommandHandlers();
			BuildContextMenu();
		}

		public override fIG.OIq SFIc()
		{
			return base.SFIc();
		}

		public override void dFIp(fIG.OIq a)
		{
			base.dFIp(a);
		}

		protected override void SFdP(string text)
		{
			bool isBlank = hUM.aUs.D2qK(text);
			nFrK(lPk);
			// Both operands are evaluated because | is used. nFrK has already run on lPk, and the
			// label is only rebuilt and passed to lYUx when oTT() is zero and the text is not
			// blank.
			if (oTT() != 0 | isBlank)
			{
				return;
			}
			lPk.Y = 20d;
			eCr.MCy label = lPk;
			// Three runs: a localized prefix in medium color, the text itself (null becomes empty)
			// in primary color with the UnWP font variant, and a localized suffix in medium color.
			U5V.I5K[] components = new U5V.I5K[3]
			{
				new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(66566)), null)
				{
					Typeface = lPk.Font.Dnw7(),
					Color = hOX.TOf.Uqam().MediumTextColor
				},
				new U5V.I5K(text ?? "", null)
				{
					Typeface = lPk.Font.UnWP().Dnw7(),
					Color = hOX.TOf.Uqam().PrimaryTextColor
				},
				new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(37912)), null)
				{
					Typeface = lPk.Font.Dnw7(),
					Color = hOX.TOf.Uqam().MediumTextColor
				}
			};
			Quaratia.Platform.AxStringAlignment alignment = Quaratia.Platform.AxStringAlignment.Near;
			double scale = 0.0;
			zalrevo.TextIndent variables = default(zalrevo.TextIndent);
			label.AttributedString = new P5x.t5b(new H5N.B5e[1]
			{
				new H5N.B5e((IEnumerable<zFC.InlineElement>)components, alignment, scale, variables)
			});
			// Matches the label width to this control before handing it to lYUx.
			lPk.Width = Width;
			lYUx(lPk, true);
		}

		/// <summary>
		/// Null whenever there is no Client.
		/// </summary>
		public sQP.HQ4 DiagramEditor
		{
			get
			{
				iej.eew client = Client;
				if (client != null)
				{
					return client.DiagramEditor;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns false when Client.J35() holds. Otherwise it compares horizontal centers: a panel
		/// centered at X=900 beside an editor centered at X=500 gives true.
		/// </summary>
		protected override bool EFdd()
		{
			if (Client != null && Client.J35())
			{
				return false;
			}
			double x = GetCenter(this).X;
			return x > GetCenter(DiagramEditor).X;
		}

		protected override inz.nnl gFIe()
		{
			return new rSN.wSe();
		}

		/// <summary>
		/// Creates a package for the current document and Client.HF3S(), then a resource tied to it
		/// through PackageId and carrying resourceId. The resource is added to the document, and
		/// only the package is returned.
		/// </summary>
		protected override E92.f9C AFIO(string resourceId)
		{
			K95.f9F package = new K95.f9F((mryS.bryn)Wjhp(), Client.HF3S());
			CRD.DesignDocument document = Wjhp();
			MzC.xzO resource = new MzC.xzO((mryS.bryn)Wjhp());
			resource.PackageId = package.PackageId;
			resource.fnrz(fraD.xraI.qESJ(13500));
			resource.inj7(resourceId);
			document.GnOT(resource);
			return package;
		}

		public override Quaratia.Platform.CommandContext YFNP()
		{
			return Quaratia.Platform.CommandContext.Sitemap;
		}

		private void RegisterCommandHandlers()
		{
			cPi.ycXe().pchS(new EventHandler(SetPageAsWireframe));
			cPi.xcXu().pchS(new EventHandler(SetPageAsFlow));
			cPi.LcXR().pchS(new EventHandler(CreateFlowFromPageBranch));
		}

		private void SetPageAsWireframe(object sender, EventArgs e)
		{
			SetPageAsWireframe();
		}

		private void SetPageAsFlow(object sender, EventArgs e)
		{
			SetPageAsFlow();
		}

		private void CreateFlowFromPageBranch(object sender, EventArgs e)
		{
			CreateFlowFromPageBranch();
		}

		/// <summary>
		/// Does nothing on an empty selection. Otherwise it sends a SetDiagramType edit over SFIc()
		/// with the selected nodes, wrapped in j5B, through KFN6.
		/// </summary>
		private void SetPageAsWireframe()
		{
			List<s9X.g9f> list = BjQW();
			if (list.Count <= 0)
			{
				return;
			}
			iI8.YIa cmd = new iI8.YIa((KIJ.gIo)(object)SFIc(), list, Quaratia.DocumentModel.SiteTreeMapEditType.SetDiagramType);
			cmd.XgJE(Quaratia.Platform.DiagramType.Wireframe);
			KFN6(new C5a.j5B<CL3.EditBase>(cmd));
		}

		/// <summary>
		/// Same path as SetPageAsWireframe, but with DiagramType.Flow.
		/// </summary>
		private void SetPageAsFlow()
		{
			List<s9X.g9f> list = BjQW();
			if (list.Count <= 0)
			{
				return;
			}
			iI8.YIa cmd = new iI8.YIa((KIJ.gIo)(object)SFIc(), list, Quaratia.DocumentModel.SiteTreeMapEditType.SetDiagramType);
			cmd.XgJE(Quaratia.Platform.DiagramType.Flow);
			KFN6(new C5a.j5B<CL3.EditBase>(cmd));
		}

		/// <summary>
		/// The guards run in order, and any failure ends the command: a DynamicPanel as the active
		/// object shows a message, then TZi() must hold, then a sitemap object, package and diagram
		/// document must exist, then the team check, then the dialog must return OK.
		/// </summary>
		private void CreateFlowFromPageBranch()
		{
			if ((object)Client.sFYo() is Quaratia.DocumentModel.Objects.DynamicPanel)
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(66622)));
				return;
			}
			if (!TZi())
			{
				return;
			}
			s9X.g9f sitemapObject = ((snF.Un1)(object)GZF()).pjU0();
			if (sitemapObject == null)
			{
				return;
			}
			// Uses as, so an active object that is not a package becomes null and stops the
			// command.
			E92.f9C activePackage = (object)Client.sFYo() as E92.f9C;
			// This is a direct cast, so only null reaches the check below; any other type throws.
			BNr.nNy diagramDocument = (BNr.nNy)(object)Client.jF3w();
			if (activePackage == null || diagramDocument == null)
			{
				return;
			}
			// Only applies when Team.NqnW() is true. The package is then refused with a message
			// unless pqqo(...).ngP7() holds for it.
			if (Client.MF3x().Team.NqnW() && !Client.MF3x().Team.pqqo(activePackage.PackageId).ngP7())
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(66724)));
				return;
			}
			usv.Ash ash = new usv.Ash();
			if (ash.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			Quaratia.DocumentModel.Objects.FlowGenerator flowGenerator = new Quaratia.DocumentModel.Objects.FlowGenerator(ash.PGiS());
			sQP.HQ4 editor = diagramDocument.Editor;
			// Generated objects go into the active package and are inserted through the diagram
			// document's editor at a default location.
			IEnumerable<FRF.sR1> diagramObjects = flowGenerator.GenerateTreeFlowToDiagram(sitemapObject, Client.bF35().Sitemap, activePackage);
			irxv.srxh location = default(irxv.srxh);
			int? previousChecksum = null;
			editor.QGvU(diagramObjects, location, null, null, null, previousChecksum, false);
		}

		/// <summary>
		/// Top level has 18 entries: the Add and Move submenus, four edit commands, the
		/// single-selection item, page options, a separator, diagram type, create flow, another
		/// separator, and six entries supplied by the base class.
		/// </summary>
		private void BuildContextMenu()
		{
			addChildItem = new urkG.hrkq(cPi.fcvn(), DfF.nf1.i2JE(fraD.xraI.qESJ(66850)), t7O.c77.BqfR());
			addBeforeItem = new urkG.hrkq(cPi.kcvI(), DfF.nf1.i2JE(fraD.xraI.qESJ(66876)), t7O.c77.yqf3());
			addAfterItem = new urkG.hrkq(cPi.Acve(), DfF.nf1.i2JE(fraD.xraI.qESJ(66904)), t7O.c77.YqfS());

			erkJ.MenuItem addMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(64968)), 0);
			addMenu.dcLr(new urkG.hrkq[4]
			{
				new urkG.hrkq(cPi.Hcvx(), DfF.nf1.i2JE(fraD.xraI.qESJ(64980)), t7O.c77.add_folder),
				addBeforeItem,
				addAfterItem,
				addChildItem
			});

			indentItem = new urkG.hrkq(cPi.acv2(), DfF.nf1.i2JE(fraD.xraI.qESJ(65166)), t7O.c77.indent_16);
			outdentItem = new urkG.hrkq(cPi.ecvq(), DfF.nf1.i2JE(fraD.xraI.qESJ(65184)), t7O.c77.outdent_16);

			erkJ.MenuItem moveMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(65108)), 0);
			moveMenu.dcLr(new urkG.hrkq[4]
			{
				new urkG.hrkq(cPi.Scvj(), DfF.nf1.i2JE(fraD.xraI.qESJ(65122)), t7O.c77.move_dynamic_panel_state_up),
				new urkG.hrkq(cPi.qcvG(), DfF.nf1.i2JE(fraD.xraI.qESJ(65142)), t7O.c77.move_dynamic_panel_state_down),
				indentItem,
				outdentItem
			});

			// Its text is switched by oFI0, and it starts with the same text id as the first
			// diagram-type item.
			pageOptionsToggleItem = new urkG.hrkq(cPi.Dcvm(), DfF.nf1.i2JE(fraD.xraI.qESJ(66930)), null);

			pageOptionsMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(65228)), 0);
			pageOptionsMenu.dcLr(new urkG.hrkq[2]
			{
				pageOptionsToggleItem,
				new urkG.hrkq(cPi.ycvQ(), DfF.nf1.i2JE(fraD.xraI.qESJ(65252)), null)
			});

			diagramTypeMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(66944)), 0);
			diagramTypeMenu.dcLr(new urkG.hrkq[2]
			{
				new urkG.hrkq(cPi.ycXe(), DfF.nf1.i2JE(fraD.xraI.qESJ(66930)), null),
				new urkG.hrkq(cPi.xcXu(), DfF.nf1.i2JE(fraD.xraI.qESJ(66974)), null)
			});

			singleSelectionItem = new urkG.hrkq(cPi.ccvu(), DfF.nf1.i2JE(fraD.xraI.qESJ(65420)), null);
			createFlowItem = new urkG.hrkq(cPi.LcXR(), DfF.nf1.i2JE(fraD.xraI.qESJ(66988)), null);

			Vrk8.mrka menu = new Vrk8.mrka(null);
			menu.dcLr(new urkG.hrkq[18]
			{
				addMenu,
				moveMenu,
				new urkG.hrkq(cPi.ycvR(), DfF.nf1.i2JE(fraD.xraI.qESJ(17524)), t7O.c77.mqfy()),
				new urkG.hrkq(cPi.fcvK(), DfF.nf1.i2JE(fraD.xraI.qESJ(65556)), t7O.c77.cut_16),
				new urkG.hrkq(cPi.fcvh(), DfF.nf1.i2JE(fraD.xraI.qESJ(19946)), t7O.c77.copy_16),
				new urkG.hrkq(cPi.CcvT(), DfF.nf1.i2JE(fraD.xraI.qESJ(19960)), t7O.c77.paste_16),
				singleSelectionItem,
				pageOptionsMenu,
				urkG.hrkq.ycLs,
				diagramTypeMenu,
				createFlowItem,
				urkG.hrkq.ycLs,
				Kjhn(),
				EjhS(),
				VjhE(),
				Ujhi(),
				Fjhu(),
				ijhJ()
			});
			contextMenu = menu;
		}

		/// <summary>
		/// Single selection means exactly one selected object. The diagram-type menu depends on
		/// F2en over sjQD() rather than on the selection count. nFNd sets some of the same Visible
		/// flags, so whichever of the two runs last decides.
		/// </summary>
		public override void oFI0()
		{
			bool singleSelection = FHt.jHD.Count((object)bZc()) == 1;
			bool canChangeDiagramType = FHt.jHD.F2en<Guid>(sjQD());
			diagramTypeMenu.Visible = canChangeDiagramType;
			singleSelectionItem.Visible = singleSelection;
			pageOptionsMenu.Visible = singleSelection;
			// Also requires an active object, since CreateFlowFromPageBranch needs an active
			// package.
			createFlowItem.Visible = singleSelection && Client.sFYo() != null;
			pageOptionsToggleItem.Text = (canChangeDiagramType ? DfF.nf1.i2JE(fraD.xraI.qESJ(66930)) : DfF.nf1.i2JE(fraD.xraI.qESJ(64980)));
			base.oFI0();
		}

		/// <summary>
		/// Refreshes visibility on each request and returns the same menu instance every time.
		/// </summary>
		public override Vrk8.mrka HFdh(jVJ.OVo location)
		{
			oFI0();
			return contextMenu;
		}

		protected override fIG.OIq CFIP()
		{
			return Client.bF35().Sitemap;
		}

		/// <summary>
		/// With a Client, this state is read from DocumentSettings; without one, the base class
		/// handles it, as in cFdJ and hFdB.
		/// </summary>
		public override BGc.IGt<Guid> BFdT()
		{
			if (Client != null)
			{
				return DocumentSettings.GgQw();
			}
			return base.BFdT();
		}

		public override void cFdJ(jVJ.OVo mapObject)
		{
			if (Client == null)
			{
				base.cFdJ(mapObject);
				return;
			}
			DocumentSettings.MgUv(mapObject.GetId());
		}

		public override void hFdB(jVJ.OVo mapObject)
		{
			if (Client != null)
			{
				DocumentSettings.BgUp(mapObject.GetId());
				return;
			}
			base.hFdB(mapObject);
		}

		/// <summary>
		/// Falls back to Standard when there is no Client or no document.
		/// </summary>
		private Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType GetDocumentType()
		{
			if (Client != null && Client.bF35() != null)
			{
				return Client.bF35().DocumentType;
			}
			return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
		}

		/// <summary>
		/// Only Standard and WidgetLibrary are handled; any other type leaves titles and visibility
		/// as they were.
		/// </summary>
		protected override void nFNd()
		{
			if (GetDocumentType() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard)
			{
				addChildItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(66850));
				addBeforeItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(66876));
				addAfterItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(66904));
				indentItem.Visible = true;
				outdentItem.Visible = true;
				pageOptionsMenu.Visible = true;
				diagramTypeMenu.Visible = true;
				createFlowItem.Visible = true;
			}
			else if (GetDocumentType() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
			{
				addChildItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(67034));
				addBeforeItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(67064));
				addAfterItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(67096));
				indentItem.Visible = false;
				outdentItem.Visible = false;
				pageOptionsMenu.Visible = false;
				diagramTypeMenu.Visible = false;
				createFlowItem.Visible = false;
			}
		}

		/// <summary>
		/// Acts only for exactly one node with an active object, and only when the sitemap lookup
		/// yields a Guid; otherwise the clipboard is left untouched.
		/// </summary>
		protected override void TFdE(List<jVJ.OVo> mapObjects, b5T.p5v clipboard)
		{
			if (Client.sFYo() != null && mapObjects.Count == 1)
			{
				object reference = Client.bF35().Sitemap.agJs(((snF.Un1)(object)mapObjects[0]).pjU0());
				if (reference is Guid id)
				{
					Quaratia.DocumentModel.Objects.VectorShape shape = new Quaratia.DocumentModel.Objects.VectorShape(Client.sFYo().TngZ(), Quaratia.Platform.Shape.Rectangle, "", Quaratia.DocumentModel.Objects.VectorLegacyType.FlowShape, true);
					// Gives the shape a fixed size of 100 by 60.
					shape.fgju(new xrnm.wrnp(100d, 60d), false, true);
					shape.ReferencePageOrFolderId = id;
					mRL.NRt group = new mRL.NRt(Client.sFYo().TngZ());
					group.DiagramObjects.Add(shape);
					// The group goes on the clipboard twice: as a typed object and as a serialized
					// block under a format id. The block is disposed afterwards even if storing it
					// throws.
					clipboard.SquC(typeof(mRL.NRt), group);
					BrbP.Jrb4 block = group.t2zr(false, false);
					try
					{
						clipboard.mqu0(fraD.xraI.qESJ(66266), block);
					}
					finally
					{
						if (block != null)
						{
							block.Dispose();
						}
					}
				}
			}
		}

		public override bool qFNi()
		{
			return qFNi(false);
		}

		/// <summary>
		/// Skips the check when wFjP() is false. Otherwise, if b2eI with the !ygum() predicate
		/// holds for the selection and the call is not fromSitemap, the user is asked; declining
		/// returns false without calling the base.
		/// </summary>
		protected override bool qFNi(bool fromSitemap)
		{
			if (!wFjP())
			{
				return base.qFNi();
			}
			List<s9X.g9f> list = BjQW();
			kHp.VHP<s9X.g9f, bool> isNotMaster = node => !node.ygum();
			if (FHt.jHD.b2eI<s9X.g9f>(list, isNotMaster) && !fromSitemap && !B7o.O78.Pq5o(DfF.nf1.i2JE(fraD.xraI.qESJ(67126)), null))
			{
				return false;
			}
			return base.qFNi();
		}

		/// <summary>
		/// After the base handling, a page-tree node in a Standard document opens the page style
		/// editor, unless OjhZ() is true.
		/// </summary>
		protected override void NFIL(jVJ.OVo a)
		{
			base.NFIL(a);
			if ((object)a is rSN.wSe && !OjhZ() && GetDocumentType() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard)
			{
				ActivatePageStyleEditor();
			}
		}

		/// <summary>
		/// Does nothing if the tool is not found or is hidden; otherwise it activates the tool and
		/// then its editor.
		/// </summary>
		private void ActivatePageStyleEditor()
		{
			CbM.wbs pageStyleTool = (object)Client.siP().UuS(fraD.xraI.qESJ(7994)) as CbM.wbs;
			if (pageStyleTool == null || !pageStyleTool.Visible)
			{
				return;
			}
			Client.siP().LFK6((qJV.qJK)pageStyleTool, true);
			pageStyleTool.PageStyleEditor.xjuB();
		}

		/// <summary>
		/// Reapplies the size captured by the last uFID, but only for a page-tree node while a page
		/// is active.
		/// </summary>
		protected override void Open(inz.nnl ptn)
		{
			base.Open(ptn);
			if (!OjhZ())
			{
				RestorePageSize((object)ptn as rSN.wSe);
			}
		}

		private void RestorePageSize(rSN.wSe node)
		{
			if (node != null && HasActivePage)
			{
				ApplySavedPageSize();
			}
		}

		/// <summary>
		/// Always clears first, so a stale size cannot outlive a call in which OjhZ() is true.
		/// </summary>
		protected override void uFID()
		{
			base.uFID();
			ClearSavedPageSize();
			if (!OjhZ())
			{
				SavePageSize();
			}
		}

		private void ClearSavedPageSize()
		{
			savedPageSize = xrnm.wrnp.ncIT;
		}

		private void SavePageSize()
		{
			savedPageSize = GetCurrentPageSize();
		}

		private bool HasActivePage
		{
			get
			{
				return Client.sFYo() != null && Client.ziC() != null;
			}
		}

		/// <summary>
		/// Prefers the active page's size. Otherwise it asks the Client about the selected node's
		/// resource (null without a node) and returns ncIT when no size comes back.
		/// </summary>
		private xrnm.wrnp GetCurrentPageSize()
		{
			if (HasActivePage)
			{
				return Client.ziC().Size;
			}
			iej.eew client = Client;
			rSN.wSe node = GetSelectedNode();
			MzC.xzO resource;
			if (node == null)
			{
				resource = null;
			}
			else
			{
				resource = node.AFIF();
			}
			xrnm.wrnp? size = client.mR7(resource);
			if (!size.HasValue)
			{
				return xrnm.wrnp.ncIT;
			}
			return size.GetValueOrDefault();
		}

		/// <summary>
		/// Sends a one-entry map from the active page to the saved size to the editor.
		/// </summary>
		private void ApplySavedPageSize()
		{
			if (savedPageSize == xrnm.wrnp.ncIT)
			{
				return;
			}
			sQP.HQ4 editor = Client.Editor;
			Dictionary<E92.f9C, xrnm.wrnp> sizes = new Dictionary<E92.f9C, xrnm.wrnp>();
			E92.f9C page = Client.ziC();
			sizes[page] = savedPageSize;
			editor.SGpA(new T1r.H1y(sizes), false);
		}

		/// <summary>
		/// Prefers the focused node when TZi() holds and that node is a page-tree node. Otherwise
		/// it uses lTP() while oTT() is positive, and returns null when neither applies.
		/// </summary>
		private rSN.wSe GetSelectedNode()
		{
			if (TZi())
			{
				rSN.wSe focusedNode = (object)GZF() as rSN.wSe;
				if (focusedNode != null)
				{
					return focusedNode;
				}
			}
			if (oTT() > 0)
			{
				return (object)lTP() as rSN.wSe;
			}
			return null;
		}

		/// <summary>
		/// Casts to Qw3.kwG, which throws for other types, and maps Location through HYUR before
		/// adding half the size. A mapped location of (100,40) with size 200x80 gives (200,80).
		/// </summary>
		internal static irxv.srxh GetCenter(object a)
		{
			Qw3.kwG canvasObject = (Qw3.kwG)a;
			irxv.srxh point = canvasObject.HYUR(canvasObject.Location);
			xrnm.wrnp size = canvasObject.Size;
			return point + size.zcIi() * 0.5;
		}
	}
}
