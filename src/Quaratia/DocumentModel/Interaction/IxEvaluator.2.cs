using System;
using Quaratia.DocumentModel.CompilationUnits;
using Quaratia.UnitFramework;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Linq;
using System.Collections.Generic;
using PointD = global::Geometry.Vector2D;
using RectangleD = gxqi.Qxqy;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        private void EvaluateAction(IxScrollToWidgetAction scrollToWidgetAction)
        {
            if (e1VP == null || scrollToWidgetAction.TargetWidgetPath == null || e1VP.ScaleToFit)
                return;

            var bottomRight = e1VP.Diagram.Bounds[Position.BottomRight];
            // Zoom converts the preview's pixel size into diagram units; at zoom 2 an 800-high
            // preview shows 400 units.
            var size = e1VP.Size / e1VP.Zoom;
            // EvaluatePath strips contexts from the path it is given, so it gets a copy and the
            // action's path stays whole.
            var targetLocation = EvaluatePath((DiagramObjectPath)scrollToWidgetAction.TargetWidgetPath.Copy());
            if (targetLocation != null)
            {
                // Pan is the negated scroll offset. The target is clamped between 0 and the last
                // position that still fills the preview: with a bottom of 2000 and 400 visible
                // units, max is 1600, so a target at 1800 gives PanY -1600.
                if (scrollToWidgetAction.Direction == Orientation.Vertical || scrollToWidgetAction.Direction == Orientation.Both)
                {
                    // If the diagram is shorter than the preview, max is negative and the outer
                    // Max keeps the pan at 0.
                    var max = bottomRight.Y - size.Height;
                    e1VP.PanY = -Math.Max(Math.Min(targetLocation.Value.Y, max), 0);
                }

                if (scrollToWidgetAction.Direction == Orientation.Horizontal || scrollToWidgetAction.Direction == Orientation.Both)
                {
                    var max = bottomRight.X - size.Width;
                    e1VP.PanX = -Math.Max(Math.Min(targetLocation.Value.X, max), 0);
                }
            }
        }

        /// <summary>
        /// Returns the widget's position in top-diagram coordinates, or null when the widget or any
        /// enclosing context cannot be resolved.
        /// </summary>
        private PointD? EvaluatePath(DiagramObjectPath path)
        {
            var widget = GetWidgetAtPath(path);
            if (widget == null)
                return null;

            var loc = widget.Location;
            var parent = widget.GetParent() as DynamicPanelState;
            var repeater = widget.GetParent() as RepeaterItemDiagram;

            // Each panel state or repeater item has its own origin, so the offset of every
            // enclosing panel or repeater is added while climbing out.
            while (parent != null || repeater != null)
            {
                if (parent != null)
                    widget = parent.GetPanel();
                else
                {
                    widget = repeater.Repeater;
                    loc += (double)(i1V0 != null ? O1VW : 0);
                }

                loc += widget.Location;

                parent = widget.GetParent() as DynamicPanelState;
                repeater = widget.GetParent() as RepeaterItemDiagram;
            }

            // Without context GUIDs the accumulated location is already absolute. Otherwise the
            // location of the enclosing context is resolved one level up and added.
            if (!path.H0JO().Any())
                return loc;

            var parentPanelPath = EvaluatePath(RemoveLastContext(path, false));
            if (parentPanelPath == null)
                return null;
            return parentPanelPath.Value + loc;
        }

        /// <summary>
        /// The widget an action path names: the path is put after the current context path
        /// (ExtendTrap) and looked up from the top diagram, into the masters on the way. Null when
        /// nothing there has the target id (a special target id names no widget here).
        /// </summary>
        private DiagramObject GetWidgetAtPath(DiagramObjectPath path)
        {
            return ExtendTrap(path).j0JW(TopDiagram) as DiagramObject;
        }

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
            var diagram = widget.OwningDiagram;
            var state = diagram as DynamicPanelState;

            while (state == null)
            {
                if (diagram is RepeaterItemDiagram)
                    return;
                if (!path.H0JO().Any())
                    return;

                RemoveLastContext(path, false);
                diagram = path.j0JW(TopDiagram).GetDiagram();
                state = diagram as DynamicPanelState;
            }

            // The last path entry must name the panel itself so that the recursive call starts
            // from the panel's own diagram.
            var panel = state.GetPanel();
            path.SetWidgetId(panel.EmsJ());

            using (EnterContext(path, false))
            {
                panel.FitToContent(false, true);
                // A panel that has grown may in turn overflow its own parent state, so fitting
                // repeats up the chain.
                FitParentPanels(path, panel);
            }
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

            var diagram = widget.OwningDiagram;
            var layer = widget.GetLayer();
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
                    layer = layer.GetLayer();
                    continue;
                }

                // Climbing out of a non-root context moves edge and band into the container's
                // coordinates by adding the container's offset.
                var container = RemoveLastContext(contextPath, false).j0JW(TopDiagram);
                edge += vertical ? container.Y : container.X;
                start += vertical ? container.X : container.Y;
                diagram = container.GetDiagram();
                isRoot = IsPushPullRoot(diagram, contextPath);
            }

            var info = new PushPullInfo(vertical, edge, change, start, start + extent, path);
            IEnumerable<DiagramObject> items = layer != null ? layer.DiagramObjects : diagram.GetDiagramObjects();

            using (EnterContext(contextPath, true))
                PushPullItems(items, contextPath, info);
        }

        private static bool IsPushPullRoot(object diagram, object path)
        {
            if (diagram is DynamicPanelState || diagram is RepeaterItemDiagram)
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

                    using (EnterMasterContext(master.EmsJ(), null))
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

        private void EvaluateAction(IxSetPanelOrderAction action)
        {
            foreach (var widgetMovement in action.DiagramObjectPaths)
            {
                var panel = GetWidgetAtPath(widgetMovement);
                if (panel == null)
                {
                    t1Vk = true;
                    continue;
                }
                var path = ExtendTrap(action.GetActualPath(widgetMovement));
                SetPanelOrder(path, panel, action.GetBringToFront(widgetMovement));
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

        public static Dictionary<YJv.oJ2, gxqi.Qxqy> CalculateSpacing(object dynamicPanelState, SizeD size, object anchor)
        {
            var transforms = new Dictionary<YJv.oJ2, gxqi.Qxqy>();

            var startingBounds = ((DiagramObject)dynamicPanelState).BoundingRect;

            // delta is how far the state grows; a negative value means it shrinks.
            var delta = (size - startingBounds.Size).ToPoint();

            var change = new global::Geometry.Vector2D();
            var anchorString = (string)anchor;

            // Centre anchors split the growth evenly. A 40-unit gain in width with "Top" shifts
            // children left by 20. Right anchors take the full growth.
            if (anchorString == "Top" || anchorString == "Middle" || anchorString == "Bottom")
                change.X = change.X - delta.X / 2;
            else if (anchorString.Contains("Right"))
                change.X = change.X - delta.X;

            if (anchorString == "Left" || anchorString == "Middle" || anchorString == "Right")
                change.Y = change.Y - delta.Y / 2;
            else if (anchorString.Contains("Bottom"))
                change.Y = change.Y - delta.Y;

            foreach (var panelObject in ((Layer)dynamicPanelState).GetNestedObjects(false))
            {
                // Children are pinned to the bottom-right with full freedom. The anchor shift is
                // added afterwards so every child moves by the same amount.
                var rect = ApplyPinning(panelObject, panelObject.Rect, panelObject.SizingRect.BoundingRect,
                                         delta, startingBounds, Position.BottomRight, MovementFreedom.All, false, Orientation.None, null);
                transforms[panelObject] = rect + change;
            }

            return transforms;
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

        public static RectangleD ApplyPinning(object diagramObject, RectangleD rect, RectangleD sizingRect, PointD anchor, RectangleD parentBounds,
                                              Position pinning, MovementFreedom movement, bool atDesignTime, Orientation locked = Orientation.None, PinInfo pinInfo = null)
        {
            // At design time the anchor is aligned to the pin's opposite corner, kept inside the
            // parent, then aligned again, because the constraint can move it off that corner.
            if (atDesignTime)
            {
                var oppositePin = pinning.Opposite();
                movement = MovementFreedom.All;
                anchor.AlignTo(oppositePin);
                anchor.Constrain(parentBounds, movement, locked != Orientation.None ? locked : pinning.DirectionOrPointOrientation());
                anchor.AlignTo(oppositePin);
            }

            var angle = ((DiagramObject)diagramObject).Rotation;

            var pinnedRect = PinLittleFeetHandler(parentBounds, sizingRect, anchor, pinning, movement, out var designPinSize, atDesignTime);

            if (pinInfo != null)
                pinnedRect = ApplyPinInfo(pinInfo, sizingRect, pinnedRect, pinning);

            // At multiples of 90 degrees the rotated box is itself a rectangle, so turning it back
            // by the angle gives the exact result.
            if (angle % 90 == 0)
                return new RotatedRectangleD(pinnedRect, -angle).BoundingRect;

            var rotatedParent = new RotatedRectangleD(parentBounds, angle);
            var sin = rotatedParent.Sin();
            var cos = rotatedParent.Cos();
            var rotatedPin = pinning.Rotate(-angle).Opposite();
            var pinOffset = GeometryHelper.RotatePoint(designPinSize, PointD.Zero, -sin, cos);
            pinOffset.AlignTo(rotatedPin);
            var rotatedParentBounds = rotatedParent.BoundingRect;

            var aspect = (rect.Width + pinOffset.X / rotatedParentBounds.Width) / (rect.Height + pinOffset.Y / rotatedParentBounds.Height);

            // A rectangle h high with aspect a, rotated, has a bounding height of h(a|sin|+|cos|).
            // Solving for h fits it to the pinned height. For 100 units, a 1 and 45 degrees, h is
            // about 70.7.
            var height = pinnedRect.Height / (Math.Abs(aspect * sin) + Math.Abs(cos));
            var width = aspect * height;
            var newRect = new RotatedRectangleD(new RectangleD(0, 0, width, height), angle).BoundingRect;

            // If fitting by height makes the bounding box too wide, width is the limiting side and
            // both sizes are recomputed from it.
            if (newRect.Width > pinnedRect.Width)
            {
                width = pinnedRect.Width / (Math.Abs(sin / aspect) + Math.Abs(cos));
                height = width / aspect;
                newRect = new RotatedRectangleD(new RectangleD(0, 0, width, height), angle).BoundingRect;
            }

            var x = pinnedRect.X - newRect.X;
            var y = pinnedRect.Y - newRect.Y;

            // Right and bottom pins keep the result against the pinned box's far edge rather than
            // its origin.
            if (pinning.IsRight())
                x = x + pinnedRect.Width - newRect.Width;

            if (pinning.IsBottom())
                y = y + pinnedRect.Height - newRect.Height;

            return new RectangleD(x, y, width, height);
        }
    }
}
