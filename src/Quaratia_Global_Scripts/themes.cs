/*
 * Draws themed UI pieces onto a drawing target passed in as a, and returns fixed layout sizes for
 * headers, rows and buttons. The pieces are dropdown arrows, checkboxes, carets, folder tabs,
 * headers with badges, panels, drop shadows, arrows and buttons. Each color is read from Uqam()
 * when the drawing happens, not stored here. The static draw methods take the target as object and
 * cast it to lrbk.FrbA, so a target of any other type throws InvalidCastException. DrawHeader
 * calls DrawCaret for triangle indicators, and DrawButton lays out its text from ButtonTextIndent,
 * ButtonTrailingSpace and ButtonFont.
 */
using System;
using System.Linq;

namespace Quaratia_Global_Scripts
{
    public abstract partial class themes
    {
        /// <summary>
        /// Strokes a curved arrow inside a 9x7 box centered in the control's bounds.
        /// </summary>
        private static void DrawDropdownArrow(object a, object control)
        {
            DrxM.prxs bounds = ((g7i.Q7X)control).NqsW() + new DrxM.prxs(1d, 1d, -1d, -1d);
            xrnm.wrnp size = new xrnm.wrnp(9d, 7d);
            XrKJ.WrKo color;
            // Controls whose FqsQ() context is the welcome screen get the welcome-screen
            // background color, and all others get the secondary background color.
            if (((g7i.Q7X)control).FqsQ() == Quaratia.Platform.ControlContext.WelcomeScreen)
            {
                color = Uqam().WelcomeScreenBackgroundColor;
            }
            else
            {
                color = Uqam().SecondaryBackgroundColor;
            }

            Rendering.Stroke lineStyle = color.cnQc(1d);
            // Centers the 9x7 box, for example bounds 21 wide and 15 high give offsetX (21-9)/2 =
            // 6 and offsetY (15-7)/2 = 4.
            double offsetX = (bounds.Width - size.Width) / 2d;
            double offsetY = (bounds.Height - size.Height) / 2d;
            DrxM.prxs arrow = new DrxM.prxs(bounds.X + offsetX, bounds.Y + offsetY, size);
            ShapeGeometry.ShapePath path = new ShapeGeometry.ShapePath(default(System.Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox);
            path.Snas(new NrVy.prKz(0d));
            // Builds three points with lrVk.hrVA.HnX9 from corner pairs of the arrow box, using
            // weights 0.5, 0.4 and 1, and SmoothCurveTo then joins them into one stroked path.
            irxv.srxh first = lrVk.hrVA.HnX9(arrow.OFWM(), arrow.GFWh(), 0.5);
            irxv.srxh second = lrVk.hrVA.HnX9(arrow.GFWh(), arrow.YFWe(), 0.4);
            irxv.srxh third = lrVk.hrVA.HnX9(arrow.OFWM(), arrow.lFWF(), 1d);
            path.SmoothCurveTo(new irxv.srxh[] { first, second, third }, 0d);
            ((lrbk.FrbA)a).yF5q(lineStyle, path);
        }

        public static void DrawCheckbox(object a, object control)
        {
            // The state saved here is handed back to MF5f at the end, so any state changed while
            // drawing the box and mark is undone before returning.
            Brbv.Jrbh save = ((lrbk.FrbA)a).Save();
            Quaratia.Platform.ControlState state = ((g7i.Q7X)control).State;
            Rendering.Stroke lineStyle;
            // Uses the checked color only when Gqit is false and either Fqi8 or Mq3j holds. Any
            // state where Gqit is true falls back to Yqk0().
            if (!l50.i5Q.Gqit(state) && (l50.i5Q.Fqi8(state) || l50.i5Q.Mq3j(state)))
            {
                lineStyle = Uqam().CheckBoxCheckedColor.cnQc(1d);
            }
            else
            {
                lineStyle = Uqam().Yqk0().cnQc(1d);
            }

            DrxM.prxs rec = ((g7i.Q7X)control).NqsW();
            // The outline is offset 1 from the control's location and sized bqDh - 2.
            DrxM.prxs b = new DrxM.prxs(rec.Location + 1d, bqDh - 2d);
            ((lrbk.FrbA)a).uF54(lineStyle, b);
            // The mark is drawn only when Fqi8 holds, and the Gqit result is passed as isDisabled
            // so the mark can take the muted color.
            if (l50.i5Q.Fqi8(state))
            {
                DrawCheckboxMark(a, control, l50.i5Q.Gqit(state));
            }

            ((lrbk.FrbA)a).MF5f(save);
        }

        /// <summary>
        /// Fills a square mark 2 units inside the checkbox outline drawn by DrawCheckbox. The brush
        /// starts as the secondary background color. It becomes MediumPlusUiColor when disabled
        /// with Fqi8 set, or the checked color when only Fqi8 is set.
        /// </summary>
        private static void DrawCheckboxMark(object a, object control, bool isDisabled)
        {
            XrKJ.WrKo color = Uqam().SecondaryBackgroundColor;
            PrKP.xrK4 brush = color.mnQn();
            if (isDisabled && l50.i5Q.Fqi8(((g7i.Q7X)control).State))
            {
                brush = new FrKM.ErKs(Uqam().MediumPlusUiColor);
            }
            else if (l50.i5Q.Fqi8(((g7i.Q7X)control).State))
            {
                brush = Uqam().CheckBoxCheckedColor.mnQn();
            }

            DrxM.prxs c = ((g7i.Q7X)control).NqsW();
            // Offset 3 and size bqDh - 6, against 1 and bqDh - 2 for the outline. With bqDh 14,
            // the outline is 12 wide at +1 and the mark is 8 wide at +3.
            DrxM.prxs rec = new DrxM.prxs(c.Location + 3d, bqDh - 6d);
            ((lrbk.FrbA)a).YFQo(brush, rec);
        }

        /// <summary>
        /// Fills a small triangle in a 4x6 box centered in rec. The triangle is turned 90 when
        /// expanded and 0 when collapsed.
        /// </summary>
        public static void DrawCaret(object a, DrxM.prxs rec, bool isExpanded, Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal)
        {
            int angle;
            if (isExpanded)
            {
                angle = 90;
            }
            else
            {
                angle = 0;
            }

            DrxM.prxs rectangle = lrVk.hrVA.Center(new xrnm.wrnp(4d, 6d), rec);
            ShapeGeometry.ShapePath petal = new ShapeGeometry.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
            petal.Triangle((zrxP.Erx4)rectangle, angle, Quaratia.Platform.Drawing.TurnDirection.Clockwise);
            bool isHighlighted;
            // A state where Gqit holds is never highlighted, even if Bq3r, VqiC or Mq3j also hold.
            if (l50.i5Q.Gqit(state))
            {
                isHighlighted = false;
            }
            else
            {
                isHighlighted = l50.i5Q.Bq3r(state) || l50.i5Q.VqiC(state) || l50.i5Q.Mq3j(state);
            }

            XrKJ.WrKo color;
            if (isHighlighted)
            {
                color = Uqam().TextBoxActiveBorderColor;
            }
            else
            {
                color = Uqam().Jq6f();
            }

            ((lrbk.FrbA)a).kFQ9(color.mnQn(), petal);
        }

        /// <summary>
        /// Fills two rectangles in the same color. The body starts 1 below rec's top, and a 6x1
        /// strip covers the top-left corner. For rec (0,0,20,10) the body is (0,1,20,9) and the
        /// strip is (0,0,6,1).
        /// </summary>
        public static void DrawFolderTab(object a, DrxM.prxs rec)
        {
            DrxM.prxs body = new DrxM.prxs(rec.Location.X, rec.Location.Y + 1d, rec.Size.Width, rec.Size.Height - 1d);
            DrxM.prxs top = new DrxM.prxs(rec.Location.X, rec.Location.Y, 6d, 1d);

            ((lrbk.FrbA)a).FFQD(Uqam().sq6M().mnQn(), body);
            ((lrbk.FrbA)a).FFQD(Uqam().sq6M().mnQn(), top);
        }

        /// <summary>
        /// Fixed header sizes, which DrawHeader itself does not read.
        /// </summary>
        public double HeaderHeight()
        {
            return 31d;
        }

        public double CompactHeaderHeight()
        {
            return 26d;
        }

        public double HeaderIndent()
        {
            return 0d;
        }

        public static double HeaderMargin()
        {
            return 0d;
        }

        /// <summary>
        /// Draws an optional badge, then the text or an icon, then an optional indicator after the
        /// measured text. Each part is shifted right by offset, and the badge width pushes the text
        /// further right.
        /// </summary>
        public void DrawHeader(lrbk.FrbA a, string text, DrxM.prxs rec, bool isCollapsed, Quaratia.Platform.HeaderControlIndicatorType indicatorType, double offset, orKY.DrKi font, PrKP.xrK4 foreground, string badgeText = null, Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal, P5x.t5b icon = null)
        {
            TextFormatting.TextFormat textFormat = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            textFormat.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            double textOffset = 0d;
            double badgeSpacing = 0d;

            // Badge width is the badge text width plus 9, and the text gets another 5 of spacing.
            // A badge text 20 wide makes a badge 29 wide, and the header text then starts 34 after
            // rec.X + offset.
            if (!string.IsNullOrEmpty(badgeText))
            {
                double badgeHeight = 16d;
                double badgeTextWidth = a.YFQT(badgeText, font, 65000d, true).Width;
                textOffset = badgeTextWidth + 9d;
                badgeSpacing = 5d;
                // The 16-high badge is centered vertically, with the top gap rounded up by
                // Ceiling.
                DrxM.prxs badge = new DrxM.prxs(rec.X + offset, rec.Y + global::MathUtilities.MathExtensions.Ceiling((rec.Height - badgeHeight) / 2d), textOffset, badgeHeight);
                // Short badge text still yields at least a 16x16 badge.
                badge.Width = System.Math.Max(badge.Width, badge.Height);
                ShapeGeometry.ShapePath badgePath = ShapeGeometry.ShapePath.Rectangle(badge + new irxv.srxh(0d, 0d), 0d, default(System.Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                a.kFQ9(Uqam().WarningColor.mnQn(), badgePath);
                // Centers the badge text within textOffset, for example ceil((29 - 20) / 2) = 5.
                a.FFQe(badgeText, font, Uqam().StrongContrastTextColor.mnQn(), badge + new irxv.srxh(System.Math.Ceiling((textOffset - badgeTextWidth) / 2d), 0d), new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None));
            }

            // With no badge both values are 0, so the text starts at rec.X + offset.
            textOffset = textOffset + badgeSpacing;

            // An icon replaces the text. The indicator below is still placed from the measured
            // width of text.
            if (icon != null)
            {
                B7o.O78.wq5m(icon, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).eF8E(a, rec + new irxv.srxh(offset, -1d), Quaratia.Platform.AxStringAlignment.Center, false, Quaratia.Platform.AxStringTrimming.Word);
            }
            else
            {
                // The width is reduced by textOffset but not by offset.
                a.FFQe(text, font, foreground, new DrxM.prxs(rec.X + textOffset + offset, rec.Y, rec.Width - textOffset, rec.Height), textFormat);
            }

            // With no indicator, the method ends after the text or icon.
            if (indicatorType == Quaratia.Platform.HeaderControlIndicatorType.None)
            {
                return;
            }

            double textWidth = a.YFQT(text, font, 65000d, true).Width;

            if (indicatorType == Quaratia.Platform.HeaderControlIndicatorType.Arrow)
            {
                BrbP.Jrb4 caret;
                if (isCollapsed)
                {
                    caret = t7O.c77.caret_closed;
                }
                else
                {
                    caret = t7O.c77.caret_open;
                }

                // The caret image sits 3 past the end of the text and is centered vertically on
                // its own height.
                DrxM.prxs caretBounds = new DrxM.prxs(rec.X + textWidth + textOffset + offset + 3d, rec.Y + (rec.Height - caret.Height) / 2d, caret.Size);
                if (!isCollapsed)
                {
                    // The open caret is moved 3 left and 1 up.
                    caretBounds = caretBounds - new irxv.srxh(3d, 1d);
                }

                a.YFQM(caret, caretBounds);
            }
            else if (indicatorType == Quaratia.Platform.HeaderControlIndicatorType.Triangle)
            {
                xrnm.wrnp triangleSize = new xrnm.wrnp(10d, 6d);
                // The 10x6 triangle sits 2 past the text and 1 below vertical center. DrawCaret
                // receives !isCollapsed as its expanded flag.
                DrxM.prxs triangleBounds = new DrxM.prxs(rec.X + textWidth + textOffset + offset + 2d, rec.Y + (rec.Height - triangleSize.Height) / 2d + 1d, triangleSize);
                DrawCaret(a, triangleBounds, !isCollapsed, state);
            }
        }

        /// <summary>
        /// Fixed list sizes.
        /// </summary>
        public int RowHeight()
        {
            return 38;
        }

        public int MinimumWidth()
        {
            return 200;
        }

        public int ItemSpacing()
        {
            return 3;
        }

        /// <summary>
        /// Fills three random bytes with gqpr.NextBytes and uses them as red, green and blue under
        /// the given alpha, which defaults to 60.
        /// </summary>
        public static XrKJ.WrKo RandomColor(byte alpha = 60)
        {
            byte[] values = new byte[3];
            gqpr.NextBytes(values);
            return XrKJ.WrKo.snU8(alpha, values[0], values[1], values[2]);
        }

        /// <summary>
        /// Fills rec and draws its bottom, left and right edges but no top edge. The -1 keeps each
        /// 1-wide line inside rec.
        /// </summary>
        public void DrawPanel(lrbk.FrbA a, DrxM.prxs rec)
        {
            a.FFQD(Uqam().PrimaryBackgroundColor.mnQn(), rec);
            Rendering.Stroke color = new Rendering.Stroke(Uqam().PrimaryBorderColor, 1d);
            a.dF52(color, rec.X, rec.Bottom - 1d, rec.Right - 1d, rec.Bottom - 1d);
            a.dF52(color, rec.X, rec.Top, rec.X, rec.Bottom - 1d);
            a.dF52(color, rec.Right - 1d, rec.Top, rec.Right - 1d, rec.Bottom - 1d);
        }

        /// <summary>
        /// DrawButton reads ButtonTextIndent and ButtonTrailingSpace from these sizes.
        /// </summary>
        public int ButtonHeight()
        {
            return 21;
        }

        public int ButtonWidth()
        {
            return 21;
        }

        public int ButtonMargin()
        {
            return 0;
        }

        public int ButtonMinimumWidth()
        {
            return 50;
        }

        public int ButtonMaximumWidth()
        {
            return 300;
        }

        public int ButtonTrailingSpace()
        {
            return 30;
        }

        public int ButtonTextIndent()
        {
            return 5;
        }

        public xrnm.wrnp ButtonIconSize()
        {
            return new xrnm.wrnp(14d, 14d);
        }

        /// <summary>
        /// Fills, then strokes, one rounded rectangle whose corner size is 3 + above. isDynamic
        /// switches both colors away from Uqam() to fixed ones, with the fill at alpha 215.
        /// </summary>
        public void DrawDropShadow(lrbk.FrbA a, DrxM.prxs rec, double above = 0d, bool isDynamic = false)
        {
            ShapeGeometry.ShapePath dropshadow = new ShapeGeometry.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
            dropshadow.RoundedRectangle((zrxP.Erx4)rec, 3d + above, Quaratia.Platform.Position.All);

            XrKJ.WrKo fill;
            if (!isDynamic)
            {
                fill = Uqam().nqAE();
            }
            else
            {
                fill = XrKJ.WrKo.NnTn().WithAlpha(215);
            }

            a.kFQ9(new FrKM.ErKs(fill), dropshadow);

            Rendering.Stroke border;
            if (!isDynamic)
            {
                border = Uqam().PrimaryBackgroundColor.cnQc(1d);
            }
            else
            {
                border = XrKJ.WrKo.WnfR().cnQc(1d);
            }

            a.yF5q(border, dropshadow);
        }

        /// <summary>
        /// Fills a triangle built from a 9x5 box placed 6 left and 2 above the center, after kcrv
        /// with MidpointRounding.AwayFromZero. The triangle is turned by angle + 180.
        /// </summary>
        private void DrawArrow(lrbk.FrbA a, bool isEnabled, bool isHighlighted, DrxM.prxs rec, double angle)
        {
            ShapeGeometry.ShapePath check = new ShapeGeometry.ShapePath(default(System.Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox);
            irxv.srxh center = rec.Center;
            irxv.srxh rounded = center.kcrv(0, System.MidpointRounding.AwayFromZero);
            check.Triangle(new qrxm.Irxp(new DrxM.prxs(-6d + rounded.X, -2d + rounded.Y, 9d, 5d), angle + 180d), 0d, Quaratia.Platform.Drawing.TurnDirection.None);

            XrKJ.WrKo foreground;
            if (isHighlighted)
            {
                foreground = Uqam().GqkX();
            }
            else
            {
                foreground = Uqam().StrongContrastUiColor;
            }

            PrKP.xrK4 brush = foreground.mnQn();
            PrKP.xrK4 fill;
            // Disabled arrows always use MediumPlusUiColor, whatever isHighlighted says.
            if (!isEnabled)
            {
                fill = new FrKM.ErKs(Uqam().MediumPlusUiColor);
            }
            else
            {
                fill = brush;
            }

            a.kFQ9(fill, check);
        }

        /// <summary>
        /// Always draws enabled with angle 0, and hasSelected picks the highlight color.
        /// </summary>
        public void DrawArrow(lrbk.FrbA a, bool hasSelected, DrxM.prxs rec)
        {
            DrawArrow(a, true, hasSelected, rec, 0d);
        }

        public orKY.DrKi ButtonFont()
        {
            return VqHn();
        }

        public void DrawButton(lrbk.FrbA a, string text, bool isActive, bool isHovered, DrxM.prxs rec)
        {
            XrKJ.WrKo textColor;
            // The non-short-circuit | still gives true when either flag is set.
            if (isActive | isHovered)
            {
                textColor = Uqam().FloatingButtonMouseoverColor;
            }
            else
            {
                textColor = Uqam().FloatingToolboxBackgroundColor;
            }

            TextFormatting.TextFormat format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
            format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            // For rec 100 wide, the text box starts at X + 5 and is 100 - 5 - 30 = 65 wide. After
            // the (3,-1) shift below it starts at X + 8, one unit up.
            DrxM.prxs textBounds = new DrxM.prxs(rec.X + ButtonTextIndent(), rec.Y, rec.Width - ButtonTextIndent() - ButtonTrailingSpace(), rec.Height);
            DrxM.prxs background = new DrxM.prxs(rec.X, rec.Y, rec.Width, rec.Height);
            ShapeGeometry.ShapePath path = new ShapeGeometry.ShapePath(default(System.Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox);
            path.Snas(new NrVy.prKz(0d));
            // The background is drawn at rec's size less 1 in each direction.
            path.RoundedTopRectangle((zrxP.Erx4)(background - new xrnm.wrnp(1d, 1d)), 0d, 0d);

            if (isActive)
            {
                a.kFQ9(new FrKM.ErKs(Uqam().TabGroupBackgroundColor), path);
            }
            else
            {
                a.kFQ9(new FrKM.ErKs(Uqam().PopupBackgroundColor), path);
            }

            textBounds = textBounds + new irxv.srxh(3d, -1d);
            a.FFQe(text, ButtonFont(), new FrKM.ErKs(textColor), textBounds, format);
        }

        /// <summary>
        /// Draws an X from two diagonals inset 4 from each corner of rec, then disposes the stroke
        /// it created.
        /// </summary>
        public void DrawCloseButton(lrbk.FrbA a, bool isHighlighted, DrxM.prxs rec)
        {
            XrKJ.WrKo color;
            if (isHighlighted)
            {
                color = Uqam().FloatingButtonMouseoverColor;
            }
            else
            {
                color = Uqam().FloatingToolboxBackgroundColor;
            }

            Rendering.Stroke lineStyle = new Rendering.Stroke(color.mnQn(), 1d);
            a.dF52(lineStyle, rec.X + 4d, rec.Y + 4d, rec.Right - 4d, rec.Bottom - 4d);
            a.dF52(lineStyle, rec.Right - 4d, rec.Y + 4d, rec.X + 4d, rec.Bottom - 4d);
            lineStyle.Dispose();
        }
    }
}
