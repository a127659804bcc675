/*
 * Draws button-like pieces of the UI in a partial helper class, with colors taken from Theme():
 * link-style text buttons, check and filled marks, stripe fills, thin vertical icon lines, a pin
 * icon, framed buttons and team buttons. Drop-down and combo box rendering packs its arguments
 * into a ControlRenderInfo and passes it to RenderDropDownControl or RenderComboBoxControl.
 * RenderButton reads the same kind of info object and paints in a fixed order: background,
 * selection tint, hover tint, frame, focus ring, then text. Several static methods take graphics
 * or control as object and cast them, so any other runtime type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.WindowlessControls;
using AxColor = global::XrKJ.WrKo;
using static System.Math;
using Rect = global::Geometry.Rect;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxBrush = global::PrKP.xrK4;
using AxPen = global::Rendering.Stroke;
using Theme = global::Quaratia.RP.Core.Theme;

namespace CoreGraphicsHelpers
{
    public abstract partial class CoreGraphicsHelper
    {
        /// <summary>
        /// Draws the text without a background or frame, so only the typeface and brush change
        /// between contexts. The format starts as Near/Near with no trimming, and only its vertical
        /// alignment comes from the caller.
        /// </summary>
        public void RenderTextButton(IGraphics graphics, ButtonRenderState state, string text,
            ITypeface typeface, Rect bounds, ControlContext controlContext, LinkUnderlineMode underlineMode,
            AxStringAlignment verticalAlignment)
        {
            var format = new AxStringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None,
                AxStringFormatFlags.None)
            {
                VerticalAlignment = verticalAlignment
            };

            switch (controlContext)
            {
                case ControlContext.PanelExt:
                    graphics.DrawString(text, typeface,
                        ButtonStates.TextBrush(state, Theme().LinkTextColor(), Theme().LinkMouseoverColor,
                            Theme().MediumTextColor), bounds, format);
                    break;
                case ControlContext.WelcomeScreen:
                    // Appends string table entry 392500 to the caption and uses the emphasized
                    // typeface. Unlike the PanelExt and default cases, the third color given to
                    // TextBrush here is DisabledTextColor instead of MediumTextColor.
                    graphics.DrawString(text + StringTable.Get(392500), typeface.Emphasized(),
                        ButtonStates.TextBrush(state, Theme().LinkTextColor(), Theme().LinkMouseoverColor,
                            Theme().DisabledTextColor), bounds, format);
                    break;
                case ControlContext.WelcomeScreenWarning:
                    // Warning links are always underlined, whatever the state or underline mode,
                    // and their brush comes from BlendedTextBrush with the three warning colors.
                    graphics.DrawString(text, typeface.Underlined(),
                        ButtonStates.BlendedTextBrush(state, Theme().WarningTextColor(),
                            Theme().WarningMouseoverTextColor(), Theme().WarningDisabledTextColor()), bounds, format);
                    break;
                case ControlContext.AdaptiveRemove:
                    // Underlines only while the button is enabled and hovered. The brush is always
                    // MediumTextColor, so hover and disabled states change only the underline.
                    var removeTypeface = !ButtonStates.Disabled(state) && ButtonStates.MouseOver(state)
                        ? typeface.Underlined()
                        : typeface;
                    graphics.DrawString(text, removeTypeface, Theme().MediumTextColor.ToBrush(), bounds, format);
                    break;
                default:
                    // Never always gives a plain face, Mouseover underlines only when the button
                    // is enabled and hovered, and every other mode always underlines. For example,
                    // with Mouseover on a disabled hovered button the first clause is false ||
                    // (false && true), so the text stays plain.
                    var linkTypeface = (underlineMode != LinkUnderlineMode.Mouseover
                                        || !ButtonStates.Disabled(state) && ButtonStates.MouseOver(state))
                                       && underlineMode != LinkUnderlineMode.Never
                        ? typeface.Underlined()
                        : typeface;
                    graphics.DrawString(text, linkTypeface,
                        ButtonStates.TextBrush(state, Theme().LinkTextColor(), Theme().LinkMouseoverColor,
                            Theme().MediumTextColor), bounds, format);
                    break;
            }
        }

        /// <summary>
        /// Sizes everything from the bounds width: one icon unit is width/14 and the stroke is
        /// three units. At width 14 the unit is 1 and the stroke is 3, so the polyline runs from
        /// (left+3, centerY) to (centerX-1, bottom-4) to (right-3, top+3) inside a width-by-width
        /// square centered in bounds. A non-null fill sets the color, and highlighted is then
        /// ignored.
        /// </summary>
        public void RenderCheckMark(IGraphics graphics, Rect bounds, bool highlighted, FillStyle fill = null)
        {
            var iconSize = bounds.Width / 14d;
            var strokeWidth = iconSize * 3d;

            AxColor color;
            if (fill != null)
                color = fill.Color;
            else
                color = highlighted ? nvUu : xvUq;
            var pen = new AxPen(color, strokeWidth);

            var square = new Rect(bounds.Location, new AxSize(bounds.Width, bounds.Width));
            square = LayoutHelper.Center(square, bounds);
            var center = square.Center;

            var points = new[]
            {
                new AxPoint(square.X + strokeWidth, center.Y),
                new AxPoint(center.X - iconSize, square.Bottom - strokeWidth - iconSize),
                new AxPoint(square.Right - strokeWidth, square.Y + strokeWidth)
            };

            graphics.DrawLines(pen, points);
        }

        public void RenderFilledMark(IGraphics graphics, Rect bounds, bool highlighted, FillStyle fill = null)
        {
            // The inset is a quarter of the width, so width 16 gives 4. It is subtracted from the
            // centered width-by-width square through Rect's minus operator before the square
            // becomes the shape bounds.
            var inset = 2d * bounds.Width / 8d;

            AxBrush brush;
            // When fill is given its brush is created for the full bounds, not the inset square,
            // and highlighted is ignored.
            if (fill != null)
                brush = fill.CreateBrush(bounds, false);
            else
                brush = new AxSolidBrush(highlighted ? nvUu : xvUq);

            BorderThickness? noBorder = null;
            var shape = new BoxGeometry(noBorder, BoxModel.BorderBox);
            var square = new Rect(bounds.Location, new AxSize(bounds.Width, bounds.Width));
            square = LayoutHelper.Center(square, bounds);
            shape.SetBounds(square - inset);

            graphics.FillShape(brush, shape);
        }

        public Rect Enlarge(Rect bounds)
        {
            // Relies on Rect's plus operator with a double.
            return bounds + 1d;
        }

        public double DefaultButtonHeight => 20d;

        /// <summary>
        /// Fills full-width bands from the top of bounds, each stripeHeight tall, and picks colors
        /// in list order. stripeHeight must be positive for the loop to move forward, and an empty
        /// colors list makes colors[0] throw once the first band is drawn. The last band keeps its
        /// full height: a height of 10 with stripeHeight 4 and colors [a, b] gives a at 0, b at 4
        /// and a at 8, and the last band reaches 12.
        /// </summary>
        public void RenderStripes(IGraphics graphics, Rect bounds, double stripeHeight, List<string> colors)
        {
            var index = 0;
            for (var y = bounds.Y; y < bounds.Bottom; y += stripeHeight)
            {
                var brush = new AxSolidBrush(Theme().ColorFromString(colors[index]));
                var stripe = BoxGeometry.Rectangle(new Rect(bounds.X, y, bounds.Width, stripeHeight),
                    new BorderThickness(0d), BoxModel.BorderBox, 0d);
                graphics.FillShape(brush, stripe);
                index += 1;
                // Loop the colors when we run out.
                index %= colors.Count;
            }
        }

        /// <summary>
        /// Treats each x as an offset from the end of the previous line, not as an absolute
        /// position. Every line spans the full height of location and is one unit wide in
        /// LineColor. With X = 10, offsets [2, 3] and baseSize 1, lines land at 12 and 16, because
        /// after the first line the position moves to 13.
        /// </summary>
        public void RenderMediumWidthIcon(IGraphics g, Rect location,
            IEnumerable<double> xCoordinates, double baseSize)
        {
            var topPoint = location.TopLeft();
            var bottomPoint = location.BottomLeft();
            foreach (var x in xCoordinates)
            {
                topPoint.X += x;
                bottomPoint.X += x;
                g.DrawLine(Theme().LineColor().ToPen(1d), topPoint, bottomPoint);
                topPoint.X += baseSize;
                bottomPoint.X += baseSize;
            }
        }

        public void RenderDropDownList(IGraphics graphics, Rect bounds, ButtonRenderState state, ControlSize size,
            ControlContext context, bool compact)
        {
            // Text is left empty, so the info object carries only the layout and state flags. This
            // method and RenderComboBox differ only in the control type, the editable flag and the
            // renderer they call.
            var info = new ControlRenderInfo();
            info.SetContext(context);
            info.SetControlType(ControlType.DropDownList);
            info.SetEditable(false);
            info.State = ButtonStates.ToControlState(state);
            info.SetSize(size);
            info.SetBounds(bounds);
            info.Text = "";
            info.SetCompact(compact);
            RenderDropDownControl(graphics, info);
        }

        public void RenderComboBox(IGraphics graphics, Rect bounds, ButtonRenderState state, ControlSize size,
            ControlContext context, bool compact)
        {
            var info = new ControlRenderInfo();
            info.SetContext(context);
            info.SetControlType(ControlType.ComboBox);
            info.SetEditable(true);
            info.State = ButtonStates.ToControlState(state);
            info.SetSize(size);
            info.SetBounds(bounds);
            info.Text = "";
            info.SetCompact(compact);
            RenderComboBoxControl(graphics, info);
        }

        public static void RenderPinIcon(object graphics, Rect bounds)
        {
            // The head diameter is half the width rounded away from zero, so width 9 gives 4.5,
            // which becomes 5. The circle is drawn in a rectangle at (X+2, Y+1) that is one unit
            // shorter than it is wide.
            var diameter = Round(bounds.Width / 2d, 0, MidpointRounding.AwayFromZero);
            var color = AxColor.Black;
            var pen = color.cnQc(1d);
            ((IGraphics)graphics).DrawCircle(pen, new Rect(bounds.X + 2d, bounds.Y + 1d, diameter, diameter - 1d));
            // The window-background rectangle is one unit inside the circle's rectangle and is
            // filled after the circle, so it paints over part of what the circle drew. Next comes
            // a bar across at Y+diameter, from X+1 to X+diameter+4, and then a needle from the
            // bar's midpoint down to the bottom. With width 9 the needle is at X+4.5.
            color = AxColor.WindowBackground();
            ((IGraphics)graphics).FillRectangle(color.mnQn(),
                new Rect(bounds.X + 3d, bounds.Y + 2d, diameter - 1d, diameter - 2d));
            ((IGraphics)graphics).DrawLine(pen, bounds.X + 1d, bounds.Y + diameter, bounds.X + diameter + 4d,
                bounds.Y + diameter);
            ((IGraphics)graphics).DrawLine(pen, bounds.X + 2d + diameter / 2d, bounds.Y + diameter,
                bounds.X + 2d + diameter / 2d, bounds.Bottom);
        }

        public static void RenderButton(object graphics, object control, bool emphasize = false,
            double cornerRadius = 2d, AxColor? fillColor = default, AxColor? mouseOverFillColor = default,
            AxColor? borderColor = default, AxColor? mouseOverBorderColor = default)
        {
            var info = (ControlRenderInfo)control;
            var g = (IGraphics)graphics;
            var controlState = info.State;
            var enabled = !ButtonStates.IsDisabled(controlState);
            // Hover counts only if the info object allows hover and the control is enabled. This
            // later decides both the hover fill and the frame color.
            var mouseOver = info.IsHoverEnabled() && enabled && ButtonStates.IsMouseOver(controlState);
            var selected = ButtonStates.IsSelected(controlState);
            var showFocus = ButtonStates.IsFocused(controlState)
                            && info.GetContext() != ControlContext.AlignmentControl
                            && !info.HidesFocusRectangle();
            // Flat controls and the Tab, AnnEditor and PanelExt contexts get no background fill
            // and no frame, and they become the only ones that can show the hover fill.
            var drawFrame = !info.IsFlat()
                            && info.GetContext() != ControlContext.Tab
                            && info.GetContext() != ControlContext.AnnEditor
                            && info.GetContext() != ControlContext.PanelExt;
            var bounds = info.GetBounds();

            if (drawFrame)
            {
                // A disabled button gets DisabledButtonColor. An enabled one gets the caller's
                // fillColor, or else ButtonMouseoverColor, whether or not it is hovered.
                var background = !enabled
                    ? Theme().DisabledButtonColor()
                    : fillColor ?? Theme().ButtonMouseoverColor;
                g.FillShape(background.ToBrush(), BoxGeometry.RoundedRectangle(bounds, cornerRadius,
                    new BorderThickness(0d), BoxModel.BorderBox, Position.All));
            }

            // A selection tint is drawn only in the PanelExt and ImageControl contexts.
            // ImageControl lays PrimaryBorderColor over the background at alpha 175.
            if (selected)
            {
                if (info.GetContext() == ControlContext.PanelExt)
                    g.FillShape(Theme().ExtSelectedColor().ToBrush(), BoxGeometry.RoundedRectangle(bounds,
                        cornerRadius, new BorderThickness(0d), BoxModel.BorderBox, Position.All));
                if (info.GetContext() == ControlContext.ImageControl)
                    g.FillShape(Theme().PrimaryBorderColor.WithAlpha(175).ToBrush(), BoxGeometry.RoundedRectangle(
                        bounds, cornerRadius, new BorderThickness(0d), BoxModel.BorderBox, Position.All));
            }

            // Framed buttons already filled their background, so the hover fill is drawn only on
            // frameless ones. PanelExt ignores mouseOverFillColor.
            if (mouseOver && !drawFrame)
            {
                if (info.GetContext() == ControlContext.PanelExt)
                {
                    g.FillShape(Theme().ExtMouseoverColor().ToBrush(), BoxGeometry.RoundedRectangle(bounds,
                        cornerRadius, new BorderThickness(0d), BoxModel.BorderBox, Position.All));
                }
                else
                {
                    var brush = mouseOverFillColor?.mnQn() ?? Theme().ButtonMouseoverColor.ToBrush();
                    g.FillShape(brush, BoxGeometry.RoundedRectangle(bounds, cornerRadius,
                        new BorderThickness(0d), BoxModel.BorderBox, Position.All));
                }
            }

            if (drawFrame)
            {
                AxColor frameColor;
                // Precedence: disabled first, then non-emphasized buttons using the caller's
                // border overrides, then emphasized unselected ones using the same overrides over
                // stronger theme defaults. Emphasized selected buttons always use
                // PrimaryUiAccentColor and ignore both overrides.
                if (!enabled)
                    frameColor = Theme().DisabledBorderColor();
                else if (!emphasize)
                    frameColor = mouseOver
                        ? mouseOverBorderColor ?? Theme().ButtonMouseOverBorderColor
                        : borderColor ?? Theme().ButtonBorderColor;
                else if (!selected)
                    frameColor = mouseOver
                        ? mouseOverBorderColor ?? Theme().StrongContrastUiColor
                        : borderColor ?? Theme().SoftContrastUiColor;
                else
                    frameColor = Theme().PrimaryUiAccentColor;

                var frame = new BoxGeometry(1d, BoxModel.BorderBox);
                frame.SetRoundedRectangle(bounds, cornerRadius, Position.All);
                g.StrokeShape(frameColor.cnQc(1d), frame);
            }

            // The focus ring is stroked after the frame so it sits on top, and it uses the same
            // corner radius. AlignmentControl and controls that hide the focus rectangle never get
            // one.
            if (showFocus)
                DrawFocusRectangle(graphics, bounds, cornerRadius);

            if (!string.IsNullOrEmpty(info.Text))
            {
                // Only ControlSize.Micro switches to the micro typeface. Text is centered both
                // ways and trimmed at word boundaries.
                var typeface = info.GetSize() != ControlSize.Micro
                    ? Current.DefaultTypeface()
                    : Current.MicroTypeface();
                var format = new AxStringFormat(AxStringAlignment.Near, AxStringAlignment.Near,
                    AxStringTrimming.None, AxStringFormatFlags.None)
                {
                    HorizontalAlignment = AxStringAlignment.Center,
                    VerticalAlignment = AxStringAlignment.Center,
                    Trimming = AxStringTrimming.Word
                };

                AxColor textColor;
                // Precedence: disabled, then PanelExt, then emphasized and selected, then
                // WelcomeScreen when not hovered. A hovered WelcomeScreen button falls through to
                // PrimaryTextColor.
                if (!enabled)
                    textColor = Theme().DisabledTextColor;
                else if (info.GetContext() == ControlContext.PanelExt)
                    textColor = Theme().ExtTextColor;
                else if (emphasize && selected)
                    textColor = Theme().SelectedTextColor();
                else if (info.GetContext() == ControlContext.WelcomeScreen && !mouseOver)
                    textColor = Theme().DefaultTextColor;
                else
                    textColor = Theme().PrimaryTextColor;

                g.DrawString(info.Text, typeface, textColor.mnQn(), bounds, format);
            }
        }

        public static void RenderTeamButton(object graphics, TeamButtonState teamState, Rect bounds, object text,
            ButtonRenderState state)
        {
            // Create and Finished share one color. A team state not listed keeps AxColor.Empty().
            var fillColor = AxColor.Empty();
            switch (teamState)
            {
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

            // Operation buttons skip both the disabled and the hover variants, so they keep their
            // base color in every state.
            if (ButtonStates.Disabled(state) && teamState != TeamButtonState.Operation)
                fillColor = Theme().DisabledVariant(fillColor);
            else if (ButtonStates.MouseOver(state) && teamState != TeamButtonState.Operation)
                fillColor = Theme().MouseoverVariant(fillColor);

            BorderThickness? noBorder = null;
            // Narrowing the clip to a rounded rectangle with radius 2 gives the plain
            // FillRectangle rounded corners. The clip is not reset here, so it is still in effect
            // on graphics when the method returns.
            var clip = new BoxGeometry(noBorder, BoxModel.BorderBox);
            clip.SetRoundedRectangle(bounds, 2d, Position.All);
            ((IGraphics)graphics).SetClip(clip, CombineMode.Intersect);
            ((IGraphics)graphics).FillRectangle(fillColor.ToBrush(), bounds);

            // The text is cast to string, so any other runtime type throws InvalidCastException.
            var textColor = ButtonStates.Disabled(state) && teamState != TeamButtonState.Operation
                ? Theme().TeamDisabledTextColor()
                : Theme().PrimaryButtonTextColor;
            var format = new AxStringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None,
                AxStringFormatFlags.None)
            {
                HorizontalAlignment = AxStringAlignment.Center,
                VerticalAlignment = AxStringAlignment.Center,
                Trimming = AxStringTrimming.Word
            };

            ((IGraphics)graphics).DrawString((string)text, Current.DefaultTypeface(), textColor.ToBrush(), bounds,
                format);
        }

        /// <summary>
        /// Strokes a one-unit rounded frame in FocusColor. RenderButton calls it only after the
        /// frame has been drawn.
        /// </summary>
        private static void DrawFocusRectangle(object graphics, Rect bounds, double cornerRadius = 2d)
        {
            var color = Theme().FocusColor();
            var frame = new BoxGeometry(1d, BoxModel.BorderBox);
            frame.SetRoundedRectangle(bounds, cornerRadius, Position.All);
            ((IGraphics)graphics).StrokeShape(color.ToPen(1d), frame);
        }
    }
}
