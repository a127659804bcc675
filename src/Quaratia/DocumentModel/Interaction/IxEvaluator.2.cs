/*
 * Resolves widget paths to diagram-space positions for interaction actions. The scroll action gets
 * the target widget's position from EvaluatePath and clamps it into PanX/PanY on e1VP.
 * EvaluatePath adds up locations through the widget's containers, then recurses through the path's
 * outer contexts. The panel-order action resolves each listed path before calling SetPanelOrder.
 */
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
            // Nothing scrolls when e1VP is null, there is no target path, or ScaleToFit is set.
            if (e1VP == null || scrollToWidgetAction.TargetWidgetPath == null || e1VP.ScaleToFit)
                return;

            var bottomRight = e1VP.Diagram.Bounds[Position.BottomRight];
            var size = e1VP.Size / e1VP.Zoom;
            var targetLocation = EvaluatePath((DiagramObjectPath)scrollToWidgetAction.TargetWidgetPath.Copy());
            if (targetLocation != null)
            {
                if (scrollToWidgetAction.Direction == Orientation.Vertical || scrollToWidgetAction.Direction == Orientation.Both)
                {
                    var max = bottomRight.Y - size.Height;
                    // The pan is the negated target coordinate clamped to 0..max. For example, a
                    // bottom of 1000 and a visible height of 400 give a max of 600, so a target Y
                    // of 800 gives a PanY of -600. A diagram shorter than the view gives a
                    // negative max and a pan of 0.
                    e1VP.PanY = -Math.Max(Math.Min(targetLocation.Value.Y, max), 0);
                }

                if (scrollToWidgetAction.Direction == Orientation.Horizontal || scrollToWidgetAction.Direction == Orientation.Both)
                {
                    var max = bottomRight.X - size.Width;
                    e1VP.PanX = -Math.Max(Math.Min(targetLocation.Value.X, max), 0);
                }
            }
        }

        private PointD? EvaluatePath(DiagramObjectPath path)
        {
            var widget = GetWidgetAtPath(path);
            if (widget == null)
                return null;

            var loc = widget.Location;
            var parent = widget.R0Tc() as yYd.cYx;
            var repeater = widget.R0Tc() as zYA.yYH;

            // Each container's Location is added until no container remains. A repeater container
            // also adds O1VW when i1V0 is set.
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

            // When there are no more contexts, loc is final. Otherwise the enclosing context's
            // position is added, and if that context does not resolve, the result is null.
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
                    // An unresolved path sets t1Vk and is skipped, so the remaining panels are
                    // still reordered.
                    t1Vk = true;
                    continue;
                }
                var path = ExtendTrap(action.GetActualPath(widgetMovement));
                SetPanelOrder(path, panel, action.GetBringToFront(widgetMovement));
            }
        }
    }
}
