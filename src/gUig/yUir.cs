/*
 * Helpers for drawing controls: they pick size metrics, convert text into font-size and angle
 * values held in DataProperty<double>, and paint lines, text and rounded boxes through an
 * xAkU.PAk1 render context. The parsers and formatters come in pairs. MUiA and VUiM share the
 * OUGD[0] token for zero. aUis and bUi9 need sizes of at least fUGC. FUiH and DUiT handle angles.
 * UUiO runs one of the parsers and writes the result. PUiG picks a painter from the control's
 * ControlType. pUiE, zUiw and TUit build segmented and rounded boxes and share GetBorderPen and
 * the theme colors from zUBD(), so focused, disabled and highlighted states look the same across
 * controls.
 */
#nullable disable
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;

namespace gUig
{
    public abstract partial class yUir
    {
        /// <summary>
        /// Mini and Small share the TUYc value, and the two large-font regular sizes share sUYx.
        /// Every other size, including plain regular, falls to DUYg.
        /// </summary>
        public double IUi1(ControlSize size)
        {
            switch (size)
            {
                case ControlSize.Mini:
                case ControlSize.Small:
                    return this.TUYc();
                case ControlSize.RegularLargeFont:
                case ControlSize.RegularTallLargeFont:
                    return this.sUYx();
                default:
                    return this.DUYg();
            }
        }

        /// <summary>
        /// Null or empty text returns true and leaves the property as it is, so clearing a field
        /// counts as valid input. Otherwise the parser decides, and the property is forced only
        /// when the parser reports success. text must be a string or null, because the cast throws
        /// InvalidCastException for any other type. MUiA and aUis fit the parser shape.
        /// </summary>
        public static bool UUiO(Quaratia.DataModel.Properties.DataProperty<double> value, object text, double defaultWhenEmpty, Func<string, double, ValueTuple<bool, double>> parser)
        {
            if (string.IsNullOrEmpty((string)text))
            {
                return true;
            }

            ValueTuple<bool, double> result = parser(
                (string)text,
                defaultWhenEmpty);

            bool isValid = result.Item1;
            double parsed = result.Item2;
            if (isValid)
            {
                value.ForceValue(parsed);
            }

            return isValid;
        }

        /// <summary>
        /// Empty text, text that fails to format (the FormatException is swallowed) and
        /// out-of-range sizes all return (false, -1). -1 lies below the accepted lower bound of 0,
        /// so it never looks like a valid size.
        /// </summary>
        public static ValueTuple<bool, double> MUiA(object text, double defaultWhenEmpty)
        {
            if (EVXj.StringExtensions.IsNullOrEmpty(text))
            {
                return new ValueTuple<bool, double>(false, -1.0);
            }

            try
            {
                // The OUGD[0] token maps straight to 0.0 without going through the font parser,
                // which lets zero be entered by that token. VUiM writes the same token back for
                // zero.
                double size = ((string)text) == yUir.OUGD[0]
                    ? 0.0
                    : FontServices.FontSpec.XAoP(text, defaultWhenEmpty);

                // Accepted sizes run from 0 up to gUGR. The lower bound of 0 admits the zero that
                // the token produces.
                if (global::Utilities.Numerics.NumericExtensions.IsBetween(size, 0d, yUir.gUGR, true))
                {
                    return new ValueTuple<bool, double>(true, size);
                }
            }
            catch (FormatException)
            {
            }

            return new ValueTuple<bool, double>(false, -1.0);
        }

        /// <summary>
        /// Indeterminate values show as an empty string. When UUiO parses that empty text back, it
        /// leaves the property unchanged. Zero is written as OUGD[0], so formatting and parsing
        /// round-trip: 0 becomes OUGD[0], and MUiA turns that back into 0.0.
        /// </summary>
        public static string VUiM(Quaratia.DataModel.Properties.DataProperty<double> value, double defaultWhenEmpty)
        {
            return value.Indeterminate
                ? ""
                : (value.Value != 0.0
                    ? FontServices.FontSpec.aAo6(value.Value, defaultWhenEmpty)
                    : yUir.OUGD[0]);
        }

