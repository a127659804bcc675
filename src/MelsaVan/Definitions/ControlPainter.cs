/*
 * Paints control visuals onto an IDrawingContext: color swatches, striped and column-lined
 * backgrounds, a pin icon, plain buttons, team buttons and segmented button groups or tab strips.
 * The drop-down list and combo box methods only fill a ButtonDrawingContext and pass it on to
 * RenderDropDownList or RenderComboBox. The static methods take their drawing context and button
 * data as object and cast them on each use, so an argument of any other type throws
 * InvalidCastException. Colors come from Theme(), and within each method later draws land on top
 * of earlier ones. DrawButton and DrawButtonGroup share DrawFocusRectangle, calling it after their
 * fills so the focus border stays visible.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.WindowlessControls;
using System;
using System.Collections.Generic;
using TextFormat = global::TextFormatting.TextFormat;
using Theme = global::Quaratia.RP.Core.Theme;

namespace MelsaVan.Definitions
{
    public abstract partial class ControlPainter
    {
        public void DrawSwatch(IDrawingContext context, Rectangle rectangle, bool highlighted, CoordinateSystem coordinateSystem = null)
        {
            // A quarter of the width, later taken off the centered square; for a 16-wide rectangle
            // num is 2 * 16 / 8 = 4.0.
            var num = 2d * rectangle.Width / 8.0;
            BrushStyle brushStyle;
            // When a coordinate system is given, its brush is used and highlighted has no effect.
            if (coordinateSystem != null)
            {
                brushStyle = coordinateSystem.CreateBrush((BoxRect)rectangle, false);
            }
            else
            {
                Color color = highlighted ? jqD0 : BqDC;
                brushStyle = new SolidBrushStyle(color);
            }
            BoxShape shape = new BoxShape(default(CornerRadius?), BoxModel.BorderBox);
            // The square's side is rectangle.Width on both axes, so the rectangle's height does
            // not size the swatch; centering then places the square within rectangle.
            Rectangle rectangle2 = new Rectangle(rectangle.Location, new Vector(rectangle.Width, rectangle.Width));
            rectangle2 = RectangleLayout.Center(rectangle2, rectangle);
            // The centered square is reduced by num through Rectangle's minus operator before the
            // fill.
            shape.SetRect((BoxRect)(rectangle2 - num));
            context.Fill(brushStyle, shape);
        }

        public Rectangle Inflate(Rectangle r)
        {
            // Combines r with 1.0 through Rectangle's plus operator, the counterpart of the minus
            // operator DrawSwatch uses.
            return r + 1.0;
        }

        /// <summary>
        /// Fixed at 20.0, independent of font or control size.
        /// </summary>
        public double ItemHeight => 20.0;

        public void DrawStripes(IDrawingContext context, Rectangle r, double p, List<string> list)
        {
            int num = 0;
            double yi;
            // Each band is a full p high even when it starts near r.Bottom, so the last band can
            // reach past r. With r.Y = 0, r.Bottom = 50 and p = 20, bands start at 0, 20 and 40,
            // and the third ends at 60. p must be positive, since yi only advances by p.
            for (yi = r.Y; yi < r.Bottom; yi += p)
            {
                // list must hold at least one entry when r has height, or list[0] throws
                // ArgumentOutOfRangeException.
                BrushStyle brushStyle = new SolidBrushStyle(Theme().ParseColor(list[num]));
                BoxShape shape = BoxShape.Create(new Rectangle(r.X, yi, r.Width, p), new CornerRadius?(new CornerRadius(0.0)), BoxModel.BorderBox, 0.0);
                context.Fill(brushStyle, shape);
                num++;
                // Wraps the index so colors cycle; with two entries the bands take colors 0, 1, 0,
                // 1 and so on.
                num %= list.Count;
            }
        }

        public void DrawColumnLines(IDrawingContext context, Rectangle r, IEnumerable<double> positions, double w)
        {
            Point start = r.TopLeft();
            Point end = r.BottomLeft();
            // Each value is a gap from the previous line plus w, not an absolute x. With r.X = 0,
            // positions {10, 10} and w = 2, lines fall at x = 10 and x = 10 + 2 + 10 = 22.
            foreach (double num in positions)
            {
                start.X += num;
                end.X += num;
                // Each line is vertical, spanning the full height of r from its top-left to its
                // bottom-left shifted by the running offset.
                context.DrawLine(Theme().SeparatorColor().ToPen(1.0), start, end);
                start.X += w;
                end.X += w;
            }
        }

        public void DrawDropDownList(IDrawingContext context, Rectangle rectangle, ButtonRenderState state, ControlSize size, ControlContext context2, bool editAll)
        {
            ButtonDrawingContext buttonDrawingContext = new ButtonDrawingContext();
            buttonDrawingContext.SetContext(context2);
            buttonDrawingContext.SetControlType(ControlType.DropDownList);
            buttonDrawingContext.SetEditable(false);
            // The render state is converted to control states before the context is passed on to
            // RenderDropDownList.
            buttonDrawingContext.State = ControlStates.FromRenderState(state);
            buttonDrawingContext.SetSize(size);
            buttonDrawingContext.SetBounds(rectangle);
            buttonDrawingContext.Text = "";
            buttonDrawingContext.SetEditAll(editAll);
            // Differs from DrawComboBox only in the control type, the editable flag and the render
            // call.
            RenderDropDownList(context, buttonDrawingContext);
        }

        public void DrawComboBox(IDrawingContext context, Rectangle rectangle, ButtonRenderState state, ControlSize size, ControlContext context2, bool editAll)
        {
            ButtonDrawingContext buttonDrawingContext = new ButtonDrawingContext();
            buttonDrawingContext.SetContext(context2);
            buttonDrawingContext.SetControlType(ControlType.ComboBox);
            buttonDrawingContext.SetEditable(true);
            buttonDrawingContext.State = ControlStates.FromRenderState(state);
            buttonDrawingContext.SetSize(size);
            buttonDrawingContext.SetBounds(rectangle);
            buttonDrawingContext.Text = "";
            buttonDrawingContext.SetEditAll(editAll);
            // Same setup as DrawDropDownList, but marked editable and passed on to RenderComboBox.
            RenderComboBox(context, buttonDrawingContext);
        }

        public static void DrawPinIcon(object context, Rectangle rectangle)
        {
            // Head size is half the width, rounded away from zero; a width of 9 gives 4.5, rounded
            // to 5.
            double size = MathHelpers.Round(rectangle.Width / 2.0, 0, MidpointRounding.AwayFromZero);
            Color color = Color.Black;
            PenStyle pen = color.ToPen(1.0);
            ((IDrawingContext)context).DrawRectangle(pen, new Rectangle(rectangle.X + 2.0, rectangle.Y + 1.0, size, size - 1.0));
            // The white fill starts one unit inside the black head outline and is one unit
            // smaller, so the outline stays visible around it.
            color = Color.White();
            ((IDrawingContext)context).FillRectangle(color.ToBrush(), new Rectangle(rectangle.X + 3.0, rectangle.Y + 2.0, size - 1.0, size - 2.0));
            ((IDrawingContext)context).DrawLine(pen, rectangle.X + 1.0, rectangle.Y + size, rectangle.X + size + 4.0, rectangle.Y + size);
            ((IDrawingContext)context).DrawLine(pen, rectangle.X + 2.0 + size / 2.0, rectangle.Y + size, rectangle.X + 2.0 + size / 2.0, rectangle.Bottom);
        }

        public static void DrawButton(object context, object buttonDrawingContext, bool selected = false, double selectionThickness = 2.0, Color? selectionColor = null, Color? highlightColor = null)
        {
            // Flags below: flag is enabled, flag2 is a hover shown only for enabled buttons with a
            // hover effect, flag3 is pressed, flag4 is a visible focus, and flag5 is a bordered,
            // filled background.
            ControlState state = ((ButtonDrawingContext)buttonDrawingContext).State;
            bool flag = !ControlStates.IsDisabled(state);
            bool flag2 = ((ButtonDrawingContext)buttonDrawingContext).HasHoverEffect() & flag && ControlStates.IsMouseOver(state);
            bool flag3 = ControlStates.IsPressed(state);
            // Focus is never drawn in the AlignmentControl context or when the button hides focus.
            bool flag4 = ControlStates.IsFocused(state) && ((ButtonDrawingContext)buttonDrawingContext).GetContext() != ControlContext.AlignmentControl && !((ButtonDrawingContext)buttonDrawingContext).HidesFocus();
            // Flat buttons and the Tab, AnnEditor and PanelExt contexts get no background fill and
            // no border.
            bool flag5 = !((ButtonDrawingContext)buttonDrawingContext).IsFlat() && ((ButtonDrawingContext)buttonDrawingContext).GetContext() != ControlContext.Tab && ((ButtonDrawingContext)buttonDrawingContext).GetContext() != ControlContext.AnnEditor && ((ButtonDrawingContext)buttonDrawingContext).GetContext() != ControlContext.PanelExt;
            Rectangle rectangle = ((ButtonDrawingContext)buttonDrawingContext).GetBounds();
            Color color;
            if (flag5)
            {
                // An enabled bordered button is filled with ButtonMouseoverColor whether or not it
                // is hovered; a disabled one uses ButtonDisabledColor.
                color = !flag ? Theme().ButtonDisabledColor() : Theme().ButtonMouseoverColor;
                ((IDrawingContext)context).Fill(color.ToBrush(), BoxShape.CreateWithBorder(rectangle, selectionThickness, new CornerRadius?(new CornerRadius(0.0)), BoxModel.BorderBox, Position.All));
            }

            // The pressed overlay is drawn only in the PanelExt and ImageControl contexts; in
            // other contexts a pressed state affects only border and text colors.
            if (flag3)
            {
                if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.PanelExt)
                {
                    color = Theme().PanelExtPressedColor();
                    ((IDrawingContext)context).Fill(color.ToBrush(), BoxShape.CreateWithBorder(rectangle, selectionThickness, new CornerRadius?(new CornerRadius(0.0)), BoxModel.BorderBox, Position.All));
                }
                if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.ImageControl)
                {
                    color = Theme().PrimaryBorderColor;
                    // An alpha of 175 out of 255 leaves the pressed ImageControl overlay partly
                    // transparent over the content below.
                    color = color.WithAlpha(175);
                    ((IDrawingContext)context).Fill(color.ToBrush(), BoxShape.CreateWithBorder(rectangle, selectionThickness, new CornerRadius?(new CornerRadius(0.0)), BoxModel.BorderBox, Position.All));
                }
            }

            // The hover fill is drawn only for buttons without the bordered background, which
            // instead show hover through the border color.
            if (flag2 && !flag5)
            {
                if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.PanelExt)
                {
                    color = Theme().PanelExtHoverColor();
                    ((IDrawingContext)context).Fill(color.ToBrush(), BoxShape.CreateWithBorder(rectangle, selectionThickness, new CornerRadius?(new CornerRadius(0.0)), BoxModel.BorderBox, Position.All));
                }
                else
                {
                    // A caller-supplied highlightColor takes precedence; ButtonMouseoverColor is
                    // the fallback when none is passed.
                    BrushStyle brushStyle = highlightColor.HasValue ? highlightColor.GetValueOrDefault().ToBrush() : null;
                    if (brushStyle == null)
                    {
                        color = Theme().ButtonMouseoverColor;
                        brushStyle = color.ToBrush();
                    }
                    ((IDrawingContext)context).Fill(brushStyle, BoxShape.CreateWithBorder(rectangle, selectionThickness, new CornerRadius?(new CornerRadius(0.0)), BoxModel.BorderBox, Position.All));
                }
            }

            if (flag5)
            {
                Color borderColor;
                // Border color order: disabled wins, then unselected uses the hover or normal
                // border, selected and pressed uses the accent, and selected but not pressed uses
                // strong or soft contrast depending on hover.
                if (!ControlStates.IsDisabled(state))
                {
                    if (!selected)
                    {
                        borderColor = !flag2 ? Theme().ButtonBorderColor() : Theme().HoverBorderColor();
                    }
                    else if (!flag3)
                    {
                        borderColor = !flag2 ? Theme().SoftContrastUiColor : Theme().StrongContrastUiColor;
                    }
                    else
                    {
                        borderColor = Theme().PrimaryUiAccentColor;
                    }
                }
                else
                {
                    borderColor = Theme().DisabledBorderColor();
                }

                // The border is drawn after all fills so no overlay covers it.
                BoxShape border = new BoxShape(1.0, BoxModel.BorderBox);
                border.SetBorder((BoxRect)rectangle, selectionThickness, Position.All);
                ((IDrawingContext)context).DrawShape(borderColor.ToPen(1.0), border);
            }

            if (flag4)
            {
                // Focus is drawn after the border, so it sits on top of it.
                DrawFocusRectangle(context, rectangle, selectionThickness);
            }

            if (!string.IsNullOrEmpty(((ButtonDrawingContext)buttonDrawingContext).Text))
            {
                // Micro-sized buttons use the small font; every other size uses the default font.
                Font font = ((ButtonDrawingContext)buttonDrawingContext).GetSize() != ControlSize.Micro
                    ? Current.DefaultFont()
                    : Current.SmallFont();
                // The Near values passed to the constructor are replaced at once by centered
                // alignment and word trimming.
                TextFormat format = new TextFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None);
                format.HorizontalAlignment = AxStringAlignment.Center;
                format.VerticalAlignment = AxStringAlignment.Center;
                format.Trimming = AxStringTrimming.Word;
                Color textColor;
                // Text color precedence: disabled first, then the PanelExt context, then selected
                // and pressed together, then the WelcomeScreen context when not hovered, and
                // otherwise the primary text color.
                if (!flag)
                {
                    textColor = Theme().DisabledTextColor;
                }
                else if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.PanelExt)
                {
                    textColor = Theme().ExtTextColor;
                }
                else if (selected & flag3)
                {
                    textColor = Theme().SelectedPressedTextColor();
                }
                else if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.WelcomeScreen && !flag2)
                {
                    textColor = Theme().DefaultTextColor;
                }
                else
                {
                    textColor = Theme().PrimaryTextColor;
                }

                ((IDrawingContext)context).DrawString(((ButtonDrawingContext)buttonDrawingContext).Text, font, textColor.ToBrush(), rectangle, format);
            }
        }

        public static void DrawTeamButton(object context, TeamButtonState teamState, Rectangle rectangle, object text, ButtonRenderState state)
        {
            Color fillColor = Color.Transparent();
            switch (teamState)
            {
                // Create and Finished share one color; any state not listed keeps the transparent
                // default.
                case TeamButtonState.Create:
                case TeamButtonState.Finished:
                    fillColor = Theme().TeamCreateColor();
                    break;
                case TeamButtonState.Operation:
                    fillColor = Theme().TeamOperationColor();
                    break;
                case TeamButtonState.Save:
                    fillColor = Theme().TeamSaveColor();
                    break;
            }

            // Operation buttons keep their color in every state; the others get the disabled
            // variant, or the hover variant when the mouse is over them.
            if (teamState != TeamButtonState.Operation)
            {
                if (ControlStates.Disabled(state))
                {
                    fillColor = Theme().DisabledVariant(fillColor);
                }
                else if (ControlStates.MouseOver(state))
                {
                    fillColor = Theme().HoverVariant(fillColor);
                }
            }

            BoxShape clip = new BoxShape(default(CornerRadius?), BoxModel.BorderBox);
            // The clip is intersected with a 2-wide border shape around rectangle, narrowing any
            // clip already on the context before the fill.
            clip.SetBorder((BoxRect)rectangle, 2.0, Position.All);
            ((IDrawingContext)context).SetClip(clip, CombineMode.Intersect);
            ((IDrawingContext)context).FillRectangle(fillColor.ToBrush(), rectangle);

            // Disabled text color also skips Operation buttons, matching the fill rule above.
            Color textColor = ControlStates.Disabled(state) && teamState != TeamButtonState.Operation
                ? Theme().TeamDisabledTextColor()
                : Theme().PrimaryButtonTextColor;

            TextFormat format = new TextFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None);
            format.HorizontalAlignment = AxStringAlignment.Center;
            format.VerticalAlignment = AxStringAlignment.Center;
            format.Trimming = AxStringTrimming.Word;

            ((IDrawingContext)context).DrawString((string)text, Current.DefaultFont(), textColor.ToBrush(), rectangle, format);
        }

        /// <summary>
        /// Draws a border of the given thickness in the focus color; DrawButtonGroup passes 0.0 for
        /// its segment focus borders.
        /// </summary>
        private static void DrawFocusRectangle(object context, Rectangle rectangle, double thickness = 2.0)
        {
            Color color = Theme().FocusColor();
            BoxShape shape = new BoxShape(1.0, BoxModel.BorderBox);
            shape.SetBorder((BoxRect)rectangle, thickness, Position.All);
            ((IDrawingContext)context).DrawShape(color.ToPen(1.0), shape);
        }

        public static void DrawButtonGroup(object context, object buttonDrawingContext)
        {
            Rectangle controlRectangle = ((ButtonDrawingContext)buttonDrawingContext).GetBounds();
            bool isTab = ((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.Tab;
            Color color = Color.Selection;

            Color color2 = !ControlStates.IsDisabled(((ButtonDrawingContext)buttonDrawingContext).State)
                ? Theme().MediumUiColor
                : Theme().DisabledBorderColor();

            if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.AdaptiveBar && ((ButtonGroupDrawingContext)buttonDrawingContext).EditAllAdaptive)
            {
                color2 = Color.Selection;
            }

            // Segment x positions build up from 0.0, not from controlRectangle.Left; states must
            // hold at least one entry per width, or states[index] throws.
            List<double> positions = ListHelpers.ToList<double>(((ButtonGroupDrawingContext)buttonDrawingContext).GetSegmentWidths());
            double left = 0.0;
            int lastIndex = ListHelpers.LastIndex(positions);
            List<Rectangle> focusRectangles = new List<Rectangle>();
            Rectangle hoverRectangle = Rectangle.Empty;
            BoxShape selectedShape = null;
            Rectangle selectedRectangle = Rectangle.Empty;
            List<ControlState> states = ListHelpers.ToList<ControlState>(((ButtonGroupDrawingContext)buttonDrawingContext).GetSegmentStates());

            for (int index = 0; index < positions.Count; left += positions[index], index++)
            {
                ControlState t = states[index];
                bool enabled = !ControlStates.IsDisabled(t);
                bool pressed = ControlStates.IsPressed(t);
                bool hovered = enabled && ControlStates.IsMouseOver(t);

                // Each segment is one unit wider than its width, so neighbors overlap by one. With
                // widths {30, 40}, segment 0 is 31 wide at x = 0 and segment 1 is 41 wide at x =
                // 30.
                Rectangle r = new Rectangle(left, controlRectangle.Top, positions[index] + 1.0, controlRectangle.Height);
                // Non-first segments move their inner area right by one and narrow it by one, so
                // with the widths above segment 1's inner area starts at 31 and is 40 wide.
                Rectangle inner = r + new Rectangle(index != 0 ? 1.0 : 0.0, 0.0, -1.0, 0.0);
                BoxShape shape = BoxShape.Create(inner, new CornerRadius?(new CornerRadius(0.0)), BoxModel.BorderBox, 0.0);

                // A single-segment tab is always drawn pressed while enabled; AlignmentControl
                // never shows a pressed fill, and groups without a background get no fill at all.
                bool drawPressed = enabled
                    && ((isTab && positions.Count == 1) || (pressed && ((ButtonDrawingContext)buttonDrawingContext).GetContext() != ControlContext.AlignmentControl))
                    && !((ButtonGroupDrawingContext)buttonDrawingContext).HasNoBackground();

                if (drawPressed)
                {
                    BrushStyle brushStyle;
                    if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.AdaptiveBar)
                    {
                        brushStyle = color.ToBrush();
                    }
                    else
                    {
                        // Segmented groups use GroupPressedColor, other non-tab groups their own
                        // pressed color, and tabs TabSelectedColor.
                        Color fillColor = ((ButtonGroupDrawingContext)buttonDrawingContext).IsSegmented()
                            ? Theme().GroupPressedColor()
                            : !isTab
                                ? ((ButtonGroupDrawingContext)buttonDrawingContext).GetPressedColor()
                                : Theme().TabSelectedColor();
                        brushStyle = fillColor.ToBrush();
                    }

                    ((IDrawingContext)context).Fill(brushStyle, shape);
                }
                else if ((isTab || ((ButtonGroupDrawingContext)buttonDrawingContext).IsSegmented()) && !((ButtonGroupDrawingContext)buttonDrawingContext).HasNoBackground())
                {
                    BrushStyle brushStyle;
                    if (((ButtonDrawingContext)buttonDrawingContext).GetContext() == ControlContext.AdaptiveBar && ((ButtonGroupDrawingContext)buttonDrawingContext).EditAllAdaptive)
                    {
                        brushStyle = Theme().GroupHighlightColor.ToBrush();
                    }
                    else if (!isTab)
                    {
                        Color fillColor = enabled ? Theme().ButtonMouseoverColor : Theme().ButtonDisabledColor();
                        brushStyle = fillColor.ToBrush();
                    }
                    else
                    {
                        brushStyle = Theme().TabColor().ToBrush();
                    }

                    ((IDrawingContext)context).Fill(brushStyle, shape);
                }

                // Groups that are neither tabs nor segmented get only the fills above: no
                // separators, focus, selection or hover marks.
                if (!isTab && !((ButtonGroupDrawingContext)buttonDrawingContext).IsSegmented())
                {
                    continue;
                }

                // The last segment drops the extra unit so it does not pass the control's right
                // edge.
                Rectangle segmentRectangle = index != lastIndex ? r : new Rectangle(r.X, r.Y, r.Width - 1.0, r.Height);

                // Non-first segments grow one unit to the left, which places the separator drawn
                // below on the shared boundary.
                if (index != 0)
                {
                    r.X -= 1.0;
                    r.Width += 1.0;
                }

                // A focus border is recorded only for the focused index, and only while the whole
                // control is focused and that segment is enabled.
                if (enabled && ControlStates.IsFocused(((ButtonDrawingContext)buttonDrawingContext).State) && index == ((ButtonGroupDrawingContext)buttonDrawingContext).GetFocusedIndex())
                {
                    focusRectangles.Add(inner);
                }

                // The selected segment is stored for drawing after the loop, so the selection mark
                // is not painted over by later segment fills.
                if (enabled && index == ((ButtonGroupDrawingContext)buttonDrawingContext).GetSelectedIndex())
                {
                    selectedShape = BoxShape.Create(segmentRectangle, default(CornerRadius?), BoxModel.BorderBox, 0.0);
                    selectedRectangle = segmentRectangle;
                }

                // Hover is recorded only for a segment that is not selected; the last segment is
                // pulled in one unit horizontally and tabs one unit vertically.
                if (index != ((ButtonGroupDrawingContext)buttonDrawingContext).GetSelectedIndex() && hovered)
                {
                    hoverRectangle = inner - new Vector(index != lastIndex ? 0.0 : 1.0, isTab ? 1.0 : 0.0);
                }

                // Separators run from one unit below the top to one unit above the bottom, one
                // unit left of r's right edge; the last segment and flat groups get none.
                if (index != lastIndex && !((ButtonDrawingContext)buttonDrawingContext).IsFlat())
                {
                    ((IDrawingContext)context).DrawLine(
                        color2.ToPen(1.0),
                        r.TopRight() - new Point(1.0, -1.0),
                        r.BottomRight() - new Point(1.0, 1.0));
                }
            }

            // Same condition as inside the loop, so plain groups stop here with only their fills
            // drawn.
            if (!isTab && !((ButtonGroupDrawingContext)buttonDrawingContext).IsSegmented())
            {
                return;
            }

            if (!((ButtonDrawingContext)buttonDrawingContext).IsFlat())
            {
                // The outline is drawn after all segment fills so it stays on top.
                BoxShape outline = BoxShape.Create(controlRectangle, new CornerRadius?(new CornerRadius(1.0)), BoxModel.BorderBox, 0.0);
                ((IDrawingContext)context).DrawShape(color2.ToPen(1.0), outline);
            }

            foreach (Rectangle focusRectangle in focusRectangles)
            {
                DrawFocusRectangle(context, focusRectangle, 0.0);
            }

            if (selectedShape != null)
            {
                if (isTab)
                {
                    // Tabs mark selection with a 2-wide accent underline just below the segment,
                    // shifted one unit right and one unit up first.
                    selectedRectangle = selectedRectangle + new Vector(1.0, -1.0);
                    ((IDrawingContext)context).DrawLine(
                        Theme().PrimaryUiAccentColor.ToPen(2.0),
                        selectedRectangle.LeftBottom() + new Point(0.0, 1.0),
                        selectedRectangle.RightBottom() + new Point(0.0, 1.0));
                }
                else
                {
                    // AdaptiveBar groups outline the selected segment in Color.Selection; the
                    // others use ButtonGroupSelectedColor.
                    Color selectedColor = ((ButtonDrawingContext)buttonDrawingContext).GetContext() != ControlContext.AdaptiveBar
                        ? Theme().ButtonGroupSelectedColor
                        : color;
                    ((IDrawingContext)context).DrawShape(selectedColor.ToPen(1.0), selectedShape);
                }
            }

            if (!hoverRectangle.IsEmpty())
            {
                if (isTab)
                {
                    ((IDrawingContext)context).DrawLine(
                        Theme().PrimaryUiAccentColor.ToPen(2.0),
                        hoverRectangle.LeftBottom() + new Point(0.0, 1.0),
                        hoverRectangle.RightBottom() + new Point(0.0, 1.0));
                    // After the tab hover underline the method returns, so the hover border below
                    // is drawn only for segmented non-tab groups.
                    return;
                }

                // Hover is drawn last, so its border sits above the selection outline and the
                // focus borders.
                BoxShape hoverShape = BoxShape.Create(hoverRectangle, new CornerRadius?(new CornerRadius(1.0)), BoxModel.BorderBox, 0.0);
                ((IDrawingContext)context).DrawShape(Theme().HoverBorderColor().ToPen(1.0), hoverShape);
            }
        }
    }
}
