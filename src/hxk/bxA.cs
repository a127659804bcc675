/*
 * A tree control whose nodes are vxn.oxx items, each carrying an AnnotationModel.Annotation. The
 * constructor builds one context menu, and HFdh switches its entries on or off each time a menu is
 * requested, based on wFjP and on iFr2 for each move direction. FFNs puts a synthetic node at the
 * head of the node list; its annotation has the kind
 * "DynamicPanelStateDataSource.NoCommentsAnnotation" and is owned by the current layer's id. Key
 * handling, menu requests and qFNi all treat nodes whose TjUB is true specially.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace hxk
{
    /// <summary>
    /// The overrides below that return constants (bFr6 false, LFrZ, gFri and DFrk true) fix those
    /// base hooks for this control.
    /// </summary>
    public class bxA : dn7.Un5
    {
        public bxA()
            : base()
        {
            // The menu is built once here and then reused by every HFdh call, which only toggles
            // its entries.
            InitializeContextMenu();
            // ShouldInclude returns true for every node, so the predicate handed to CW2 excludes
            // nothing.
            this.CW2 = new Predicate<jVJ.OVo>(ShouldInclude);
            this.QTV(true);
            this.ReadOnly = false;
            this.VZV(true);
            this.gZ7(TreeNodeFit.Wrap);
        }

        private bool ShouldInclude(jVJ.OVo panel)
        {
			return true;
        }

        public override CommandContext YFNP()
        {
            return CommandContext.Interaction;
        }

        private Vrk8.mrka contextMenu_;
        private Vrk8.mrka ContextMenu
        {
            get { return contextMenu_; }
            set { contextMenu_ = value; }
        }

        private void InitializeContextMenu()
        {
            // HFdh calls the same cPi accessors used here and passes an enable flag to fchP on
            // each result, rather than rebuilding the menu.
            Vrk8.mrka menu = new Vrk8.mrka(null);
            // urkG.hrkq.ycLs appears twice and splits the entries into three groups: edit, the
            // four move commands, and the last entry.
            menu.dcLr(new urkG.hrkq[] {
                	new urkG.hrkq(	cPi.Kcpz(), 
					DfF.nf1.i2JE("DynStatePanelContextMenu.EditDynamicStatePropertiesCommand"),
					t7O.c77.edit_all_dynamic_panel_states),
				urkG.hrkq.ycLs,
					new urkG.hrkq(	cPi.Scvj(), 
					DfF.nf1.i2JE("DynStatePanelContextMenu.MoveDynamicPanelStateUpCommand"),
					t7O.c77.move_dynamic_panel_state_up),
				new urkG.hrkq(	cPi.qcvG(), 
					DfF.nf1.i2JE("DynStatePanelContextMenu.MoveDynamicPanelStateDownCommand"),
					t7O.c77.move_dynamic_panel_state_down),
				new urkG.hrkq(	cPi.acv2(),
					DfF.nf1.i2JE("SitemapContextMenu.IndentCommand"),
					t7O.c77.indent_16),
				new urkG.hrkq(	cPi.ecvq(),
					DfF.nf1.i2JE("SitemapContextMenu.OutdentCommand"),
					t7O.c77.outdent_16),
				urkG.hrkq.ycLs,
				new urkG.hrkq(	cPi.ycvR(),
					DfF.nf1.i2JE("Properties.BarName"),
					t7O.c77.mqfy())
			});
            ContextMenu = menu;
        }

        public override Vrk8.mrka HFdh(jVJ.OVo node)
        {
            vxn.oxx selection = fZq() as vxn.oxx;
            // A selection whose TjUB is true gets no menu at all, and this return happens before
            // any command flag is touched.
            if (selection != null && selection.TjUB())
                return null;

            // Each move command is enabled only when wFjP is true and iFr2 accepts that direction;
            // when wFjP is false, iFr2 is not called. For example, wFjP true and iFr2(Up, false)
            // false disables move-up while edit stays enabled.
            cPi.Scvj().fchP(wFjP() ? iFr2(eVe.AVr.MoveNodesDirection.Up, false) : false);
            cPi.qcvG().fchP(wFjP() ? iFr2(eVe.AVr.MoveNodesDirection.Down, false) : false);
            cPi.acv2().fchP(wFjP() ? iFr2(eVe.AVr.MoveNodesDirection.Indent, false) : false);
            cPi.ecvq().fchP(wFjP() ? iFr2(eVe.AVr.MoveNodesDirection.Outdent, false) : false);
            // Edit and the last entry depend on wFjP alone, with no direction check.
            cPi.Kcpz().fchP(wFjP());
            cPi.ycvR().fchP(wFjP());
            return ContextMenu;
        }

        protected internal override snF.Un1 EFN8(s9X.g9f location, eVe.AVr link)
        {
            // The object is resolved from the source returned by SFIc at location; the link
            // argument is not used.
            object state = SFIc().agJs(location);

            vxn.oxx ret = new vxn.oxx();
            // The result's Annotation is null when the value found at the location is not a
            // AnnotationModel.Annotation.
            ret.Annotation = state as AnnotationModel.Annotation;
            ret.Text = fraD.xraI.qESJ(52846);
            return ret;
        }

        public rR8.URa njeL()
        {
            // The cast throws if SFIc returns anything other than an rR8.URa, and both RFrG and
            // FFNs go through it.
            return (rR8.URa)SFIc();
        }

        private snF.Un1 SelectedOwner
        {
            // A null selection yields null, while a selection of another type throws.
            get { return (snF.Un1)fZq(); }
        }

        public override BGc.IGt<Guid> BFdT()
        {
				// Without a Client, an empty new IGt is returned and DocumentSettings is not read.
				if (Client != null) 
				{
					return DocumentSettings.rgQ0();
				}
				else return new BGc.IGt<Guid>();
        }

        public override void cFdJ(jVJ.OVo node)
        {
            // cFdJ and hFdB each forward the node's id to a different DocumentSettings call, so
            // node must not be null.
            DocumentSettings.BgQq(node.GetId());
        }

        public override void hFdB(jVJ.OVo node)
        {
            DocumentSettings.bgQY(node.GetId());
        }

        public override void KFN6(C5a.j5B<CL3.EditBase> predicate)
        {
            base.KFN6(predicate);
        }

        protected override void lFNZ(object sender, EventArgs e)
        {
            base.lFNZ(sender, e);
        }

        /// <summary>
        /// Order matters: wFrS gets the node list first, then the host keeps its current X and
        /// takes annotationHeight as the second value, and only after that do uZm and MZL receive
        /// the annotation id and the new selection.
        /// </summary>
        private void UpdateAnnotatedNodes(List<Guid> nodesToAnnotate, double annotationHeight, Guid annotationId, Guid newSelection)
        {
            wFrS(nodesToAnnotate);

            iw7.tw5 host = Host;
            irxv.srxh current = Host.yFxh();
            host.FYT4(new irxv.srxh(current.X, annotationHeight));

            uZm(annotationId);
            MZL(newSelection);
        }

        public override void bFNb()
        {
        }

        public override bool EditNode()
        {
            // Both guards return false before any control lookup: wFjP must hold and a selection
            // must exist.
            if (!wFjP())
                return false;

            if (fZq() == null)
                return false;

            // When the selection's control is not a Qxg.WxS, nothing is invoked, but true is still
            // returned.
            Qxg.WxS panel = ufq(fZq()) as Qxg.WxS;
            if (panel != null)
                panel.Rjeg();

            return true;
        }

        protected override void RFrG()
        {
            // The kind and the TngZ argument match the synthetic node in FFNs, but no OwnerId is
            // set here.
            AnnotationModel.Annotation annotation = new AnnotationModel.Annotation(njeL().TngZ());
            annotation.SetKind("DynamicPanelStateDataSource.NoCommentsAnnotation");
            this.EjQI(annotation);
        }

        public override bool VFdv()
        {
            if (base.VFdv())
                return true;
            // Client must be non-null whenever the base check is false.
            return Client.s3J();
        }

        protected internal override void YFvo(P7V.y7K e)
        {
            // When VFdv is true, the event is left as it is and the base handler is skipped as
            // well.
            if (VFdv())
                return;

            Quaratia.Constants.AxKeys key = e.sqFb();
            if (key == Quaratia.Constants.AxKeys.Back || key == Quaratia.Constants.AxKeys.Delete)
            {
                // VFdv is checked again, so qFNi runs only while it is still false.
                e.CqFz(!VFdv() ? qFNi() : false);
            }
            else if (key == (Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Control)
                || key == (Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Control))
            {
                // For these two key combinations, CqFz receives b2eI's result over the vxn.oxx
                // nodes of bZc, tested with TjUB.
                IEnumerable<vxn.oxx> nodes = FHt.jHD.j2EX<vxn.oxx>(bZc());
                e.CqFz(FHt.jHD.b2eI<vxn.oxx>(nodes, n => n.TjUB()));
            }

            // For every key, the base handler runs after the cases above have set CqFz.
            base.YFvo(e);
        }

        public override bool qFNi()
        {
            IEnumerable<Qxg.WxS> controls = FHt.jHD.j2EX<Qxg.WxS>(IPd);
            // If b2eI reports true for the controls tested with qjei, deletion is refused before
            // the selection is changed.
            if (FHt.jHD.b2eI<Qxg.WxS>(controls, control => control.qjei()))
                return false;

            IEnumerable<vxn.oxx> nodes = FHt.jHD.j2EX<vxn.oxx>(bZc());
            // deletable is built from the nodes tested with !TjUB; whenever its count differs from
            // bZc's count, wFrS receives deletable's ids before the base deletion runs.
            List<vxn.oxx> deletable = FHt.jHD.c2ed<vxn.oxx>(FHt.jHD.G2Em<vxn.oxx>(nodes, n => !n.TjUB()));
            if (deletable.Count != FHt.jHD.Count(bZc()))
            {
                this.wFrS(FHt.jHD.c2ed<Guid>(FHt.jHD.Select<vxn.oxx, Guid>(deletable, n => n.GetId())));
            }

            return base.qFNi();
        }

        public override bool bFr6()
        {
            return false;
        }

        public override bool LFrZ()
        {
            return true;
        }

        public override bool gFri()
        {
            return true;
        }

        public override bool DFrk()
        {
            return true;
        }

        public bool ajef()
        {
            return autoResize_;
        }

        internal void njeT(bool value)
        {
            autoResize_ = value;
        }

        /// <summary>
        /// Starts false and is changed only through the internal njeT.
        /// </summary>
        private bool autoResize_ = false;

        public void Lje6()
        {
            // Each node's control from ufq gets hjen; null controls are skipped, but a control of
            // another type makes the cast throw.
            foreach (jVJ.OVo node in FHt.jHD.c2ed<jVJ.OVo>(YTh()))
            {
                Qxg.WxS panelState = (Qxg.WxS)ufq(node);
                if (panelState != null)
                    panelState.hjen();
            }
        }

		public override List<jVJ.OVo> FFNs()
		{
            // wjQY runs before the list is built.
            wjQY();

			FRF.sR1 layer = Client.LFYl() as FRF.sR1;
			// If the current layer is not an FRF.sR1, the synthetic node's annotation is owned by
			// Guid.Empty.
			Guid currentLayer = layer != null ? layer.vngU() : Guid.Empty;

            vxn.oxx none = new vxn.oxx();
            AnnotationModel.Annotation annotation = new AnnotationModel.Annotation(njeL().TngZ());
            annotation.SetKind("DynamicPanelStateDataSource.NoCommentsAnnotation");
            annotation.OwnerId = currentLayer;
            none.Annotation = annotation;
            none.Text = fraD.xraI.qESJ(52856);
            none.Client = Client;
            none.OH6(true);
            none.wjUb(true);

            // lT7 receives the node before its Indent is set from rjL2.
            this.lT7(none);
			none.Indent = rjL2;

			var baseList = new List<jVJ.OVo>();
			// The synthetic node is always at index 0, ahead of every base entry.
			baseList.Add(none);
			baseList.AddRange(base.FFNs());
			return baseList;
		}

        public void Xjes(FRF.sR1 layer)
        {
            foreach (vxn.oxx node in FHt.jHD.S2Eh<vxn.oxx>(YTh()))
            {
                node.FjED(layer);
            }
        }

        public jVJ.OVo Ijex()
        {
            // The returned entry is also removed from mPA, so the caller takes it over.
            var defaultstate = FHt.jHD.Last<jVJ.OVo>(mPA);
            mPA.Remove(defaultstate);
            return defaultstate;
        }

        protected override void jFdp(lrbk.FrbA graphics)
        {
            // Only items whose JM0().Current is true are drawn, using a width of 2 at the item's
            // xYLk value minus (0, 4).
            foreach (bV0.OwnedItem item in IPd)
            {
                if (item.JM0().Current)
                {
                    new ShapeGeometry.ShapePath(2d, BoxModel.BorderBox).PlainRectangle((zrxP.Erx4)item.xYLk());
                    XrKJ.WrKo brush = hOX.TOf.Uqam().Lq6L();
                    graphics.rF5z(brush.cnQc(2d), item.xYLk() - new xrnm.wrnp(0d, 4d));
                }
            }
        }

        public override void cFNk(EventArgs e)
        {
            // jZY(null) runs before the base handling of the event.
            jZY(null);
            base.cFNk(e);
        }

        internal jVJ.OVo oje9(Guid nodeId)
        {
			// Each node that i2e2 tests is cast to vxn.oxx and its Annotation is dereferenced, so
			// a node of another type or one with a null Annotation throws.
			var node = FHt.jHD.i2e2<jVJ.OVo>(mPA, n => ((vxn.oxx)n).Annotation.vngU() == nodeId);
			return node;
        }
	}
}
