/*
 * Lays out and paints one row of a tree or list menu. PrepareRender places the checkbox, expander,
 * icon and text regions from left to right, each from the previous region's right edge. It then
 * sets the row's Height and Width and places the level markers against the right edge. Render
 * draws into those regions, so they reflect the state as of the last PrepareRender call. Per-item
 * facts such as visibility, check state, icon, indent, level and text come from RenderOwner, while
 * control-wide settings come from Owner and Host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.GDI;
using Quaratia.Platform.HtmlElements;
using Quaratia.Platform.Info;
using Quaratia.Platform.RichTextServices;
using Quaratia.Toolkit;

namespace ReqmanPlugin.vmenu
{
    public class TreeNode : ListNode
    {
        public static readonly int HighlightHeight;

        static TreeNode()
        {
            // Measured once for the type from a sample with an ascender and a descender, so it
            // covers a full line of default-style text.
            var msize = RichTextString.Create("Hg", TextStyle.Default).Measure(LineHeightOptions.Default);
            HighlightHeight = (int)msize.Height;
        }

        public override RectangleF GetHighlightBound()
        {
            var r = DrawingRectangle;
            // The highlight starts at the node's left edge or the viewport origin, whichever is
            // further right, and runs to the viewport's right edge less RightMargin. Example:
            // origin X 100, node X 40, viewport width 500, margin 10 gives x 100 and width 490.
            var x = Math.Max(r.X, Host.Origin.X);
            return new RectangleF(x, DrawingRectangle.Y, Host.ViewportSize.Width - (x - Host.Origin.X + RenderOwner.RightMargin), DrawingRectangle.Height);
        }

        public TreeNode(Item item)
            : base(item)
        {
        }

        public override void OnPaint(RenderArgs args)
        {
            Render(args.Canvas);
            base.OnPaint(args);
        }

        bool HasChildren => RenderOwner.HasChildren();
        ButtonState CheckState => RenderOwner.ObtainCheckState();
        bool HasIcon => RenderOwner.HasIcon();
        bool Selected => RenderOwner.IsSelected();
        bool HasFocus => RenderOwner.IsFocused();

        private int Indent => RenderOwner.Indent;

        int Level => RenderOwner.Level;

        public bool IsEditing => RenderOwner.IsEditing();

        private RichString RenderString => RenderOwner.RenderString;

        public override void Render(ICanvas graphics)
        {
            // Hidden and virtual items return before anything is drawn, markers included.
            if (RenderOwner.IsHidden())
                return;
            if (RenderOwner.IsVirtual())
                return;

            var state = ControlState.Normal;

            // The row is drawn disabled if either the whole control or this item is disabled.
            if (!Owner.Enabled || !RenderOwner.IsEnabled())
                state |= ControlState.Disabled;

            if (MouseOver)
                state |= ControlState.MouseOver;

            var save = graphics.Save();
            var r = GetChildRectangle() ?? RectangleF.Empty;
            // With no child rectangle (Empty has Left 0) the clip spans the full row width;
            // otherwise it stops 3 units short of the child rectangle.
            var rect = new RectangleF(0, 0, r.Left == 0 ? Bounds.Width : r.Left - 3, Bounds.Height);
            graphics.SetClipRect(rect, CombineMode.Replace);

            if (RenderOwner.IsExpandable())
                RenderExpander(graphics, ExpandRendererRegion);

            if (ShowCheckbox)
            {
                // Only a checked box adds a flag. That Selected flag stays in state and is also
                // passed to the text drawing below.
                switch (CheckState)
                {
                    case ButtonState.Selected:
                        state |= ControlState.Selected;
                        break;
                    case ButtonState.Unselected:
                        break;
                    case ButtonState.Undetermined:
                        break;
                }

                ServiceRoot.ControlRendererService.Render(graphics,
                    new ControlRenderDesc()
                    {
                        Context = ControlContext.Panel,
                        Type = ControlType.Checkbox,
                        Size = ControlSize.Regular,
                        Region = CheckboxRenderRegion,
                        State = state
                    });
            }

            // A custom icon is drawn by the item itself; otherwise the shared renderer draws
            // RenderOwner.Icon.
            if (HasIcon)
            {
                if (RenderOwner.HasCustomIcon())
                    RenderOwner.RenderIcon(graphics, IconRenderRegion);
                else
                    TreeRenderer.Current.DrawIcon(graphics, IconRenderRegion, RenderOwner.Icon);
            }

            if (Selected && Current)
                state |= ControlState.Normal;

            if (HasFocus)
                state |= ControlState.Focused;

            if (!IsEditing)
            {
                TreeRenderer.Current.DrawTreeNode(graphics, new ControlRenderDesc()
                {
                    Region = DrawingRectangle,
                    State = state,
                    RenderString = RenderString
                }, Owner.TreeNodeFit, Owner.AlignTextLeft ? AxStringAlignment.Near : AxStringAlignment.Center);
            }
            // The clip is restored before the markers are drawn, so markers outside the row clip
            // still appear.
            graphics.Restore(save);

            RenderMarkers(graphics);
        }

        private void RenderMarkers(ICanvas graphics)
        {
            // Each marker is drawn with the canvas translated to its region, so RenderMarker works
            // in local coordinates. Index i matches the order LayoutMarkers built.
            for (var i = 0; i < MarkerRegions.Count; i++)
            {
                if (IsMarkerHidden(i))
                    continue;
                var region = MarkerRegions[i];
                var save = graphics.Save();
                graphics.Translate(region.X, region.Y);
                RenderOwner.RenderMarker(graphics, i, MouseOver, IsPressed);
                graphics.Restore(save);
            }
        }

        protected virtual RectangleF GetExpanderRegion(int offset)
        {
            var size = TreeRenderer.Current.GetExpanderSize();
            double x;
            // In tree mode the expander sits at the checkbox's right edge plus the indent offset
            // minus 2, clamped at 0. Example: no checkbox (Right 0) and Indent 2 give offset 32
            // and x 30. In list mode it sits 2 units after the checkbox.
            if (Owner.IsTree)
                x = MathUtil.Max(CheckboxRenderRegion.Right + offset - 2, 0);
            else
                x = CheckboxRenderRegion.Right + 2;
            return LayoutHelper.Center(size, new RectangleF(x, 0, size.Width, 26));
        }

        public override void PrepareRender()
        {
            // Without a host, layout is skipped and the previous regions stay in place.
            if (Owner?.Host == null)
                return;

            var nodeHeight = RenderOwner.NodeHeight;
            LayoutCheckbox();
            LayoutExpander();
            LayoutIcon();
            LayoutText();
            // Height is nodeHeight or the drawing rectangle's height plus 5, whichever is larger.
            // Width runs to the text's right edge plus RightMargin.
            Height = Math.Max(nodeHeight, DrawingRectangle.Height + 5);
            Width = Math.Max(0, (int)(DrawingRectangle.Right + RenderOwner.RightMargin));
            LayoutMarkers();

            void LayoutCheckbox()
            {
                var size = TreeRenderer.Current.GetCheckboxSize();
                // Without a checkbox, a zero-width region at x 0 is used so later Right values
                // start from 0.
                if (!Owner.HasCheckbox)
                    CheckboxRenderRegion = new RectangleF(0, 0, 0, nodeHeight);
                else
                    CheckboxRenderRegion = new RectangleF(10, MathUtil.Round((nodeHeight - size.Height) / 2), size.Width, size.Height);
            }

            void LayoutExpander()
            {
                var offset = GetExpanderOffset();
                // A hidden expander still leaves a zero-width region at the offset, so the icon is
                // indented by the same amount.
                if (RenderOwner.ShowExpander())
                    ExpandRendererRegion = GetExpanderRegion(offset);
                else
                    ExpandRendererRegion = new RectangleF(offset, 0, 0, nodeHeight);
            }

            void LayoutIcon()
            {
                if (!HasIcon)
                {
                    IconRenderRegion = RectangleF.Empty;
                    return;
                }
                var size = RenderOwner.IconSize;
                IconRenderRegion = new RectangleF(ExpandRendererRegion.Right + 2, (nodeHeight - size.Height) / 2, size);
            }

            void LayoutText()
            {
                // Text starts after the rightmost region that has width: icon +8, then expander
                // +2, then checkbox +5. If none has width, it starts at BoardSpace.
                double x = IconRenderRegion.Width > 0 ? IconRenderRegion.Right + 8 : 0;
                if (x == 0)
                    x = ExpandRendererRegion.Width > 0 ? ExpandRendererRegion.Right + 2 : 0;
                if (x == 0)
                    x = CheckboxRenderRegion.Width > 0 ? CheckboxRenderRegion.Right + 5 : 0;
                if (x == 0)
                    x = RenderOwner.BoardSpace;

                SizeF size;
                // Wrap and truncate modes arrange the text within the width left between x and
                // RightMargin. Other modes use the text's natural width.
                if (TreeNodeFitExtensions.Wrap(Owner.TreeNodeFit) || TreeNodeFitExtensions.Truncate(Owner.TreeNodeFit))
                {
                    var available = Math.Max(0, Owner.Width - x - RenderOwner.RightMargin);
                    size = ServiceRoot.CreateTextLayout(RenderString, LineHeightOptions.Default).Arrange(available, true).Size;
                }
                else
                {
                    size = ServiceRoot.CreateTextLayout(RenderString, LineHeightOptions.Default).Measure(true);
                }
                // The height comes from nodeHeight less VerticalSpace above and below, not from
                // the measured text.
                var height = nodeHeight - RenderOwner.VerticalSpace * 2;
                SetDrawingRectangle(new RectangleF(x, RenderOwner.VerticalSpace, size.Width, height));
            }
        }

        private int GetExpanderOffset()
        {
            // Lists use a fixed BoardSpace. A root without an expander is pulled 2 units left.
            // Otherwise each indent step adds 16.
            if (!Owner.IsTree)
                return RenderOwner.BoardSpace;
            if (Indent == 0 && !RenderOwner.ShowExpander())
                return RenderOwner.BoardSpace - 2;
            return Indent * 16;
        }

        protected virtual void LayoutMarkers()
        {
            var right = GetMarkerRight();
            MarkerRegions = new List<RectangleF>();
            // Regions are added from the deepest level down. Example: right 500, margin 4, Level
            // 2, size 13, spacing 6, none hidden: index 0 gets x 464 and index 1 gets x 483.
            var level = Level;
            while (level > 0)
            {
                var size = GetMarkerSize(level - 1);
                var x = right - MarkerMargin - (level - CountHiddenMarkers(level)) * size.Width - (level - CountHiddenMarkers(level) - 1) * MarkerSpacing;
                MarkerRegions.Add(new RectangleF(x, GetMarkerTop(level), size));
                level--;
            }
        }

        protected virtual double GetMarkerRight()
        {
            // The right edge is the origin plus the control's width, when text wraps or truncates
            // within a control narrower than the viewport. Otherwise the viewport width minus the
            // control's X is used.
            var x = Owner.Host.Origin.X;
            double width;
            if ((TreeNodeFitExtensions.Wrap(Owner.TreeNodeFit) || TreeNodeFitExtensions.Truncate(Owner.TreeNodeFit))
                && Owner.Width < Owner.Host.ViewportSize.Width)
                width = Owner.Width;
            else
                width = Owner.Host.ViewportSize.Width - Owner.Location.X;
            return x + width;
        }

        public virtual int MarkerMargin => RenderOwner.BoardSpace;

        public virtual int MarkerSpacing => 6;

        protected virtual SizeF GetMarkerSize(int level)
        {
            return new SizeF(13, 13);
        }

        protected virtual int GetMarkerTop(int level)
        {
            return 6;
        }

        private int CountHiddenMarkers(int level)
        {
            var count = 0;
            // For a given level this counts hidden markers with a higher index, which sit to its
            // right. Each hidden one moves the marker one slot to the right. Example: Level 3 and
            // level 3 check indices 1 and 2.
            for (var i = level - 1; i > 0; i--)
            {
                if (IsMarkerHidden(Level - i))
                    count++;
            }
            return count;
        }
    }
}
