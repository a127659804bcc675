/*
 * Represents a single fired event as a row inside a fire-events action in the interaction tree,
 * using EventId as both its identity and its key in the tree's shared expansion state. The row's
 * data is the owning FireEventsActionNode, which supplies the action, enabled state, marking and
 * deletion. Its height comes from the editor when one is live or the row is expanded. Otherwise it
 * is measured once from the action's display text and cached.
 */
using Quaratia.DocumentModel.Interaction;
using System;

namespace Quaratia
{
    public class FireEventContainerNode : FidelityActionFidelityNode<ActionTreeItem>
    {
        private Guid _eventId;
        /// <summary>
        /// Filled only on GetHeight's measuring path and never cleared in this class. Once set,
        /// later collapsed-row height requests return it without re-measuring, even if the tree
        /// width changes.
        /// </summary>
        public double? CachedHeight;

        public override Guid ID
        {
            get { return EventId; }
        }

        public override TreeExpansionState ExpansionState
        {
            get { return Tree.ExpansionState; }
        }

        public override bool IsExpanded
        {
            get { return ExpansionState.IsExpanded(EventId); }
        }

        public FireEventsActionNode ActionNode
        {
            // Data is expected to be the owning FireEventsActionNode. The cast through object
            // throws if it is anything else.
            get { return (FireEventsActionNode)(object)Data; }
        }

        public Quaratia.DocumentModel.Interaction.IxAction Action
        {
            get
            {
                return ActionNode.Action;
            }
        }

        public int TopPadding
        {
            get { return 4; }
        }

        public int BottomPadding
        {
            get { return 3; }
        }

        public int VerticalPadding
        {
            // 4 + 3 = 7 pixels, added to the measured text height in GetHeight.
            get { return TopPadding + BottomPadding; }
        }

        public System.Guid EventId
        {
            get { return _eventId; }
            set { _eventId = value; }
        }

        public override int Indent
        {
            get { return 3; }
        }

        public FireEventContainerNode()
        {
            SetIsItem(false);
            Expandable(false);
            ExtrapolateEnabled(true);
            HasEditor(true);
        }

        public override string Key
        {
            get { return "FIRE_EVENT"; }
            set { base.Key = value; }
        }

        /// <summary>
        /// Read-only rows and requests that match the current state return early, so no editor
        /// refresh or layout invalidation happens for them.
        /// </summary>
        public override void SetExpanded(bool expanded, bool animate = false)
        {
            if (IsReadOnly)
            {
                return;
            }
            if (expanded == IsExpanded)
            {
                return;
            }
            if (expanded)
            {
                Tree.SetActive(true);
            }
            // Expansion is recorded against EventId in the tree-wide state, so it is tied to the
            // event rather than to this node instance.
            Tree.ExpansionState.SetExpanded(EventId, expanded, animate);
            if (Editor != null && !Editor.IsDisposed)
            {
                Editor.UpdateContent();
                Editor.Refresh();
                Editor.Focus();
                if (Editor.Host != null)
                {
                    Editor.Host.UpdateLayout();
                }
            }
            View.InvalidateLayout(false);
        }

        public override NodeEditor GetEditor()
        {
            // A disposed editor is replaced rather than reused. An existing live one is only
            // refreshed.
            if (Editor == null || Editor.IsDisposed)
            {
                SetEditor(new FireEventEditor(this));
            }
            else
            {
                Editor.Refresh();
            }
            return Editor;
        }

        public override double GetHeight()
        {
            if (Editor != null && !Editor.IsDisposed)
            {
                return Editor.Height;
            }
            if (IsExpanded)
            {
                // GetEditor guarantees a live editor here, so its height is read directly.
                GetEditor();
                return Editor.Height;
            }
            if (CachedHeight.HasValue)
            {
                return CachedHeight.Value;
            }
            (string, string, string) info = Action.GetDisplayInfo(EventId);
            string text = string.Concat(Quaratia.DocumentModel.Interaction.IxAction.RemoveDisplayInfoMarkup(info.Item1), "DISPLAY_INFO_SEPARATOR", info.Item2);
            double width = Tree.Width;
            int leftMargin = 27;
            int iconWidth = ActionNode.GetParentNode().IsCompact ? 8 : 16;
            // With a tree width of 300, a non-compact parent leaves 300 − (27 + 16 + 15) = 242 for
            // text, and a compact parent leaves 250.
            double textWidth = width - (leftMargin + iconWidth + 15);
            TextSize size = RichTextMeasurer.Measure(text, TreeNodeStyles<ActionTreeItem>.GetTextStyle(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, textWidth, true);
            // The row is never shorter than 23 before extra height. A 12-pixel text height gives
            // 12 + 7 = 19, which is raised to 23.
            double height = Quaratia.Platform.MathUtil.Max(size.Height + VerticalPadding, 23d) + GetExtraHeight();
            CachedHeight = height;
            return height;
        }

        public override bool ShowsEnabledState
        {
            get
            {
                // Shown only when the row is editable and both this node and the owning action
                // node are enabled.
                if (IsReadOnly)
                {
                    return false;
                }
                if (IsEnabled)
                {
                    return ActionNode.IsEnabled;
                }
                return false;
            }
        }

        public override int EnabledStateLevel
        {
            get
            {
                if (!ShowsEnabledState)
                {
                    return 0;
                }
                return ActionLevels.GetLevel((ActionDocumentItem)(object)ActionNode.Data);
            }
        }

        public bool IsMarked
        {
            get { return ActionNode.IsMarked; }
        }

        /// <summary>
        /// Casts the current Editor to FireEventEditor, so an editor must already exist, for
        /// example through GetEditor.
        /// </summary>
        public void SwitchToExtrapolatePanel()
        {
            ((FireEventEditor)(object)Editor).EventPicker.Open();
        }

        public override void Delete()
        {
            // Deletion goes through the owning action node, passing just this row's event id.
            ActionNode.DeleteEvents(new Guid[]
            {
                ID
            });
        }
    }
}