        /// <summary>
        /// Delegates to VUiM, so both produce identical text for every input.
        /// </summary>
        public static string xUiL(Quaratia.DataModel.Properties.DataProperty<double> value, double defaultWhenEmpty)
        {
            return yUir.VUiM(value, defaultWhenEmpty);
        }

        /// <summary>
        /// Works like MUiA, with two differences: there is no zero token, and the lower bound is
        /// fUGC instead of 0. Empty, unparsable and out-of-range input all return (false, -1).
        /// </summary>
        public static ValueTuple<bool, double> aUis(object text, double defaultWhenEmpty)
        {
            if (EVXj.StringExtensions.IsNullOrEmpty(text))
            {
                return new ValueTuple<bool, double>(false, -1.0);
            }

            try
            {
                double size = FontServices.FontSpec.XAoP(text, defaultWhenEmpty);
                if (global::Utilities.Numerics.NumericExtensions.IsBetween(size, yUir.fUGC, yUir.gUGR, true))
                {
                    return new ValueTuple<bool, double>(true, size);
                }
            }
            catch (FormatException)
            {
            }

            return new ValueTuple<bool, double>(false, -1.0);
        }

        /// <summary>
        /// Pairs with aUis. It has no zero special case, so a value of 0 is formatted as a number
        /// and not as the OUGD[0] token.
        /// </summary>
        public static string bUi9(Quaratia.DataModel.Properties.DataProperty<double> value, double defaultWhenEmpty)
        {
            return value.Indeterminate
                ? ""
                : FontServices.FontSpec.aAo6(value.Value, defaultWhenEmpty);
        }

        /// <summary>
        /// Null or empty text returns true and leaves the value unchanged. Otherwise the text is
        /// parsed with double.Parse under the current culture and normalized by NormalizeAngle
        /// before it is stored. Only FormatException is caught, and it returns false.
        /// </summary>
        public static bool FUiH(Quaratia.DataModel.Properties.DataProperty<double> value, object text)
        {
            if (((string)text) == null || string.IsNullOrEmpty((string)text))
            {
                return true;
            }

            try
            {
                value.ForceValue(global::Utilities.Numerics.NumericExtensions.NormalizeAngle(double.Parse((string)text)));
                return true;
            }
            catch (FormatException)
            {
            }

            return false;
        }

        /// <summary>
        /// Mirrors FUiH. Value.ToString also uses the current culture, so the text it produces is
        /// parsed back the same way.
        /// </summary>
        public static string DUiT(Quaratia.DataModel.Properties.DataProperty<double> value)
        {
            return value.Indeterminate
                ? ""
                : value.Value.ToString();
        }

        /// <summary>
        /// Keeps the visual height and replaces only the width. QUib does the opposite. Both pass
        /// into RenderSizeHandles, where visualSize and the adjusted vector are the two ends of the
        /// indicator line.
        /// </summary>
        public static void RUij(object host, global::Quaratia.Geometry.Vector2D visualSize, double width, bool sizeHandlesIfPresent = true, bool renderNormallyIfNoSizeHandles = true)
        {
            yUir.RenderSizeHandles(host, visualSize, new global::Quaratia.Geometry.Vector2D(width, visualSize.Y),
                sizeHandlesIfPresent,
                renderNormallyIfNoSizeHandles);
        }

        public static void QUib(object host, global::Quaratia.Geometry.Vector2D visualSize, double height, bool sizeHandlesIfPresent = true, bool renderNormallyIfNoSizeHandles = true)
        {
            yUir.RenderSizeHandles(host, visualSize, new global::Quaratia.Geometry.Vector2D(visualSize.X, height), sizeHandlesIfPresent, renderNormallyIfNoSizeHandles);
        }

