using System;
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
            var parent = widget.R0Tc() as yYd.cYx;
            var repeater = widget.R0Tc() as zYA.yYH;

            // Each panel state or repeater item has its own origin, so the offset of every
            // enclosing panel or repeater is added while climbing out.
            while (parent != null || repeater != null)
            {
                if (parent != null)
                    widget = parent.j0gK();
                else
                {
                    widget = repeater.Repeater;
                    loc += (double)(i1V0 != null ? O1VW : 0);
                }

                loc += widget.Location;

                parent = widget.R0Tc() as yYd.cYx;
                repeater = widget.R0Tc() as zYA.yYH;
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

        public static RectangleD ApplyPinning(object diagramObject, RectangleD rect, RectangleD sizingRect, PointD anchor, RectangleD parentBounds,
                                              Position pinning, MovementFreedom movement, bool atDesignTime, Orientation locked = Orientation.None, PinInfo pinInfo = null)
        {
            // With the aspect kept (callers pass keepAspectRatio here) the anchor is mirrored to the
            // pin's opposite corner, fitted to the parent's aspect, then mirrored back.
            if (atDesignTime)
            {
                var oppositePin = pinning.Opposite();
                movement = MovementFreedom.All;
                anchor.Mirror(oppositePin);
                anchor.ConstrainToAspect(parentBounds, movement, locked != Orientation.None ? locked : pinning.DirectionOrPointOrientation());
                anchor.Mirror(oppositePin);
            }

            var angle = ((DiagramObject)diagramObject).Rotation;

            var pinnedRect = ScaleRect(parentBounds, sizingRect, anchor, pinning, movement, out var designPinSize, atDesignTime);

            if (pinInfo != null)
                pinnedRect = ApplyPinning(pinInfo, sizingRect, pinnedRect, pinning);

            // At multiples of 90 degrees the rotated box is itself a rectangle, so turning it back
            // by the angle gives the exact result.
            if (angle % 90 == 0)
                return new SxqS.SxqM(pinnedRect, -angle).BoundingRect;

            var rotatedParent = new SxqS.SxqM(parentBounds, angle);
            var sin = rotatedParent.kChT();
            var cos = rotatedParent.aChq();
            var rotatedPin = pinning.Rotate(-angle).Opposite();
            var pinOffset = exQj.dxQC.umr9(designPinSize, PointD.Zero, -sin, cos);
            pinOffset.Mirror(rotatedPin);
            var rotatedParentBounds = rotatedParent.BoundingRect;

            var aspect = (rect.Width + pinOffset.X / rotatedParentBounds.Width) / (rect.Height + pinOffset.Y / rotatedParentBounds.Height);

            // A rectangle h high with aspect a, rotated, has a bounding height of h(a|sin|+|cos|).
            // Solving for h fits it to the pinned height. For 100 units, a 1 and 45 degrees, h is
            // about 70.7.
            var height = pinnedRect.Height / (Math.Abs(aspect * sin) + Math.Abs(cos));
            var width = aspect * height;
            var newRect = new SxqS.SxqM(new RectangleD(0, 0, width, height), angle).BoundingRect;

            // If fitting by height makes the bounding box too wide, width is the limiting side and
            // both sizes are recomputed from it.
            if (newRect.Width > pinnedRect.Width)
            {
                width = pinnedRect.Width / (Math.Abs(sin / aspect) + Math.Abs(cos));
                height = width / aspect;
                newRect = new SxqS.SxqM(new RectangleD(0, 0, width, height), angle).BoundingRect;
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
