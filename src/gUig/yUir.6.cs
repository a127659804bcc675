/*
 * Paints tree and header elements onto the surface `p`: header labels with an optional badge and a
 * caret or triangle indicator, tab-style node headers, cross marks, panel backgrounds, plus/minus
 * buttons, tree node text and modifier icons. Each drawing method takes `p` and a target rect and
 * reads its colors from the object returned by `zUBD()`. Small constant methods such as `xUGm` and
 * `IUGt` supply fixed metrics that `AUBd` uses for layout. Horizontal positions in `JUBY` build up
 * left to right: offset, then badge plus spacing, then the measured label, then the indicator.
 * `mUBf` and `sUBW` wrap their drawing in `Save` and `XFg0` so surface state changes made while
 * drawing are undone afterwards.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

#pragma warning disable
#nullable enable

namespace gUig
{
    public abstract partial class yUir
    {
        /// <summary>
        /// Draws a header label, with an optional badge to its left and an optional indicator after
        /// it. The badge width feeds both the text rect and the indicator x position, so the badge
        /// block must run before either.
        /// </summary>
        public void JUBY(
            xAkU.PAk1 p,
            string text,
            global::Geometry.Rect rect,
            bool isExpanded,
            HeaderControlIndicatorType indicatorType,
            double offset,
            FontServices.FontSpec nodeFont,
            uABq.BrushBase nodeColor,
            string? badgeText = null,
            ControlState controlState = ControlState.Normal,
            c17M.P17A? richTextSource = null)
        {
            var format = new EAnD.cAn7(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None);
            format.VerticalAlignment = AxStringAlignment.Center;
            double badgeWidth = 0;
            double badgeSpacing = 0;
            if (!string.IsNullOrEmpty(badgeText))
            {
                // Badge layout example: text width 20 gives badgeWidth 29 and spacing 5. With
                // rect.Height 24, the badge top is rect.Y + ceil((24 - 16) / 2) = rect.Y + 4.
                double badgeHeight = 16;
                global::Geometry.Size2D badgeTextSize = p.dFNg(badgeText, nodeFont, 65000, true);
                double badgeTextWidth = badgeTextSize.Width;
                badgeWidth = badgeTextWidth + 9;
                badgeSpacing = 5;
                var badgeRect = new global::Geometry.Rect(rect.X + offset, rect.Y + global::Utilities.Numerics.NumericExtensions.Ceiling((rect.Height - badgeHeight) / 2), badgeWidth, badgeHeight);
                // Keeps the badge at least as wide as it is tall, so a 3-wide text (badgeWidth 12)
                // still gets a 16-wide badge.
                badgeRect.Width = Math.Max(badgeRect.Width, badgeRect.Height);
                BAW8.BoundingBox? badgeRadius = null;
                var badgeShape = AAfl.ShapePath.CreateRoundedCornersRectangle(badgeRect + new global::Quaratia.Geometry.Vector2D(0, 0), 0, badgeRadius, BoxModel.BorderBox, Position.All);
                KABK.fABu badgeColor = zUBD().WarningColor;
                p.QFgk(badgeColor.pABp(), badgeShape);
                KABK.fABu badgeTextColor = zUBD().StrongContrastTextColor;
                // The text is shifted right by half the gap between badgeWidth and the text width,
                // rounded up; with 29 and 20 that is ceil(4.5) = 5.
                p.PFgp(badgeText, nodeFont, badgeTextColor.pABp(), badgeRect + new global::Quaratia.Geometry.Vector2D(Math.Ceiling((badgeWidth - badgeTextWidth) / 2), 0), new EAnD.cAn7(AxStringAlignment.Near, AxStringAlignment.Center, AxStringTrimming.None, AxStringFormatFlags.None));
            }
            // Without a badge both values are 0 and nothing changes. With a badge, the 5-pixel gap
            // is folded into badgeWidth, so later x positions start after badge plus gap, e.g. 34
            // in the example above.
            badgeWidth += badgeSpacing;
            if (richTextSource != null)
            {
                // Rich text is placed at rect shifted by offset and 1 pixel up, vertically
                // centered with word trimming; badgeWidth is not added here.
                B12G.C123.g12o(richTextSource, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Draw(p, rect + new global::Quaratia.Geometry.Vector2D(offset, -1), AxStringAlignment.Center, false, AxStringTrimming.Word);
            }
            else
            {
                // Plain text starts after offset plus badge and loses the badge width from its
                // available width.
                p.PFgp(text, nodeFont, nodeColor, new global::Geometry.Rect(rect.X + badgeWidth + offset, rect.Y, rect.Width - badgeWidth, rect.Height), format);
            }
            // With no indicator, the label is not measured at all.
            if (indicatorType == HeaderControlIndicatorType.None)
                return;
            // The indicator position uses the measured width of `text` with the same call used for
            // the badge, even when rich text was drawn instead.
            global::Geometry.Size2D textSize = p.dFNg(text, nodeFont, 65000, true);
            double labelWidth = textSize.Width;
            if (indicatorType == HeaderControlIndicatorType.Arrow)
            {
                EAkj.xAkT caretTexture;
                // Expanded selects `caret_closed` and collapsed selects `caret_open`.
                if (isExpanded)
                {
                    caretTexture = pU1q.HU1M.caret_closed;
                }
                else
                {
                    caretTexture = pU1q.HU1M.caret_open;
                }
                // The caret sits 3 pixels after label, badge and offset, centered vertically using
                // the texture's own height.
                var caretRect = new global::Geometry.Rect(rect.X + labelWidth + badgeWidth + offset + 3, rect.Y + (rect.Height - caretTexture.Height) / 2d, caretTexture.Size);
                if (!isExpanded)
                    caretRect = caretRect - new global::Quaratia.Geometry.Vector2D(3, 1);
                p.bFg8(caretTexture, caretRect);
            }
            else if (indicatorType == HeaderControlIndicatorType.Triangle)
            {
                var triangleSize = new global::Geometry.Size2D(10, 6);
                // Triangle example: with rect.Height 24 the top is rect.Y + (24 - 6) / 2 + 1 =
                // rect.Y + 10, one pixel below exact centering.
                var triangleRect = new global::Geometry.Rect(rect.X + labelWidth + badgeWidth + offset + 2, rect.Y + (rect.Height - triangleSize.Height) / 2d + 1, triangleSize);
                tUBi(p, triangleRect, !isExpanded, controlState);
            }
        }
        /// <summary>
        /// Fixed metric values returned as constants.
        /// </summary>
        public int hUGq() => 38;
        public int QUGF() => 200;
        public int AUG9() => 3;
        public static KABK.fABu LUB3(byte alpha = 60)
        {
            // Fills the three channel bytes from `hUE9.NextBytes`; alpha comes from the parameter,
            // 60 by default.
            byte[] rgb = new byte[3];
            hUE9.NextBytes(rgb);
            return KABK.fABu.jABk(alpha, rgb[0], rgb[1], rgb[2]);
        }
        public void WUBG(xAkU.PAk1 p, global::Geometry.Rect rect)
        {
            KABK.fABu fill = zUBD().PrimaryBackgroundColor;
            // Fills the rect, then draws only its bottom, left and right edges with no top edge.
            // The edges use Right - 1 and Bottom - 1 so they land inside the rect.
            p.aFg7(fill.pABp(), rect);
            var bord = new AxShape.AxLinePen(zUBD().PrimaryBorderColor, 1);
            p.GFgX(bord, rect.X, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            p.GFgX(bord, rect.X, rect.Top, rect.X, rect.Bottom - 1);
            p.GFgX(bord, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
        }
        public int UUGT() => 21;
        public int PUGb() => 21;
        public int lUGB() => 0;
        public int sUG3() => 50;
        public int lUGE() => 300;
        public int IUGt() => 30;
        public int xUGm() => 5;
        public global::Geometry.Size2D YUGo() => new global::Geometry.Size2D(14, 14);
        public void qUBE(xAkU.PAk1 p, global::Geometry.Rect rect, double inc = 0, bool useWhiteBorder = false)
        {
            var rcBorder = new AAfl.ShapePath(1d, BoxModel.BorderBox);
            // Corner radius is 3 plus `inc`, so callers can enlarge the rounding.
            rcBorder.AddRoundedRectangle((NA5v.GA5f)rect, 3d + inc, Position.All);
            KABK.fABu fillColor;
            // `useWhiteBorder` picks both colors: false uses `fUNG()` for the fill and the primary
            // background color for the border; true uses `YAdx()` at alpha 215 for the fill and
            // `jAt1()` for the border.
            if (!useWhiteBorder)
            {
                fillColor = zUBD().fUNG();
            }
            else
            {
                KABK.fABu white = KABK.fABu.YAdx();
                fillColor = white.WithAlpha(215);
            }
            p.QFgk(new oABs.ColorBrush(fillColor), rcBorder);
            AxShape.AxLinePen borderPen;
            if (!useWhiteBorder)
            {
                KABK.fABu background = zUBD().PrimaryBackgroundColor;
                borderPen = background.VABz(1);
            }
            else
            {
                KABK.fABu white = KABK.fABu.jAt1();
                borderPen = white.VABz(1);
            }
            p.nFgu(borderPen, rcBorder);
        }
        private void EUBw(xAkU.PAk1 p, bool useStateColor, bool highlighted, global::Geometry.Rect rect, double angle)
        {
            // Shared triangle painter used by `rUBt` and `sUBW`; the shape follows the rect
            // center, not the rect size.
            BAW8.BoundingBox? cornerRadius = null;
            var rcBorder = new AAfl.ShapePath(cornerRadius, BoxModel.BorderBox);
            global::Quaratia.Geometry.Vector2D center = rect.Center;
            // The center is rounded away from zero before use, e.g. (10.5, 7.5) becomes (11, 8),
            // so the 9x5 triangle box starts at (5, 6).
            global::Quaratia.Geometry.Vector2D g = center.Round(0, MidpointRounding.AwayFromZero);
            // The triangle is rotated by `angle` plus 180 degrees.
            rcBorder.AddTriangle(new FA45.EA4P(new global::Geometry.Rect(-6 + g.X, -2 + g.Y, 9, 5), angle + 180), 0, TurnDirection.None);
            // `highlighted` chooses between `nUNV()` and `StrongContrastUiColor`; that choice only
            // takes effect when `useStateColor` is true, and otherwise the `qL4B()` color is used.
            KABK.fABu actualColor = highlighted ? zUBD().nUNV() : zUBD().StrongContrastUiColor;
            uABq.BrushBase stateBrush = actualColor.pABp();
            uABq.BrushBase brush;
            if (!useStateColor)
                brush = new oABs.ColorBrush(zUBD().qL4B());
            else
                brush = stateBrush;
            p.QFgk(brush, rcBorder);
        }
        public void rUBt(xAkU.PAk1 p, bool expanded, global::Geometry.Rect rect)
        {
            // Always uses the state color, with `expanded` as the highlight flag and no extra
            // rotation.
            EUBw(p, true, expanded, rect, 0);
        }
        public FontServices.FontSpec SUGf() => HUYG();
        public void AUBd(xAkU.PAk1 p, string text, bool isExpanded, bool isSelected, global::Geometry.Rect currentRect)
        {
            // Text uses `pL4X()` when the node is expanded or selected and `xL4Z()` otherwise.
            KABK.fABu textColor = (isExpanded || isSelected) ? zUBD().pL4X() : zUBD().xL4Z();
            var trimText = new EAnD.cAn7(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None);
            trimText.Trimming = AxStringTrimming.EllipsisCharacter;
            trimText.VerticalAlignment = AxStringAlignment.Center;
            // The text area is inset 5 (`xUGm`) on the left and narrowed by 5 + 30 (`IUGt`). For X
            // 0 and width 100 that gives X 5 and width 65; the later shift then moves it to X 8
            // and one pixel up.
            var finalRect = new global::Geometry.Rect(currentRect.X + xUGm(), currentRect.Y, currentRect.Width - xUGm() - IUGt(), currentRect.Height);
            var backgroundRect = new global::Geometry.Rect(currentRect.X, currentRect.Y, currentRect.Width, currentRect.Height);
            BAW8.BoundingBox? cornerRadius = null;
            var shape = new AAfl.ShapePath(cornerRadius, BoxModel.BorderBox);
            shape.XAvW(new BAW8.BoundingBox(0));
            // The background shape is the full rect shrunk by 1x1, added with zero top radii.
            shape.AddTopRoundedRectangle((NA5v.GA5f)(backgroundRect - new global::Geometry.Size2D(1, 1)), 0, 0);
            // Expanded nodes get the `mL40()` fill and others `SL4W()`; selection alone does not
            // change the fill.
            if (isExpanded)
            {
                var selectedBrush = new oABs.ColorBrush(zUBD().mL40());
                p.QFgk(selectedBrush, shape);
            }
            else
            {
                var backgroundBrush = new oABs.ColorBrush(zUBD().SL4W());
                p.QFgk(backgroundBrush, shape);
            }
            finalRect = finalRect + new global::Quaratia.Geometry.Vector2D(3, -1);
            // Ellipsis trimming keeps long text within the 35-pixel-narrower area.
            p.PFgp(text, SUGf(), new oABs.ColorBrush(textColor), finalRect, trimText);
        }
        public void kUBm(xAkU.PAk1 p, bool isSelected, global::Geometry.Rect rect)
        {
            KABK.fABu color = isSelected ? zUBD().pL4X() : zUBD().xL4Z();
            var pen = new AxShape.AxLinePen(color.pABp(), 1);
            // Two diagonals inset 4 pixels from each corner form a cross; the pen is passed to
            // `QAnx()` after both lines are drawn.
            p.GFgX(pen, rect.X + 4, rect.Y + 4, rect.Right - 4, rect.Bottom - 4);
            p.GFgX(pen, rect.Right - 4, rect.Y + 4, rect.X + 4, rect.Bottom - 4);
            pen.QAnx();
        }
        public void IUBh(xAkU.PAk1 p, global::Geometry.Rect rect)
        {
            var bkBrush = new oABs.ColorBrush(zUBD().PrimaryBackgroundColor);
            p.aFg7(bkBrush, rect);
            bkBrush.Dispose();
            new AxShape.AxLinePen(zUBD().PrimaryBorderColor).QAnx();
        }
        public void NUBo(xAkU.PAk1 p, global::Geometry.Rect rect)
        {
            KABK.fABu bk = zUBD().IL4e();
            uABq.BrushBase bkBrush = bk.pABp();
            p.aFg7(bkBrush, rect);
            // The brush is disposed only after the fill has used it.
            bkBrush.Dispose();
        }
        public global::Geometry.Size2D OUGn() => new global::Geometry.Size2D(14, 10);
        public global::Geometry.Size2D KUG0() => new global::Geometry.Size2D(12, 12);
        public int eUGX() => 1;
        public void mUBQ(xAkU.PAk1 p, global::Geometry.Rect iconRect, bool collapsed, bool enabled)
        {
            ControlState controlState = ControlState.Normal;
            // Flags combine: an expanded, disabled button gets both Selected and Disabled;
            // collapsed and enabled stays Normal.
            if (!collapsed)
                controlState |= ControlState.Selected;
            if (!enabled)
                controlState |= ControlState.Disabled;
            var context = new AUV7.yUVk();
            context.sUV4(ControlContext.Panel);
            context.UUV2(ControlSize.Regular);
            context.oUVC(ControlType.PlusMinusButton);
            context.FUIq(true);
            context.State = controlState;
            context.CUIN(iconRect);
            context.Text = "";
            // The button is drawn through `PUiG` with a panel-context, regular-size plus/minus
            // context, the icon rect as bounds and empty text.
            PUiG(p, context);
        }
        public void mUBf(
            xAkU.PAk1 g,
            AUV7.yUVk controlContext,
            TreeNodeFit textFit,
            AxStringAlignment textAlignment)
        {
            global::Geometry.Rect textRect;
            // With `TreeNodeFit.None`, the bounds width is replaced by 3000, so the text is not
            // limited by the node width; other fits keep the bounds as given.
            if (textFit == TreeNodeFit.None)
            {
                var bounds = controlContext.AUIg();
                textRect = eAZd.PAZt.WAZz(new global::Geometry.Rect(bounds.X, bounds.Y, 3000, bounds.Height), g);
            }
            else
            {
                textRect = eAZd.PAZt.WAZz(controlContext.AUIg(), g);
            }
            // State is saved before `hFgC()` and restored by `XFg0` at the end, so whatever `hFgC`
            // changes does not outlast this call.
            var context = g.Save();
            g.hFgC();
            var textBlock = controlContext.RenderString;
            // `isDisabled` is the negation of `n1P5` on the state.
            bool isDisabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(controlContext.State);
            // Selected text gets `JUg1()` when disabled and `yUgO()` otherwise. Unselected enabled
            // text gets `HUgI()`, and unselected disabled text keeps its existing color.
            if (global::Quaratia.Platform.PlatformEnumExtensions.IsSelected(controlContext.State))
                textBlock.Color = isDisabled ? zUBD().JUg1() : zUBD().yUgO();
            else if (!isDisabled)
                textBlock.Color = zUBD().HUgI();
            // `TreeNodeFit.Trim` selects ellipsis trimming; any other fit uses word trimming.
            bool trim = textFit == TreeNodeFit.Trim;
            B12G.C123.T12Q(textBlock, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Draw(g, textRect, textAlignment, false, trim ? AxStringTrimming.EllipsisCharacter : AxStringTrimming.Word);
            g.XFg0(context);
        }
        public void GUBv(xAkU.PAk1 g, global::Quaratia.Geometry.Vector2D p, IconModifierType modifierType, bool hasColor)
        {
            // Draw modifier icon
            var modIcon = VUBn(modifierType);
            // Modifier types without an icon draw nothing.
            if (modIcon is not null)
            {
                IDisposable? colorContext;
                if (hasColor)
                    colorContext = eAZd.PAZt.iAZm(g, default(global::Quaratia.Geometry.Vector2D), 0.8, double.NaN);
                else
                    colorContext = null;
                using (colorContext)
                {
                    // The icon is drawn at its natural size with its top-left at `p`.
                    g.bFg8(modIcon, new global::Geometry.Rect(p, modIcon.Size));
                }
            }
        }
        public EAkj.xAkT? VUBn(IconModifierType a)
        {
            // Six modifier types map to team icons; any other value returns null, which callers
            // must check.
            switch (a)
            {
                case IconModifierType.CheckedIn:
                    {
                        return pU1q.HU1M.team_checkedin;
                    }

                case IconModifierType.CheckedOut:
                    {
                        return pU1q.HU1M.team_checkedout;
                    }

                case IconModifierType.NewLocal:
                    {
                        return pU1q.HU1M.team_new;
                    }

                case IconModifierType.ExternalCheckedOut:
                    {
                        return pU1q.HU1M.team_externalcheckedout;
                    }

                case IconModifierType.UnsafeCheckOut:
                    {
                        return pU1q.HU1M.team_unsafe;
                    }

                case IconModifierType.Conflict:
                    {
                        return pU1q.HU1M.team_conflict;
                    }

                default:
                    {
                        return null;
                    }
            }

        }
        /// <summary>
        /// Places size `a` at the left edge of `b`, centered vertically: for b.Y 0 and height 20, a
        /// height 10 lands at Y 5.
        /// </summary>
        private global::Geometry.Rect GUBe(global::Geometry.Size2D a, global::Geometry.Rect b) => new global::Geometry.Rect(b.X, b.Y + (b.Height - a.Height) / 2d, a.Width, a.Height);
        /// <summary>
        /// Places size `a` in the top-right corner of `b`.
        /// </summary>
        private global::Geometry.Rect fUB0(global::Geometry.Size2D a, global::Geometry.Rect b) => new global::Geometry.Rect(b.X + b.Width - a.Width, b.Y, a.Width, a.Height);
        public void sUBW(xAkU.PAk1 p, global::Geometry.Rect rect, bool expanded)
        {
            xAkA.tAkO oldState = p.Save();
            // Shifting the rect 1 pixel right moves the triangle center, which `EUBw` uses, by 1
            // pixel.
            var triRect = new global::Geometry.Rect(rect.Location.X + 1, rect.Location.Y, rect.Size.Width, rect.Size.Height);
            EUBw(p, true, expanded, triRect, 0);
            p.XFg0(oldState);
        }
    }
}