        /// <summary>
        /// The line is drawn with a 2-unit pen, in the accent color when sizeHandlesIfPresent is
        /// true and in the warning color otherwise. When renderNormallyIfNoSizeHandles is true, a
        /// marker ellipse from WUEO is moved to visualSize, filled with the background color and
        /// then stroked with the same pen. The fill comes first so the outline stays visible on top
        /// of it.
        /// </summary>
        private static void RenderSizeHandles(object renderContext, global::Quaratia.Geometry.Vector2D visualSize, global::Quaratia.Geometry.Vector2D coloredSize, bool sizeHandlesIfPresent, bool renderNormallyIfNoSizeHandles = true)
        {
            KABK.fABu color = sizeHandlesIfPresent
                ? yUir.zUBD().PrimaryUiAccentColor
                : yUir.zUBD().WarningColor;
            AxShape.AxLinePen pen = new AxShape.AxLinePen(color, 2.0);
            ((xAkU.PAk1)renderContext).GFgX(pen, visualSize, coloredSize);

            if (!renderNormallyIfNoSizeHandles)
            {
                return;
            }

            AAfl.ShapePath box = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
            box.AddEllipse((NA5v.GA5f)yUir.WUEO.RepositionTo(visualSize));
            KABK.fABu background = yUir.zUBD().PrimaryBackgroundColor;
            ((xAkU.PAk1)renderContext).QFgk(background.pABp(), box);
            ((xAkU.PAk1)renderContext).nFgu(pen, box);
        }

        /// <summary>
        /// The pen width comes from strokeWidth when it is given, otherwise from QUYX, which is 1.
        /// There are three layouts: a vertical centre line, a horizontal line split around centered
        /// text, or a single horizontal centre line.
        /// </summary>
        public void aUiB(xAkU.PAk1 renderContext, XOFN.YOFg paddedSize, KABK.fABu textColor, bool moveToWingsWhenTooWide = false, int padding = 0, double? strokeWidth = null)
        {
            AxShape.AxLinePen pen = new AxShape.AxLinePen(textColor, strokeWidth ?? this.QUYX());

            if (moveToWingsWhenTooWide)
            {
                // Flooring half the width puts the line on a whole coordinate. It runs from
                // padding down to the bottom edge minus padding.
                double x = global::Utilities.Numerics.NumericExtensions.Floor(paddedSize.Width / 2d);
                renderContext.GFgX(
                    pen,
                    x,
                    padding,
                    x,
                    paddedSize.wO9U().Bottom - padding);

                return;
            }

            // This layout applies only when paddedSize is a text control with non-empty text. The
            // text is drawn centered, in pOHI when CO95 is true and in the disabled text color
            // otherwise.
            if ((object)paddedSize is nUd5.yUdP textControlSize
                && EVXj.StringExtensions.IsNotNullOrEmpty(textControlSize.Text))
            {
                EAnD.cAn7 format = EAnD.cAn7.Default;
                format.HorizontalAlignment = AxStringAlignment.Center;
                format.VerticalAlignment = textControlSize.VerticalAlignment;
                format.Trimming = textControlSize.Trimming;
                renderContext.PFgp(
                    textControlSize.Text,
                    textControlSize.Font,
                    (uABq.BrushBase)new oABs.ColorBrush(textControlSize.CO95()
                        ? textControlSize.pOHI()
                        : yUir.zUBD().DisabledTextColor),
                    textControlSize.wO9U(),
                    format);

                // The text is measured with a 10000-unit width limit, so it is effectively
                // measured on one line. The measured width sets the gap in the line.
                global::Geometry.Size2D textSize = B12G.C123.I12h(
                    textControlSize.Text,
                    textControlSize.Font,
                    LineHeightOptions.Default,
                    10000.0,
                    true);

                // Two line pieces at the floored middle height leave 15 units on each side of the
                // text. For example, with a width of 200 and text 40 wide, the left piece runs
                // from 0 to 65 and the right piece from 135 to the right edge. Padding is not
                // applied on these pieces.
                double y = global::Utilities.Numerics.NumericExtensions.Floor(paddedSize.Height / 2d);
                renderContext.GFgX(
                    pen,
                    0d,
                    y,
                    paddedSize.Width / 2d - textSize.Width / 2d - 15d,
                    y);

                renderContext.GFgX(
                    pen,
                    paddedSize.Width / 2d + textSize.Width / 2d + 15d,
                    y,
                    paddedSize.wO9U().Right,
                    y);
                return;
            }

            // Without text, one horizontal line runs at the floored middle height, inset by
            // padding at both ends.
            double middle = global::Utilities.Numerics.NumericExtensions.Floor(paddedSize.Height / 2d);
            renderContext.GFgX(
                pen,
                padding,
                middle,
                paddedSize.wO9U().Right - padding,
                middle);
        }

