/*
 * Connects a link-to-frame action to a target editor: the editor shows the target of the action or
 * of its current child frame, and picking a frame either returns to the parent frame or re-points
 * the action's path and carries a copy of the edited target onto the new frame. A static factory
 * builds a path node from a diagram object and an editor.
 */
using System;
using _s._imR;
using iGNY;
using Up1;

namespace zp9
{
    internal class mpR : fMD.nMI
    {
        private readonly Quaratia.DocumentModel.Interaction.IxLinkFrameAction action;

        private readonly upc targetEditor;

        protected void OnActionChanged(object sender, EventArgs e)
        {
            gG6N().MO9E(action.SpecialWidgets);
        }

        public override void Dispose()
        {
            if (action != null)
            {
                // Unsubscribing keeps the action from calling back into this disposed object.
                action.ActionChanged -= OnActionChanged;
            }

            base.Dispose();
        }

        private Quaratia.DocumentModel.Interaction.IxTarget CurrentTarget
        {
            get
            {
                // Without a child frame the action holds one target; otherwise each frame has its
                // own target.
                if (!action.IsChildFrame)
                {
                    return action.Target;
                }

                if (CGs7() == null || CGs7().jgcz())
                {
                    return null;
                }

                return action.FrameToTarget[CGs7()];
            }
        }

        protected override void MFjc(J9E.k9T frame, bool flag)
        {
            if (frame == null)
            {
                return;
            }

            // A frame for which GgI4() is true only switches the action to its parent frame.
            if (frame.GgI4())
            {
                action.SwitchToParentFrame();
                return;
            }

            // Picking the child frame that is already current changes nothing.
            if (action.IsChildFrame && CGs7() == frame)
            {
                return;
            }

            Quaratia.DocumentModel.Interaction.IxTarget source = targetEditor.Target;
            // The copy is taken before ReplacePath so the edited target can be attached to the new
            // frame.
            Quaratia.DocumentModel.Interaction.IxTarget target = (source == null) ? null : (Quaratia.DocumentModel.Interaction.IxTarget)source.Copy(action.TngZ());
            action.CurrentLinkType = Quaratia.DocumentModel.Interaction.LinkType.Frame;
            action.ReplacePath(CGs7(), frame);
            if (target != null)
            {
                action.ReplaceTarget(frame, target);
            }
        }

        protected override void UpdateEditors()
        {
            targetEditor.Target = CurrentTarget;
        }

        public static jVJ.OVo DGQB(object diagramObject, object state, object editor)
        {
            tkB.ActionPathNode item = new tkB.ActionPathNode();
            // The editor must support both casts, or the casts throw InvalidCastException.
            item.qOsU(((dMM.GMP<OZk.tZA>)editor).nGAY().KOxR());
            item.DiagramObject = (Nrec.ereL)diagramObject;
            item.Action = ((cMl.EMj)editor).fG97();
            item.SetTree(((dMM.GMP<OZk.tZA>)editor).nGAY());
            return item;
        }
    }
}
