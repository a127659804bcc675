using System;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Linq;
using System.Collections.Generic;
using PointD = global::Geometry.Vector2D;
using DiagramObjectPath = global::CF6.oFZ;

// Out half of IxEvaluator: members moved here from IxEvaluator.2.cs, and build A's engine steps
// written on build C (SetLocation, EvaluateTransition, SetSize, MoveWidget), because they wait on pieces
// the tree does not hold: the actions' evaluated values (IxSetPanelStateAction.NewState,
// IxMoveWidgetAction.GetDeltaLocation/GetWithThisDeltaLocation/GetAbsoluteLocation,
// IxSetWidgetSizeAction.GetSize/ShouldResizeChildren, which need build A's expression evaluator
// M1Np and text parser), build A's show/hide step v1c7 (EvaluateTransition), the evaluated SetSize
// (its anchor names are hidden strings in build A's closure ayl), the panel's fit-to-content step (DynamicPanel holds only the
// FitToContent flag; FitParentPanels and so SetLocation wait on it), the style's auto-fit/auto-grow
// accessors (GetStyle, AutoFit, AutoGrow), the layer's IsGroup test (PushPullSiblings; the
// push/pull chain stays together here), RaiseEvent (IxEvaluator.17.cs, behind MoveWidget), and
// the dispatcher's handlers that live in the out halves IxEvaluator.4.cs and Quaratia.interaction.cs.
namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        private void EvaluateAction(IxSetPanelStateAction action)
        {
            foreach (var path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                var panel = GetWidgetAtPath(path) as DynamicPanel;
                if (panel == null)
                    continue;
                var fullPath = ExtendTrap(action.GetActualPath(path));
                EvaluateTransition(fullPath, panel, () => action.NewState(path), action, path);
            }
        }

        /// <summary>
        /// Refits panels from the innermost outward after a widget changes. The walk stops at a
        /// repeater item or the top diagram, which are never refitted here.
        /// </summary>
        private void FitParentPanels(DiagramObjectPath path, DiagramObject widget)
        {
            // RemoveLastContext changes the path in place, so it works on a copy and the caller's
            // path is left alone.
            path = (DiagramObjectPath)path.Copy();
            var diagram = widget.M0TD();
            var state = diagram as yYd.cYx;

            while (state == null)
            {
                if (diagram is zYA.yYH)
                    return;
                if (!path.H0JO().Any())
                    return;

                RemoveLastContext(path, false);
                diagram = path.j0JW(TopDiagram).M0TD();
                state = diagram as yYd.cYx;
            }

            // The last path entry must name the panel itself so that the recursive call starts
            // from the panel's own diagram.
            var panel = state.j0gK();
            path.SetWidgetId(panel.EmsJ());

            using (EnterContext(path, false))
            {
                panel.FitToContent(false, true);
                // A panel that has grown may in turn overflow its own parent state, so fitting
                // repeats up the chain.
                FitParentPanels(path, panel);
            }
        }

        private void EvaluateAction(IxMoveWidgetAction action)
        {
            foreach (var path in action.DiagramObjectPaths)
            {
                t1Vk = true;
                var container = GetWidgetAtPath(path);

                if (container == null)
                    continue;

                var fullPath = ExtendTrap(action.GetActualPath(path));
                var moveType = action.GetMoveType(path);

                // Only Delta, Absolute and WithThis moves are applied. WithThis also needs a
                // reference location, or the widget is skipped.
                if (moveType != MoveBehavior.Delta && moveType != MoveBehavior.Absolute)
                {
                    if (moveType != MoveBehavior.WithThis || R1Iy == null)
                        continue;
                }

                SetLocation(fullPath, container,
                            () => moveType == MoveBehavior.Delta ? action.GetDeltaLocation(path) + container.Location :
                                  moveType == MoveBehavior.WithThis ? R1Iy.Value + action.GetWithThisDeltaLocation(path).GetValueOrDefault() :
                                  action.GetAbsoluteLocation(path),
                            moveType == MoveBehavior.Location);
            }
        }

        private void EvaluateAction(IxSetWidgetSizeAction action)
        {
            foreach (var widgetMovement in action.DiagramObjectPaths)
            {
                var path = widgetMovement;
                t1Vk = true;
                var widget = GetWidgetAtPath(path);
                if (widget == null)
                    continue;
                var fullPath = ExtendTrap(action.GetActualPath(path));
                SetSize(fullPath, widget, () => action.GetSize(path), action.ShouldResizeChildren(path));
            }
        }

        /// <summary>Runs a matched case: its actions in order.</summary>
        private void EvaluateCase(IxCase ixCase)
        {
            foreach (var action in ixCase.IxActions())
                EvaluateAction(action);
        }

        /// <summary>
        /// Hands each action to its handler by type (build A switched on type names). An action
        /// with no handler here sets t1Vk so the caller can tell that some action was not handled.
        /// </summary>
        private void EvaluateAction(IxAction action)
        {
            switch (action)
            {
                case IxScrollToWidgetAction a: EvaluateAction(a); break;
                case IxSetPanelStateAction a: EvaluateAction(a); break;
                case IxMoveWidgetAction a: EvaluateAction(a); break;
                case IxSetPanelOrderAction a: EvaluateAction(a); break;
                case IxSetWidgetSizeAction a: EvaluateAction(a); break;
                case IxSetItemsPerRepeaterPageAction a: IxSetItemsPerRepeaterPageAction(a); break;
                case IxAddItemsToDataSetAction a: IxAddItemsToDataSetAction(a); break;
                case IxModifyDataSetEditItemsAction a: IxModifyDataSetEditAction(a); break;
                case IxDeleteItemsFromDataSetAction a: IxDeleteItemsFromDataSetAction(a); break;
                case IxUpdateItemsInDataSetAction a: IxUpdateItemsInDataSetAction(a); break;
                case IxFireEventsAction a: IxFireEventsAction(a); break;
                case IxSetAdaptiveViewAction a: action_SetAdaptiveView(a); break;
                case IxSetImageAction a: ApplyImageEvent(a); break;
                case IxExpandCollapseTreeAction a: ApplyExpandCollapseTreeEvent(a); break;
                case IxSetOpacityAction a: ApplySetOpacityEvent(a); break;
                case IxExprAction a: ApplyExprEvent(a); break;
                case IxAddSortToRepeaterAction a: ApplyAddSortEvent(a); break;
                case IxRemoveSortFromRepeaterAction a: ApplyRemoveSortEvent(a); break;
                case IxAddFilterToRepeaterAction a: ApplyAddFilterEvent(a); break;
                case IxRemoveFilterFromRepeaterAction a: ApplyRemoveFilterEvent(a); break;
                case IxSetRepeaterToPageAction a: ApplySetRepeaterToPageEvent(a); break;
                default: t1Vk = true; break;
            }
        }

        private static bool IsLockedVertically(object a)
        {
            var style = ((DiagramObject)a).GetStyle();
            return style.GetAutoFitHeight() != AutoFit.None ||
                   style.GetAutoGrowHeight() != AutoGrow.None;
        }

        private static bool IsLockedHorizontally(object a)
        {
            var style = ((DiagramObject)a).GetStyle();
            return style.IsAutoFitWidth() ||
                   style.IsAutoGrowWidth();
        }

        private void PushPullWidgets(DynamicPanel panel, int oldState, int newState, bool fromHidden, bool vertical, DiagramObjectPath path)
        {
            var oldSize = panel.GetPanelSize(oldState, true, false);
            // A panel shown from hidden took no room along the push axis before, so siblings move
            // by its full new size.
            if (fromHidden)
                oldSize = vertical ? new SizeD(oldSize.Width, 0d) : new SizeD(0d, oldSize.Height);

            var newSize = panel.GetPanelSize(newState, true, false);
            PushPullSiblings(panel, oldSize, newSize, panel.Location, vertical, path);
        }

        /// <summary>
        /// Siblings that start at or after the widget's old far edge and overlap its band on the
        /// other axis are moved by the size change. With Y 100, old height 50 and new height 80,
        /// the edge is 150 and the change is +30.
        /// </summary>
        private void PushPullSiblings(DiagramObject widget, SizeD oldSize, SizeD newSize, PointD location, bool vertical, DiagramObjectPath path)
        {
            if (oldSize == newSize)
                return;

            var edge = vertical ? location.Y + oldSize.Height : location.X + oldSize.Width;
            var start = vertical ? location.X : location.Y;
            // The band uses the wider of the two sizes so that widgets beside either the old or
            // the new extent are caught.
            var extent = vertical ? Math.Max(oldSize.Width, newSize.Width) : Math.Max(oldSize.Height, newSize.Height);
            var change = vertical ? newSize.Height - oldSize.Height : newSize.Width - oldSize.Width;

            var diagram = widget.M0TD();
            var layer = widget.X0TH();
            var contextPath = (DiagramObjectPath)path.Copy();
            var isRoot = IsPushPullRoot(diagram, contextPath);

            // Group layers are climbed through to reach the layer or diagram that holds the
            // siblings. A non-group layer ends the climb and its objects are used.
            while (layer != null || !isRoot)
            {
                if (layer != null)
                {
                    if (!layer.IsGroup())
                        break;
                    layer = layer.X0TH();
                    continue;
                }

                // Climbing out of a non-root context moves edge and band into the container's
                // coordinates by adding the container's offset.
                var container = RemoveLastContext(contextPath, false).j0JW(TopDiagram);
                edge += vertical ? container.Y : container.X;
                start += vertical ? container.X : container.Y;
                diagram = container.M0TD();
                isRoot = IsPushPullRoot(diagram, contextPath);
            }

            var info = new PushPullInfo(vertical, edge, change, start, start + extent, path);
            IEnumerable<DiagramObject> items = layer != null ? layer.DiagramObjects : diagram.DiagramObjects.Cast<DiagramObject>();

            using (EnterContext(contextPath, true))
                PushPullItems(items, contextPath, info);
        }

        /// <summary>
        /// Moves the widget to (to) or by the evaluated location in each scope the path names (build
        /// A's Move with its closure ayf in IxEvaluator.15.cs). A layer moves its children one by
        /// one and raises OnMove once for itself; the enclosing panels are refitted at the end.
        /// </summary>
        private void SetLocation(DiagramObjectPath path, DiagramObject obj, Func<PointD?> eval, bool to)
        {
            Visit(() =>
            {
                var newMove = eval();
                if (!newMove.HasValue)
                    return;
                var move = newMove.Value;
                if (obj is Layer layer)
                {
                    // For an absolute target the layer's own location is subtracted, turning it
                    // into a relative delta that is then applied to every child.
                    if (to)
                        move = move - layer.Location;
                    foreach (var child in layer.GetNestedObjects(false))
                        MoveWidget(path, child, move, false, true);
                    var oldMove = R1Iy;
                    R1Iy = move;
                    using (new Quaratia.Utils.DisposableAction(delegate { R1Iy = oldMove; }, null))
                        RaiseEvent(obj, path, Quaratia.Constants.IxEventType.OnMove);
                }
                else
                {
                    MoveWidget(path, obj, move, to, true);
                }
                FitParentPanels(path, obj);
            }, path);
        }

        /// <summary>
        /// Sets the panel to the evaluated state in each scope the path names (build A's
        /// SetPanelState with its closure ayj in IxEvaluator.15.cs). An index out of range cancels
        /// the action. Showing the panel (ShowWhenSet) waits on build A's show/hide step v1c7,
        /// which the tree lacks.
        /// </summary>
        private void EvaluateTransition(DiagramObjectPath path, DynamicPanel panel, Func<int> eval, IxSetPanelStateAction info, DiagramObjectPath key)
        {
            Visit(() =>
            {
                var newIndex = eval();
                if (newIndex < 0 || newIndex >= panel.NumberOfPanelStates)
                    return;
                var oldIndex = panel.CurrentPanelIndex;
                var changed = newIndex != oldIndex;
                if (changed)
                {
                    panel.CurrentPanelIndex = newIndex;
                    RaiseEvent(panel, path, Quaratia.Constants.IxEventType.OnPanelStateChange);
                }
                var visible = panel.Visible;
                // Only applies when the action asks for it for this key and the panel is hidden.
                var applied = info.ShowWhenSet(key) ? !visible : false;
                if (applied)
                    v1c7(path, panel, true);
                var needsUpdate = applied;
                // When the panel fits its content, switching state can change its size, so the
                // panel is resized only when the two states' sizes differ.
                if (changed && panel.FitToContent)
                {
                    var newSize = panel.GetPanelSize(newIndex, true, false);
                    if (newSize != panel.GetPanelSize(oldIndex, true, false))
                    {
                        SetSize(path, panel, newSize, true);
                        needsUpdate = needsUpdate | visible;
                    }
                }
                if (!needsUpdate)
                    return;
                FitParentPanels(path, panel);
                if (info.Compress(key))
                    PushPullWidgets(panel, oldIndex, newIndex, applied, info.Vertical(key), path);
            }, path);
        }

        /// <summary>Build A's SetSize(path, obj, size, broadcast) on C's objects.</summary>
        private void SetSize(DiagramObjectPath path, YJv.oJ2 obj, SizeD size, bool broadcast = true)
        {
            obj.G0hG(size, false, true);
            (obj as TextRectObject)?.UpdateRect(false);
            if (broadcast)
                RaiseEvent(obj, path, Quaratia.Constants.IxEventType.OnResize);
        }

        private static bool IsPushPullRoot(object diagram, object path)
        {
            if (diagram is yYd.cYx || diagram is zYA.yYH)
                return true;

            return !((DiagramObjectPath)path).H0JO().Any();
        }

        /// <summary>
        /// Masters and layers are always descended into whatever their position, because their
        /// children may lie inside the band. Only plain widgets are tested and moved.
        /// </summary>
        private void PushPullItems(IEnumerable<DiagramObject> items, DiagramObjectPath path, PushPullInfo info)
        {
            foreach (var item in items)
            {
                path.SetWidgetId(item.EmsJ());
                // The widget whose size changed is never pushed by itself.
                if (info.Path.q0Jy(path))
                    continue;

                var master = item as ReferenceDiagramObject;
                var layer = item as Layer;
                var affected = info.Vertical
                    ? item.Y >= info.Edge && item.X < info.End && item.Right > info.Start
                    : item.X >= info.Edge && item.Y < info.End && item.Bottom > info.Start;

                if (master == null && layer == null && !affected)
                    continue;

                var itemPath = (DiagramObjectPath)path.Copy();
                if (master != null)
                {
                    itemPath.F0Ja().Add(master.EmsJ());
                    itemPath.H0JO().Add(master.EmsJ());

                    // Edge and band are shifted into the master's local coordinates before its
                    // objects are tested.
                    var edge = info.Edge - (info.Vertical ? master.Y : master.X);
                    var offset = info.Vertical ? master.X : master.Y;
                    var innerInfo = new PushPullInfo(info.Vertical, edge, info.Change, info.Start - offset, info.End - offset, info.Path);

                    using (PushItem(master.EmsJ(), null))
                        PushPullItems(master.Diagram.DiagramObjects.Cast<DiagramObject>(), itemPath, innerInfo);

                    // The master GUID is removed again because the same path object is reused for
                    // the next item.
                    itemPath.F0Ja().Remove(master.EmsJ());
                    itemPath.H0JO().Remove(master.EmsJ());
                }
                else if (layer != null)
                {
                    PushPullItems(layer.DiagramObjects, itemPath, info);
                }
                else
                {
                    var delta = info.Vertical ? new PointD(0d, info.Change) : new PointD(info.Change, 0d);
                    MoveWidget(itemPath, item, delta, false, true);
                }
            }
        }

        private void MoveWidget(CF6.oFZ path, YJv.oJ2 obj, global::Geometry.Vector2D location, bool to, bool broadcast = true)
        {
            // Delta is the offset actually applied. Moving to (50,40) from (30,10) gives (20,30);
            // a relative move is its own delta.
            global::Geometry.Vector2D delta = to ? location - obj.Location : location;
            obj.q0h3(to ? location : obj.Location + location, false, true);
            if (!broadcast)
                return;
            // R1Iy holds the delta only while OnMove handlers run and is restored afterwards, so
            // nested moves see their own delta.
            global::Geometry.Vector2D? oldMove = R1Iy;
            R1Iy = delta;
            using (new Quaratia.Utils.DisposableAction(delegate { R1Iy = oldMove; }, null))
                RaiseEvent(obj, path, Quaratia.Constants.IxEventType.OnMove);
        }
    }
}
