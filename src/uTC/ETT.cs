/*
 * Hosts an editable tree of interaction events, their cases, the actions under each case and rows
 * for each action's infos, and turns user gestures into edits of the document. Most edits follow
 * one path: FC6m or dC68 copies the current document, the copy is changed, and DC6k wraps the old
 * document, the copy and the old-to-new id map into a tcJ.hck command raised through JCDQ. The
 * context menus share command items from HVl, so xCR9 resets their enabled and visible state
 * before it returns a menu. A nested quick picker (ID4) chooses an action type, and Dh06 then
 * works out where in the copy the new action goes. The control counts as locked when isLocked is
 * set or a context object is present, and locking blocks or hides event-level deletes and cuts and
 * skips event rows in navigation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace uTC
{
    public partial class ETT : Ruv.du2, VTG.tT8
    {
        /// <summary>
        /// Stores the handler in handlers with a true flag; yhvZ removes it again.
        /// </summary>
        [SpecialName]
        public void Hhvl(EventHandler a)
        {
            handlers.Add(a, true);
        }

        [SpecialName]
        public void yhvZ(EventHandler a)
        {
            handlers.Remove(a);
        }

        /// <summary>
        /// context is shared with phvw and wh07: a non-null value both marks the control locked and
        /// gives wh07 a scope to open.
        /// </summary>
        [SpecialName]
        public pJE.tJh Mh0j()
        {
            return context;
        }

        [SpecialName]
        public void Dh0L(pJE.tJh a)
        {
            context = a;
        }

        /// <summary>
        /// Locked when isLocked is set or a context is present, so clearing isLocked through ehvt
        /// does not unlock the control while a context remains.
        /// </summary>
        [SpecialName]
        public bool phvw()
        {
            return isLocked || Mh0j() != null;
        }

        [SpecialName]
        public void ehvt(bool a)
        {
            isLocked = a;
        }

        /// <summary>
        /// optionFlag is read and written only through this pair in this file.
        /// </summary>
        [SpecialName]
        public bool JhvM()
        {
            return optionFlag;
        }

        [SpecialName]
        public void ohvy(bool a)
        {
            optionFlag = a;
        }

        /// <summary>
        /// Reports the locked state from phvw to the base class.
        /// </summary>
        [SpecialName]
        public override bool cC24()
        {
            return phvw();
        }

        /// <summary>
        /// Never reports less than the control's own Width; for example, Width 300.7 and a base
        /// value of 250 give (int)300.7 = 300.
        /// </summary>
        [SpecialName]
        protected override int VC2s()
        {
            return (int)Math.Max(Width, (double)base.VC2s());
        }

        /// <summary>
        /// Only forwards to the base.
        /// </summary>
        [SpecialName]
        protected override void GC2U(int a)
        {
            base.GC2U(a);
        }

        /// <summary>
        /// Order matters here. handlers and idMapping exist before anything uses them,
        /// HookMenuHandlers attaches click handlers to the shared HVl items before the four menu
        /// builders place those items into menus, and the quick picker is created hidden and added
        /// as a child control last.
        /// </summary>
        public ETT()
        {
            handlers = new rVz.qVm();
            qhv8 = hVv.VV2.DT1g(wxDc.FxDB.bJku(92426));
            idMapping = new WTr.mTI();
            HookMenuHandlers();
            CreateEventMenu();
            CreateCaseMenu();
            CreateActionMenu();
            CreateActionInfoMenu();
            // s2x is set to CanSelectNode, which decides for each element whether it may be
            // selected.
            s2x = new Predicate<tQX.ElementBase>(CanSelectNode);
            kFw(true);
            XF0(true);
            ReadOnly = false;
            gVw(true);
            // yhvd is derived from qhv8, an app-host asset and the value 10000d, so it must follow
            // the assignment of qhv8.
            yhvd = GnV.JnP.AsDf(qhv8, AppRuntime.AppHost.Assets.yvN3(), 10000d, true);
            ID4 picker = new ID4();
            picker.Visible = false;
            uhve = picker;
            // Commits from the picker arrive in OnQuickPickCommitted, which turns the chosen text
            // into a new action.
            uhve.Bs1I(new EventHandler<tvx.evs>(OnQuickPickCommitted));
            AddControl(uhve, true);
        }

        /// <summary>
        /// Forwards this control and the flag to the id mapping's mhmj.
        /// </summary>
        public void bh0q(bool a = true)
        {
            RC6d().mhmj<ETT>(this, a);
        }

        /// <summary>
        /// Runs QCRL from an event handler signature.
        /// </summary>
        private void RunSelectedCommand(object a, EventArgs b)
        {
            QCRL();
        }

        /// <summary>
        /// Selection is unrestricted until some event in the document has a type for which nTDC
        /// holds. After that, the node's event type comes from the first event when gtD6() is set
        /// and gtDX() holds. Otherwise it comes from matching the node's root row id to an event
        /// tree node found through FindEvent. The node is selectable only when nTDC fails for that
        /// type.
        /// </summary>
        private bool CanSelectNode(tQX.ElementBase a)
        {
            if (!Wgh.zgc.WTqi<IxEvent>(Dhvx().T0qF(), ev => kNG.oN8.nTDC(ev.EventType)))
            {
                return true;
            }
            IxEventType eventType;
            if (gtD6() != null && gtDX())
            {
                eventType = Wgh.zgc.First<IxEvent>(Dhvx().T0qF()).EventType;
            }
            else
            {
                // Climbs parent links so that a case or action row resolves to its top-level event
                // row.
                tQX.ElementBase root = a;
                while (root.GetParent() != null)
                {
                    root = root.GetParent();
                }
                // FindEvent looks events up by type, so each event maps to the tree node the
                // document registers for that type.
                iFk.TreeMapNode eventNode = Wgh.zgc.First<iFk.TreeMapNode>(
                    Wgh.zgc.Select<IxEvent, iFk.TreeMapNode>(Dhvx().T0qF(), FindEvent),
                    node => node.EmsJ() == root.GetId());
                eventType = ((IxEvent)Dhvx().J01S(eventNode)).EventType;
            }
            return !kNG.oN8.nTDC(eventType);
        }

        [SpecialName]
        public override CommandContext wCDK()
        {
            return CommandContext.Interaction;
        }

        /// <summary>
        /// Each shared command item gets its click handler once, here; the menus built later only
        /// reference these items.
        /// </summary>
        private void HookMenuHandlers()
        {
            HVl.yW6W().hWds(new EventHandler(OnCopyClick));
            HVl.CW6J().hWds(new EventHandler(OnPasteClick));
            HVl.QW6q().hWds(new EventHandler(OnCutClick));
            HVl.IW6O().hWds(new EventHandler(OnToggleNewIfGroupClick));
            HVl.AW60().hWds(new EventHandler(ClearCondition));
        }

        /// <summary>
        /// Acts only when the selected tree node maps to an event with exactly one case. The first
        /// case in the copy loses its description, which becomes an empty string, and its
        /// condition. The change is then committed as one edit.
        /// </summary>
        private void ClearCondition(object sender, EventArgs e)
        {
            IxEvent ixEvent = Dhvx().J01S(JtDS()) as IxEvent;
            if (ixEvent == null || Wgh.zgc.Count(Dhvx().Y0q5(ixEvent)) != 1)
            {
                return;
            }
            // The copy's id map may be null; in that case the event keeps its own id in the copy.
            IFe.lFK copy = FC6m(out Dictionary<Guid, Guid> oldToNewIds);
            Guid eventId = oldToNewIds != null ? oldToNewIds[ixEvent.EmsJ()] : ixEvent.EmsJ();
            IxCase ixCase = Wgh.zgc.First<IxCase>(((IxEvent)copy.e01r(eventId)).GetCaseEvents());
            ixCase.Description = "";
            ixCase.Condition = null;
            // d is false, so NvtG receives false for this command.
            DC6k(Dhvx(), copy, oldToNewIds, false);
        }

        /// <summary>
        /// The event menu holds the sWYA item, clear condition, cut, copy, paste and delete (qW6y),
        /// with separators from PW8R; xCR9 decides which of these are enabled or shown.
        /// </summary>
        private void CreateEventMenu()
        {
            yxTX.GxTp menu = new yxTX.GxTp(null);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(HVl.sWYA(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92482)), uvO.Hv0.qvHb()),
                new mxTP.VxTl(HVl.AW60(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92504)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(HVl.QW6q(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20972)), uvO.Hv0.cut_16),
                new mxTP.VxTl(HVl.yW6W(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20982)), uvO.Hv0.copy_16),
                new mxTP.VxTl(HVl.CW6J(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)), uvO.Hv0.paste_16),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(HVl.qW6y(), hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), uvO.Hv0.SvH9())
            });
            SetEventMenu(menu);
        }

        /// <summary>
        /// Up, down and delete come first, then the clipboard items, then the IW6O item that
        /// OnToggleNewIfGroupClick handles.
        /// </summary>
        private void CreateCaseMenu()
        {
            yxTX.GxTp menu = new yxTX.GxTp(null);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(HVl.QWYS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92540)), uvO.Hv0.move_dynamic_panel_state_up),
                new mxTP.VxTl(HVl.cWYU(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92570)), uvO.Hv0.move_dynamic_panel_state_down),
                new mxTP.VxTl(HVl.qW6y(), hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), uvO.Hv0.SvH9()),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(HVl.QW6q(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20972)), uvO.Hv0.cut_16),
                new mxTP.VxTl(HVl.yW6W(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20982)), uvO.Hv0.copy_16),
                new mxTP.VxTl(HVl.CW6J(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)), uvO.Hv0.paste_16),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(HVl.IW6O(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92604)), null)
            });
            SetCaseMenu(menu);
        }

        /// <summary>
        /// The action menu offers moving, delete and the clipboard items, but no group toggle.
        /// </summary>
        private void CreateActionMenu()
        {
            yxTX.GxTp menu = new yxTX.GxTp(null);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(HVl.QWYS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92642)), uvO.Hv0.move_dynamic_panel_state_up),
                new mxTP.VxTl(HVl.cWYU(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92676)), uvO.Hv0.move_dynamic_panel_state_down),
                new mxTP.VxTl(HVl.qW6y(), hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), uvO.Hv0.SvH9()),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(HVl.QW6q(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20972)), uvO.Hv0.cut_16),
                new mxTP.VxTl(HVl.yW6W(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20982)), uvO.Hv0.copy_16),
                new mxTP.VxTl(HVl.CW6J(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)), uvO.Hv0.paste_16)
            });
            SetActionMenu(menu);
        }

        /// <summary>
        /// Action info rows get their own short menu: the pWYc item and delete, labelled with a
        /// different text than in the other menus.
        /// </summary>
        private void CreateActionInfoMenu()
        {
            yxTX.GxTp menu = new yxTX.GxTp(null);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(HVl.pWYc(), hVv.VV2.DT1g(wxDc.FxDB.bJku(92714)), null),
                new mxTP.VxTl(HVl.qW6y(), hVv.VV2.DT1g(wxDc.FxDB.bJku(87318)), null)
            });
            SetActionInfoMenu(menu);
        }

        /// <summary>
        /// Builds no menus; it picks one of the four built in the constructor and first updates the
        /// shared HVl items. Because those items are the same objects in every menu, anything an
        /// earlier call left hidden or disabled stays that way unless it is reset here. Action info
        /// rows get their menu unchanged. Other rows get move, clipboard, delete and grouping
        /// states computed from OCUj(), MoveNodes and the row's children.
        /// </summary>
        public override yxTX.GxTp xCR9(tQX.ElementBase a)
        {
            if (a is aTy.HTb)
            {
                return ActionInfoMenu();
            }
            // MoveNodes is called with false for each direction, and its result enables the
            // matching move item.
            HVl.QWYS().eWdI(OCUj() && MoveNodes(fQd.wQx.MoveNodesDirection.Up, false));
            HVl.cWYU().eWdI(OCUj() && MoveNodes(fQd.wQx.MoveNodesDirection.Down, false));
            YCI.PC1 eventNode = a as YCI.PC1;
            // Copy and cut are always enabled for non-event rows; for an event row they depend on
            // PTqx over the event's tree children.
            HVl.yW6W().eWdI(eventNode == null || Wgh.zgc.PTqx<iFk.TreeMapNode>(eventNode.ltDO().Children));
            HVl.QW6q().eWdI(eventNode == null || Wgh.zgc.PTqx<iFk.TreeMapNode>(eventNode.ltDO().Children));
            HVl.sWYA().eWdI(OCUj());
            HVl.qW6y().eWdI(OCUj());
            HVl.CW6J().eWdI(OCUj());
            HVl.IW6O().eWdI(OCUj());
            if (eventNode == null)
            {
                // The event path below can hide delete and other shared items, so a case menu
                // makes its up, down, delete and group items visible again before it is returned.
                if (a is QCU.JCX)
                {
                    mxTP.VxTl upItem = CaseMenu().vWoa(HVl.QWYS());
                    mxTP.VxTl downItem = CaseMenu().vWoa(HVl.cWYU());
                    mxTP.VxTl deleteItem = CaseMenu().vWoa(HVl.qW6y());
                    mxTP.VxTl groupItem = CaseMenu().vWoa(HVl.IW6O());
                    groupItem.Visible = true;
                    deleteItem.Visible = true;
                    downItem.Visible = true;
                    upItem.Visible = true;
                    return CaseMenu();
                }
                if (a is Quaratia.UserInterface.Diagram.ActionControl)
                {
                    return ActionMenu();
                }
                // Rows of any other kind get no menu.
                return null;
            }
            // Clear condition is offered only when the event has exactly one case and that case's
            // row does not meet IsHidden().
            HVl.AW60().eWdI(Wgh.zgc.Count(eventNode.GetChildren()) == 1 && !Wgh.zgc.First<tQX.ElementBase>(eventNode.GetChildren()).IsHidden());
            // Visibility mirrors the enabled state, so a disabled clear-condition item is hidden
            // rather than greyed out.
            HVl.AW60().Visible = HVl.AW60().gWdE();
            // Delete, the sWYA item and cut stay enabled only if they were already enabled and the
            // control is not locked, so in locked mode all three are hidden.
            jxTc.fxTB item = HVl.qW6y();
            item.eWdI(item.gWdE() && !phvw());
            HVl.qW6y().Visible = HVl.qW6y().gWdE();
            item = HVl.sWYA();
            item.eWdI(item.gWdE() && !phvw());
            HVl.sWYA().Visible = HVl.sWYA().gWdE();
            item = HVl.QW6q();
            item.eWdI(item.gWdE() && !phvw());
            HVl.QW6q().Visible = HVl.QW6q().gWdE();
            return EventMenu();
        }

        /// <summary>
        /// The four menu fields are set once, from the constructor, through these setters.
        /// </summary>
        [SpecialName]
        private yxTX.GxTp EventMenu()
        {
            return eventMenu;
        }

        [SpecialName]
        private void SetEventMenu(yxTX.GxTp a)
        {
            eventMenu = a;
        }

        [SpecialName]
        private yxTX.GxTp CaseMenu()
        {
            return caseMenu;
        }

        [SpecialName]
        private void SetCaseMenu(yxTX.GxTp a)
        {
            caseMenu = a;
        }

        [SpecialName]
        private yxTX.GxTp ActionMenu()
        {
            return actionMenu;
        }

        [SpecialName]
        private void SetActionMenu(yxTX.GxTp a)
        {
            actionMenu = a;
        }

        [SpecialName]
        private yxTX.GxTp ActionInfoMenu()
        {
            return actionInfoMenu;
        }

        [SpecialName]
        private void SetActionInfoMenu(yxTX.GxTp a)
        {
            actionInfoMenu = a;
        }

        /// <summary>
        /// Creates the row control for a tree node from the kind of model object it maps to:
        /// events, cases and actions each get their own row type, and anything else gets null.
        /// </summary>
        protected internal override Ou9.euE dCDA(iFk.TreeMapNode a, fQd.wQx b)
        {
            object item = CCD8().J01S(a);
            IxEvent ixEvent = item as IxEvent;
            if (ixEvent != null)
            {
                return new YCI.PC1(ixEvent, b);
            }
            IxCase ixCase = item as IxCase;
            if (ixCase != null)
            {
                return new QCU.JCX(ixCase, b);
            }
            IxAction ixAction = item as IxAction;
            if (ixAction != null)
            {
                return new Quaratia.UserInterface.Diagram.ActionControl(ixAction, b);
            }
            return null;
        }

        /// <summary>
        /// Calls j9l with true on every node that nFk() returns.
        /// </summary>
        protected override void LC2a()
        {
            foreach (tQX.ElementBase node in nFk())
            {
                j9l(node, true);
            }
        }

        /// <summary>
        /// Casts the base document to IFe.lFK; GetModel wraps it and returns null when there is no
        /// document.
        /// </summary>
        [SpecialName]
        public IFe.lFK Dhvx()
        {
            return (IFe.lFK)CCD8();
        }

        [SpecialName]
        private uJ0.ILifeCycleItem GetModel()
        {
            if (Dhvx() == null)
            {
                return null;
            }
            return Dhvx().MemberDiagramObjectReference;
        }

        /// <summary>
        /// QCDk skips the model's UpdateIxMap while suppressReload is set; this wraps
        /// SetSuppressReload and the flag's current value into an IDisposable from
        /// DisposableAction.Guard.
        /// </summary>
        public IDisposable fh0P()
        {
            return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetSuppressReload), suppressReload);
        }

        /// <summary>
        /// Switching documents runs inside the scope from wh07, which may be null; using accepts
        /// null. The old model's IxMapChanged handler is removed before base.QCDk changes the
        /// document, because GetModel reads the current document. After the switch, the handler is
        /// added to the new model and action durations are applied.
        /// </summary>
        [SpecialName]
        public override void QCDk(wYP.wYl a)
        {
            using (wh07())
            {
                if (CCD8() != null)
                {
                    if (GetModel() != null)
                    {
                        GetModel().IxMapChanged -= new EventHandler(OnModelChanged);
                    }
                    // The outgoing model's map is rebuilt only when reloads are not suppressed,
                    // the new document is null or belongs to a different model, and the model's
                    // jCaS() is the document being left.
                    if (!suppressReload
                        && (a == null || !ReferenceEquals(GetModel(), ((IFe.lFK)a).MemberDiagramObjectReference))
                        && GetModel() != null
                        && GetModel().jCaS() == Dhvx())
                    {
                        GetModel().UpdateIxMap();
                    }
                }
                base.QCDk(a);
                // The picker's alternate list is turned on only for documents whose
                // qCEh().TypeName equals one fixed name.
                uhve.vy2n(Dhvx() != null && Dhvx().qCEh().TypeName == wxDc.FxDB.bJku(2338));
                if (CCD8() != null)
                {
                    if (GetModel() != null)
                    {
                        GetModel().IxMapChanged += new EventHandler(OnModelChanged);
                    }
                    ApplyDurations(pdN.Yd3.CB0());
                }
            }
        }

        /// <summary>
        /// Opens the Hbg.AbU dialog on a copy with no id map (dC68), passing the selected row's id
        /// or Guid.Empty and the context. A non-null rhvf blocks a second open. While the dialog
        /// runs, Client.Uax is set to true, and it is reset afterwards. Only an OK result commits
        /// the copy, with a null map and NvtG(true).
        /// </summary>
        public void Oh0k()
        {
            if (rhvf != null)
            {
                return;
            }
            IFe.lFK copy = dC68();
            tQX.ElementBase selected = GetSelectedItem();
            rhvf = new Hbg.AbU(copy, Client, selected == null ? Guid.Empty : selected.GetId(), Mh0j());
            using (wh07())
            {
                Client.Uax(true);
                if (rhvf.Khp2() == AxDialogResult.OK)
                {
                    DC6k(Dhvx(), copy, null, true);
                }
                Client.Uax(false);
                rhvf = null;
            }
        }

        /// <summary>
        /// Skipped when there is no document or YmsR holds. Otherwise every action under every case
        /// of every event receives the same dictionary object, so later changes to it are seen by
        /// all of them.
        /// </summary>
        private void ApplyDurations(Dictionary<string, double> a)
        {
            if (Dhvx() != null && !Dhvx().YmsR())
            {
                IEnumerable<IxAction> actions = Wgh.zgc.ATqM<IxEvent, IxAction>(
                    Dhvx().T0qF(),
                    ev => Wgh.zgc.ATqM<IxCase, IxAction>(ev.GetCaseEvents(), kase => kase.IxActions(), false),
                    false);
                foreach (IxAction ixAction in actions)
                {
                    ixAction.Durations = a;
                }
            }
        }

        /// <summary>
        /// Reloads the control from the model's current document, jCaS(), when the model's ix map
        /// changes; QCDk removes and re-adds this handler around the reload.
        /// </summary>
        private void OnModelChanged(object a, EventArgs b)
        {
            if (GetModel() == null)
            {
                return;
            }
            QCDk(GetModel().jCaS());
        }

        /// <summary>
        /// Callers rely on every selected item deriving from Ou9.euE.
        /// </summary>
        [SpecialName]
        private Ou9.euE SelectedNode()
        {
            return (Ou9.euE)GetSelectedItem();
        }

        /// <summary>
        /// Passes the case's tree node to XtDr inside the context scope.
        /// </summary>
        [SpecialName]
        public void jhv3(IxCase a)
        {
            using (wh07())
            {
                XtDr(CCD8().H01Y(a));
            }
        }

        /// <summary>
        /// A null action is ignored; otherwise fFE receives the id of the action's tree node.
        /// </summary>
        [SpecialName]
        public void lhvK(IxAction a)
        {
            if (a != null)
            {
                fFE(CCD8().H01Y(a).EmsJ());
            }
        }

        /// <summary>
        /// Without a client, an empty brh is returned instead of reading DocumentSettings.
        /// </summary>
        public override Jr9.brh<Guid> wCRj()
        {
            if (Client != null)
            {
                return DocumentSettings.C0o4();
            }
            return new Jr9.brh<Guid>();
        }

        /// <summary>
        /// xCRC and TCRV hand the element's id to DocumentSettings through V07Q and K07G
        /// respectively.
        /// </summary>
        public override void xCRC(tQX.ElementBase a)
        {
            DocumentSettings.V07Q(a.GetId());
        }

        public override void TCRV(tQX.ElementBase a)
        {
            DocumentSettings.K07G(a.GetId());
        }

        /// <summary>
        /// Every command built here carries the current model, the settings and the locked state; d
        /// defaults to Guid.Empty, and OnToggleNewIfGroupClick passes each case's node id.
        /// </summary>
        public tcJ.hck Bh0K(IFe.lFK a, IFe.lFK b, Dictionary<Guid, Guid> c, Guid d = default(Guid))
        {
            return new tcJ.hck(GetModel(), a, b, c, DocumentSettings, phvw(), d, false);
        }

        /// <summary>
        /// Copies the document with Vmsi() and returns the old-to-new id map that DC6k later needs;
        /// ClearCondition and Dh06 also handle a null map.
        /// </summary>
        public virtual IFe.lFK FC6m(out Dictionary<Guid, Guid> a)
        {
            return (IFe.lFK)Dhvx().Copy(Dhvx().Vmsi(), out a);
        }

        /// <summary>
        /// A copy with no id map; commands built from it get null for the map.
        /// </summary>
        public virtual IFe.lFK dC68()
        {
            return (IFe.lFK)Dhvx().XCaG();
        }

        /// <summary>
        /// The single commit point: builds the command from the old and new documents, sets NvtG
        /// from d and raises the command through JCDQ.
        /// </summary>
        public virtual void DC6k(IFe.lFK a, IFe.lFK b, Dictionary<Guid, Guid> c, bool d = false)
        {
            tcJ.hck command = Bh0K(a, b, c, default(Guid));
            command.NvtG(d);
            JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(command));
        }

        /// <summary>
        /// Finds the model whose ix map is rebuilt before the base handles the edit. It tries the
        /// control's own model first, then the model carried by a tcJ.hck command. Last, it tries
        /// the model of the document of the TreeEdit that RTqu takes from a gcD.wce composite. If
        /// none is found, only the base runs.
        /// </summary>
        protected override void xCDM(object a, EventArgs b)
        {
            uJ0.ILifeCycleItem model = GetModel();
            if (model == null)
            {
                tcJ.hck command = a as tcJ.hck;
                if (command != null)
                {
                    model = command.Gvta();
                }
                if (model == null)
                {
                    gcD.wce composite = a as gcD.wce;
                    if (composite != null)
                    {
                        xEr.TreeEdit first = Wgh.zgc.RTqu<xEr.TreeEdit>(Wgh.zgc.ATu5<xEr.TreeEdit>(composite));
                        if (first != null)
                        {
                            model = ((IFe.lFK)first.Document).MemberDiagramObjectReference;
                        }
                    }
                }
            }
            if (model != null)
            {
                model.UpdateIxMap();
            }
            base.xCDM(a, b);
        }

        /// <summary>
        /// bC25 gets the list, the host scrolls vertically to b while keeping its current
        /// horizontal offset, and then AF5 and mFN get the two ids in that order.
        /// </summary>
        private void RestoreView(List<Guid> a, double b, Guid c, Guid d)
        {
            bC25(a);
            Host.rsFz(new global::Geometry.Vector2D(Host.GCG9().X, b));
            AF5(c);
            mFN(d);
        }

        /// <summary>
        /// Adds an event of type a or reuses an existing one. An existing event with no children
        /// gets its row selected and a first case through gCD2. An existing event with children is
        /// left unchanged. A new event is appended after the last top-level node of the copy,
        /// committed and selected, and then kC4N opens the quick picker on its row.
        /// </summary>
        public void yh0G(IxEventType a)
        {
            iFk.TreeMapNode eventNode = Dhvx().g0qU(a);
            if (eventNode != null)
            {
                if (eventNode.GetChildrenCount() == 0)
                {
                    NFg(btDV(eventNode));
                    gCD2();
                }
                return;
            }
            IFe.lFK copy = FC6m(out Dictionary<Guid, Guid> oldToNewIds);
            iFk.TreeMapNode added = copy.A01L(null, copy.Tree, copy.Tree.GetChildrenCount(), new IxEvent(copy.Vmsi(), a));
            DC6k(Dhvx(), copy, oldToNewIds, false);
            NFg(btDV(added));
            kC4N(GetSelectedItem());
        }

        /// <summary>
        /// Works like yh0G, but for a raised event keyed by the fixed container from f0qd() and the
        /// raised event info id a. Nothing happens without a fixed container. A new event records
        /// both the container and the id before it is appended.
        /// </summary>
        public void yh0E(Guid a)
        {
            xFg.gFU fixedContainer = Dhvx().f0qd();
            if (fixedContainer == null)
            {
                return;
            }
            iFk.TreeMapNode eventNode = Dhvx().x0qr(fixedContainer.PackageId, a);
            if (eventNode != null)
            {
                if (eventNode.GetChildrenCount() == 0)
                {
                    NFg(btDV(eventNode));
                    gCD2();
                }
                return;
            }
            IFe.lFK copy = FC6m(out Dictionary<Guid, Guid> oldToNewIds);
            IxEvent raised = new IxEvent(copy.Vmsi(), IxEventType.Raised);
            raised.MasterContainingRaisedEvent = fixedContainer;
            raised.RaisedEventInfoId = a;
            iFk.TreeMapNode added = copy.A01L(null, copy.Tree, copy.Tree.GetChildrenCount(), raised);
            DC6k(Dhvx(), copy, oldToNewIds, false);
            NFg(btDV(added));
            kC4N(GetSelectedItem());
        }

        /// <summary>
        /// Adds or reuses a case under event a and returns the case's tree node. The event is
        /// looked up again in the copy by type, master container id and raised event info id, since
        /// a belongs to the old document. When L04w returns true, the first case is reused and its
        /// description is reset to the default text. Otherwise Mh0l appends a new case with default
        /// naming. The result is committed and selected, and after zHT it is passed to kC4N.
        /// </summary>
        public iFk.TreeMapNode Rh0I(IxEvent a)
        {
            IFe.lFK copy = FC6m(out Dictionary<Guid, Guid> oldToNewIds);
            IxEventType eventType = a.EventType;
            a = copy.s0qV(eventType, a.MasterContainingRaisedEventId, a.RaisedEventInfoId);
            iFk.TreeMapNode eventNode = copy.H01Y(a);
            iFk.TreeMapNode result;
            if (copy.L04w(eventNode, out IEnumerable<IxCase> cases))
            {
                IxCase ixCase = Wgh.zgc.First<IxCase>(cases);
                result = copy.H01Y(ixCase);
                ixCase.Description = wYP.wYl.D0KM(WidgetModelStrings.IxCase, new Jr9.brh<string>());
            }
            else
            {
                result = Mh0l(copy, eventNode, true);
            }
            DC6k(Dhvx(), copy, oldToNewIds, false);
            NFg(btDV(result));
            zHT();
            kC4N(GetSelectedItem());
            return result;
        }

        /// <summary>
        /// Adds a case under the event that owns the selection: the selected event itself, the
        /// parent of a selected case, or the grandparent of a selected action. Without such an
        /// event, the first top-level node is used if it maps to an event. When the tree has no
        /// top-level nodes, nothing happens.
        /// </summary>
        public override void gCD2()
        {
            if (!OCUj())
            {
                return;
            }
            iFk.TreeMapNode node = JtDS() != null ? SelectedNode().ltDO() : null;
            IxEvent ixEvent = null;
            if (node != null)
            {
                object item = Dhvx().J01S(node);
                ixEvent = item as IxEvent;
                if (ixEvent == null)
                {
                    if (item is IxCase)
                    {
                        node = node.ParentNode;
                        ixEvent = Dhvx().J01S(node) as IxEvent;
                    }
                    else if (item is IxAction)
                    {
                        node = node.ParentNode.ParentNode;
                        ixEvent = Dhvx().J01S(node) as IxEvent;
                    }
                }
            }
            if (ixEvent == null && Dhvx().Tree.GetChildrenCount() > 0)
            {
                node = Dhvx().Tree.Children[0];
                ixEvent = Dhvx().J01S(node) as IxEvent;
            }
            if (ixEvent != null)
            {
                Rh0I(ixEvent);
            }
        }

        /// <summary>
        /// a must be the document and b the event's tree node; both are cast. The case is appended
        /// after the event's last child, with names from k0qj. The &amp; evaluates both operands,
        /// and the default description is set only when c is true and IsEmpty holds for names.
        /// </summary>
        public static iFk.TreeMapNode Mh0l(object a, object b, bool c = false)
        {
            IxCase ixCase = new IxCase(((pxsC.gxsT)a).Vmsi());
            Jr9.brh<string> names = ((IFe.lFK)a).k0qj((iFk.TreeMapNode)b);
            if (Wgh.zgc.IsEmpty(names) & c)
            {
                ixCase.Description = wYP.wYl.D0KM(WidgetModelStrings.IxCase, names);
            }
            return ((wYP.wYl)a).m01A(null, (iFk.TreeMapNode)b, ((iFk.TreeMapNode)b).GetChildrenCount(), ixCase, names, null);
        }

        /// <summary>
        /// Action info rows are removed through their action row, after a neighbour is selected so
        /// that a selection survives the delete. Event rows cannot be deleted while locked, and
        /// rows without a tree node return false.
        /// </summary>
        public override bool yCDR()
        {
            if (!OCUj() || !lFl())
            {
                return base.yCDR();
            }
            if (GetSelectedItem() is aTy.HTb)
            {
                Quaratia.UserInterface.Diagram.ActionControl actionNode = (Quaratia.UserInterface.Diagram.ActionControl)GetSelectedItem().GetParent();
                // The ids of all nodes in nFk() are captured before the selection changes.
                Guid[] ids = Wgh.zgc.vTqL<Guid>(Wgh.zgc.Select<tQX.ElementBase, Guid>(nFk(), n => n.GetId()));
                List<tQX.ElementBase> range = new List<tQX.ElementBase>();
                range.Add(GetSelectedItem().GetNextSibling());
                range.Add(GetSelectedItem().GetPreviousSibling());
                range.Add(GetSelectedItem().GetParent());
                // The candidates are the next sibling, the previous sibling and the parent,
                // combined with nFk() through iTuS and reduced to one element by RTqu.
                NFg(Wgh.zgc.RTqu<tQX.ElementBase>(Wgh.zgc.iTuS<tQX.ElementBase>(Wgh.zgc.ATuf<tQX.ElementBase>(range), nFk())));
                actionNode.DeleteActionInfos(ids);
                return true;
            }
            if (phvw() && GetSelectedItem() is YCI.PC1)
            {
                return false;
            }
            if (SelectedNode().ltDO() != null)
            {
                return base.yCDR();
            }
            return false;
        }

        public bool Ah0Z()
        {
            return EditNode();
        }

        /// <summary>
        /// Selects an action info row under the action's row. With b null the row is RTqu over the
        /// action row's children; otherwise it is the child HTb whose id equals b's. If no row is
        /// found, nothing changes. The row is selected, GC4Z(true, true) and TH0 follow, and
        /// RefreshContainer runs only when c is true.
        /// </summary>
        public virtual void jC6z(IxAction a, pxsC.gxsT b, bool c = true)
        {
            tQX.ElementBase actionNode = btDV(Dhvx().H01Y(a));
            tQX.ElementBase found;
            if (b == null)
            {
                found = Wgh.zgc.RTqu<tQX.ElementBase>(actionNode.GetChildren());
            }
            else
            {
                found = Wgh.zgc.dTqq<tQX.ElementBase>(actionNode.GetChildren(), tn =>
                {
                    aTy.HTb node = tn as aTy.HTb;
                    return node != null && node.GetId() == b.EmsJ();
                });
            }
            aTy.HTb infoNode = (aTy.HTb)found;
            if (infoNode == null)
            {
                return;
            }
            NFg(infoNode);
            infoNode.GC4Z(true, true);
            TH0(infoNode);
            if (c)
            {
                infoNode.RefreshContainer();
            }
        }

        /// <summary>
        /// Action info rows toggle GC4Z from mCRX(), and case rows open the case editor with true.
        /// Every other row opens the Oh0k dialog, except in a Pb1.Nb5 instance; both cases still
        /// return true.
        /// </summary>
        public override bool EditNode()
        {
            if (!OCUj() || GetSelectedItem() == null)
            {
                return false;
            }
            aTy.HTb infoNode = SelectedNode() as aTy.HTb;
            if (infoNode != null)
            {
                infoNode.GC4Z(!infoNode.mCRX(), false);
                return true;
            }
            QCU.JCX caseNode = SelectedNode() as QCU.JCX;
            if (caseNode != null)
            {
                Th0b(caseNode.IxCase, true);
                return true;
            }
            if (!(this is Pb1.Nb5))
            {
                Oh0k();
            }
            return true;
        }

        /// <summary>
        /// Opens the case editor on a new case appended to event a in a copy with no id map. The
        /// event is found again in the copy by type, container id and info id. The new case has an
        /// empty name list, and nothing is committed here.
        /// </summary>
        public void ih0C(IxEvent a)
        {
            IFe.lFK copy = dC68();
            IxEvent ixEvent = copy.s0qV(a.EventType, a.MasterContainingRaisedEventId, a.RaisedEventInfoId);
            iFk.TreeMapNode eventNode = copy.H01Y(ixEvent);
            IxCase ixCase = new IxCase(copy.Vmsi());
            copy.m01A(null, eventNode, eventNode.GetChildrenCount(), ixCase, new Jr9.brh<string>(), null);
            ShowCaseEditor(ixCase, copy, false);
        }

        /// <summary>
        /// Finds the case by its id in a copy with no id map and opens the editor with the given
        /// flag.
        /// </summary>
        public void Th0b(IxCase a, bool b)
        {
            IFe.lFK copy = dC68();
            IxCase ixCase = copy.n0qS(a.EmsJ());
            ShowCaseEditor(ixCase, copy, b);
        }

        // The case editor dialog (IGf.dGO) is in ETT.2.cs, apart while that dialog is missing.
        partial void ShowCaseEditor(IxCase a, IFe.lFK b, bool c);

        /// <summary>
        /// Returns null when there is no context; callers use the result in using blocks, which
        /// accept null.
        /// </summary>
        public IDisposable wh07()
        {
            if (Mh0j() == null)
            {
                return null;
            }
            return CF6.oFZ.f0J0(Mh0j());
        }

        /// <summary>
        /// Returns a copy of document a in which a new IxLinkWindowAction is inserted at position 0
        /// of a case under the OnClick event, and hands that action back through c. The case is the
        /// first child when L04w returns true; otherwise a new case is appended. The copy's id map
        /// is not returned.
        /// </summary>
        public static IFe.lFK uh0o(object a, object b, out IxAction c)
        {
            IFe.lFK copy = (IFe.lFK)((pxsC.gxsT)a).Copy(((pxsC.gxsT)a).Vmsi(), out Dictionary<Guid, Guid> oldToNewIds);
            iFk.TreeMapNode clickEvent = copy.X0qY(IxEventType.OnClick);
            iFk.TreeMapNode caseNode;
            if (copy.L04w(clickEvent, out IEnumerable<IxCase> cases))
            {
                caseNode = Wgh.zgc.First<iFk.TreeMapNode>((IEnumerable<iFk.TreeMapNode>)clickEvent.Children);
            }
            else
            {
                IxCase ixCase = new IxCase(copy.Vmsi());
                caseNode = copy.A01L(null, clickEvent, clickEvent.GetChildrenCount(), ixCase);
            }
            c = new IxLinkWindowAction(((pxsC.gxsT)a).Vmsi());
            copy.A01L(null, caseNode, 0, c);
            return copy;
        }

        /// <summary>
        /// Returns a copy of a, with its id map in b. In the copy, a new case is inserted first
        /// under the OnClick event and holds one fresh action of a fixed type at position 0.
        /// </summary>
        public static IFe.lFK Ch08(object a, out Dictionary<Guid, Guid> b, object c)
        {
            IFe.lFK copy = (IFe.lFK)((pxsC.gxsT)a).Copy(((pxsC.gxsT)a).Vmsi(), out b);
            iFk.TreeMapNode clickEvent = copy.X0qY(IxEventType.OnClick);
            IxCase ixCase = new IxCase(((pxsC.gxsT)a).Vmsi());
            copy.A01L(null, clickEvent, 0, ixCase);
            iFk.TreeMapNode caseNode = copy.H01Y(ixCase);
            IxAction ixAction = Interactions.UIComponents.InteractionPanel.getFreshIxAction(wxDc.FxDB.bJku(58406), copy.Vmsi());
            copy.A01L(null, caseNode, 0, ixAction);
            return copy;
        }

        /// <summary>
        /// Toggles IsNewIfGroup on every case among the selection's root nodes. All cases change in
        /// one shared copy, and one tcJ.hck is built per case with that case's node id. The
        /// commands are raised together as one YcN.kc3.
        /// </summary>
        private void OnToggleNewIfGroupClick(object a, EventArgs b)
        {
            GetRootNodes(nFk(), out List<tQX.ElementBase> selected);
            List<iFk.TreeMapNode> caseNodes = Ruv.du2.qtD9(selected);
            IFe.lFK copy = FC6m(out Dictionary<Guid, Guid> oldToNewIds);
            List<tcJ.hck> commands = new List<tcJ.hck>();
            foreach (iFk.TreeMapNode node in caseNodes)
            {
                IxCase ixCase;
                // When qTOt holds for the map, the original node is resolved directly in the copy;
                // otherwise the case's old id is first translated through the map.
                if (Wgh.zgc.qTOt(oldToNewIds))
                {
                    ixCase = (IxCase)copy.J01S(node);
                }
                else
                {
                    Guid caseId = ((IxCase)Dhvx().J01S(node)).EmsJ();
                    ixCase = copy.n0qS(oldToNewIds[caseId]);
                }
                ixCase.IsNewIfGroup = !ixCase.IsNewIfGroup;
                commands.Add(Bh0K(Dhvx(), copy, oldToNewIds, node.EmsJ()));
            }
            JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(new YcN.kc3(commands)));
        }

        /// <summary>
        /// Delete and Back delete only when oCRB() is false, and Enter edits. Escape ends the open
        /// state of an action info row through tC49 or LhmM, depending on chmy(). The client's
        /// clipboard shortcuts are checked afterwards, also only when oCRB() is false.
        /// base.OnKeyStroke always runs last.
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 a)
        {
            AxKeys key = a.ivPu();
            switch (key)
            {
                case AxKeys.Back:
                case AxKeys.Delete:
                    a.RvPa(!oCRB() && yCDR());
                    break;
                case AxKeys.Enter:
                    a.RvPa(Ah0Z());
                    break;
                case AxKeys.Escape:
                    if (!oCRB())
                    {
                        aTy.HTb infoNode = GetSelectedItem() as aTy.HTb;
                        if (infoNode != null && infoNode.mCRX())
                        {
                            if (infoNode.chmy())
                            {
                                infoNode.tC49();
                            }
                            else
                            {
                                infoNode.LhmM();
                            }
                            a.RvPa(true);
                        }
                    }
                    break;
            }
            if (!oCRB())
            {
                if (a.ivPu() == Client.DCA6().Cut.Shortcut)
                {
                    ah09();
                    a.RvPa(true);
                }
                else if (a.ivPu() == Client.DCA6().Copy.Shortcut)
                {
                    ph0F();
                    a.RvPa(true);
                }
                else if (a.ivPu() == Client.DCA6().Paste.Shortcut)
                {
                    Hh02(null, false);
                    a.RvPa(true);
                }
            }
            base.OnKeyStroke(a);
        }

        /// <summary>
        /// Also true while Client.Ma3() holds, which blocks deleting and the clipboard shortcuts in
        /// OnKeyStroke.
        /// </summary>
        [SpecialName]
        public override bool oCRB()
        {
            if (base.oCRB())
            {
                return true;
            }
            return Client.Ma3();
        }

        /// <summary>
        /// Fixed answers to base-class queries: mC22 and QC2R are false, while kC2P, tC26 and tC6Z
        /// (for any string) are true.
        /// </summary>
        [SpecialName]
        public override bool mC22()
        {
            return false;
        }

        [SpecialName]
        public override bool QC2R()
        {
            return false;
        }

        [SpecialName]
        public override bool kC2P()
        {
            return true;
        }

        [SpecialName]
        public override bool tC26()
        {
            return true;
        }

        public override bool tC6Z(string a)
        {
            return true;
        }

        /// <summary>
        /// Cut is a copy followed by a delete of the same selection.
        /// </summary>
        public void ah09()
        {
            ph0F();
            yCDR();
        }

        private void OnCopyClick(object a, EventArgs b)
        {
            ph0F();
        }

        /// <summary>
        /// Puts the selected tree node on the clipboard through the document's y04g; with no
        /// selection, nothing is copied.
        /// </summary>
        public void ph0F()
        {
            iFk.TreeMapNode node = JtDS();
            if (node != null)
            {
                Dhvx().y04g(node, Tt7T());
            }
        }

        /// <summary>
        /// Paste is available only when OCUj() holds, a document exists and JvRE accepts the
        /// service value.
        /// </summary>
        public bool Ah0V()
        {
            return OCUj() && Dhvx() != null && E2b.M2R.JvRE(AppRuntime.AppHost.Services.qCt5().fC6y());
        }

        /// <summary>
        /// Pastes onto a, else onto the selected tree node, else onto gtD6() when locked. S04v
        /// receives the client value, durations and locked state together with a fresh copy and its
        /// id map. A null command while locked calls SHR with Guid.Empty.
        /// </summary>
        public void Hh02(iFk.TreeMapNode a = null, bool b = false)
        {
            if (!OCUj() || Dhvx() == null)
            {
                return;
            }
            IFe.lFK copy = FC6m(out Dictionary<Guid, Guid> oldToNewIds);
            global::MelsaVanLib.Edits.CommandEditBase command = Dhvx().S04v(Client.PCAU(), a ?? JtDS() ?? (phvw() ? gtD6() : null), pdN.Yd3.CB0(), phvw(), b, copy, oldToNewIds);
            if (command != null)
            {
                JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(command));
            }
            else if (phvw())
            {
                SHR(Guid.Empty);
            }
        }

        private void OnPasteClick(object a, EventArgs b)
        {
            Hh02(null, false);
        }

        private void OnCutClick(object a, EventArgs b)
        {
            ah09();
        }

        /// <summary>
        /// The id mapping is created once in the constructor and shared through this getter.
        /// </summary>
        [SpecialName]
        public WTr.mTI RC6d()
        {
            return idMapping;
        }

        /// <summary>
        /// Replaces id a with b. The mapping records the pair, and b takes a's position in xFQ(),
        /// so [x, a, y] becomes [x, b, y] and the order is kept. Finally tHO receives a.
        /// </summary>
        public void sh0e(Guid a, Guid b)
        {
            RC6d().thmY(a, b);
            int index = xFQ().IndexOf(a);
            if (index >= 0)
            {
                xFQ().RemoveAt(index);
                xFQ().Insert(index, b);
            }
            tHO(a);
        }

        /// <summary>
        /// Each node added through the base also gets j9l(node, true), as LC2a does for all nodes.
        /// </summary>
        protected override void FC28(tQX.ElementBase a)
        {
            base.FC28(a);
            j9l(a, true);
        }

        /// <summary>
        /// Virtual, so subclasses can change when losing focus clears the selection.
        /// </summary>
        [SpecialName]
        protected virtual bool wC4J()
        {
            return !IsEditorAttached;
        }

        /// <summary>
        /// The selection is cleared only when no editor is attached and focus has left both the
        /// selected row's control and its descendants; focus moving within that row keeps the
        /// selection.
        /// </summary>
        public override void OnLostFocus(EventArgs a)
        {
            if (wC4J())
            {
                GnV.JnP focused = Host.Js2G();
                nQS.jQM current = q9i(GetSelectedItem());
                if (focused == null || (!ReferenceEquals(focused, current) && !focused.IsDescendantOf(current)))
                {
                    NFg(null);
                }
            }
            base.OnLostFocus(a);
        }

        /// <summary>
        /// Finds the id of the nearest navigable row a steps from row b, stepping further in the
        /// direction of a until one is found. With rows 0 to 4, b = 2 and a = 1 check row 3, then
        /// row 4, then return Guid.Empty. For a of zero or less the search moves upward from b + a,
        /// clamped at row 0; b = 2 and a = -1 check rows 1 and 0 before returning Guid.Empty.
        /// </summary>
        protected override Guid GuidForRow(int a, int b)
        {
            tQX.ElementBase node;
            if (a > 0)
            {
                while (true)
                {
                    // GH6() serves as the row count and F91 fetches a row by index, so a target
                    // past the end is clamped to the last row.
                    node = b + a >= GH6() - 1 ? F91(GH6() - 1) : F91(b + a);
                    if (IsNavigable(node))
                    {
                        return node.GetId();
                    }
                    a++;
                    if (b + a > GH6() - 1)
                    {
                        return Guid.Empty;
                    }
                }
            }
            while (true)
            {
                node = b + a > 0 ? F91(b + a) : F91(0);
                if (IsNavigable(node))
                {
                    return node.GetId();
                }
                a--;
                if (b + a < 0)
                {
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Returns one fixed string.
        /// </summary>
        [SpecialName]
        public string fhvG()
        {
            return wxDc.FxDB.bJku(31478);
        }

        /// <summary>
        /// Empty means no document, N0Km true on the document, or a root that is a leaf node.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (Dhvx() == null || Dhvx().N0Km())
                {
                    return true;
                }
                return Dhvx().Tree.IsLeafNode();
            }
        }

        /// <summary>
        /// Paints in two passes over the visible rows. The first pass draws each row and, when
        /// RsoB() holds, collects rows whose node meets QC4w; these get uhWD(true) after all rows,
        /// so they lie on top. After base.OnPaint, the rows are drawn again. When tTqa holds for
        /// xFQ(), rows whose node meets JC4X get uhWD(false) over the base output.
        /// </summary>
        public override void OnPaint(rvy.pvb a)
        {
            Ix7j.jx7C graphics = a.uvkq();
            List<OTJ.ATN<ETT>> list = new List<OTJ.ATN<ETT>>();
            foreach (OTJ.ATN<ETT> row in Wgh.zgc.ATu5<OTJ.ATN<ETT>>(fnN.xn3.Visible(cVd)))
            {
                row.ehWb(graphics);
                if (RsoB() && row.jhWd().QC4w())
                {
                    list.Add(row);
                }
            }
            foreach (OTJ.ATN<ETT> row in list)
            {
                row.uhWD(graphics, true);
            }
            base.OnPaint(a);
            bool isEmpty = Wgh.zgc.tTqa<Guid>(xFQ());
            foreach (OTJ.ATN<ETT> row in Wgh.zgc.ATu5<OTJ.ATN<ETT>>(fnN.xn3.Visible(cVd)))
            {
                row.ehWb(graphics);
                if (isEmpty)
                {
                    if (!row.jhWd().JC4X())
                    {
                        continue;
                    }
                    row.uhWD(graphics, false);
                }
            }
        }

        [SpecialName]
        protected override bool QC2k()
        {
            return false;
        }

        /// <summary>
        /// Empty override, so this drawing step draws nothing.
        /// </summary>
        protected override void sC2z(Ix7j.jx7C a)
        {
        }

        /// <summary>
        /// The row height comes from the element and is truncated to int.
        /// </summary>
        protected override int UC2H(tQX.ElementBase a)
        {
            return (int)a.GetRowHeight();
        }

        /// <summary>
        /// Builds the action info rows, placed before the base nodes in the returned list. oHu puts
        /// each info row directly after its action and after that action's earlier infos, so an
        /// action at index 4 with two infos puts them at 5 and 6. The action's index is read again
        /// for each action, after earlier insertions.
        /// </summary>
        public override List<tQX.ElementBase> XCDP()
        {
            List<tQX.ElementBase> list = new List<tQX.ElementBase>();
            foreach (Quaratia.UserInterface.Diagram.ActionControl actionNode in Wgh.zgc.ITqD<Quaratia.UserInterface.Diagram.ActionControl>(Wgh.zgc.ATu5<Quaratia.UserInterface.Diagram.ActionControl>(zHS())))
            {
                IxAction ixAction = actionNode.Action;
                int index = Wgh.zgc.GT4Z<tQX.ElementBase>(zHS(), actionNode);
                foreach (ActionInfo actionInfo in ixAction.GetActionInfos())
                {
                    aTy.HTb infoNode = ah0c(actionInfo.EmsJ(), actionNode);
                    index++;
                    oHu(infoNode, index);
                    list.Add(infoNode);
                }
            }
            list.AddRange(base.XCDP());
            return list;
        }

        /// <summary>
        /// A new info row gets the info's id, the client, HcF(true), its action row as parent and
        /// itDq(false).
        /// </summary>
        protected aTy.HTb ah0c(Guid a, Quaratia.UserInterface.Diagram.ActionControl b)
        {
            aTy.HTb node = new aTy.HTb();
            node.Guid = a;
            node.Client = Client;
            node.HcF(true);
            node.SetParent(b);
            node.itDq(false);
            return node;
        }

        /// <summary>
        /// A set that starts with an action info row is rejected; other sets go to the base filter.
        /// </summary>
        protected override bool FilterNodes(IEnumerable<tQX.ElementBase> a)
        {
            if (Wgh.zgc.PTqx<tQX.ElementBase>(a) && Wgh.zgc.First<tQX.ElementBase>(a) is aTy.HTb)
            {
                return false;
            }
            return base.FilterNodes(a);
        }

        /// <summary>
        /// Opens the picker for a clicked row unless it is already visible or Ns3d() is false. The
        /// target records the row index with syLX and zyLj set, and on an event row the picker also
        /// tracks the event row's Xyfc. The row's host gets qCEv before the picker is shown at the
        /// row's oC6x position.
        /// </summary>
        public void Jh0N(object a, EventArgs b)
        {
            kGL.FGj row = (kGL.FGj)a;
            if (uhve.Visible || !uhve.Ns3d())
            {
                return;
            }
            uhve.Iy2j = ID4.jpC.ByLp(row);
            YCI.PC1 eventNode = Xh0rNode(uhve.Iy2j) as YCI.PC1;
            if (eventNode != null)
            {
                YCI.PC1.RDb eventRow = (YCI.PC1.RDb)q9i(eventNode);
                uhve.Ty25(eventRow.Xyfc);
            }
            tn0.Vnt host = row.Host;
            if (host != null)
            {
                host.qCEv();
            }
            Kh0n(row.oC6x());
        }

        /// <summary>
        /// Opens the picker at a for the row of b, with ayLL false, so a new action gets a
        /// placeholder info.
        /// </summary>
        public void fh0S(global::Geometry.Vector2D a, tQX.ElementBase b)
        {
            uhve.Iy2j = ID4.jpC.fyLr(m9P(b), false);
            Kh0n(a);
        }

        /// <summary>
        /// The picker spans the control's width. If Ty25 set no target row (Ry26 false), ny2e hides
        /// the overlay's parent.
        /// </summary>
        public void Kh0n(global::Geometry.Vector2D a)
        {
            uhve.Width = Width;
            uhve.Visible = true;
            uhve.Location = a;
            uhve.UskO(null);
            uhve.zsP1();
            if (!uhve.Ry26)
            {
                uhve.ny2e();
            }
        }

        /// <summary>
        /// BsPj runs on every commit; a null nvgd() leaves the picker open and adds nothing.
        /// Otherwise the selected text is turned back into the unlocalized type name, the picker
        /// hides, the action is added and qsPC runs.
        /// </summary>
        private void OnQuickPickCommitted(object a, tvx.evs b)
        {
            uhve.BsPj();
            if (b.nvgd() == null)
            {
                return;
            }
            string ixType = IxConstants.Unlocalize(uhve.bskG());
            uhve.Visible = false;
            kh0Y(ixType, uhve.Iy2j);
            uhve.qsPC();
        }

        /// <summary>
        /// Adds an action of type a where b points. Dh06 resolves the parent and index in a fresh
        /// copy, and a null parent or index -1 drops the copy uncommitted. Unless ayLL is set, the
        /// action gets a placeholder info. After the commit, the action's node goes to KtDn, zHT
        /// runs and jC6z selects the info row; with no info, jC6z uses RTqu over the action row's
        /// children.
        /// </summary>
        public void kh0Y(string a, ID4.jpC b)
        {
            IFe.lFK copy = FC6m(out Dictionary<Guid, Guid> oldToNewIds);
            ValueTuple<iFk.TreeMapNode, int> target = Dh06(b, copy, oldToNewIds);
            iFk.TreeMapNode parent = target.Item1;
            int index = target.Item2;
            if (parent == null || index == -1)
            {
                return;
            }
            IxAction ixAction = Interactions.UIComponents.InteractionPanel.getFreshIxAction(a, copy.Vmsi());
            pxsC.gxsT info;
            if (b.ayLL)
            {
                info = null;
            }
            else
            {
                info = ixAction.AddActionInfoWithDummyPath();
            }
            iFk.TreeMapNode added = copy.A01L(null, parent, index, ixAction);
            DC6k(Dhvx(), copy, oldToNewIds, false);
            KtDn(added);
            zHT();
            jC6z(ixAction, info, true);
        }

        /// <summary>
        /// Maps a picker target to a parent tree node and an insert index in copy b, translating
        /// ids through c when c is non-null. On an event row the target is a case: the first one
        /// with its end as index when L04w returns true, a new case from Mh0l with index 0 when
        /// qTOt holds for the cases, and otherwise the last case. Action rows insert just after
        /// themselves in their case, and info rows insert after their action. Any other row gives
        /// (null, -1).
        /// </summary>
        public ValueTuple<iFk.TreeMapNode, int> Dh06(ID4.jpC a, IFe.lFK b, Dictionary<Guid, Guid> c)
        {
            tQX.ElementBase node = Xh0rNode(a);
            int index = -1;
            iFk.TreeMapNode parent = null;
            YCI.PC1 eventNode = node as YCI.PC1;
            if (eventNode != null)
            {
                iFk.TreeMapNode ixEvent = b.C016(c == null ? eventNode.IxEvent.EmsJ() : c[eventNode.IxEvent.EmsJ()]);
                IEnumerable<IxCase> cases;
                if (b.L04w(ixEvent, out cases))
                {
                    parent = b.H01Y(Wgh.zgc.First<IxCase>(cases));
                    index = parent.GetChildrenCount();
                }
                else if (Wgh.zgc.qTOt(cases))
                {
                    index = 0;
                    parent = Mh0l(b, ixEvent, false);
                }
                else
                {
                    parent = b.H01Y(Wgh.zgc.Last<IxCase>(cases));
                    index = parent.GetChildrenCount();
                }
            }
            else
            {
                QCU.JCX caseNode = node as QCU.JCX;
                if (caseNode != null)
                {
                    // On a case row the action is inserted after the case's last row when syLX
                    // is set, otherwise at the top.
                    index = a.syLX ? caseNode.GetChildCount() : 0;
                    parent = b.C016(c == null ? caseNode.IxCase.EmsJ() : c[caseNode.IxCase.EmsJ()]);
                }
                else
                {
                    tQX.ElementBase parentNode;
                    if (node == null)
                    {
                        parentNode = null;
                    }
                    else
                    {
                        parentNode = node.GetParent();
                    }
                    QCU.JCX parentCase = parentNode as QCU.JCX;
                    if (parentCase != null)
                    {
                        // For example, when the second action (index 1) of a case is selected, the
                        // new action goes to index 2.
                        index = Wgh.zgc.GT4Z<tQX.ElementBase>(parentCase.GetChildren(), node) + 1;
                        parent = b.C016(c == null ? parentCase.IxCase.EmsJ() : c[parentCase.IxCase.EmsJ()]);
                    }
                    else
                    {
                        aTy.HTb infoNode = node as aTy.HTb;
                        if (infoNode != null)
                        {
                            tQX.ElementBase actionNode = infoNode.GetParent();
                            // An info row's grandparent is taken to be a case row; the cast
                            // assumes it.
                            QCU.JCX ownerCase = (QCU.JCX)actionNode.GetParent();
                            parent = b.C016(c == null ? ownerCase.IxCase.EmsJ() : c[ownerCase.IxCase.EmsJ()]);
                            index = Wgh.zgc.GT4Z<tQX.ElementBase>(ownerCase.GetChildren(), actionNode) + 1;
                        }
                    }
                }
            }
            return new ValueTuple<iFk.TreeMapNode, int>(parent, index);
        }

        private tQX.ElementBase Xh0rNode(ID4.jpC a)
        {
            // A negative row index means "no row"; the last event node in the tree is used
            // instead.
            if (a.byLA < 0)
            {
                return Wgh.zgc.cTq1<YCI.PC1>(Wgh.zgc.ATu5<YCI.PC1>(Dhvx().Tree.Children));
            }
            return F91(a.byLA);
        }

        /// <summary>
        /// Runs on the selected row after an event or case is added. Event rows get the picker with
        /// a target at the event row's index and ayLL false; the picker tracks the row's Xyfc and
        /// is shown at shWm().
        /// </summary>
        protected virtual void kC4N(tQX.ElementBase a)
        {
            QCU.JCX caseNode = a as QCU.JCX;
            if (caseNode != null && !caseNode.IsHidden())
            {
                // A new case that does not meet IsHidden() is selected with a synthetic left click and
                // then passed to AHP; for an event the quick pick opens on its row.
                qHh(caseNode, new QvZ.Sv4(AxMouseButtons.Left, 0L, global::Geometry.Vector2D.Zero, 0d, 0d, 0d, 0d, false), true);
                AHP(caseNode);
                return;
            }
            YCI.PC1 eventNode = a as YCI.PC1;
            if (eventNode == null)
            {
                return;
            }
            YCI.PC1.RDb row = (YCI.PC1.RDb)q9i(eventNode);
            uhve.Iy2j = ID4.jpC.fyLr(m9P(a), false);
            uhve.Ty25(row.Xyfc);
            Kh0n(eventNode.shWm());
        }

        /// <summary>
        /// Looks events up by type alone, not by raised event ids.
        /// </summary>
        private iFk.TreeMapNode FindEvent(IxEvent a)
        {
            return Dhvx().g0qU(a.EventType);
        }

        private void SetSuppressReload(bool a)
        {
            suppressReload = a;
        }

        /// <summary>
        /// Hidden rows are never navigable, and while the control is locked event rows are skipped
        /// as well, so GuidForRow passes over them.
        /// </summary>
        private bool IsNavigable(tQX.ElementBase a)
        {
            if (a.IsHidden())
            {
                return false;
            }
            if (!phvw())
            {
                return true;
            }
            return !(a is YCI.PC1);
        }

        /// <summary>
        /// Handler store filled by Hhvl and emptied by yhvZ.
        /// </summary>
        private readonly rVz.qVm handlers;

        /// <summary>
        /// A non-null context also locks the control; see phvw.
        /// </summary>
        private pJE.tJh context;

        private bool isLocked;

        private bool optionFlag;

        /// <summary>
        /// Text measured into yhvd in the constructor.
        /// </summary>
        internal readonly string qhv8;

        /// <summary>
        /// Size computed once in the constructor from qhv8.
        /// </summary>
        internal readonly global::Quaratia.SizeD yhvd;

        private yxTX.GxTp eventMenu;

        private yxTX.GxTp caseMenu;

        private yxTX.GxTp actionMenu;

        private yxTX.GxTp actionInfoMenu;

        /// <summary>
        /// Written through SetSuppressReload and read by QCDk.
        /// </summary>
        private bool suppressReload;

        /// <summary>
        /// The Hbg.AbU dialog opened by Oh0k, or null when none is open; a non-null value blocks a
        /// second open.
        /// </summary>
        public Hbg.AbU rhvf;

        /// <summary>
        /// Created once in the constructor and updated by sh0e.
        /// </summary>
        private readonly WTr.mTI idMapping;

        /// <summary>
        /// The quick picker, created hidden in the constructor; this one instance serves every row.
        /// </summary>
        protected readonly ETT.ID4 uhve;

        /// <summary>
        /// A drop-down picker of action types. Ty25 binds it to a row through an overlay, ny2e
        /// unbinds it, and Iy2j records where a committed choice goes.
        /// </summary>
        public class ID4 : Af4.IfL
        {
            [SpecialName]
            public bool Yy2S()
            {
                return showAlternate;
            }

            /// <summary>
            /// Rebuilds the list only when the flag changes. Each state passes iy2L through aTu2
            /// with a test against one localized entry, and Ms3A receives the result.
            /// </summary>
            [SpecialName]
            public void vy2n(bool a)
            {
                if (showAlternate == a)
                {
                    return;
                }
                showAlternate = a;
                IEnumerable<string> items;
                if (!showAlternate)
                {
                    items = Wgh.zgc.aTu2<string>(iy2L, s => s == IxConstants.Localize(wxDc.FxDB.bJku(62036)));
                }
                else
                {
                    items = Wgh.zgc.aTu2<string>(iy2L, s => s == IxConstants.Localize(wxDc.FxDB.bJku(60138)));
                }
                Ms3A(items);
            }

            /// <summary>
            /// Within one update scope, marks a target row as set, shows the overlay and stores the
            /// row.
            /// </summary>
            public void Ty25(Eff.wfO a)
            {
                using (BeginUpdateScope(true))
                {
                    Ry26 = true;
                    overlay.Visible = true;
                    targetRow = a;
                }
            }

            /// <summary>
            /// Hides the overlay's parent and clears Ry26 in one update scope.
            /// </summary>
            public void ny2e()
            {
                using (BeginUpdateScope(true))
                {
                    overlay.Parent.Visible = false;
                    Ry26 = false;
                }
            }

            /// <summary>
            /// Sets Uy2r, runs BsPj and forwards the activation as a click on the stored target
            /// row.
            /// </summary>
            private void OnItemActivated(object a, C20.a2t b)
            {
                Uy2r = true;
                BsPj();
                targetRow.PerformClick();
            }

            /// <summary>
            /// Closing hides the picker and unbinds the row.
            /// </summary>
            private void OnClosed(object a, EventArgs b)
            {
                Visible = false;
                ny2e();
            }

            private bool showAlternate;

            /// <summary>
            /// True between Ty25 and ny2e; Kh0n reads it.
            /// </summary>
            public bool Ry26;

            public bool Uy2r;

            private Eff.wfO otherRow;

            private Eff.wfO targetRow;

            private Tto.JnPProvider overlay;

            /// <summary>
            /// Target of the next commit, set before the picker is shown.
            /// </summary>
            public ID4.jpC Iy2j;

            /// <summary>
            /// Shared static list of picker entries. Some combine a fixed prefix with a translated
            /// text, and the rest are localized; vy2n filters it.
            /// </summary>
            public static readonly List<string> iy2L = new List<string>
            {
                wxDc.FxDB.bJku(54606) + hVv.VV2.DT1g(wxDc.FxDB.bJku(206520)),
                IxConstants.Localize(wxDc.FxDB.bJku(58406)),
                IxConstants.Localize(wxDc.FxDB.bJku(58756)),
                IxConstants.Localize(wxDc.FxDB.bJku(58830)),
                IxConstants.Localize(wxDc.FxDB.bJku(60060)),
                wxDc.FxDB.bJku(54606) + hVv.VV2.DT1g(wxDc.FxDB.bJku(206548)),
                IxConstants.Localize(wxDc.FxDB.bJku(4638)),
                IxConstants.Localize(wxDc.FxDB.bJku(59056)),
                IxConstants.Localize(wxDc.FxDB.bJku(1640)),
                IxConstants.Localize(wxDc.FxDB.bJku(59994)),
                IxConstants.Localize(wxDc.FxDB.bJku(1534)),
                IxConstants.Localize(wxDc.FxDB.bJku(1564)),
                IxConstants.Localize(wxDc.FxDB.bJku(59824)),
                IxConstants.Localize(wxDc.FxDB.bJku(60206)),
                IxConstants.Localize(wxDc.FxDB.bJku(4708)),
                IxConstants.Localize(wxDc.FxDB.bJku(4778)),
                IxConstants.Localize(wxDc.FxDB.bJku(4852)),
                IxConstants.Localize(wxDc.FxDB.bJku(59536)),
                IxConstants.Localize(wxDc.FxDB.bJku(4928)),
                IxConstants.Localize(wxDc.FxDB.bJku(60450)),
                IxConstants.Localize(wxDc.FxDB.bJku(60532)),
                wxDc.FxDB.bJku(54606) + hVv.VV2.DT1g(wxDc.FxDB.bJku(206580)),
                IxConstants.Localize(wxDc.FxDB.bJku(61540)),
                IxConstants.Localize(wxDc.FxDB.bJku(61624)),
                IxConstants.Localize(wxDc.FxDB.bJku(61354)),
                IxConstants.Localize(wxDc.FxDB.bJku(61442)),
                IxConstants.Localize(wxDc.FxDB.bJku(61718)),
                IxConstants.Localize(wxDc.FxDB.bJku(61802)),
                IxConstants.Localize(wxDc.FxDB.bJku(60988)),
                IxConstants.Localize(wxDc.FxDB.bJku(60774)),
                IxConstants.Localize(wxDc.FxDB.bJku(60876)),
                IxConstants.Localize(wxDc.FxDB.bJku(61166)),
                IxConstants.Localize(wxDc.FxDB.bJku(61072)),
                wxDc.FxDB.bJku(54606) + hVv.VV2.DT1g(wxDc.FxDB.bJku(206616)),
                IxConstants.Localize(wxDc.FxDB.bJku(60138)),
                IxConstants.Localize(wxDc.FxDB.bJku(59776)),
                IxConstants.Localize(wxDc.FxDB.bJku(2280)),
                IxConstants.Localize(wxDc.FxDB.bJku(61976)),
                IxConstants.Localize(wxDc.FxDB.bJku(62108)),
                IxConstants.Localize(wxDc.FxDB.bJku(62036))
            };

            /// <summary>
            /// Target of a quick-pick commit, read by Dh06 and kh0Y.
            /// </summary>
            public struct jpC
            {
                /// <summary>
                /// Target for row a: syLX true, zyLj false and ayLL taken from b.
                /// </summary>
                public static ID4.jpC fyLr(int a, bool b = false)
                {
                    ID4.jpC result = default(ID4.jpC);
                    result.byLA = a;
                    result.zyLj = false;
                    result.syLX = true;
                    result.ayLL = b;
                    return result;
                }

                /// <summary>
                /// Target from a clicked row: its index from Ct6Y(), with syLX and zyLj true and
                /// ayLL left false.
                /// </summary>
                public static ID4.jpC ByLp(kGL.FGj a)
                {
                    ID4.jpC result = default(ID4.jpC);
                    result.syLX = true;
                    result.byLA = a.Ct6Y();
                    result.zyLj = true;
                    return result;
                }

                /// <summary>
                /// Both factories set this to true.
                /// </summary>
                public bool syLX;

                /// <summary>
                /// Row index; a negative value makes Xh0rNode fall back to the event rows.
                /// </summary>
                public int byLA;

                public bool zyLj;

                /// <summary>
                /// When set, kh0Y adds the action without a placeholder info.
                /// </summary>
                public bool ayLL;
            }
        }
    }
}
