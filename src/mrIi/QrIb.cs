/*
 * Hosts two views, TrIJ and jrI2, shows one at a time, and routes hit-tested commands, clipboard
 * calls and selection-name updates to whichever is active. TL0Z builds both views through
 * Init_HybridControls and subscribes the handlers. Dispose removes the Current_Changed
 * subscription and disposes each view. mLSU and sLS1 swap the views and keep activeView and
 * activeModel in step. Both fields stay null until one swap has run, so handlers that dereference
 * activeModel with ! need that swap first. Clipboard calls try the TrIJ controller, then TrIJ
 * itself, then the jrI2 controller, and stop at the first that qualifies.
 */
namespace mrIi
{
    using System;
    using System.Collections.Generic;
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.DocumentModel.Objects;

    public partial class QrIb : Grre.Arrn
    {
        /// <summary>
        /// Assigned only in Init_HybridControls, so it is null until TL0Z runs; HasInteractions
        /// checks for that.
        /// </summary>
        public YgcR.XgcC TrIJ;

        /// <summary>
        /// Created hidden; it becomes visible only through mLSU.
        /// </summary>
        public Ir0B.dr0i jrI2;
        /// <summary>
        /// Compared by reference with TrIJ or jrI2 to tell which view is shown; null before the
        /// first swap.
        /// </summary>
        XOFN.YOFg ?activeView;
        /// <summary>
        /// Holds jrI2.sr0Q() or TrIJ.ggys() to match activeView; the handlers reach the current
        /// controller through its Nrfw().
        /// </summary>
        Prfr.zrfx ?activeModel;

        public QrIb()
        {
            dLvA.DLvO.MTTr();
        }

        public override Quaratia.Platform.ToolBoxContext wL0e() => Quaratia.Platform.ToolBoxContext.ObjectDrilldown;
        public override string UL00() => lLQ0.ELQe.ULf1(8006);
        public override int jL0W() => 300;

        public override void FL0X() { }

        /// <summary>
        /// Views and subscriptions are built here rather than in the constructor, so every member
        /// that touches TrIJ or jrI2 needs this to have run.
        /// </summary>
        public override void TL0Z()
        {
            Init_HybridControls();
            // Removed again in Dispose before the views are disposed.
            gUig.yUir.Current.FUGK(Current_Changed);
        }

        /// <summary>
        /// Calls aLXb only on the controller of the shown view; while activeView is still null,
        /// neither branch matches and nothing happens.
        /// </summary>
        void Current_Changed(object ?sender, EventArgs e)
        {
            if (ReferenceEquals(activeView, jrI2))
            {
                jrI2.sr0Q().Nrfw().aLXb();
            }
            else if (ReferenceEquals(activeView, TrIJ))
            {
                TrIJ.ggys().Nrfw().aLXb();
            }
        }

