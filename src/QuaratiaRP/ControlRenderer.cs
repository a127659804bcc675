/*
 * Draws the parts of a tree or list row onto a Graphics surface: background, plus/minus toggle,
 * node text, team-status icons, pin, edit mark and small vector action icons. All colors come from
 * Style(), so the current style decides them. Methods that reset the clip or move the origin keep
 * the caller's graphics state by wrapping their drawing in Save/RestoreState or in a using-scoped
 * translation. Row flags become ControlState bits before drawing. Hover, disabled and selected
 * flags resolve to a single background color, which also fills the duplicate and trash icons.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

namespace QuaratiaRP
{
    public abstract partial class ControlRenderer
    {
        public void DrawBackground(Graphics graphics, RectangleF rect)
        {
            // The brush is disposed right after the single fill.
            var brush = new SolidBrush(Style().PrimaryBackgroundColor);
            graphics.FillRectangle(brush, rect);
            brush.Dispose();
            new ColorPen(Style().PrimaryBorderColor).Release();
        }

        public void DrawIconLabel(Graphics graphics, RectangleF rect)
        {
            var color = Style().IconLabelColor;
            var brush = color.ToBrush();
            graphics.FillRectangle(brush, rect);
            brush.Dispose();
        }

        public SizeF IconSize => new SizeF(14, 10);

        public SizeF ButtonSize => new SizeF(12, 12);

        public int ToggleButtonMargin => 1;

        public void DrawPlusMinusButton(Graphics graphics, RectangleF rect, bool isExpanded, bool isExpandable)
        {
            // Flags add up: a collapsed row that cannot expand becomes Normal | Selected |
            // Disabled. A row that is expanded and expandable stays Normal.
            var state = ControlState.Normal;
            if (!isExpanded)
                state |= ControlState.Selected;
            if (!isExpandable)
                state |= ControlState.Disabled;
            // The text is empty, so DrawControl paints only the toggle glyph within rect.
            var data = new ControlRenderData
            {
                Context = ControlContext.Panel,
                Size = ControlSize.Regular,
                Type = ControlType.PlusMinusButton,
                IsInteractive = true,
                State = state,
                Bounds = rect,
                Text = ""
            };
            DrawControl(graphics, data);
        }

        public void DrawNodeSymbols(Graphics graphics, ControlRenderData data, TreeNodeFit row, AxStringAlignment alignment)
        {
            RectangleF rect;
            // With no fit mode, the text is measured in a box 3000 wide at the same X, Y and
            // height, so the row's own width does not limit it.
            if (row == TreeNodeFit.None)
            {
                var bounds = data.Bounds;
                rect = GraphicsHelpers.MeasureText(new RectangleF(bounds.X, data.Bounds.Y, 3000, data.Bounds.Height), graphics);
            }
            else
            {
                rect = GraphicsHelpers.MeasureText(data.Bounds, graphics);
            }
            // State is saved before ResetClip so the text can draw past the caller's clip, and
            // RestoreState puts the clip back afterwards.
            var state = graphics.Save();
            graphics.ResetClip();
            var stringSymbols = data.RenderString;
            var enabled = !data.State.IsDisabled();
            // Selected wins over disabled: a selected, disabled row gets
            // SelectedDisabledTextColor. A row that is neither keeps the color already on
            // RenderString.
            if (data.State.IsSelected())
                stringSymbols.Color = enabled ? Style().SelectedTextColor : Style().SelectedDisabledTextColor;
            else if (!enabled)
                stringSymbols.Color = Style().DisabledTextColor;
            var stringRenderer = TextServices.CreateRenderer(stringSymbols, LineHeightOptions.Default);
            // Only the Trim fit cuts text with an ellipsis. None and the other fits use word
            // trimming.
            stringRenderer.DrawString(graphics, rect, alignment, false, row == TreeNodeFit.Trim ? AxStringTrimming.EllipsisCharacter : AxStringTrimming.Word);
            graphics.RestoreState(state);
        }

        public void DrawControlIcon(Graphics graphics, PointF location, IconModifierType type)
        {
            // GetIcon returns null for unmapped types, so nothing is drawn. Otherwise the icon is
            // drawn at its own size with its top-left at location.
            var icon = GetIcon(type);
            if (icon != null)
                graphics.DrawIcon(icon, new RectangleF(location, icon.Size));
        }

        public Icon GetIcon(IconModifierType type)
        {
            // Each team status maps to one icon. Any other value returns null.
            switch (type)
            {
                case IconModifierType.CheckedIn:
                    return QuaratiaIcons.team_checkedin;
                case IconModifierType.CheckedOut:
                    return QuaratiaIcons.team_checkedout;
                case IconModifierType.New:
                    return QuaratiaIcons.team_new;
                case IconModifierType.ExternalCheckedOut:
                    return QuaratiaIcons.team_externalcheckedout;
                case IconModifierType.NotSafe:
                    return QuaratiaIcons.team_unsafe;
                case IconModifierType.Conflict:
                    return QuaratiaIcons.team_conflict;
                default:
                    return null;
            }
        }

        private RectangleF ArrangeCenter(SizeF size, RectangleF rect)
        {
            // Keeps rect.X and centers only vertically. For rect height 20 and size height 10, Y
            // becomes rect.Y + 5.
            return new(rect.X, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
        }

        private RectangleF ArrangeTopRight(SizeF size, RectangleF rect)
        {
            // Aligns to the top-right corner. For rect X 0, width 30 and size width 12, X becomes
            // 18 and Y stays rect.Y.
            return new(rect.X + rect.Width - size.Width, rect.Y, size.Width, size.Height);
        }

        public void DrawPin(Graphics graphics, RectangleF rect, bool isSelected)
        {
            var state = graphics.Save();
            // The pin is drawn one unit right of rect, with the same size.
            DrawPinContent(graphics, true, isSelected, new RectangleF(rect.Location.X + 1, rect.Location.Y, rect.Size.Width, rect.Size.Height), 0);
            graphics.RestoreState(state);
        }

        public void DrawItemEdit(Graphics graphics, RectangleF rect, bool isSelected)
        {
            var state = graphics.Save();
            var color = isSelected ? Style().SelectedUiColor : Style().StrongContrastUiColor;
            double width = 2;
            var pen = new ColorPen(color, width);
            // The five points below are placed relative to rect's left-center and center. Close
            // joins the last point back to the first, forming an outline drawn with a pen 2 wide.
            var geometry = new PolylineGeometry(2, BoxModel.BorderBox);
            geometry.AddPoints(new PointF[]
            {
                rect.GetLeftCenter() + new PointF(-3, 0),
                rect.GetCenter() + new PointF(2, -5),
                rect.GetCenter() + new PointF(1, -1),
                rect.GetCenter() + new PointF(6, -3),
                rect.GetLeftCenter() + new PointF(0, 3)
            }, 0);
            geometry.Close();
            graphics.DrawPath(pen, geometry);
            graphics.RestoreState(state);
        }

        public void DrawVisibilityIcon(Graphics graphics, RectangleF rect, bool mouseOver, bool isHidden)
        {
            var icon = isHidden ? QuaratiaIcons.hide_layer : QuaratiaIcons.show_layer;
            // The cast to object allows the pattern match. Only vector icons are recolored and
            // drawn; any other icon draws nothing.
            if ((object)icon is VectorIcon vectorIcon)
            {
                // The modifier ignores the incoming pen and strokes 1 wide: accent color on hover,
                // secondary contrast color otherwise.
                vectorIcon.SetStrokeModifier(pen => (mouseOver ? Style().PrimaryUiAccentColor : Style().SecondaryContrastUiColor).ToPen(1));
                // The translation is undone when the using block disposes it, so the icon is drawn
                // at rect's location plus (1, 1).
                using (GraphicsHelpers.PushTranslation(graphics, rect.Location + new PointF(1, 1), double.NaN, double.NaN))
                {
                    vectorIcon.Draw(graphics, icon.Size);
                }
            }
        }

        public void DrawItemStateListLabel(Graphics graphics, RectangleF rect, bool mouseOver)
        {
            var icon = QuaratiaIcons.add_state;
            if ((object)icon is VectorIcon vectorIcon)
            {
                // Same hover coloring as the visibility icon, but applied to fill rather than
                // stroke, with an offset of (1, 0).
                vectorIcon.SetFillModifier(brush => (mouseOver ? Style().PrimaryUiAccentColor : Style().SecondaryContrastUiColor).ToBrush());
                using (GraphicsHelpers.PushTranslation(graphics, rect.Location + new PointF(1, 0), double.NaN, double.NaN))
                {
                    vectorIcon.Draw(graphics, icon.Size);
                }
            }
        }

        public SlateColor GetButtonBackground(ButtonRenderState renderState)
        {
            // Unpacks the render-state flags into the bool overload. That overload is called with
            // isCanvas left at true.
            var background = GetButtonBackground(renderState.MouseOver(), renderState.Disabled(), renderState.Selected());
            return background;
        }

        public SlateColor GetButtonBackground(bool mouseOver, bool disabled, bool selected, bool isCanvas = true)
        {
            // Disabled is checked first: disabled plus hover still gives DisabledBackgroundColor.
            // Hover or selected comes next, and only then does isCanvas choose between canvas and
            // panel color.
            if (disabled)
                return Style().DisabledBackgroundColor;
            if (mouseOver | selected)
                return Style().MouseOverBackgroundColor;
            return isCanvas ? Style().CanvasBackgroundColor : Style().PanelUIColor;
        }

        public void DrawDuplicateIcon(Graphics graphics, RectangleF rect, bool mouseOver, PointF offset, bool disabled = false, bool isCanvas = true)
        {
            var icon = QuaratiaIcons.duplicate;
            if ((object)icon is VectorIcon vectorIcon)
            {
                // The icon fill uses the button background with selected forced to false, so hover
                // and disabled alone change its color.
                vectorIcon.SetFillModifier(brush => GetButtonBackground(mouseOver, disabled, false, isCanvas).ToBrush());
                using (GraphicsHelpers.PushTranslation(graphics, rect.Location + offset, double.NaN, double.NaN))
                {
                    vectorIcon.Draw(graphics, icon.Size);
                }
            }
        }

        public void DrawRemoveIcon(Graphics graphics, RectangleF rect, bool mouseOver, PointF offset, bool disabled = false, bool isCanvas = true)
        {
            var icon = QuaratiaIcons.trash;
            if ((object)icon is VectorIcon vectorIcon)
            {
                // Same fill rule as the duplicate icon, drawn at rect's location plus the caller's
                // offset.
                vectorIcon.SetFillModifier(brush => GetButtonBackground(mouseOver, disabled, false, isCanvas).ToBrush());
                using (GraphicsHelpers.PushTranslation(graphics, rect.Location + offset, double.NaN, double.NaN))
                {
                    vectorIcon.Draw(graphics, icon.Size);
                }
            }
        }

        /// <summary>
        /// Read through Style() on each access, so it reflects whichever style is current at that
        /// moment.
        /// </summary>
        private static ValueMap<SlateColor, SlateColor> ColorMap => Style().ColorMap;
    }
}
