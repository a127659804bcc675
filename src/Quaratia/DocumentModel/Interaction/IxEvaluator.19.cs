using System;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Linq;
using System.Collections.Generic;
using PointD = global::Geometry.Vector2D;
using DiagramObjectPath = global::CF6.oFZ;

// Out half of IxEvaluator: members moved here from IxEvaluator.2.cs, and build A's engine steps
// written on build C (SetLocation, SetSize, MoveWidget, and the value resolvers of build A's
// IxEvaluator.14.cs: ResolvePanelStateIndex, ResolveMovePosition). The members that wait on pieces the
// tree does not hold (the evaluated SetSize, build A's show/hide step v1c7, the layer's IsGroup test)
// moved on to IxEvaluator.22.cs; the dispatcher's handlers live in the out halves IxEvaluator.4.cs
// and Quaratia.interaction.cs.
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
                EvaluateTransition(fullPath, panel, () => ResolvePanelStateIndex(action, path, panel, fullPath), action, path);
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
                // Only a fit-to-content panel is refitted, to its current state's content.
                if (panel.FitToContent)
                    panel.G0hG(panel.GetPanelSize(panel.CurrentPanelIndex), false, true);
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

                // Delta and WithThis give an offset; only Absolute moves to the evaluated point.
                SetLocation(fullPath, container, () => ResolveMovePosition(action, path, moveType, container, fullPath), moveType == MoveBehavior.Absolute);
            }
        }

        /// <summary>
        /// The state index the action sets on the panel (build A's twin in IxEvaluator.14.cs); -1
        /// when no state fits, which cancels the action.
        /// </summary>
        private int ResolvePanelStateIndex(IxSetPanelStateAction action, DiagramObjectPath path, DynamicPanel panel, DiagramObjectPath fullPath)
        {
            int current = panel.CurrentPanelIndex;
            int max = panel.NumberOfPanelStates;
            int idx = -1;
            string val = null;
            switch (action.GetSetStateType(path))
            {
                case SetStateType.Diagram:
                    idx = panel.GetPanelStateDiagramIndex(action.DestinationStateGuid(path));
                    if (idx == -1)
                        Error();
                    break;
                case SetStateType.Next:
                    idx = current + 1;
                    // Past the last state LoopSubPanels wraps to the first state, else it stays on the last.
                    if (idx >= max)
                        idx = action.LoopSubPanels(path) ? 0 : max - 1;
                    break;
                case SetStateType.Previous:
                    idx = current - 1;
                    if (idx < 0)
                        idx = action.LoopSubPanels(path) ? max - 1 : 0;
                    break;
                case SetStateType.Value:
                    using (m1g7(panel, fullPath))
                        val = Evaluate(action.StateValueExpression(path));
                    // W1Va is raised during evaluation and is cleared here so it does not leak
                    // into later actions.
                    if (W1Va)
                    {
                        W1Va = false;
                        break;
                    }
                    // A number is read as a 1-based state position, so "1" selects index 0; any
                    // other value is looked up as a state name.
                    if (int.TryParse(val, out idx) && idx > 0 && idx <= max)
                    {
                        idx = idx - 1;
                    }
                    else
                    {
                        var diagrams = panel.PanelDiagrams.ToList();
                        idx = diagrams.FindIndex(d => d.Name == val);
                    }
                    break;
                case SetStateType.Current:
                    idx = current;
                    break;
            }
            return idx;
        }

        /// <summary>
        /// The point the action moves the widget to or by (build A's twin in IxEvaluator.14.cs).
        /// An empty coordinate keeps the widget's own one, or no movement on that axis for Delta;
        /// one that is not a number gives no point.
        /// </summary>
        private PointD? ResolveMovePosition(IxMoveWidgetAction action, DiagramObjectPath path, MoveBehavior moveType, DiagramObject obj, DiagramObjectPath fullPath)
        {
            if (moveType == MoveBehavior.WithThis)
                return R1Iy.Value;
            double x, y;
            using (m1g7(obj, fullPath))
            {
                string text = Evaluate(action.XValue(path)).Trim();
                if (text == "")
                    x = moveType != MoveBehavior.Delta ? obj.X : 0d;
                else if (!double.TryParse(text, out x))
                    return null;
            }
            using (m1g7(obj, fullPath))
            {
                string text = Evaluate(action.YValue(path)).Trim();
                if (text == "")
                    y = moveType != MoveBehavior.Delta ? obj.Y : 0d;
                else if (!double.TryParse(text, out y))
                    return null;
            }
            return new PointD(x, y);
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
                case IxEnableDisableWidgetsAction a: EvaluateEnableDisable(a); break;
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
