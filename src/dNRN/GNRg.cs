/*
 * Edits the target list of one action through a popup of button nodes. CLlL builds the button
 * panel on its first call (or refreshes it later), then marks every target already on the action
 * as Selected. Later toggles reach OnButtonStateChanged, which adds or removes a target and asks
 * the owner panel (a PN7G) to refresh. Link-frame actions get extra handling: ParentFrame widgets,
 * a KcJv panel whose Disabled state is recomputed after changes, and a separate path in xLaT.
 * Hiding the popup sends the action back to the owner panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using B148;
using bVak;
using dLvA;
using DN53;
using eI6b;
using fD0;
using iygO;
using Jc8D;
using lLQ0;
using lN7E;
using McJn;
using NNRb;
using qgcH;
using qsM;
using SIDp;
using sgwh;
using SZF.TZL;
using VN4J;
using wORE;
using XgTH;
using YOL6;
using YVS5;
using zNaV;

namespace dNRN
{
    public class GNRg : uNRj
    {
        /// <summary>
        /// Passed to iNRi when CLlL first builds the panel, and to XNRu on every later refresh.
        /// </summary>
        private xID2 diagram;
        /// <summary>
        /// Set once in the constructor. It supplies the Action given to TNR3, the owner panel
        /// through nCS(), and the part argument for jN7w.
        /// </summary>
        private readonly Bgwm actionPart;
        /// <summary>
        /// While true, OnButtonStateChanged returns at once. SetUpdating is the only writer.
        /// </summary>
        private bool isUpdating;

        public override bool jLaM()
        {
            return true;
        }

        public xID2 Diagram
        {
            get
            {
                return this.diagram;
            }
            set
            {
                this.diagram = value;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if actionPart.nCS() is not a PN7G. Every
        /// owner-panel call in this class goes through here.
        /// </summary>
        private PN7G GetOwnerPanel()
        {
            return (PN7G)this.actionPart.nCS();
        }

        public GNRg(TOLR owner, Bgwm pa, xID2 d, MsA client) : base(owner, true)
        {
            DLvO.MTTr();
            this.actionPart = pa;
            this.TNR3(this.actionPart.Action);
            this.Diagram = d;
            this.UNR4(true);
            // Subscribing here lets OnPopupVisibleChanged send the action back once the popup is
            // hidden.
            this.FNa2().VisibleChanged += new EventHandler(this.OnPopupVisibleChanged);
            this.FNa2().AU2B(false);
            this.Client = client;
        }

        public override void CLlL()
        {
            bool flag = this.uNa6() == null;
            if (flag)
            {
                this.SNRo();
                this.YNRQ();
                this.uNa6().VKU(new EventHandler<BVxn>(this.OnButtonStateChanged));
                IxAction ixAction = this.VNRY();
                FI6j map = this.VNRY().IxMap.GyV4() as FI6j;
                uNRj.hVsN action = GNRg.sNRc(this.VNRY());
                // A link-frame action always gets ParentFrame. Any other action keeps its own
                // SpecialWidgets value.
                SpecialWidgets specialWidgets = this.VNRY() is IxLinkFrameAction
                    ? SpecialWidgets.ParentFrame
                    : this.VNRY().SpecialWidgets;
                this.iNRi(ixAction, map, action, false, this.Diagram, new SpecialWidgets?(specialWidgets));
            }
            else
            {
                this.XNRu(this.IN6E, this.Diagram);
            }
            // The KcJv Disabled state is brought up to date before the selection pass below.
            this.UpdatePanelDisabled();
            // SetUpdating and the current flag are handed to this scope. Because
            // OnButtonStateChanged ignores events while isUpdating is true, this scope decides
            // whether the Selected states set below are echoed back as target edits.
            using (YVS5.dVSP doVSP = YVS5.dVSP.QVS4(new tVal<bool>(this.SetUpdating), this.isUpdating))
            {
                using (this.VNRY().Y1xu(new bool?(false)))
                {
                    this.uNa6().aLWJ();
                    List<AygU> list = new List<AygU>();
                    foreach (AygU aygU in this.VNRY().TLa9())
                    {
                        // A target with no matching node is simply skipped, and no Selected state
                        // is set for it.
                        kc87 buttonInstance = this.uNa6().FindNode(aygU);
                        if (buttonInstance != null)
                        {
                            buttonInstance.YCT(ButtonState.Selected);
                        }
                        else
                        {
                            list.Add(aygU);
                        }
                    }
                }
            }
            base.CLlL();
        }

        /// <summary>
        /// Picks the hVsN for an action by comparing its TypeName, in order, with the strings from
        /// ELQe.ULf1; the first match wins. Casting to RORG throws if a is some other type. An
        /// unmatched name gives null.
        /// </summary>
        public static uNRj.hVsN sNRc(object a)
        {
            string text = ((RORG)a).TypeName;
            if (text == ELQe.ULf1(60282))
            {
                return new uNRj.hVsN(zcNX.EcNW.ccNu);
            }
            if (text == ELQe.ULf1(57848))
            {
                return new uNRj.hVsN(wN48.gN4p);
            }
            if (text == ELQe.ULf1(60820))
            {
                return new uNRj.hVsN(dgcs<Gg3h.cg3m>.JgcY);
            }
            if (text == ELQe.ULf1(91852))
            {
                return new uNRj.hVsN(VN5Y.LN5w);
            }
            if (text == ELQe.ULf1(60372))
            {
                return new uNRj.hVsN(dgcs<rgBO.hgBU>.JgcY);
            }
            if (text == ELQe.ULf1(90902))
            {
                return new uNRj.hVsN(dgcs<FgYs.IxModifyDataSetEditItemsAction>.JgcY);
            }
            if (text == ELQe.ULf1(59550))
            {
                return new uNRj.hVsN(dgcs<fgYA.IxExpandCollapseTreeAction>.JgcY);
            }
            if (text == ELQe.ULf1(60558))
            {
                return new uNRj.hVsN(dgcs<MgB7.MgBk>.JgcY);
            }
            if (text == ELQe.ULf1(59012))
            {
                return new uNRj.hVsN(dgcs<og3Y.IxSetImageAction>.JgcY);
            }
            if (text == ELQe.ULf1(4778))
            {
                return new uNRj.hVsN(dgcs<Egiv.mgif>.JgcY);
            }
            if (text == ELQe.ULf1(60460))
            {
                return new uNRj.hVsN(pcgf.hcgQ.ecge);
            }
            if (text == ELQe.ULf1(60006))
            {
                return new uNRj.hVsN(dgcs<dgBS.TgBZ>.JgcY);
            }
            if (text == ELQe.ULf1(4852))
            {
                return new uNRj.hVsN(dgcs<JgGU.IxSetWidgetSizeAction>.JgcY);
            }
            if (text == ELQe.ULf1(60642))
            {
                return new uNRj.hVsN(Dcg2.mcgJ.icNx);
            }
            if (text == ELQe.ULf1(61126))
            {
                IxFireEventsAction ixFireEventsAction = a as IxFireEventsAction;
                // A fire-events type whose object is not an IxFireEventsAction, or whose Raised is
                // true, gets null rather than a value.
                if (ixFireEventsAction == null || ixFireEventsAction.Raised)
                {
                    return null;
                }
                return new uNRj.hVsN(dgcs<rgHl.ngHK>.JgcY);
            }
            if (text == ELQe.ULf1(4638))
            {
                return new uNRj.hVsN(dgcs<TgYH.IxFadeWidgetAction>.JgcY);
            }
            if (text == ELQe.ULf1(59224))
            {
                return new uNRj.hVsN(dgcs<sgYI.kgYV>.JgcY);
            }
            if (text == ELQe.ULf1(58074))
            {
                return new uNRj.hVsN(dgcs<wgEd.agEt>.JgcY);
            }
            if (text == ELQe.ULf1(60184))
            {
                return new uNRj.hVsN(dgcs<egGP.dgG6>.JgcY);
            }
            if (text == ELQe.ULf1(4708))
            {
                return new uNRj.hVsN(dgcs<mgEx.ogGz>.JgcY);
            }
            if (text == ELQe.ULf1(58554))
            {
                return new uNRj.hVsN(dgcs<kg3S.IxSetPanelOrderAction>.JgcY);
            }
            if (text == ELQe.ULf1(60090))
            {
                return new uNRj.hVsN(dgcs<xgH0.dgHe>.JgcY);
            }
            if (text == ELQe.ULf1(60736))
            {
                return new uNRj.hVsN(dgcs<hg3p.IxSetRepeaterToPageAction>.JgcY);
            }
            if (text == ELQe.ULf1(4928))
            {
                return new uNRj.hVsN(dgcs<qgiJ.Mgi8>.JgcY);
            }
            return null;
        }

        /// <summary>
        /// Only link-frame actions take a separate path. Every other action goes straight to the
        /// base handling.
        /// </summary>
        protected override void xLaT(object a, r144 b)
        {
            IxLinkFrameAction ixLinkFrameAction = this.VNRY() as IxLinkFrameAction;
            bool flag = ixLinkFrameAction == null;
            if (flag)
            {
                base.xLaT(a, b);
            }
            else
            {
                // When Sus() is not a KcJv, the base handling still runs. A link frame that is not
                // a child frame first has its Target removed through LLPu and wN7d.
                KcJv intervalEventsPanel = this.uNa6().Sus() as KcJv;
                bool flag4 = intervalEventsPanel == null;
                if (flag4)
                {
                    bool isChildFrame = ixLinkFrameAction.IsChildFrame;
                    if (!isChildFrame)
                    {
                        using (ixLinkFrameAction.Y1xu(new bool?(false)))
                        {
                            this.VNRY().LLPu(ixLinkFrameAction.Target.bORZ(), false);
                            // First throws InvalidOperationException if actionPart.cC0() is empty.
                            this.GetOwnerPanel().wN7d(this.actionPart.cC0().First<rDe>());
                        }
                    }
                    base.xLaT(a, b);
                }
                else
                {
                    // Nothing happens while any num() entry exists or the KcJv is disabled.
                    bool flag5 = this.uNa6().num().Any<rDe>() || intervalEventsPanel.Disabled;
                    if (flag5)
                    {
                        return;
                    }
                    // Re-enables the panel and drops a lone default target. It then calls h11Z,
                    // refreshes the owner panel with the action's Target, and hides the popup.
                    using (ixLinkFrameAction.Y1xu(new bool?()))
                    {
                        intervalEventsPanel.Disabled = false;
                        this.RemoveDefaultTarget();
                        ixLinkFrameAction.h11Z();
                        this.GetOwnerPanel().jN7w(ixLinkFrameAction.Target.bORZ(), this.actionPart);
                        this.GetOwnerPanel().YZD(false);
                        this.FNa2().Hide();
                    }
                }
            }
        }

        private void OnButtonStateChanged(object a, BVxn b)
        {
            bool flag = this.isUpdating;
            if (!flag)
            {
                // The cast throws if MVxe() is not a kc87.
                kc87 buttonInstance = (kc87)b.MVxe();
                using (this.VNRY().Y1xu(new bool?()))
                {
                    // When BCb() is true, a lone default target is removed first and the button's
                    // target is then added. Otherwise that target is removed. Either way the KcJv
                    // state and the owner panel are refreshed afterwards.
                    bool flag2 = buttonInstance.BCb();
                    if (flag2)
                    {
                        this.RemoveDefaultTarget();
                        this.AddTarget(buttonInstance.OcJ9());
                    }
                    else
                    {
                        this.RemoveTarget(buttonInstance.OcJ9());
                    }
                    this.UpdatePanelDisabled();
                    this.GetOwnerPanel().YZD(false);
                }
            }
        }

        private void RemoveTarget(AygU i)
        {
            // MLPl maps the target to the Guid used both by LLPu and, through actionPart.vgwn, by
            // the owner panel's dN7t.
            Guid id = this.VNRY().MLPl(i);
            this.VNRY().LLPu(id, false);
            this.GetOwnerPanel().dN7t(this.actionPart.vgwn(id));
        }

        private void AddTarget(AygU i)
        {
            RORG action = this.VNRY().LLPS();
            // The cast to XgT9 throws if BLZk() returns another type. If OgTf() is not a
            // qNaN<AygU>, the target is silently not added.
            XgT9 editor = (XgT9)this.GetOwnerPanel().jN7w(action.bORZ(), this.actionPart).BLZk();
            editor.xgTB();
            qNaN<AygU> qNaN = editor.OgTf() as qNaN<AygU>;
            bool flag = qNaN == null;
            if (!flag)
            {
                qNaN.kLa1(i);
            }
        }

        private void RemoveDefaultTarget()
        {
            // Only an action with exactly one ActionInfo can have a default target. With zero, two
            // or more infos nothing is removed.
            bool flag = this.VNRY().InfoCounts == 1;
            ActionInfo actionInfo;
            if (flag)
            {
                actionInfo = this.VNRY().kLPZ().First<ActionInfo>();
            }
            else
            {
                actionInfo = null;
            }
            ActionInfo actionInfo2 = actionInfo;
            // The single info is removed only when QLPK for its id reports vygB() true.
            bool flag2 = actionInfo2 != null && this.VNRY().QLPK(actionInfo2.bORZ()).vygB();
            if (flag2)
            {
                this.VNRY().LLPu(actionInfo2.bORZ(), false);
                this.GetOwnerPanel().wN7d(this.actionPart.cC0().First<rDe>());
            }
        }

        private void OnPopupVisibleChanged(object a, EventArgs b)
        {
            bool flag = this.FNa2().Visible;
            // Acts only when the popup has just become hidden, actionPart is not null and
            // actionPart.OCf() is false.
            if (flag || this.actionPart == null || this.actionPart.OCf())
            {
                return;
            }
            RORG id = this.VNRY().LLPS();
            bool flag3 = this.actionPart.pRN();
            // When pRN() is true, the owner panel gets aLXb(). Otherwise it is given the action's
            // id from LLPS and then YZD(false).
            if (flag3)
            {
                this.GetOwnerPanel().aLXb();
            }
            else
            {
                this.GetOwnerPanel().jN7w(id.bORZ(), this.actionPart);
                this.GetOwnerPanel().YZD(false);
            }
        }

        private void UpdatePanelDisabled()
        {
            // Nothing changes unless wcpy() is true and the action is a link frame. The ccpm()
            // cast throws if the result is not a KcJv.
            bool flag = this.uNa6().wcpy();
            if (!flag)
            {
                return;
            }
            IxLinkFrameAction ixLinkFrameAction = this.VNRY() as IxLinkFrameAction;
            bool flag2 = ixLinkFrameAction == null;
            if (flag2)
            {
                return;
            }
            KcJv intervalEventsPanel = (KcJv)this.uNa6().ccpm();
            // The panel is disabled only for a child frame with targets. A non-child frame is
            // enabled. So is a child frame with zero infos, or one with exactly one info whose
            // first TLa9 entry reports vygB(). A child frame with two infos is disabled.
            bool disabled = ixLinkFrameAction.IsChildFrame
                && ixLinkFrameAction.InfoCounts != 0
                && (ixLinkFrameAction.InfoCounts != 1 || !ixLinkFrameAction.TLa9().First<AygU>().vygB());
            // Returns early when nothing changed, so VSV is called only on a real change.
            bool flag6 = intervalEventsPanel.Disabled == disabled;
            if (flag6)
            {
                return;
            }
            intervalEventsPanel.Disabled = disabled;
            this.uNa6().VSV(intervalEventsPanel, -1);
        }

        /// <summary>
        /// Returns false when bcpQ() is false. If Sus() is not a KcJv it returns true; otherwise it
        /// returns true only while that panel is not disabled.
        /// </summary>
        protected override bool QLaj()
        {
            bool flag = !this.uNa6().bcpQ();
            if (flag)
            {
                return false;
            }
            KcJv intervalEventsPanel = this.uNa6().Sus() as KcJv;
            bool flag2 = intervalEventsPanel == null;
            if (flag2)
            {
                return true;
            }
            return !intervalEventsPanel.Disabled;
        }

        /// <summary>
        /// Passed as a delegate into the YVS5.dVSP scope in CLlL.
        /// </summary>
        private void SetUpdating(bool a)
        {
            this.isUpdating = a;
        }
    }
}
