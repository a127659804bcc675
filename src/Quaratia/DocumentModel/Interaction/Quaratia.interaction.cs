/*
 * Applies interaction actions to the widgets that an action's diagram object paths resolve to:
 * image states, tree expand and collapse, opacity, free expressions, and the sorting, filtering
 * and paging of repeaters. Each handler loops over the action's paths, looks up the widget with
 * GetWidgetAtPath, and skips paths that resolve to nothing. It then widens the action's actual
 * path with ExtendTrap and applies the change there. The repeater handlers keep sort lists in I1I1
 * and filter lists in r1IU, both keyed by that extended path. They ignore the repeater that i1V0
 * holds and finish each change with EvalDelayed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        /// <summary>
        /// Paths that resolve to nothing or to a non-ImageBox widget are skipped. For every
        /// ImageBox, all five style states are set in turn.
        /// </summary>
        private void ApplyImageEvent(IxSetImageAction action)
        {
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                ImageBox imageBox;
                imageBox = this.GetWidgetAtPath(path) as ImageBox;
                if (imageBox == null)
                {
                    continue;
                }
                // The check runs before any state is set, so t1Vk is raised only when the box
                // already held an image in at least one state.
                if (IxStyleStates.All.Any(state => imageBox.HasImage(state)))
                {
                    t1Vk = true;
                }
                this.SetImageState(imageBox, path, action, IxStyleState.Normal);
                this.SetImageState(imageBox, path, action, IxStyleState.Disabled);
                this.SetImageState(imageBox, path, action, IxStyleState.Selected);
                this.SetImageState(imageBox, path, action, IxStyleState.MouseOver);
                this.SetImageState(imageBox, path, action, IxStyleState.MouseDown);
            }
        }

        /// <summary>
        /// The image is not loaded here. ApplyToImage receives a lambda that calls LoadStateImage
        /// for this state, so whether and when that load runs is up to ApplyToImage.
        /// </summary>
        private void SetImageState(DiagramObject obj, DiagramObjectPath path, IxSetImageAction action, IxStyleState state)
        {
            this.ApplyToImage(this.ExtendTrap(action.GetActualPath(path)), obj, state, () => this.LoadStateImage(obj, path, action, state));
        }

        /// <summary>
        /// A path that does not resolve to a TreeNodeObject raises t1Vk and is skipped. A resolved
        /// node is set to the action's expand state for that path, and t1Vk is left unchanged.
        /// </summary>
        private void ApplyExpandCollapseTreeEvent(IxExpandCollapseTreeAction action)
        {
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                TreeNodeObject obj = this.GetWidgetAtPath(path) as TreeNodeObject;
                if (obj == null)
                {
                    t1Vk = true;
                }
                if (obj != null)
                {
                    this.ApplyToTreeNode(this.ExtendTrap(action.GetActualPath(path)), obj, action.GetPathExpandState(path));
                }
            }
        }

        /// <summary>
        /// Expands or collapses the node in each scope the path names (build A's SetTreeNodeExpanded),
        /// then shows or hides its children the way build A's SetVisibility does: only expanded
        /// children are recursed into.
        /// </summary>
        private void ApplyToTreeNode(DiagramObjectPath path, TreeNodeObject node, bool expand)
        {
            // Recurses only below children that are expanded. For example, collapsing N with an
            // expanded child C hides C and C's children. If C is collapsed, only C is hidden, and
            // C's children keep their own Visible values.
            void SetChildrenVisible(TreeNodeObject parent)
            {
                foreach (TreeNodeObject child in parent.ChildNodes)
                {
                    child.Visible = expand;
                    if (child.IsExpanded)
                        SetChildrenVisible(child);
                }
            }
            Visit(() =>
            {
                node.IsExpanded = expand;
                SetChildrenVisible(node);
            }, path);
        }

        /// <summary>
        /// t1Vk is raised for every path, even when the widget is missing or the value fails to
        /// parse.
        /// </summary>
        private void ApplySetOpacityEvent(IxSetOpacityAction action)
        {
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                DiagramObject obj = this.GetWidgetAtPath(path);
                if (obj == null)
                {
                    continue;
                }
                double val;
                // The evaluated literal must parse as a double. If it does not, the path is
                // skipped and nothing is applied.
                if (double.TryParse(this.Evaluate(action.GetStringLiteral(path)), out val))
                {
                    this.DoApplyToOpacity(this.ExtendTrap(action.GetActualPath(path)), obj, val);
                }
            }
        }

        /// <summary>
        /// Evaluates the action's expression once for its side effects and discards the result. It
        /// does not touch any path or t1Vk.
        /// </summary>
        private void ApplyExprEvent(IxExprAction action)
        {
            this.Evaluate(action.Action);
        }

        /// <summary>
        /// Compares with == against i1V0. Each repeater handler skips the repeater for which this
        /// returns true.
        /// </summary>
        private bool IsActiveEvaluator(Repeater thisRepeater)
        {
            return this.i1V0 == thisRepeater;
        }

        private void ApplyAddSortEvent(IxAddSortToRepeaterAction action)
        {
            Repeater repeater;
            string label,
                                    name;
            SortType type;
            bool ascending,
                                    toggle,
                                    clear;
            List<Sort> sorts;
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                DiagramObjectPath repeaterPath = ExtendTrap(action.GetActualPath(path));
                // The direct cast throws for a widget that is not a Repeater, and a missing widget
                // gives null, which is skipped.
                repeater = (Repeater)this.GetWidgetAtPath(path);
                if (repeater == null)
                {
                    continue;
                }
                if (IsActiveEvaluator(repeater))
                {
                    continue;
                }
                // The sort list for a repeater path is created on first use, so later lookups
                // always find one.
                if (!this.I1I1.ContainsKey(repeaterPath))
                {
                    this.I1I1[repeaterPath] = new List<Sort>();
                }
                sorts = this.I1I1[repeaterPath];
                label = action.GetLabel(path);
                name = action.GetColumnName(path);
                type = action.GetSortType(path);
                ascending = action.GetAscending(path);
                toggle = action.GetToggle(path);
                clear = action.GetRemoveAllSorts(path);
                // Sorts are matched by their column name here, while the remove-sort action matches
                // by Type or Label instead.
                Sort sort = sorts.Find(s => s.Column == name);
                // A new sort takes the action's ascending flag, and toggle is ignored. An existing
                // sort is pulled out of the list and updated: toggle flips its current direction,
                // otherwise it takes the ascending flag.
                if (sort == null)
                {
                    sort = new Sort(label, name, type, ascending);
                }
                else
                {
                    sorts.Remove(sort);
                    sort.Type = type;
                    sort.Label = label;
                    if (toggle)
                        sort.Asc = !sort.Asc;
                    else
                        sort.Asc = ascending;
                }
                // Clearing happens after the matched sort was removed, so the updated sort ends up
                // alone. For example, with [A,B,C] and B updated: with clear the list becomes [B],
                // without clear it becomes [A,C,B].
                if (clear)
                {
                    sorts.Clear();
                }
                // Because a matching sort is always removed before it is re-added, this handler
                // keeps each column at most once and moves the latest one to the end.
                sorts.Add(sort);
                EvalDelayed(action, repeaterPath, repeater);
            }
        }

        private void ApplyRemoveSortEvent(IxRemoveSortFromRepeaterAction action)
        {
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                DiagramObjectPath name = ExtendTrap(action.GetActualPath(path));
                Repeater repeater = (Repeater)this.GetWidgetAtPath(path);
                if (repeater == null)
                {
                    continue;
                }
                if (IsActiveEvaluator(repeater))
                {
                    continue;
                }
                // If no sort list exists for this path, there is nothing to remove, and
                // EvalDelayed is not called.
                if (!this.I1I1.ContainsKey(name))
                {
                    continue;
                }
                List<Sort> sorts = this.I1I1[name];
                if (action.GetRemoveAll(path))
                {
                    sorts.Clear();
                }
                else
                {
                    // Every sort with the action's label goes (the action holds only a label).
                    sorts.RemoveAll(s => s.Label == action.GetLabel(path));
                }
                EvalDelayed(action, name, repeater);
            }
        }

        private void ApplyAddFilterEvent(IxAddFilterToRepeaterAction action)
        {
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                DiagramObjectPath name = ExtendTrap(action.GetActualPath(path));
                Repeater repeater = (Repeater)GetWidgetAtPath(path);
                if (repeater == null)
                {
                    continue;
                }
                if (IsActiveEvaluator(repeater))
                {
                    continue;
                }
                // The filter list is created on first use, like the sort lists in I1I1.
                if (!r1IU.ContainsKey(name))
                {
                    r1IU[name] = new List<Filter>();
                }
                List<Filter> filters = r1IU[name];
                bool replace = action.GetRemoveOtherFilters(path);
                // With replace set, the list is emptied first, so the new filter becomes the only
                // one for this repeater path.
                if (replace)
                {
                    filters.Clear();
                }
                // When the filters are replaced, the combo type is forced to Any, whatever the
                // action specifies. The s1VX.Peek() value is captured at the moment the filter is
                // added. The column is the filter's column name (not its query text).
                filters.Add(new Filter(action.GetLabel(path), s1VX.Peek(), action.GetFilter(path), action.GetUseCondition(path), action.GetCondition(path), action.GetColumnName(path), replace ? FilterComboType.Any : action.GetFilterComboType(path)));
                EvalDelayed(action, name, repeater);
            }
        }

        private void ApplyRemoveFilterEvent(IxRemoveFilterFromRepeaterAction action)
        {
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                DiagramObjectPath name = this.ExtendTrap(action.GetActualPath(path));
                Repeater repeater = (Repeater)this.GetWidgetAtPath(path);
                if (repeater == null)
                {
                    continue;
                }
                if (IsActiveEvaluator(repeater))
                {
                    continue;
                }

                // If no filter list exists for this path, nothing is removed, and EvalDelayed is
                // not called.
                if (!this.r1IU.ContainsKey(name))
                {
                    continue;
                }

                List<Filter> filters = this.r1IU[name];
                if (action.GetRemoveAll(path))
                {
                    filters.Clear();
                }
                else
                {
                    // The filter to remove is matched against each filter's Label, and every match
                    // is removed.
                    filters.RemoveAll(f => f.Label == action.GetFilterToRemove(path));
                }
                EvalDelayed(action, name, repeater);
            }
        }

        private void ApplySetRepeaterToPageEvent(IxSetRepeaterToPageAction action)
        {
            string page;
            int pageInt;
            Repeater repeater;
            foreach (DiagramObjectPath path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                repeater = GetWidgetAtPath(path) as Repeater;
                if (repeater == null)
                {
                    continue;
                }
                if (IsActiveEvaluator(repeater))
                {
                    continue;
                }
                // The page expression is evaluated in the repeater's scope (m1g7) with a null
                // path. The result is used only after that scope ends.
                using (m1g7(repeater, null))
                {
                    page = Evaluate(action.GetPageValue(path));
                }
                // The page must parse as an int. If it does not, the start page is left unchanged
                // and EvalDelayed is not called.
                if (int.TryParse(page, out pageInt))
                {
                    DiagramObjectPath name = ExtendTrap(action.GetActualPath(path));
                    SetStartPage(name, repeater, pageInt);
                    EvalDelayed(action, name, repeater);
                }
            }
        }
    }
}
