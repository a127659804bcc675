/*
 * Edits a link-frame action, with the Target property choosing which target the widget list shows:
 * the action's single target, or, for a child frame, the target mapped to the selected frame.
 * UpdateEditors pushes that target into the widget list. UpdateTargets rewrites the action's path
 * when a new frame is picked and carries the list's current target over to it. ActionChanged
 * refreshes the special widgets of the widget tree, and Dispose unhooks that handler.
 */
using Quaratia.Platform;
using Quaratia.UI.PlatformLayoutEngine;
using Quaratia.DocumentModel.Interaction;
using System;
using Quaratia.UI.DocumentModel;
using WidgetPath = global::CF6.oFZ;

#pragma warning disable 1591

namespace Quaratia.UI.FDInteractions
{
    internal class LinkFrameActionPropertiesEditor : CommonPropertiesEditor
    {
        private readonly IxLinkFrameAction _action;
        private readonly WidgetList _widgetList;

        protected void ActionChanged(object sender, EventArgs e)
        {
            GetWidgetTree().SetSpecialWidgets(_action.SpecialWidgets);
        }

        public override void Dispose()
        {
            // Unsubscribes before base disposal so later action changes no longer reach this
            // editor's widget tree.
            if (_action != null) _action.ActionChanged -= ActionChanged;

            base.Dispose();
        }

        private IxTarget Target
        {
            get
            {
                // For a child frame there is no target until a non-empty frame is selected.
                if (_action.IsChildFrame)
                {
                    if ((SelectedFrame == null) || SelectedFrame.IsEmpty)
                        return null;

                    return _action.FrameToTarget[SelectedFrame];
                }

                return _action.Target;
            }
        }

        protected override void UpdateTargets(WidgetPath a, bool b)
        {
            if (a == null)
                return;

            // A path whose d0J3() equals u0Jr is handled by switching to the parent frame, and the
            // stored path and target are left as they are.
            if (a.d0J3() == WidgetPath.u0Jr)
            {
                _action.SwitchToParentFrame();
                return;
            }

            // Picking the child frame that is already selected changes nothing.
            if (_action.IsChildFrame && a == SelectedFrame)
                return;

            // The list's target is copied before ReplacePath and attached to the new path a
            // afterwards. When the list has no target, only the link type and path change.
            var target = (IxTarget)_widgetList.Target?.Copy(_action.Vmsi());
            _action.CurrentLinkType = LinkType.Frame;
            _action.ReplacePath(SelectedFrame, a);

            if (target != null)
                _action.ReplaceTarget(a, target);
        }

        protected override void UpdateEditors()
        {
            _widgetList.Target = Target;
        }

        /// <summary>
        /// c must be both a TreeNode&lt;InteractionItem&gt; and an ActionNode, and a must be a
        /// DiagramObject, or the casts throw. Both the document and the parent node come from c's
        /// parent.
        /// </summary>
        public static IActionEditorContext CreateEditorContext(object a, object b, object c)
        {
            var context = new ActionEditorContext();
            context.SetDocument(((TreeNode<InteractionItem>)c).GetParent().GetDocument());
            context.DiagramObject = (DiagramObject)a;
            context.Action = ((ActionNode)c).GetAction();
            context.SetParentNode(((TreeNode<InteractionItem>)c).GetParent());
            return context;
        }
    }
}