        /// <summary>
        /// When measure is set, a 1-unit border line is drawn along the rect offset by oU37. The
        /// Save and XFg0 calls around it keep any render state changes from reaching the text
        /// drawing that follows.
        /// </summary>
        public void fUiY(xAkU.PAk1 renderContext, global::Geometry.Rect plainSize, string text, FontServices.FontSpec font, double rightMargin, bool measure)
        {
            if (measure)
            {
                AAfl.ShapePath border = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
                border.XAvW(new BAW8.BoundingBox(0d, 0d, 0d, 1d));
                global::Geometry.Rect line = plainSize + this.oU37();
                border.AddLine(
                    line.SFN2(),
                    line.WFNp());

                xAkA.tAkO state = renderContext.Save();
                KABK.fABu borderColor = yUir.zUBD().PrimaryBorderColor;
                renderContext.nFgu(borderColor.VABz(1d), border);
                renderContext.XFg0(state);
            }

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // The text is measured with a 65000-unit limit. It is then placed at rightMargin on x,
            // with its bottom aligned to plainSize.Y.
            global::Geometry.Size2D textSize = renderContext.dFNg(
                text,
                font,
                65000d,
                true);

            // The top is clamped at 0. With Y 10 and a text height of 14, the top would be -4, so
            // it becomes 0 and the text extends below Y.
            double top = Math.Max(
                plainSize.Y - textSize.Height,
                0d);

            global::Geometry.Rect layoutBox = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(rightMargin, top), textSize);
            KABK.fABu textColor = yUir.zUBD().PrimaryTextColor;
            renderContext.PFgp(text, font, textColor.pABp(), layoutBox);
        }

        /// <summary>
        /// Saves state, intersects the clip with the original layoutBox, draws the text and
        /// restores the state. Enabled text takes its brush from colorService for the box, and
        /// disabled text uses the faded disabled color.
        /// </summary>
        public void cUi3(xAkU.PAk1 renderContext, string text, FontServices.FontSpec font, gAlY.qAlB colorService, EAnD.cAn7 stringFormat, bool enabled, global::Geometry.Rect layoutBox, bool noWrap = false)
        {
            xAkA.tAkO state = renderContext.Save();
            global::Geometry.Rect clip = layoutBox;
            layoutBox.Width = layoutBox.Width - 0.0;
            renderContext.YFNV(
                clip,
                CombineMode.Intersect);

            // When noWrap is set, double.MaxValue width is added to the layout box so the text is
            // not wrapped. The clip still cuts it off at the original box.
            renderContext.PFgp(
                text,
                font,
                enabled
                    ? colorService.AFNe((NA5v.GA5f)layoutBox, false)
                    : yUir.zUBD().DisabledTextColor.pABp(),
                layoutBox
                    + (noWrap
                        ? new global::Geometry.Size2D(double.MaxValue, 0d)
                        : global::Geometry.Size2D.Zero),
                stringFormat);

            renderContext.XFg0(state);
        }

