using System;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Linq;
using System.Collections.Generic;
using PointD = global::Geometry.Vector2D;
using DiagramObjectPath = global::CF6.oFZ;

// Out half of IxEvaluator: members moved here from IxEvaluator.19.cs because they wait on pieces the
// tree does not hold: the evaluated SetSize(path, obj, Func<SizeD?>, anchor) (its anchor names are
// hidden strings in build A's closure ayl, IxEvaluator.15.cs), build A's show/hide step v1c7
// (EvaluateTransition), and the layer's IsGroup test (PushPullSiblings, with PushPullWidgets).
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
    }
}
