using System;
using Quaratia.DocumentModel.Interaction;

namespace qyF
{
    /// <summary>
    /// Action page of the link-in-frame action: the frame picker of ibo.GbY above the link target
    /// editor. In child-frame mode every frame keeps its own target, and the editor shows the one
    /// of the chosen frame. Build C's port of build A's VN4J.wN48 (made where A's
    /// tNDH.CaseEditorDialog makes it, as C's Ebc.hbB makes this) and B's zp9.mpR; the readable
    /// twin is Quaratia/UI/FDInteractions/LinkFrameActionPropertiesEditor.cs.
    /// No twin holds the constructor: it is worked out from the fields, Dispose and the base
    /// (see there). A's node factory gN4p (B's DGQB) builds the same plain action node as
    /// hGS.LGi's DtpP, which is passed for it.
    /// </summary>
    public class UyJ : ibo.GbY
    {
        private readonly IxLinkFrameAction action;

        private readonly gyr.HyI.LinkTargetEditor targetEditor;

        /// <summary>
        /// The target editor goes into the second row of the base grid, below the frame picker
        /// (as PyS.XyM adds its option). Reload and back are not offered for a frame link: a
        /// guess, as only the window link has AllowReloadAndBack. A's page title is not known.
        /// </summary>
        public UyJ(pJE.tJh diagram, IxLinkFrameAction action, hdw.Xdn client)
            : base(client, diagram, action, hGS.LGi<xTK.vTS>.DtpP)
        {
            VxDz.txDm.oWct5B();
            this.action = action;
            targetEditor = new gyr.HyI.LinkTargetEditor(client, GetCurrentTarget(), false, action.DataSet, action.IxMap.MemberDiagramObjectReference);
            HMI9.AddControl(targetEditor, true);
            // Removed again in Dispose.
            this.action.ActionChanged += OnActionChanged;
        }

        protected void OnActionChanged(object sender, EventArgs e)
        {
            uMIE().ByCx(action.SpecialWidgets);
        }

        public override void Dispose()
        {
            if (action != null)
            {
                action.ActionChanged -= OnActionChanged;
            }
            base.Dispose();
        }

        /// <summary>
        /// For a child frame the target is kept per frame, so null is returned when no frame is
        /// chosen or l0JB is true for it.
        /// </summary>
        private IxTarget GetCurrentTarget()
        {
            if (!action.IsChildFrame)
            {
                return action.Target;
            }
            if (YMIo() != null && !YMIo().l0JB())
            {
                return action.FrameToTarget[YMIo()];
            }
            return null;
        }

        protected override void HCsz(CF6.oFZ frame, bool flag)
        {
            if (frame == null)
            {
                return;
            }
            // Picking the parent-frame entry (the fixed id u0Jr, A's AygU.Wyg7 and B's
            // k9T.GgI4) switches to the parent frame and skips the rest.
            if (frame.d0J3() == CF6.oFZ.u0Jr)
            {
                action.SwitchToParentFrame();
                return;
            }
            // Picking the frame that is already chosen changes nothing.
            if (action.IsChildFrame && YMIo() == frame)
            {
                return;
            }
            // The target is copied before the frame is switched, so the current target carries
            // over to the newly picked frame.
            IxTarget target = (targetEditor.Target != null) ? (IxTarget)targetEditor.Target.Copy(action.Vmsi()) : null;
            action.CurrentLinkType = LinkType.Frame;
            action.ReplacePath(YMIo(), frame);
            if (target != null)
            {
                action.ReplaceTarget(frame, target);
            }
        }

        protected override void UpdateEditors()
        {
            targetEditor.Target = GetCurrentTarget();
        }
    }
}
