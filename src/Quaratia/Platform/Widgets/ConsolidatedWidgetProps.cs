/*
 * Lays a control's widgets into a group in Precedence order and decides which to show. Arrange
 * filters each widget through Exists unless the state shows all, inserts missing ones at a running
 * index, adjusts the bounds of the first and last children, and sets host visibility. It returns
 * the first inserted widget whose key matches cj86. Exists keeps some types always, keeps others
 * based on the state's props or part text, and otherwise searches the widget tree for content.
 */
using System;
using System.Linq;
using Quaratia.Localization;
using StringUtil = global::MelsaVan.StringExtensions;

namespace Quaratia.Platform.Widgets
{
    public partial class ConsolidatedWidgetProps : ModernWidgetProps, Modern.IHasIntrinsicDefaultValues, Modern.RequirementsLogic.ISetProvider
    {
        private Konvas.Widget Arrange(ControlState state, ref Konvas.Group group)
        {
            Konvas.Widget selected = null;
            // Key of the most recently inserted widget; later sets the last child's fourth bound
            // component.
            var lastType = WidgetSpecificProps.None;
            // Captured before inserts so the old head can be told apart from the new tail
            // afterwards.
            var first = group.FirstOrDefault();
            var allShown = true;
            var index = 0;

            // The index advances on widgets already in the group as well as on new ones. With two
            // widgets already present and one new, the new one goes in at index 2, after them.
            foreach (var prop in state.GetWidgets().OrderBy(x => Precedence(x)))
            {
                // allShown is cleared only here. When the state shows all, nothing is filtered and
                // allShown stays true.
                if (!state.ShowsAll() && !Exists(prop.Value, prop.Key, state))
                {
                    allShown = false;
                    continue;
                }

                if (group.Contains(prop.Value))
                {
                    index++;
                    continue;
                }

                if (prop.Key == WidgetSpecificProps.HasIxStyle)
                {
                    prop.Value.SetBounds(new Geom.Rect(0d, 0d));
                }
                else
                {
                    prop.Value.SetBounds(new Geom.Rect(15d, 0d));
                }

                group.Insert(index, prop.Value, true);
                index++;
                lastType = prop.Key;

                // Only the first matching widget inserted in this pass is picked. One that was
                // already in the group is never selected.
                if (cj86.HasValue && selected == null && prop.Key == cj86.Value)
                {
                    selected = prop.Value;
                }
            }

            var children = group.GetChildren();
            if (children.Any())
            {
                var last = children.Last();
                // Skipped when the tail is still the original first child, for example a group
                // holding a single child, so one widget never gets both adjustments.
                if (!ReferenceEquals(last, first))
                {
                    var lastBounds = last.GetBounds();
                    last.SetBounds(new Geom.Rect(
                        lastBounds.Left,
                        lastBounds.Top,
                        lastBounds.Right,
                        lastType != WidgetSpecificProps.HasIxStyle ? 13 : 11));

                    if (first != null)
                    {
                        var firstBounds = first.GetBounds();
                        first.SetBounds(new Geom.Rect(firstBounds.Left, firstBounds.Top, firstBounds.Right, 0d));
                    }
                }
            }

            // The host is hidden only when the state does not show all and no widget was filtered
            // out. If the state shows all, or any widget was skipped, the host is visible.
            state.GetHost().Visible = allShown ? state.ShowsAll() : true;
            return selected;
        }

        private bool Exists(Konvas.Widget widget, WidgetSpecificProps type, ControlState state)
        {
            // These six types count as present without looking at their content.
            if (type == WidgetSpecificProps.InputType)
            {
                return true;
            }

            if (type == WidgetSpecificProps.AssignRadio)
            {
                return true;
            }

            if (type == WidgetSpecificProps.Hint)
            {
                return true;
            }

            if (type == WidgetSpecificProps.Propagate)
            {
                return true;
            }

            if (type == WidgetSpecificProps.IsolateRadioButtons)
            {
                return true;
            }

            if (type == WidgetSpecificProps.IsolateSelectionButtons)
            {
                return true;
            }

            if (type == WidgetSpecificProps.ShapeReferencePage)
            {
                // Returns directly without searching children; this assumes part 1 is a Label.
                return !StringUtil.IsEmpty(((Topia.Widgets.Label)widget.GetPart(1)).Text);
            }

            if (type == WidgetSpecificProps.AssignSubmit)
            {
                // The widget is kept when part 1's text differs from the translated table entry.
                return ((Topia.Widgets.Control)widget.GetPart(1)).Text != Localizer.Translate(StringTable.Get(87350));
            }

            if (type == WidgetSpecificProps.Selected)
            {
                // For Selected, Disable and Tooltip, a prop match keeps the widget. Without one,
                // the code falls through to the content checks below.
                if (state.GetProps().Contains(StringTable.Get(16738)) ||
                    state.GetProps().Contains(StringTable.Get(16672)))
                {
                    return true;
                }
            }

            if (type == WidgetSpecificProps.Disable)
            {
                if (state.GetProps().Contains(StringTable.Get(16738)) ||
                    state.GetProps().Contains(StringTable.Get(16672)) ||
                    state.GetProps().Contains(StringTable.Get(16166)) ||
                    state.GetProps().Contains(StringTable.Get(16798)) ||
                    state.GetProps().Contains(StringTable.Get(16612)) ||
                    state.GetProps().Contains(StringTable.Get(16554)))
                {
                    return true;
                }
            }

            if (type == WidgetSpecificProps.Tooltip)
            {
                if (state.GetProps().Contains(StringTable.Get(16288)))
                {
                    return true;
                }
            }

            if (widget is Topia.Widgets.TextArea area && !StringUtil.IsEmpty(area.Text))
            {
                return true;
            }

            if (widget is Topia.Widgets.Checkbox checkbox && checkbox.Selected)
            {
                return true;
            }

            // A text box needs both non-empty text and at least one item.
            if (widget is Topia.Widgets.TextBox box && !StringUtil.IsEmpty(box.Text) && box.GetItemCount() != 0)
            {
                return true;
            }

            if (widget is Topia.Widgets.Image)
            {
                return true;
            }

            // Depth-first search: one matching descendant anywhere makes the whole widget count.
            foreach (var child in widget.GetChildren())
            {
                if (Exists(child, type, state))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Passes Rebuild and Qj8x to Batch.Step and hands its disposable back to the caller.
        /// </summary>
        private IDisposable StartCallback() => Batch.Step(Rebuild, Qj8x);
    }
}
