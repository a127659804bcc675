/*
 * Runs a tree panel whose constructor binds three command handlers and builds one context menu.
 * Item texts and visibility are adjusted by document type in MLSQ and by the current selection in
 * ALui, each time rLXT hands the menu out. Commands either change the diagram type of every
 * selected node in a single edit, or turn one branch into flow nodes inside the open page's
 * editor. CLXe fills drag data with a rectangle shape that points at the dragged page or folder
 * id. The savedSize field is cleared and captured before tree-structure edits, then applied again
 * to the open page after a node is opened.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.AOWC;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using byyy;
using cy9b;
using Size2D = global::Geometry.Size2D;

namespace urKz
{
    /// <summary>
    /// Sitemap panel listing the document's pages and folders.
    /// </summary>
    public class OrKp : Yrum.trud
    {
        /// <summary>
        /// Built once in the constructor and returned unchanged by rLXT, so every change to its
        /// items shows up on the next opening.
        /// </summary>
        private lMoT.MMoH contextMenu;
        private global::Menus.MenuItem addChildPageItem;
        private global::Menus.MenuItem addPageBeforeItem;
        private global::Menus.MenuItem addPageAfterItem;
        private global::Menus.MenuItem indentItem;
        private global::Menus.MenuItem outdentItem;
        private global::Menus.MenuItem singleNodeItem;
        private NMoE.tMoG singleNodeMenu;
        private NMoE.tMoG diagramTypeMenu;
        private global::Menus.MenuItem generateFlowItem;
        private global::Menus.MenuItem singleNodeMenuItem;
        /// <summary>
        /// Size2D.Zero means there is nothing to restore; OnBeforeEditingTreeStructure writes it
        /// and ApplySavedSize reads it.
        /// </summary>
        private Size2D savedSize;

        /// <summary>
        /// After construction every menu field is non-null, which ALui and MLSQ depend on when they
        /// set Text and Visible without null checks.
        /// </summary>
        public OrKp()
        {
            this.RegisterCommandHandlers();
            this.BuildContextMenu();
        }

        public override uy9j Document
        {
            get { return base.Document; }
            set { base.Document = value; }
        }

        /// <summary>
        /// Always resets base.sKv through ALWB, then fills it only when ySD() returns 0 and text is
        /// non-empty. The result is three centered runs: the given text in the primary color with
        /// the GAo7 font variant, between two fixed strings in the medium color.
        /// </summary>
        protected override void ULXB(string text)
        {
            bool isEmpty = EVXj.StringExtensions.IsNullOrEmpty(text);
            this.ALWB(base.sKv);
            if (this.ySD() != 0 || isEmpty)
                return;
            base.sKv.Y = 20.0;
            base.sKv.AttributedString = new c17M.P17A(new M1kH.V1k9[1]
            {
          new M1kH.V1k9(new Y1ko.g1kh[3]
          {
            new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(65978)), null)
            {
              Typeface = base.sKv.Font.HAQ1(),
              Color = gUig.yUir.zUBD().MediumTextColor
            },
            new Y1ko.g1kh(text ?? "", null)
            {
              Typeface = base.sKv.Font.GAo7().HAQ1(),
              Color = gUig.yUir.zUBD().PrimaryTextColor
            },
            new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(37130)), null)
            {
              Typeface = base.sKv.Font.HAQ1(),
              Color = gUig.yUir.zUBD().MediumTextColor
            }
          }, AxStringAlignment.Center, 0.0, default(DAAo.LAAh))
            });
            // Matching the panel width lets the Center alignment place the text in the middle of
            // the panel.
            base.sKv.Width = this.Width;
            this.vOFS(base.sKv, true);
        }

        /// <summary>
        /// Returns null when no Client is attached.
        /// </summary>
        public Lc1K.Mc1u DiagramEditor
        {
            get
            {
                qsM.MsA client = this.Client;
                object obj = client != null ? (object)client.DiagramEditor : (object)null;
                return (Lc1K.Mc1u)obj;
            }
        }

        /// <summary>
        /// Returns false when a Client is present and reports GTx(). Otherwise it compares
        /// horizontal centers, for example panel center x 900 against editor center x 500 gives
        /// true.
        /// </summary>
        [SpecialName]
        protected override bool xLXo()
        {
            if (this.Client != null && this.Client.GTx())
            {
                return false;
            }
            global::Quaratia.Geometry.Vector2D center = OrKp.GetCenter(this);
            double x1 = center.X;
            center = OrKp.GetCenter(this.DiagramEditor);
            double x2 = center.X;
            return x1 > x2;
        }

        /// <summary>
        /// Nodes created here are rrK2.xrKJ, the type that zLuO, Open and GetCurrentNode test for.
        /// </summary>
        protected override YruF.rruL ILuj()
        {
            return new rrK2.xrKJ();
        }

        /// <summary>
        /// Creates the new item bound to the document and Client.GLnl(), then records its creation
        /// as an mOlh change carrying the item's PackageId and the given name. The change is
        /// submitted through yODa before the item is returned.
        /// </summary>
        protected override oyUQ.gyUo mLub(string name)
        {
            qyUr.IyUx result = new qyUr.IyUx((uODH.DOD9)this.qrKW(), this.Client.GLnl());
            dIDy.DesignDocument parent = this.qrKW();
            uOlo.mOlh change = new uOlo.mOlh((uODH.DOD9)this.qrKW());
            change.PackageId = result.PackageId;
            change.GOl4(lLQ0.ELQe.ULf1(12554));
            change.QOl2(name);
            parent.yODa(change);
            return result;
        }

        public override CommandContext CommandContext
        {
            get { return CommandContext.Sitemap; }
        }

        /// <summary>
        /// The same three command ids are attached to the wireframe, flow and generate-flow menu
        /// items in BuildContextMenu, so picking those items reaches these handlers.
        /// </summary>
        private void RegisterCommandHandlers()
        {
            yKE.CMCz().dMf6(new EventHandler(this.SetPageAsWireframe));
            yKE.FMRr().dMf6(new EventHandler(this.SetPageAsFlow));
            yKE.NMRN().dMf6(new EventHandler(this.CreateFlowFromPageBranch));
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

        /// <summary>
        /// With an empty selection nothing happens. Otherwise one SysJ covers the whole list, so
        /// all selected nodes change together in a single PerformEdit.
        /// </summary>
        private void SetPageAsWireframe()
        {
            List<NyyI> sitemapNodeList = this.SelectedOutlineNodes;
            if (sitemapNodeList.Count <= 0)
                return;
            pys2.SysJ sysJ = new pys2.SysJ((ay9O.Ry9U)(object)this.Document, sitemapNodeList, SiteTreeMapEditType.SetDiagramType);
            sysJ.iy9r(DiagramType.Wireframe);
            this.PerformEdit(new V15o.N15m<R1w1.D1wy>(sysJ));
        }

        /// <summary>
        /// Same as SetPageAsWireframe except for the DiagramType passed to iy9r.
        /// </summary>
        private void SetPageAsFlow()
        {
            List<NyyI> sitemapNodeList = this.SelectedOutlineNodes;
            if (sitemapNodeList.Count <= 0)
                return;
            pys2.SysJ sysJ = new pys2.SysJ((ay9O.Ry9U)(object)this.Document, sitemapNodeList, SiteTreeMapEditType.SetDiagramType);
            sysJ.iy9r(DiagramType.Flow);
            this.PerformEdit(new V15o.N15m<R1w1.D1wy>(sysJ));
        }

        /// <summary>
        /// Each guard returns without generating anything. Two of them show a message first: a
        /// DynamicPanel in fLer(), and a team check where O1XW() is true but the page's package
        /// fails UyeR(). The others stop silently: VuE() false, no node, no page, no pane, or a
        /// dialog not closed with OK.
        /// </summary>
        private void CreateFlowFromPageBranch()
        {
            if (this.Client.fLer() is Quaratia.DocumentModel.Objects.DynamicPanel)
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66034)));
                return;
            }
            if (!this.VuE())
                return;
            NyyI node = ((DrZd.ErZt)(object)this.yut()).NrZQ();
            if (wORE.RORG.op_Equality((object)node, (object)null))
                return;
            oyUQ.gyUo page = (object)this.Client.fLer() as oyUQ.gyUo;
            Aj4.mj5 pane = (Aj4.mj5)(object)this.Client.OLnh();
            // The negated inequality test is true when page is null.
            if (!cOam.GOad.op_Inequality((object)page, (object)null) || pane == null)
                return;
            if (this.Client.QLna().Team.O1XW() && !this.Client.QLna().Team.J10B(page.PackageId).UyeR())
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66136)));
                return;
            }
            MNvP.PNv6 dialog = new MNvP.PNv6();
            if (dialog.cNUw() != AxDialogResult.OK)
                return;
            FlowGenerator flowGenerator = new FlowGenerator(dialog.pNvJ());
            Lc1K.Mc1u editor = pane.Editor;
            IEnumerable<eI6b.FI6j> flowNodes = flowGenerator.ryDD(node, this.Client.hLn7().Sitemap, page);
            // The generated nodes are inserted at the default vector, with both coordinates zero,
            // and the last argument is true.
            editor.DcqM(flowNodes, default(global::Quaratia.Geometry.Vector2D), null, null, null, default(int?), true);
        }

        /// <summary>
        /// Only items whose text or visibility changes later are kept in fields; the rest are
        /// created inline. singleNodeMenuItem and the wireframe entry start with the same text, and
        /// ALui later switches singleNodeMenuItem between two texts.
        /// </summary>
        private void BuildContextMenu()
        {
            this.addChildPageItem = new global::Menus.MenuItem(yKE.AMD8(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66262)), pU1q.HU1M.aUFP());
            this.addPageBeforeItem = new global::Menus.MenuItem(yKE.uMD2(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66288)), pU1q.HU1M.HUF4());
            this.addPageAfterItem = new global::Menus.MenuItem(yKE.WMDz(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66316)), pU1q.HU1M.BUFJ());
            NMoE.tMoG addMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64380)), 0);
            addMenu.AddItems(new global::Menus.MenuItem[]
            {
        new global::Menus.MenuItem(yKE.oMC9(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64392)), pU1q.HU1M.add_folder),
        this.addPageBeforeItem,
        this.addPageAfterItem,
        this.addChildPageItem
            });
            this.indentItem = new global::Menus.MenuItem(yKE.BMD6(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64578)), pU1q.HU1M.indent_16);
            this.outdentItem = new global::Menus.MenuItem(yKE.CMD5(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64596)), pU1q.HU1M.outdent_16);
            NMoE.tMoG moveMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64520)), 0);
            moveMenu.AddItems(new global::Menus.MenuItem[]
            {
        new global::Menus.MenuItem(yKE.FMD7(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64534)), pU1q.HU1M.move_dynamic_panel_state_up),
        new global::Menus.MenuItem(yKE.iMDC(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64554)), pU1q.HU1M.move_dynamic_panel_state_down),
        this.indentItem,
        this.outdentItem
            });
            this.singleNodeMenuItem = new global::Menus.MenuItem(yKE.AMCT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66342)), null);
            NMoE.tMoG nodeMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64640)), 0);
            nodeMenu.AddItems(new global::Menus.MenuItem[]
            {
        this.singleNodeMenuItem,
        new global::Menus.MenuItem(yKE.HMCb(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64664)), null)
            });
            this.singleNodeMenu = nodeMenu;
            NMoE.tMoG typeMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66356)), 0);
            typeMenu.AddItems(new global::Menus.MenuItem[]
            {
        new global::Menus.MenuItem(yKE.CMCz(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66342)), null),
        new global::Menus.MenuItem(yKE.FMRr(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66386)), null)
            });
            this.diagramTypeMenu = typeMenu;
            this.singleNodeItem = new global::Menus.MenuItem(yKE.yMCr(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64832)), null);
            this.generateFlowItem = new global::Menus.MenuItem(yKE.NMRN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66400)), null);
            // The order of this array is the order of the top-level menu, with the six items from
            // base and helper methods placed after the second MenuItem.YMQR entry.
            lMoT.MMoH menu = new lMoT.MMoH(null);
            menu.AddItems(new global::Menus.MenuItem[]
            {
        addMenu,
        moveMenu,
        new global::Menus.MenuItem(yKE.vMCN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16578)), pU1q.HU1M.lUFp()),
        new global::Menus.MenuItem(yKE.lMC3(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64968)), pU1q.HU1M.cut_16),
        new global::Menus.MenuItem(yKE.mMCB(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(19000)), pU1q.HU1M.copy_16),
        new global::Menus.MenuItem(yKE.KMCE(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(19014)), pU1q.HU1M.paste_16),
        this.singleNodeItem,
        this.singleNodeMenu,
        global::Menus.MenuItem.YMQR,
        this.diagramTypeMenu,
        this.generateFlowItem,
        global::Menus.MenuItem.YMQR,
        this.Yrup(),
        this.ArKO(),
        this.UrKr(),
        this.MrKy(),
        this.CrKc(),
        this.XrKq()
            });
            this.contextMenu = menu;
        }

        /// <summary>
        /// Works out visibility from the selection: the count of FuT() equal to 1 controls the
        /// single-node items, and yV7Q over SelectedNodeGuids controls the diagram-type submenu and
        /// the text of singleNodeMenuItem. Generate-flow also needs a non-null fLer(). base.ALui
        /// runs last.
        /// </summary>
        public override void ALui()
        {
            bool singleSelection = eVaz.mVap.Count((object)this.FuT()) == 1;
            bool flag1 = eVaz.mVap.yV7Q<Guid>(this.SelectedNodeGuids);
            this.diagramTypeMenu.Visible = flag1;
            this.singleNodeItem.Visible = singleSelection;
            this.singleNodeMenu.Visible = singleSelection;
            this.generateFlowItem.Visible = singleSelection && wORE.RORG.op_Inequality((object)this.Client.fLer(), (object)null);
            this.singleNodeMenuItem.Text = flag1 ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66342)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64392));
            base.ALui();
        }

        /// <summary>
        /// The node argument is not used; the menu is refreshed for the current selection and the
        /// shared instance is returned.
        /// </summary>
        public override lMoT.MMoH rLXT(fD0.rDe node)
        {
            this.ALui();
            return this.contextMenu;
        }

        /// <summary>
        /// Reads Client without a null check, so it needs an attached Client.
        /// </summary>
        [SpecialName]
        protected override uy9j QLuB()
        {
            return (uy9j)this.Client.hLn7().Sitemap;
        }

        /// <summary>
        /// When a Client is attached, the value comes from DocumentSettings and not from the base
        /// class; wLXG and wLXE write to the same settings.
        /// </summary>
        public override zVPW.PVPe<Guid> XLXY()
        {
            return this.Client != null ? this.DocumentSettings.cyt3() : base.XLXY();
        }

        /// <summary>
        /// Passes node.XLZw() to DocumentSettings.Jyw3 when a Client is attached, and otherwise
        /// falls back to the base handling.
        /// </summary>
        public override void wLXG(fD0.rDe node)
        {
            if (this.Client != null)
            {
                this.DocumentSettings.Jyw3(node.XLZw());
            }
            else
            {
                base.wLXG(node);
            }
        }

        /// <summary>
        /// Works like wLXG but calls VywY, so the two overrides update DocumentSettings in opposite
        /// directions for the node's XLZw() value.
        /// </summary>
        public override void wLXE(fD0.rDe node)
        {
            if (this.Client != null)
            {
                this.DocumentSettings.VywY(node.XLZw());
            }
            else
            {
                base.wLXE(node);
            }
        }

        /// <summary>
        /// Treated as Standard when either the Client or hLn7() is missing.
        /// </summary>
        private DesignDocumentType DocumentType
        {
            get
            {
                if (this.Client == null)
                {
                    return DesignDocumentType.Standard;
                }
                if (cOam.GOad.op_Inequality((object)this.Client.hLn7(), (object)null))
                {
                    return this.Client.hLn7().IODR();
                }
                return DesignDocumentType.Standard;
            }
        }

        /// <summary>
        /// Only Standard and WidgetLibrary documents change the menu. For any other type the early
        /// return leaves texts and visibility as they were.
        /// </summary>
        protected override void MLSQ()
        {
            if (this.DocumentType == DesignDocumentType.Standard)
            {
                this.addChildPageItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66262));
                this.addPageBeforeItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66288));
                this.addPageAfterItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66316));
                this.indentItem.Visible = true;
                this.outdentItem.Visible = true;
                this.singleNodeMenu.Visible = true;
                this.diagramTypeMenu.Visible = true;
                this.generateFlowItem.Visible = true;
            }
            else
            {
                if (this.DocumentType != DesignDocumentType.WidgetLibrary)
                    return;
                this.addChildPageItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66446));
                this.addPageBeforeItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66476));
                this.addPageAfterItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66508));
                this.indentItem.Visible = false;
                this.outdentItem.Visible = false;
                this.singleNodeMenu.Visible = false;
                this.diagramTypeMenu.Visible = false;
                this.generateFlowItem.Visible = false;
            }
        }

        /// <summary>
        /// Only acts when a page is open and exactly one node is being dragged, and only if dy9E
        /// returns a boxed Guid for it; otherwise data is left unchanged. It then adds a 100 by 60
        /// rectangle that references that id, both as an xID2 object and in the serialized form
        /// from nICm under a fixed key.
        /// </summary>
        protected override void CLXe(List<fD0.rDe> nodes, G1Ch.m1Cm data)
        {
            if (wORE.RORG.op_Inequality((object)this.Client.fLer(), (object)null) && nodes.Count == 1)
            {
                object obj = this.Client.hLn7().Sitemap.dy9E(((DrZd.ErZt)(object)nodes[0]).NrZQ());
                if (obj is Guid)
                {
                    var shape = new VectorShape(this.Client.fLer().FORD(), Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.FlowShape, true);
                    shape.jI6P(new Size2D(100.0, 60.0), false, true);
                    shape.ReferencePageOrFolderId = (Guid)obj;
                    var shape_conn = new SIDp.xID2(this.Client.fLer().FORD());
                    shape_conn.DiagramObjects.Add(shape);
                    data.D1CS(typeof(SIDp.xID2), shape_conn);
                    // The serialized object is disposed as soon as Q1CZ has taken it.
                    using (EAkj.xAkT eakj = shape_conn.nICm(false, false))
                        data.Q1CZ(lLQ0.ELQe.ULf1(65678), eakj);
                }
            }
        }

        /// <summary>
        /// Goes through the same confirmation path as pLSK with isDropMenu false.
        /// </summary>
        public override bool DeleteSelectedNodes()
        {
            return this.pLSK(false);
        }

        /// <summary>
        /// Asks for confirmation only when nLad() holds, the AV7e check on the selected nodes
        /// against !Myyj() passes, and the call does not come from the drop menu. If the user
        /// declines, it returns false and nothing is deleted.
        /// </summary>
        protected override bool pLSK(bool isDropMenu)
        {
            if (this.nLad()
                && eVaz.mVap.AV7e<NyyI>(this.SelectedOutlineNodes, node => !node.Myyj())
                && !isDropMenu
                && !B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(66538)), null))
            {
                return false;
            }
            return base.DeleteSelectedNodes();
        }

        /// <summary>
        /// Runs the base handling first. For xrKJ nodes in Standard documents it then refreshes the
        /// page style editor, unless hrKm() is true.
        /// </summary>
        protected override void zLuO(fD0.rDe node)
        {
            base.zLuO(node);
            if (node is rrK2.xrKJ)
            {
                if (this.hrKm())
                {
                    return;
                }
                if (this.DocumentType == DesignDocumentType.Standard)
                {
                    RefreshPageStyleEditor();
                }
            }
        }

        /// <summary>
        /// Does nothing unless the panel found under the fixed key is a DrrK and is visible.
        /// Otherwise DLvv is called with true before the editor's trbC.
        /// </summary>
        private void RefreshPageStyleEditor()
        {
            Brrl.DrrK panel = (object)this.Client.zHb().MLC(lLQ0.ELQe.ULf1(8084)) as Brrl.DrrK;
            if (panel == null || !panel.Visible)
                return;
            this.Client.zHb().DLvv((HVnm.dVnd)panel, true);
            panel.PageStyleEditor.trbC();
        }

        /// <summary>
        /// After base opening, the stored size is applied again unless hrKm() is true;
        /// RestoreSavedSize adds its own checks on node type and open page.
        /// </summary>
        protected override void Open(YruF.rruL ptn)
        {
            base.Open(ptn);
            if (this.hrKm())
            {
                return;
            }
            RestoreSavedSize((object)ptn as rrK2.xrKJ);
        }

        /// <summary>
        /// Requires both an xrKJ node and an open page, because ApplySavedSize keys its resize by
        /// Client.BHv().
        /// </summary>
        private void RestoreSavedSize(rrK2.xrKJ node)
        {
            if (node == null)
            {
                return;
            }
            if (!HasOpenPage)
            {
                return;
            }
            ApplySavedSize();
        }

        /// <summary>
        /// The size is reset before the hrKm() check, so when capturing is skipped savedSize stays
        /// Zero and a later ApplySavedSize does nothing and does not reuse an old size.
        /// </summary>
        protected override void OnBeforeEditingTreeStructure()
        {
            base.OnBeforeEditingTreeStructure();
            ResetSavedSize();
            if (this.hrKm())
            {
                return;
            }
            StoreCurrentSize();
        }

        private void ResetSavedSize()
        {
            this.savedSize = Size2D.Zero;
        }

        private void StoreCurrentSize()
        {
            this.savedSize = GetCurrentSize();
        }

        /// <summary>
        /// True only when both fLer() and BHv() are non-null.
        /// </summary>
        private bool HasOpenPage
        {
            get
            {
                if (wORE.RORG.op_Inequality((object)this.Client.fLer(), (object)null))
                {
                    return cOam.GOad.op_Inequality((object)this.Client.BHv(), (object)null);
                }
                return false;
            }
        }

        /// <summary>
        /// Uses the open page's size when there is one. Otherwise it asks HsW using the current
        /// node's DLuH(), passing null when no node exists, and falls back to Size2D.Zero when HsW
        /// returns no value.
        /// </summary>
        private Size2D GetCurrentSize()
        {
            if (this.HasOpenPage)
                return this.Client.BHv().Size;
            rrK2.xrKJ current = this.GetCurrentNode();
            Size2D? nullable = this.Client.HsW(current != null ? current.DLuH() : (uOlo.mOlh)null);
            if (nullable.HasValue)
                return nullable.GetValueOrDefault();
            return Size2D.Zero;
        }

        /// <summary>
        /// Builds a one-entry map from the open page to savedSize and applies it through ycM1 with
        /// false; a Zero size skips the call.
        /// </summary>
        private void ApplySavedSize()
        {
            if (!(this.savedSize == Size2D.Zero))
            {
                Lc1K.Mc1u editor = this.Client.Editor;
                Dictionary<oyUQ.gyUo, Size2D> sizes = new Dictionary<oyUQ.gyUo, Size2D>();
                sizes[this.Client.BHv()] = this.savedSize;
                editor.ycM1(new K1oJ.b1o8(sizes), false);
            }
        }

        /// <summary>
        /// Prefers yut() when VuE() holds and the result is an xrKJ. Next it uses JSR() when ySD()
        /// is positive, and returns null in all other cases, including when JSR() is not an xrKJ.
        /// </summary>
        private rrK2.xrKJ GetCurrentNode()
        {
            if (this.VuE())
            {
                rrK2.xrKJ current = (object)this.yut() as rrK2.xrKJ;
                if (current != null)
                    return current;
            }
            if (this.ySD() <= 0)
                return null;
            return (object)this.JSR() as rrK2.xrKJ;
        }

        /// <summary>
        /// Casts the element to YOFg, which throws for any other type, converts its Location with
        /// uOFt and adds half its size. For example, location (100, 40) and size (200, 300) give
        /// the center (200, 190).
        /// </summary>
        internal static global::Quaratia.Geometry.Vector2D GetCenter(object element)
        {
            XOFN.YOFg view = (XOFN.YOFg)element;
            global::Quaratia.Geometry.Vector2D location = view.uOFt(view.Location);
            Size2D size = view.Size;
            return location + size.ToPoint() * 0.5;
        }
    }
}
