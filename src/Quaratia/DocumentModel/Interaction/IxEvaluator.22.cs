using System;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Linq;
using System.Collections.Generic;
using PointD = global::Geometry.Vector2D;
using DiagramObjectPath = global::CF6.oFZ;

// Out half of IxEvaluator: members moved here from IxEvaluator.19.cs because they waited on pieces the
// tree did not hold: the evaluated SetSize(path, obj, Func<SizeD?>, anchor) (build A's closure ayl in
// IxEvaluator.15.cs, with its anchor ids), build A's show/hide step
// v1c7 (EvaluateTransition, here SetVisible), and the layer's IsGroup test (PushPullSiblings, with
// PushPullWidgets), which still has no twin.
namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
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
                SetSize(fullPath, widget, () => ResolveWidgetSize(action, path, widget, fullPath), action.GetAnchor(path));
            }
        }

        /// <summary>
        /// The size the action sets (build A's twin in IxEvaluator.14.cs): each side is evaluated
        /// in the widget's scope; an empty side keeps the current one, and a side that is not a
        /// number gives no size.
        /// </summary>
        private SizeD? ResolveWidgetSize(IxSetWidgetSizeAction action, DiagramObjectPath path, DiagramObject obj, DiagramObjectPath fullPath)
        {
            double width, height;
            using (m1g7(obj, fullPath))
            {
                string text = Evaluate(action.GetWidth(path)).Trim();
                if (text == "")
                    width = obj.Width;
                else if (!double.TryParse(text, out width))
                    return null;
            }
            using (m1g7(obj, fullPath))
            {
                string text = Evaluate(action.GetHeight(path)).Trim();
                if (text == "")
                    height = obj.Height;
                else if (!double.TryParse(text, out height))
                    return null;
            }
            return new SizeD(width, height);
        }

        /// <summary>
        /// Sets the widget to the evaluated size in each scope the path names (build A's SetSize
        /// with its closure ayl in IxEvaluator.15.cs). No size or an equal size changes nothing. A
        /// layer gives each child its own new rectangle (CalculateSpacing) and raises OnResize once
        /// for itself; any other widget is shifted so that the anchor point stays put, then
        /// resized. The enclosing panels are refitted at the end.
        /// </summary>
        private void SetSize(DiagramObjectPath path, DiagramObject obj, Func<SizeD?> eval, string anchor)
        {
            Visit(() =>
            {
                var newSize = eval();
                if (!newSize.HasValue)
                    return;
                var size = newSize.Value;
                if (obj.Size == size)
                    return;
                if (obj is Layer layer)
                {
                    var bounds = CalculateSpacing(layer, size, anchor);
                    foreach (var child in bounds.Keys)
                    {
                        var rect = bounds[child];
                        MoveWidget(path, child, rect.Location, true, true);
                        SetSize(path, child, rect.Size, false);
                    }
                    RaiseEvent(layer, path, Quaratia.Constants.IxEventType.OnResize);
                }
                else
                {
                    // Growing a widget by 40 with a horizontally centred anchor shifts it left by
                    // 20; a right-side anchor shifts it by the full 40.
                    var delta = size - obj.Size;
                    double offsetX = 0d, offsetY = 0d;
                    if (anchor == lLQ0.ELQe.ULf1(80002) || anchor == lLQ0.ELQe.ULf1(184886) || anchor == lLQ0.ELQe.ULf1(80038))
                        offsetX = -delta.Width / 2d;
                    else if (anchor == lLQ0.ELQe.ULf1(186938) || anchor == lLQ0.ELQe.ULf1(80024) || anchor == lLQ0.ELQe.ULf1(186986))
                        offsetX = -delta.Width;
                    if (anchor == lLQ0.ELQe.ULf1(80012) || anchor == lLQ0.ELQe.ULf1(184886) || anchor == lLQ0.ELQe.ULf1(80024))
                        offsetY = -delta.Height / 2d;
                    else if (anchor == lLQ0.ELQe.ULf1(186960) || anchor == lLQ0.ELQe.ULf1(80038) || anchor == lLQ0.ELQe.ULf1(186986))
                        offsetY = -delta.Height;
                    // The offset is relative, so a top-left anchor leaves the location unchanged.
                    MoveWidget(path, obj, new PointD(offsetX, offsetY), false, true);
                    // A size set explicitly turns off FitToContent, which would otherwise override
                    // the new size.
                    if (obj is DynamicPanel panel)
                        panel.FitToContent = false;
                    SetSize(path, obj, size, true);
                }
                FitParentPanels(path, obj);
            }, path);
        }

        /// <summary>
        /// Shows or hides the widget and raises OnShow or OnHide for it, as SetSelected raises
        /// OnSelect or OnUnselect (build A's step v1c7, whose body no build holds).
        /// </summary>
        private void SetVisible(DiagramObjectPath path, DiagramObject obj, bool visible)
        {
            obj.Visible = visible;
            RaiseEvent(obj, path, visible ? Quaratia.Constants.IxEventType.OnShow : Quaratia.Constants.IxEventType.OnHide);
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
                    SetVisible(path, panel, true);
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
    }
}