        public override string pLSg() => AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35432));

        protected void Init_HybridControls()
        {
            TrIJ = new YgcR.XgcC(Client);
            TrIJ.cgyH().aOT9(YrNA);
            TrIJ.ggys().orfv().FOYS(CanvasTree_CommandBegan);
            TrIJ.ggys().Nrfw().crSQ(Controller_StyleChanged);
            TrIJ.kgyQ(ClickThrough);
            Client.qLnu().nMei().Info.OnFire += SelectAll;
            Client.qLnu().InsertLink.Info.OnFire += InsertLink_ActionSelected;
            Client.qLnu().StartInteraction.Info.OnFire += StartInteraction_ActionSelected;

            // Set up after TrIJ and given its own CommandBegan handler, while sharing
            // Controller_StyleChanged with TrIJ.
            jrI2 = new Ir0B.dr0i(Client) { Visible = false };
            jrI2.sr0Q().orfv().FOYS(CommandBegan);
            jrI2.sr0Q().Nrfw().crSQ(Controller_StyleChanged);
            jrI2.Fr07(Page_XRefSetChanged);

            Client.qLnu().ShowPageInteractionsEditor.Info.OnFire += ShowPageInteractionsEditor;
            Client.LLex().IV0B(HrIW);
            Client.LLex().kV0G(FindAndReplace);
            Client.pLnx(NewPage);
            Client.qLnu().SyncOuterObject.Info.OnFire += bLSO;
            Client.QLna().QyoE(Document_ActionRan);

            // Runs after both views exist and all their handlers are attached.
            base.TL0Z();

            // Both lists passed below hold the single entry PUWI.
            List<iU02.GridSize> moveTypes = new List<iU02.GridSize>();
            moveTypes.Add(iU02.GridSize.PUWI);
            bUWD(moveTypes);

            List<iU02.GridSize> treeTypes = new List<iU02.GridSize>();
            treeTypes.Add(iU02.GridSize.PUWI);
            iUWR(treeTypes);

            vOFS(jrI2, true);
        }

        public override void Dispose()
        {
            gUig.yUir.Current.eUGl(Current_Changed);
            base.Dispose();
            // A view is disposed only when its xOsn() returns false, so a view for which it
            // returns true is skipped.
            if (!jrI2.xOsn())
            {
                jrI2.Dispose();
            }
            if (!TrIJ.xOsn())
            {
                TrIJ.Dispose();
            }
        }

        private void StartInteraction_ActionSelected(object ?sender, EventArgs e)
        {
            Client.zHb().DLvv(lLQ0.ELQe.ULf1(8006));
            // Throws NullReferenceException if neither mLSU nor sLS1 has set activeModel yet.
            activeModel!.krfj();
        }

        /// <summary>
        /// Decides in three stages. The first stage applies while InsertLink reports VMvM, CrfW
        /// holds and the point lies inside Erfe().UOsz(); then the press goes to oLSG and the
        /// client and stops there. Otherwise, when TrIJ is visible, two hit tests each pass a
        /// different HandlingType to lLSA. Any other press falls through to ArNM.
        /// </summary>
        private void CanvasTree_CommandBegan(object ?sender, q1JU.P1J1 e)
        {
            if (Client.qLnu().InsertLink.VMvM()
                && TrIJ.ggys().CrfW()
                && TrIJ.ggys().Erfe().UOsz().Contains(e.Location))
            {
                oLSG(TrIJ.ggys().orfv());
                Client.aLne(this);
                OMn7.VMnk.AMlf = OLSY();
                return;
            }

            if (TrIJ.Visible)
            {
                if (TrIJ.ggys().hrfc(e.Location))
                {
                    // The cast assumes the sender is a ControlHost; another sender type throws
                    // InvalidCastException.
                    lLSA((Quaratia.UI.Controls.ControlHost)sender!, I14L.g14q.HandlingType.SkipWidgetIxTreeView);
                    return;
                }
                if (TrIJ.Ygc8(e.Location))
                {
                    lLSA((Quaratia.UI.Controls.ControlHost)sender!, I14L.g14q.HandlingType.SkipIxStyleTreeView);
                    return;
                }
            }

            ArNM(sender, e);
        }

        private void CommandBegan(object ?sender, q1JU.P1J1 e)
        {
            // Counterpart for jrI2 with one hit test; misses go to ArNM as for TrIJ.
            if (jrI2.Visible && jrI2.sr0Q().hrfc(e.Location))
            {
                lLSA((Quaratia.UI.Controls.ControlHost)sender!, I14L.g14q.HandlingType.SkipPageIxTreeView);
                return;
            }

            ArNM(sender, e);
        }

        protected override void bLSO(object ?sender, EventArgs e)
        {
            // Base handling runs first so the name is read from the state it leaves.
            base.bLSO(sender, e);
            UpdateSelectionName();
        }

        private bool CanEditWidgetHybridClipboard => Client.cLnX(TrIJ.ggys().Nrfw());

        private bool CanEditWidgetClipboard => TrIJ.tgcJ();

        private bool CanEditPageClipboard => Client.cLnX(jrI2.sr0Q().Nrfw());

        /// <summary>
        /// Always false, so it never changes the result of sLeD or GLeC.
        /// </summary>
        private bool CanEditOtherClipboard => false;

        /// <summary>
        /// Priority decides the target: when both TrIJ's controller and jrI2's controller qualify,
        /// only TrIJ's controller copies. When none qualifies, nothing happens.
        /// </summary>
        public override void Copy()
        {
            if (CanEditWidgetHybridClipboard)
            {
                TrIJ.ggys().Nrfw().Kg9h();
            }
            else if (CanEditWidgetClipboard)
            {
                TrIJ.cgyj().XgNK();
            }
            else if (CanEditPageClipboard)
            {
                jrI2.sr0Q().Nrfw().Kg9h();
            }
        }

        public override void Paste()
        {
            if (CanEditWidgetHybridClipboard)
            {
                TrIJ.ggys().Nrfw().ng9Q(null, false);
            }
            else if (CanEditWidgetClipboard)
            {
                TrIJ.cgyj().MgNl();
            }
            else if (CanEditPageClipboard)
            {
                jrI2.sr0Q().Nrfw().ng9Q(null, false);
            }
        }

        public override void Cut()
        {
            if (CanEditWidgetHybridClipboard)
            {
                TrIJ.ggys().Nrfw().hg9d();
            }
            else if (CanEditWidgetClipboard)
            {
                TrIJ.cgyj().DgNZ();
            }
            else if (CanEditPageClipboard)
            {
                jrI2.sr0Q().Nrfw().hg9d();
            }
        }

        /// <summary>
        /// Identical to GLeC: true if any of the three view checks holds.
        /// </summary>
        public override bool sLeD()
        {
            return CanEditWidgetHybridClipboard
                || CanEditPageClipboard
                || CanEditWidgetClipboard
                || CanEditOtherClipboard;
        }

        public override bool GLeC()
        {
            return CanEditWidgetHybridClipboard
                || CanEditPageClipboard
                || CanEditWidgetClipboard
                || CanEditOtherClipboard;
        }

        private void InsertLink_ActionSelected(object ?sender, EventArgs e)
        {
            InlineLink inlineLink = new InlineLink(Client.nLeg().FORD());
            // A null event means no interaction was produced, and the method leaves the document
            // unchanged.
            TycJ.pyc8 ixEvent = Dg9N.Dg9g.ig9E(inlineLink.QL6A(), Client, out IxAction ixact);
            if (ixEvent == null)
            {
                return;
            }
            inlineLink.DIJ4(ixEvent);
            Client.Editor.OcjB().lLzC(inlineLink, null);
            Client.Editor.WcLV(true);
            Client.Editor.HcM2(inlineLink, false, false);
            Client.Editor.VcFY(inlineLink);
            // Runs last, after the editor steps, and needs activeModel to be set.
            activeModel!.Nrfw().KLKF(ixact, null, true);
        }

        private void Controller_StyleChanged(object ?sender, V15o.N15m<R1w1.D1wy> e)
        {
            Client.OLnh().cLe7(e.Value, false);
            UpdateSelectionName();
        }

        private void UpdateSelectionName()
        {
            // Null when no model is active, and then compared like any other name.
            string? name = activeModel?.Nrfw().qgHH();
            // Only a change of name triggers DLlo and COF6, so repeated calls with the same name
            // do nothing.
            if (qLW9() != name)
            {
                DLlo(name);
                COF6(false, false);
            }
        }

        protected override void uLSV(object ?sender, EventArgs e)
        {
            base.uLSV(sender, e);
            UpdateSelectionName();
            // Raises qrN1 after the name update, in the same way as ClickThrough and
            // Page_XRefSetChanged.
            srIQ();
        }

        protected override void BLSI(List<eI6b.FI6j> items)
        {
            // Widgets is assigned before KUWb reads TrIJ's cgyH().
            TrIJ.Widgets = items; TrIJ.KUWb(TrIJ.cgyH()).oM4C();
        }

        protected override void ELSy() { }

        private void ClickThrough(object ?sender, EventArgs e) => srIQ();

        private void Page_XRefSetChanged(object ?sender, EventArgs e) => srIQ();

        public override bool CLSN() => HasInteractions();

        public override void nLSc(bool value)
        {
            base.nLSc(value);
        }

        private bool HasInteractions()
        {
            // jrI2 counts as soon as it is visible and its vrfZ() is non-null, not Ky9k, and has a
            // tree count above zero.
            if (jrI2 != null
                && jrI2.Visible
                && jrI2.sr0Q().vrfZ() != null
                && !jrI2.sr0Q().vrfZ().Ky9k()
                && jrI2.sr0Q().vrfZ().Tree.MyyE() > 0)
            {
                return true;
            }

            // Reached when jrI2 does not qualify; TrIJ must then be present, visible and have a
            // usable vrfZ().
            if (TrIJ == null || !TrIJ.Visible)
            {
                return false;
            }
            if (TrIJ.ggys().vrfZ() == null || TrIJ.ggys().vrfZ().Ky9k())
            {
                return false;
            }

            IEnumerable<IxEvent> events = TrIJ.ggys().vrfZ().GyVx();
            // Result is AV7e over TrIJ's events with a predicate true for events whose EventType
            // fails UI9T.
            return eVaz.mVap.AV7e<IxEvent>(events, ixEvent => !AI9M.TI9A.UI9T(ixEvent.EventType));
        }

        public void srIQ()
        {
            qrN1(EventArgs.Empty);
        }

        private void NewPage(object ?sender, EventArgs e)
        {
            // Same call as Document_ActionRan, so both a new page and a document action reset
            // jrI2's model through krfS(null).
            jrI2.sr0Q().krfS(null);
        }

        private void Refresh_Requested(object ?sender, EventArgs e)
        {
            qrN1(EventArgs.Empty);
        }

        private void Document_ActionRan(object ?sender, EventArgs e)
        {
            jrI2.sr0Q().krfS(null);
        }

        private void ForwardIds(Guid first, Guid second)
        {
            Client.PHG().KB7(first, second);
        }

        private eI6b.FI6j? FindWidget(Guid id)
        {
            // The diagram comes from fLer() directly, or from the Diagram of a gyUo page; with
            // neither, the lookup returns null.
            SIDp.xID2? diagram = Client.fLer() as SIDp.xID2;
            if (diagram == null && Client.fLer() is oyUQ.gyUo page)
            {
                diagram = page.Diagram;
            }
            if (diagram == null)
            {
                return null;
            }

            // Linear scan that returns the first descendant whose bORZ() equals the id, or null if
            // none does.
            foreach (eI6b.FI6j widget in eIpl.DiagramObjectExtensions.Descendants(diagram.DiagramObjects, true, true, false, true, false, false, null))
            {
                if (widget.bORZ() == id)
                {
                    return widget;
                }
            }
            return null;
        }

        private void SelectWidget(eI6b.FI6j widget)
        {
            // The widget is swapped for its selectable form before comparing, and SLeI runs only
            // when that differs from the current selection.
            widget = qIpQ.WidgetTreeExtensions.GetSelectableWidget(widget, false);
            if (Client.nLeg() != widget)
            {
                Client.SLeI(widget);
            }
        }

        private void FindAndReplace(object ?sender, nVea.CVel e)
        {
            WVeU.VVe1 match = e.WVek().uVev();
            // Only Label matches are handled; any other match type returns with nothing selected
            // or replaced.
            if (match.LVeH() != Quaratia.Component.SearchMatchType.Label)
            {
                return;
            }
            Client.zHb().DLvv((HVnm.dVnd)this, false);
            // Assumes the match object is an eI6b.FI6j; any other type throws
            // InvalidCastException.
            SelectWidget((eI6b.FI6j)match.OVeL());
            TrIJ.cgyH().Replace(match.UVej(), match.NVei(), e.WVek().SVee());
        }

        private void SelectAll(object ?sender, EventArgs e)
        {
            // Ends in sLS1(true), just as ShowCanvas_Clicked does through ShowCanvasView.
            ShowCanvas(false);
        }

        private void ShowCanvas(bool force = false)
        {
            sLS1(true);
        }

        private void ShowCanvas_Clicked(object ?sender, EventArgs e)
        {
            ShowCanvasView(false);
        }

        private void ShowPageInteractionsEditor(object ?sender, EventArgs e)
        {
            mLSU();
        }

        private void ShowCanvasView(bool force = false)
        {
            sLS1(true);
        }

        public void zrIa()
        {
            // Does nothing before the first swap.
            if (activeModel == null)
            {
                return;
            }
            Dg9N.Dg9g controller = activeModel.Nrfw();
            controller.aLXb();
            // LNk5 runs only when NgHf is non-null.
            controller.NgHf?.LNk5();
        }

        protected override void mLSU()
        {
            // Returns early if jrI2 is already shown, so a repeat call neither reshuffles
            // visibility nor resets the old model.
            if (ReferenceEquals(activeView, jrI2))
            {
                return;
            }
            ALWB(TrIJ);
            vOFS(jrI2, true);
            TrIJ.Visible = false;
            jrI2.Visible = true;
            activeView = jrI2;
            // The outgoing model gets Lrfl(null) before activeModel is replaced, then zrIa
            // refreshes the new one.
            activeModel?.Lrfl(null);
            activeModel = jrI2.sr0Q();
            zrIa();
        }

        protected override void sLS1(bool update = true)
        {
            // Mirror of mLSU for TrIJ. The outgoing model is handled through vLKy().Igjp(), and
            // zrIa is not called here.
            if (ReferenceEquals(activeView, TrIJ))
            {
                return;
            }
            ALWB(jrI2);
            vOFS(TrIJ, true);
            jrI2.Visible = false;
            TrIJ.Visible = true;
            activeView = TrIJ;
            activeModel?.Nrfw().vLKy().Igjp();
            activeModel = TrIJ.ggys();
        }

        private string GetDocumentTypeLabel()
        {
            if (Client.fLer() == null)
            {
                // Empty when fLer() returns nothing; later checks are tried in order, and 35566 is
                // the fallback label.
                return "";
            }
            if (Client.fLer() is uyMC.ayMD)
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35498));
            }
            if (Client.fLer() is SyMy.ByMI || Client.fLer() is cyM2.syMJ)
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35518));
            }
            if (Client.fLer() is MasterEvents.MasterRootObject)
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35544));
            }
            return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35566));
        }

        private static string DescribeWidgets(ICollection<eI6b.FI6j> widgets)
        {
            // Example: no widgets give "", one widget gives its FriendlyTypeName, and three
            // widgets of one type give format 35578 with that name and 3. Mixed types give format
            // 35600 with 3.
            int count = eVaz.mVap.Count<eI6b.FI6j>(widgets);
            if (count == 0)
            {
                return "";
            }
            string firstWidgetName = eVaz.mVap.First<eI6b.FI6j>(widgets).FriendlyTypeName;
            if (count == 1)
            {
                return firstWidgetName;
            }
            // A null result from vV7G, meaning no widget matched the "different name" predicate,
            // is taken as all widgets sharing the first name.
            if (eVaz.mVap.vV7G<eI6b.FI6j>(widgets, widget => !widget.FriendlyTypeName.Equals(firstWidgetName)) == null)
            {
                return string.Format(lLQ0.ELQe.ULf1(35578), firstWidgetName, count);
            }
            return string.Format(lLQ0.ELQe.ULf1(35600), count);
        }
    }
}