        /// <summary>
        /// A control with zero width or height is skipped before any painter runs. Some painters
        /// cast the control to a specific type, so that type must match its ControlType. Any
        /// ControlType without a case throws ArgumentOutOfRangeException.
        /// </summary>
        public void PUiG(xAkU.PAk1 renderContext, AUV7.yUVk control)
        {
            global::Geometry.Rect bounds = control.AUIg();
            if (bounds.Width == 0d || bounds.Height == 0d)
            {
                return;
            }

            switch (control.WUVD())
            {
                case ControlType.Button:
                    yUir.oUB1(renderContext, control, false, 2d, null, null, null, null);
                    break;
                case ControlType.ButtonGroup:
                    yUir.QUBA(renderContext, (OUIl.hUIK)(object)control);
                    break;
                case ControlType.PlusMinusButton:
                    yUir.tUBi(renderContext, control.AUIg(), global::Quaratia.Platform.PlatformEnumExtensions.a1PP(control.State), ControlState.Normal);
                    break;
                case ControlType.SplitButton:
                case ControlType.DropDownButton:
                    yUir.OUBM(renderContext, (JUye.hUyn)(object)control);
                    break;
                case ControlType.Checkbox:
                    yUir.lUBH(renderContext, control);
                    break;
                case ControlType.RadioButton:
                    yUir.wUBj(renderContext, control);
                    break;
                case ControlType.GridHeader:
                    yUir.cUBF(renderContext, control, false, false, false, 3d);
                    break;
                case ControlType.TextBox:
                    yUir.QUBq(renderContext, control);
                    break;
                case ControlType.ComboBox:
                case ControlType.DropDownList:
                    yUir.tUBL(renderContext, control);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// visuals must be an object[] of XOFN.YOFg. An empty array draws nothing. A single segment
        /// is drawn as one full rounded box that uses its own focus state, and its enabled state
        /// combined with the group's enabled flag.
        /// </summary>
        public static void pUiE(object renderContext, global::Geometry.Rect availableSize, object visuals, bool enabled)
        {
            int count = ((Array)visuals).Length;
            if (count < 1)
            {
                return;
            }

            if (1 == count)
            {
                XOFN.YOFg single = (XOFN.YOFg)((object[])visuals)[0];
                yUir.TUit(renderContext, availableSize, single.YOs7(), single.CO95() & enabled, true, false, Position.All, 4d, null, null);
                return;
            }

            // With two or more segments, an unfocused outer box is drawn first, and then each
            // segment adds its own marks. For example, with 3 segments, index 0 is first, 1 is
            // middle and 2 is last.
            yUir.TUit(renderContext, availableSize, false, enabled, true, false, Position.All, 4d, null, null);
            for (int i = 0; i < count; i = i + 1)
            {
                XOFN.YOFg visual = (XOFN.YOFg)((object[])visuals)[i];
                bool isFirst = i == 0;
                bool isLast = count - 1 == i;
                bool isMiddle = !(isFirst | isLast);
                bool isFocused = visual.YOs7();
                bool isEnabled = visual.CO95() & enabled;
                global::Geometry.Rect box = visual.GO90();
                // A focused first or last segment gets its own border-only box, with just its
                // outer corners rounded: the left corners for the first segment and the right
                // corners for the last.
                if (!isMiddle & isFocused)
                {
                    yUir.TUit(
                        renderContext,
                        box,
                        isFocused,
                        isEnabled,
                        true,
                        false,
                        isFirst
                            ? Position.TopLeft | Position.BottomLeft
                            : Position.TopRight | Position.BottomRight,
                        4d,
                        null,
                        null);
                    continue;
                }

                // An unfocused last segment draws nothing, because the outer box already supplies
                // its right edge.
                if (isLast)
                {
                    continue;
                }

                // A focused middle segment gets a full rectangle. Every other segment gets a
                // separator line from lFNJ to WFNp of its box.
                AxShape.AxLinePen pen = yUir.GetBorderPen(isFocused, isEnabled);
                if (isFocused)
                {
                    ((xAkU.PAk1)renderContext).tFgK(pen, box);
                }
                else
                {
                    ((xAkU.PAk1)renderContext).GFgX(pen, box.lFNJ(), box.WFNp());
                }
            }
        }

        /// <summary>
        /// The highlight color is used only when the segment is both highlighted and enabled.
        /// Disabled colors are faded to 20% alpha through iUim. The pen is 1 unit wide.
        /// </summary>
        private static AxShape.AxLinePen GetBorderPen(bool highlighted, bool enabled)
        {
            KABK.fABu color = highlighted & enabled
                ? yUir.zUBD().BL8s()
                : yUir.zUBD().SL8F();

            if (!enabled)
            {
                color = yUir.iUim(color);
            }

            return color.VABz(1d);
        }

        /// <summary>
        /// The left highlight wins when both flags are set, and it needs only leftEnabled. The
        /// right highlight needs the group-wide enabled flag. The left fill uses availableSize
        /// reduced by a 12-unit width. Its corners are rounded only when corners includes
        /// BottomLeft.
        /// </summary>
        public static void zUiw(object renderContext, global::Geometry.Rect availableSize, bool leftHighlighted, bool rightHighlighted, bool leftEnabled, bool enabled, bool border = true, Position corners = Position.All, double cornerRadius = 4d)
        {
            if (leftHighlighted & leftEnabled)
            {
                AAfl.ShapePath left = new AAfl.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
                left.AddRoundedRectangle((NA5v.GA5f)(availableSize - new global::Geometry.Size2D(
                            12d,
                            0d)),
                    cornerRadius,
                    (corners & Position.BottomLeft) == Position.BottomLeft
                        ? Position.TopLeft | Position.BottomLeft
                        : default(Position));

                ((xAkU.PAk1)renderContext).QFgk(
                    yUir.zUBD().WL89().pABp(),
                    left);
            }
            else if (rightHighlighted & enabled)
            {
                AAfl.ShapePath right = new AAfl.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
                Position rightCorners = (corners & Position.TopRight) == Position.TopRight
                    ? Position.TopRight | Position.BottomRight
                    : default(Position);
                // The right fill is a 12-unit strip at the right edge. With width 100, offset is
                // 88, so the strip starts at X + 88 and is 12 wide. Its corners are rounded only
                // when corners includes TopRight.
                double offset = availableSize.Width - 12d;
                right.AddRoundedRectangle(
                    (NA5v.GA5f)new global::Geometry.Rect(
                        availableSize.X + offset,
                        availableSize.Y,
                        availableSize.Size - new global::Geometry.Size2D(offset, 0d)),
                    cornerRadius,
                    rightCorners);

                ((xAkU.PAk1)renderContext).QFgk(
                    yUir.zUBD().WL89().pABp(),
                    right);
            }

            // The outline is drawn with the highlighted pen when either side is highlighted.
            if (border)
            {
                AAfl.ShapePath outline = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                outline.AddRoundedRectangle((NA5v.GA5f)availableSize, cornerRadius, corners);
                ((xAkU.PAk1)renderContext).nFgu(
                    yUir.GetBorderPen(
                        leftHighlighted | rightHighlighted,
                        enabled),
                    outline);
            }
        }

        /// <summary>
        /// Fill is drawn only when opaque is true. An explicit background wins when it passes the
        /// VAd2 check, and it is faded when the box is disabled. Without one, only an enabled
        /// focused box gets the WL89 fill.
        /// </summary>
        public static void TUit(object renderContext, global::Geometry.Rect availableSize, bool isFocused, bool enabled, bool border, bool opaque, Position corners = Position.All, double cornerRadius = 4d, KABK.fABu? backgroundColor = null, KABK.fABu? borderColor = null)
        {
            AAfl.ShapePath box = new AAfl.ShapePath(1d,
                Quaratia.Platform.BoxModel.BorderBox);
            box.AddRoundedRectangle((NA5v.GA5f)availableSize, cornerRadius, corners);
            if (opaque)
            {
                if (backgroundColor.HasValue
                    && !backgroundColor.Value.VAd2())
                {
                    KABK.fABu fill = enabled
                        ? backgroundColor.Value
                        : yUir.iUim(backgroundColor.Value);
                    ((xAkU.PAk1)renderContext).QFgk(
                        fill.pABp(),
                        box);
                }
                else if (enabled & isFocused)
                {
                    ((xAkU.PAk1)renderContext).QFgk(
                        yUir.zUBD().WL89().pABp(),
                        box);
                }
            }

            // An explicit borderColor replaces the state-based pen from GetBorderPen.
            if (!border)
            {
                return;
            }

            ((xAkU.PAk1)renderContext).nFgu(
                !borderColor.HasValue
                    ? yUir.GetBorderPen(isFocused, enabled)
                    : borderColor.Value.VABz(1d),
                box);
        }

        /// <summary>
        /// Keeps the color and sets its alpha to 0.2. This is the faded look used for disabled
        /// fills and borders.
        /// </summary>
        public static KABK.fABu iUim(KABK.fABu color)
        {
            return color.WithAlpha(0.2);
        }

        /// <summary>
        /// aUiB uses this as its default stroke width when no strokeWidth is given.
        /// </summary>
        public double QUYX()
        {
            return 1d;
        }

        public double PUYS()
        {
            return 1000.0;
        }

        public double dUYK()
        {
            return 3000.0;
        }

        /// <summary>
        /// A fixed vector with X 0 and Y 20. A new one is built on each call.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D PUYa()
        {
            return new global::Quaratia.Geometry.Vector2D(0d, 20.0);
        }
    }
}
