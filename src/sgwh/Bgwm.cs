/*
 * Shows one action as a row in a tree editor. Bgwm holds the action and a cloned snapshot of its
 * last recorded state, and listens to the action's change event; for page-link actions it also
 * listens to the target page entry. On each change it records a tree edit through FgwQ, which
 * pairs the old snapshot with the current state, then matches child node ids to the action's
 * infos. A static flag shared by every instance keeps FgwQ from nesting. The nested view RVA9 lays
 * out the row's text and optional button, opens the function or variable popup, and draws the
 * connector lines and outline.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using AIVB;
using B12G;
using B1fY;
using b14t;
using bVak;
using cOam;
using Dg9N;
using dNRN;
using eOKA;
using eVaz;
using f1JK;
using fD0;
using fgtU;
using gUig;
using iggh;
using JU8a;
using KABK;
using AxShape;
using kgHz;
using l7E;
using lLQ0;
using LNkw;
using LVaf;
using mggS;
using Ngb0;
using nUd5;
using oOIL;
using oyUQ;
using pVaY;
using pA5n = global::Geometry.Rect;
using FontServices;
using R1w1;
using SIDp;
using SZF;
using uOlo;
using V15o;
using wORE;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XgTH;
using YgbA;
using YVS5;

namespace sgwh
{
    using Action = Quaratia.DocumentModel.Interaction.IxAction;

    public class Bgwm : ugbU<Dg9g>
    {
        /// <summary>
        /// Clone of the action as it stood after the last recorded edit; FgwQ hands it to the next
        /// edit as the prior state and then replaces it.
        /// </summary>
        private Action actionSnapshot;
        /// <summary>
        /// Page entry this node is subscribed to; it is set only for link actions whose target is a
        /// page that resolves to an entry.
        /// </summary>
        private mOlh targetEntry;
        /// <summary>
        /// Static, so one recording in progress blocks recording from every Bgwm instance, not just
        /// this one.
        /// </summary>
        private static bool isRecordingEdit;
        private Action currentAction;
        private RVA9 actionView;
        public override int Indent => 2;
        public static bool WgwS()
        {
            return isRecordingEdit;
        }
        public static void sgwu(bool a)
        {
            isRecordingEdit = a;
        }
        public Bgwm(Action a, TZL b)
        {
            tCu(b);
            qC6(0);
            OCo(false);
            SDa(true);
            // Assigning through the property runs the setter, which takes the first snapshot, sets
            // the text and subscribes to change events.
            Action = a;
        }
        public Action Action
        {
            get => currentAction;
            private set
            {
                // The old action is detached first, so its events no longer reach this node once
                // it has been replaced or set to null.
                if (Action != null)
                {
                    actionSnapshot = null;
                    Action.ActionChanged -= new EventHandler(OnActionChanged);
                    DetachTargetEntry();
                }
                currentAction = value;
                if (currentAction != null)
                {
                    // The snapshot is taken before the handler is attached, so the first recorded
                    // edit starts from the state at assignment.
                    actionSnapshot = (Action)currentAction.PL6Y();
                    IgwX();
                    currentAction.ActionChanged += new EventHandler(OnActionChanged);
                    AttachTargetEntry();
                }
            }
        }
        private xID2 TreeDiagram()
        {
            return TargetShape().xg97();
        }
        public xID2 Diagram
        {
            get
            {
                // Left at its default value and used together with the package id as the key into
                // the client lookup for sub-packages.
                Guid diagramid = default;
                // Falls back to the diagram of the action's package when the target shape gives no
                // diagram.
                if (TreeDiagram() == null)
                {
                    Guid packageid = Action.FORD().kFra();
                    if (Action.FORD().IsSubPackage)
                    {
                        DOKO client = nCS().Client.GLnl();
                        return ((gyUo)client[packageid, diagramid]).Diagram;
                    }
                    return ((gyUo)Action.FORD()).Diagram;
                }
                return TreeDiagram();
            }
        }
        private void OnActionChanged(object a, EventArgs b)
        {
            if (Action == null)
            {
                return;
            }
            // The edit is recorded before child ids are changed, so the current snapshot is taken
            // from the action as it is after the change.
            FgwQ(false);
            // Children and infos are matched by position, so the child list must have at least as
            // many entries as the action has infos.
            List<rDe> c = mVap.lVD1<rDe>(cC0());
            // A frame shape always asks for the refresh below, even when no row height changed.
            bool value = IsFrameShape();
            List<ActionInfo> k = mVap.lVD1<ActionInfo>(Action.kLPZ());
            for (int i = 0; i < k.Count; i++)
            {
                pgHp h = (pgHp)c[i];
                XgT9 e = (XgT9)TargetShape().LZs(h);
                double? height = e?.Height;
                ActionInfo info = k[i];
                // When an info's id has changed, the child node takes the new id and the shape is
                // told to remap the old id to the new one.
                if (h.HgTO() != info.bORZ())
                {
                    Guid value2 = h.HgTO();
                    h.GgTA(info.bORZ());
                    TargetShape().Hg9n(value2, info.bORZ());
                    e?.xgTG();
                }
                // While an edit is being recorded, relayout is skipped, so heights are only
                // compared outside recording.
                if (!WgwS())
                {
                    e?.QLZI();
                    // Example: a child row 27 high that lays out at 40 sets the flag, and the
                    // refresh runs once after the loop.
                    value |= height != e?.Height;
                }
            }
            if (value)
            {
                nCS().YZD(false);
            }
        }
        public void FgwQ(bool a = false)
        {
            // Re-entrancy guard: an edit recorded while another one is being applied is ignored.
            if (WgwS())
            {
                return;
            }
            // The scope receives sgwu as setter with the flag's current value, which is always
            // false here because of the guard above.
            using (YVS5.dVSP.QVS4(new tVal<bool>(val => sgwu(val)), WgwS()))
            {
                // For these shapes no edit is recorded; with a set, the shape is only passed an
                // empty Guid.
                if (TargetShape().ag9R() || IsFrameShape())
                {
                    if (a)
                    {
                        TargetShape().RSq(Guid.Empty);
                    }
                    return;
                }
                B1fY.V1fB v = new B1fY.V1fB(TargetShape().Document, Action, NrZQ(), TreeEditType.EditNodeObject);
                // The previous snapshot must go into the edit before it is replaced with a fresh
                // clone, or the edit would hold no prior state.
                v.x1fE(actionSnapshot);
                actionSnapshot = (Action)Action.PL6Y();
                v.h1v1(a);
                TargetShape().MLSZ(new N15m<R1w1.D1wy>(v));
            }
        }
        public void cgwf(params Guid[] infoIds)
        {
            // Example: an action with 3 infos and 1 id passed has that id handled by LLPu; passing
            // all 3 ids removes the whole node instead.
            if (Action.CanHaveMultipleInfos && Action.InfoCounts != mVap.Count<Guid>((ICollection<Guid>)infoIds))
            {
                for (int j = 0; j < infoIds.Length; j++)
                {
                    Guid id2 = infoIds[j];
                    Action.LLPu(id2, true);
                }
                FgwQ(a: true);
                return;
            }
            // The node is selected first because the deletion acts on the current selection.
            TargetShape().Cu9(this);
            TargetShape().DeleteSelectedNodes();
        }
        public pgHp jgwv(Guid a)
        {
            // Searches the children from cC0 for a pgHp node whose XLZw matches a; vgwn does the
            // same over HCX.
            return (pgHp)mVap.vV7G<rDe>(cC0(), new jVai<rDe>(tn => tn is pgHp node && node.XLZw() == a));
        }
        public pgHp vgwn(Guid a)
        {
            return (pgHp)mVap.vV7G<rDe>(HCX(), new jVai<rDe>(tn => tn is pgHp node && node.XLZw() == a));
        }
        public override void Dispose()
        {
            // Clearing the action unsubscribes both event handlers before the base class releases
            // the node.
            Action = null;
            base.Dispose();
        }
        public override string dLZ3()
        {
            return @"MapAction";
        }
        public override void WLZG(string a)
        {
            base.WLZG(a);
        }
        /// <summary>
        /// True only for a single-info action that has no info yet.
        /// </summary>
        public bool TgwC()
        {
            if (Action.CanHaveMultipleInfos)
            {
                return false;
            }
            return mVap.IsEmpty(Action.kLPZ());
        }
        public override int BLKe()
        {
            return 0;
        }
        /// <summary>
        /// Requires the empty single-info state above, tLKX on this node, and a non-frame shape.
        /// </summary>
        public override bool LLKT()
        {
            if (!TgwC())
            {
                return false;
            }
            if (!tLKX())
            {
                return false;
            }
            return !IsFrameShape();
        }
        public override int vLKj()
        {
            if (!LLKT())
            {
                return 0;
            }
            // Zero unless LLKT holds; otherwise the value comes from an Eggm built on the parent.
            return Eggm.Nggo((jgt1)yLZt());
        }
        public override bool yLKm()
        {
            if (!base.yLKm())
            {
                // Falls back to the parent wrapper's answer when the base returns false.
                return ParentWrapper().yLKm();
            }
            return true;
        }
        public override double KLZ7()
        {
            // Fixed row content height of 23 plus the vertical margin, so with a margin of 4 the
            // row is 27 high.
            return 23 + VerticalMargin();
        }
        /// <summary>
        /// Non-frame, multi-info action: the view shows the add-info button.
        /// </summary>
        public bool Lgw6()
        {
            if (IsFrameShape())
            {
                return false;
            }
            return Action.CanHaveMultipleInfos;
        }
        /// <summary>
        /// Frame shape whose action takes several infos or is a link-frame action: the view shows
        /// the function or variable button.
        /// </summary>
        public bool Ggw5()
        {
            if (!IsFrameShape())
            {
                return false;
            }
            if (Action.CanHaveMultipleInfos)
            {
                return true;
            }
            return currentAction is IxLinkFrameAction;
        }
        public jgt1 ngw8()
        {
            return (jgt1)yLZt();
        }
        public fABu xgw2()
        {
            return ngw8().ngtL();
        }
        public bool Jgwz()
        {
            return !ngw8().XLZD();
        }
        /// <summary>
        /// The ids of all the action's infos are passed to the shape's vLKy object; the answer
        /// decides whether the popup counts as open in QLZI.
        /// </summary>
        public bool kgtr()
        {
            IEnumerable<ActionInfo> c = Action.kLPZ();
            IEnumerable<Guid> infoIds = mVap.Select<ActionInfo, Guid>(c, new gVah<ActionInfo, Guid>(info => info.bORZ()));
            return TargetShape().vLKy().zgbx(infoIds);
        }
        public override i7G BLZk()
        {
            // The cached view is reused and re-laid out unless xOsn reports true, in which case a
            // new view replaces it.
            if (actionView != null)
            {
                if (!actionView.xOsn())
                {
                    actionView.QLZI();
                    return actionView;
                }
            }
            actionView = new RVA9(this);
            return actionView;
        }
        private void AttachTargetEntry()
        {
            if (currentAction is IxLinkAction ixLinkAction)
            {
                IxTarget target2 = ixLinkAction.Target;
                // Only page targets are watched; other target types leave targetEntry unchanged.
                if (target2.TargetType == IxTargetType.Page)
                {
                    mOlh target = target2.rFrX().gODS(target2.TargetPagePackageId);
                    if (target != null)
                    {
                        targetEntry = target;
                        targetEntry.AOaq(new EventHandler(OnTargetEntryChanged));
                    }
                }
            }
        }
        private void DetachTargetEntry()
        {
            if (targetEntry != null)
            {
                // targetEntry keeps its reference after the handler is removed.
                targetEntry.HOaL(new EventHandler(OnTargetEntryChanged));
            }
        }
        private void OnTargetEntryChanged(object a, EventArgs b)
        {
            IgwX();
            // The page entry can change the display name, so the text is refreshed before VSV is
            // called for this node.
            nCS().VSV(this, -1);
        }
        public void IgwX()
        {
            // Reads currentAction without a null check, so callers need an action to be set.
            Text = currentAction.DisplayName;
        }
        public override FontSpec Font => C123.v128().TUYB();
        public void jgwZ()
        {
            // Steps run in order: add the info, pass its id to the shape, record the edit, then
            // select the info's node and call kgTx on it.
            RORG info = Action.LLPS();
            TargetShape().Eg9c(true);
            TargetShape().vLKy().OgjP(info.bORZ(), true, true);
            TargetShape().du3(info.bORZ());
            // Recording happens after the info is added, so the fresh snapshot already contains
            // it.
            FgwQ(a: true);
            pgHp pgHp = (pgHp)nCS().vZ9(info.bORZ());
            TargetShape().ESg(pgHp);
            pgHp.kgTx();
        }
        public class RVA9 : igbn<Dg9g>
        {
            public readonly yUdP CVAd;
            public readonly zOIq iVAm;
            /// <summary>
            /// Mirrors the visibility of the open popup and affects the button's visibility.
            /// </summary>
            private bool popupOpen;
            public GNRg NVAo;
            public NNkE EVAQ;
            private Bgwm OwnerNode()
            {
                return (Bgwm)h7t();
            }
            private Action OwnerAction()
            {
                return OwnerNode().Action;
            }
            private bool IsPopupOpen()
            {
                return popupOpen;
            }
            private void SetPopupOpen(bool a)
            {
                // Unchanged values return early, so button visibility is only recomputed on a real
                // change.
                if (popupOpen == a)
                {
                    return;
                }
                popupOpen = a;
                if (iVAm != null)
                {
                    // The button stays visible while its popup is open, even when mgb6 is false.
                    iVAm.Visible = popupOpen || mgb6();
                }
            }
            public RVA9(rDe a) : base(a)
            {
                CVAd = new yUdP(a.Text, C123.v128().cUYj(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
                {
                    Trimming = AxStringTrimming.EllipsisCharacter
                };
                CVAd.jLZp("ActionTextBlock");
                Ygb8(OwnerNode().LLKT());
                vOFS(CVAd, true);
                // Ggw5 and Lgw6 can't both hold, since one needs a frame shape and the other a
                // non-frame shape.
                if (OwnerNode().Ggw5())
                {
                    IxActionSetFunction ixActionSetFunction = OwnerAction() as IxActionSetFunction;
                    // Variable-setting functions get the variable popup; every other case here
                    // gets the function popup.
                    if (ixActionSetFunction != null && ixActionSetFunction.ForVariable)
                    {
                        iVAm = egbu(sIVi.UIVh(ELQe.ULf1(211850)));
                        CreateVariablePopup();
                    }
                    else
                    {
                        iVAm = egbu(sIVi.UIVh("FxButton"));
                        CreateFunctionPopup();
                    }
                }
                else if (OwnerNode().Lgw6())
                {
                    iVAm = egbu(sIVi.UIVh("AddInfoButton"));
                    iVAm.GOLJ(new EventHandler<c14w>(OnInfoButtonClick));
                }
                if (iVAm != null)
                {
                    vOFS(iVAm, true);
                }
            }
            public override void XLKS()
            {
                base.XLKS();
                // Here visibility depends only on CO95, while FLKu also requires an open popup.
                if (iVAm != null)
                {
                    iVAm.Visible = CO95();
                }
            }
            protected override void FLKu()
            {
                base.FLKu();
                if (iVAm != null)
                {
                    iVAm.Visible = IsPopupOpen() && CO95();
                }
            }
            public override global::Geometry.Rect pLK3()
            {
                // Example: with Height 27 and a vertical margin of 4, the content rectangle is 23
                // high, starting at the top margin.
                return new global::Geometry.Rect(0.0, OwnerNode().TopMargin(), Width, Height - OwnerNode().VerticalMargin());
            }
            public override void OnPaint(i1Ju a)
            {
                // Painting is skipped entirely when the node reports pRN or XLZD.
                if (h7t().pRN() || h7t().XLZD())
                {
                    return;
                }
                base.OnPaint(a);
            }
            public override void NLKG(PAk1 a)
            {
                pLK3();
                AxLinePen pen = new AxLinePen(yUir.zUBD().TL8S(), 1.0, AxDashStyle.Solid);
                // Connector line at x=4 in the theme color, extended one pixel past the bottom so
                // consecutive rows join.
                a.GFgX(pen, new dAPE(4.0, GO90().Y), new dAPE(4.0, GO90().Bottom + 1.0));
                if (OwnerNode().Jgwz())
                {
                    pen.Color = OwnerNode().xgw2();
                    // A second line at x=12 in the parent's color, drawn only when the parent is
                    // not XLZD.
                    a.GFgX(pen, new dAPE(12.0, GO90().Y), new dAPE(12.0, GO90().Bottom + 1.0));
                }
            }
            protected override void XLKE(PAk1 a, AxLinePen b, jVai<ugbU<Dg9g>> c)
            {
                // If the predicate matches fgbK, the outline is drawn around the content rectangle
                // moved to this view's location.
                if (c(fgbK()))
                {
                    global::Geometry.Rect pA5n = pLK3() + Location;
                    CgbZ(a, b, pA5n, true, !h7t().QCn(), true, true);
                    return;
                }
                global::Geometry.Rect pA5n2 = GO90();
                bool flag = false;
                // Otherwise the outline is marked when the node is not QCn, fgbK is tLKX, and the
                // parent either matches the predicate or is itself tLKX.
                if (!h7t().QCn() && fgbK().tLKX())
                {
                    if (!OwnerNode().ngw8().XLZD() && c(OwnerNode().ngw8()))
                    {
                        flag = true;
                        // The height is shortened by BottomMargin so the outline does not overlap the next
                        // entry.
                        pA5n2.Height = pA5n2.Height - OwnerNode().BottomMargin();
                    }
                    else if (OwnerNode().ngw8().tLKX())
                    {
                        flag = true;
                    }
                }
                CgbZ(a, b, pA5n2, false, flag, true, true);
            }
            public override yggZ sLKY()
            {
                rDe rDe2 = h7t();
                return new Eggm((jgt1)rDe2.yLZt());
            }
            public sealed override void QLZI()
            {
                Width = c7X().Width;
                Height = OwnerNode().KLZ7();
                OwnerNode().IgwX();
                // Text starts at 28 when the parent is XLZD and at 36 otherwise, leaving room for
                // the second connector line.
                CVAd.X = 27.0 + (OwnerNode().ngw8().XLZD() ? 1.0 : 9.0);
                CVAd.Y = IgbS(CVAd.Height);
                if (iVAm != null)
                {
                    // The button is right-aligned, inset by BottomPadding, and centered vertically.
                    iVAm.Location = (dAPE)new ValueTuple<double, double>(c7X().Width - OwnerNode().BottomPadding() - iVAm.Width, IgbS(iVAm.Height));
                    // For frame shapes the popup state comes only from the popup's visibility
                    // events, not from kgtr.
                    if (!OwnerNode().IsFrameShape())
                    {
                        SetPopupOpen(OwnerNode().kgtr());
                    }
                }
                // Base layout runs after this view's Width and Height are set, and fgbp is placed
                // afterwards so it sits at the final bottom edge.
                base.QLZI();
                if (fgbp != null)
                {
                    fgbp.Location = new dAPE(0.0, Height - fgbp.Height);
                    fgbp.Width = Width;
                }
            }
            public void nVAH()
            {
                // At most one popup exists; the function popup is checked first.
                if (NVAo != null)
                {
                    NVAo.CLlL();
                    return;
                }
                if (EVAQ != null)
                {
                    EVAQ.CLlL();
                }
            }
            private void OnInfoButtonClick(object a, c14w b)
            {
                // The node is made current before the info is added, so the selection matches the
                // row whose button was clicked.
                if (!h7t().Current)
                {
                    c7X().Cu9(h7t());
                }
                OwnerNode().jgwZ();
            }
            private void CreateVariablePopup()
            {
                EVAQ = new NNkE(iVAm, OwnerNode().Client, OwnerNode());
                EVAQ.gNkN(220.0);
                EVAQ.FNa2().VisibleChanged += new EventHandler(OnPopupVisibleChanged);
            }
            private void CreateFunctionPopup()
            {
                NVAo = new GNRg(iVAm, OwnerNode(), OwnerNode().Diagram, OwnerNode().Client);
                NVAo.gNkN(220.0);
                NVAo.FNa2().VisibleChanged += new EventHandler(OnPopupVisibleChanged);
            }
            private void OnPopupVisibleChanged(object a, EventArgs b)
            {
                Popup sU8l = (Popup)a;
                // The sender is the popup itself; its visibility is copied to the button's state
                // and to popupOpen.
                if (sU8l.Visible)
                {
                    iVAm.NO1x(true);
                    SetPopupOpen(a: true);
                    return;
                }
                iVAm.NO1x(false);
                SetPopupOpen(a: false);
            }
        }
    }
}
