/*
 * Draws button chrome and icons for plain, split and drop-down buttons onto a RenderTarget. Each
 * public render method first fills a button instance with context, size, state and bounds, then
 * draws a border or background and passes icon drawing to DrawIcon. DrawIcon picks an opacity from
 * the render state and either draws a raster image or sends a VectorImage through DrawVectorImage.
 * DrawVectorImage briefly installs fill and pen maps on the image itself and puts the earlier maps
 * back after rendering. MapFillColor and MapPenColor swap single fills and pens for selected-state
 * or theme colors.
 */
using System;
using Quaratia.Platform.Drawing;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;

namespace Quaratia.Platform
{
    public abstract partial class ButtonRenderer
    {
        /// <summary>
        /// In drop-down mode this draws the menu button and the icon, then returns. Otherwise,
        /// while the mouse is down, it draws a one-pixel pressed border with a vertical divider
        /// buttonExtraWidth in from the right edge, then the icon, then an arrow in that right
        /// strip. For example, bounds 40 wide at x=0 with buttonExtraWidth 12 put the divider at
        /// x=28 and the arrow rectangle from x=28 to x=40.
        /// </summary>
        public void RenderDropDown(RenderTarget rt, ButtonRenderState renderState, bool isDropDown,
            Image image, Point offset, Rect bounds, ControlSize size, ControlContext context, double buttonExtraWidth, bool selectedHighlight, bool showMin)
        {
            var splitButtonInstance = new SplitButtonInstance();
            splitButtonInstance.SetContext(context);
            splitButtonInstance.SetSize(size);
            splitButtonInstance.SetControlType(ControlType.SplitButton);
            splitButtonInstance.State = ButtonStates.ToControlState(renderState);
            splitButtonInstance.SetEnabled(true);
            splitButtonInstance.SetBounds(bounds);
            splitButtonInstance.Text = String.Empty;
            splitButtonInstance.SetSelected(selectedHighlight);
            // Hover is set only when the state is enabled and mouse-over and the button is not
            // drawn as selected, so a selected highlight never also shows hover.
            splitButtonInstance.SetIsMouseOver(ButtonStates.Enabled(renderState) && ButtonStates.MouseOver(renderState) && !selectedHighlight);
            splitButtonInstance.SetShowMin(showMin);
            var instance = splitButtonInstance;

            // Drop-down mode wins over the pressed state, so the pressed border and divider appear
            // only in split mode.
            if (isDropDown)
            {
                DrawMenuButton(rt, instance);
            }
            else if ((renderState & ButtonRenderState.MouseDown) != 0)
            {
                // The outline is built with no width and then given a width of one pixel.
                var border = new Outline((Pixels?)null, BoxModel.BorderBox);
                border.SetWidth(new Pixels(1d));
                border.AddRectangle((RectGeometry)bounds, 0d, Position.All);
                rt.DrawOutline(CurrentTheme().PressedBorderColor().ToPen(1d), border);
                rt.DrawLine(CurrentTheme().PressedBorderColor().ToPen(1d),
                    bounds.TopRight() - new Point(buttonExtraWidth, 0d),
                    bounds.BottomRight() - new Point(buttonExtraWidth, 0d));
            }

            DrawIcon(buttonExtraWidth, renderState, bounds, rt, image, offset, instance, null, null, default(Size?));

            if (isDropDown)
            {
                return;
            }
            // The arrow is always drawn enabled, single, unhighlighted and without underline,
            // whatever renderState holds.
            DrawDropDownArrow(rt, new Rect(bounds.TopRight() - new Point(buttonExtraWidth, 0d), new Size(buttonExtraWidth, bounds.Height)),
                instance.GetContext(), true, false, false, false);
        }

        /// <summary>
        /// Draws one of two arrow styles; target must be a RenderTarget or the casts throw. The
        /// underline style fills a 4-unit-tall rounded bar that starts 3 units above rect.Bottom.
        /// The chevron style strokes a V with a 1.5-wide pen.
        /// </summary>
        private static void DrawDropDownArrow(object target, Rect rect, ControlContext context, bool enabled = true, bool doubled = false, bool highlighted = false, bool underline = false)
        {
            // Width 0 is used for the filled underline and width 1 for the stroked chevron.
            var path = new Outline(underline ? 0d : 1d, BoxModel.BorderBox);
            if (underline)
            {
                var bar = new Rect(new Point(rect.Left, rect.Bottom - 3d), new Size(rect.Width, 4d));
                path.AddRoundedRectangle((RectGeometry)bar, 180d, TurnDirection.None);
                SolidFill fill;
                // Disabled takes priority over highlighted. The underline uses MediumUiColor for
                // disabled, whereas the chevron below uses DisabledUiColor.
                if (!enabled)
                {
                    fill = new SolidFill(CurrentTheme().MediumUiColor);
                }
                else if (!highlighted)
                {
                    fill = new SolidFill(CurrentTheme().SecondaryUiColor());
                }
                else
                {
                    fill = new SolidFill(CurrentTheme().PrimaryUiAccentColor);
                }
                ((RenderTarget)target).FillOutline(fill, path);
                return;
            }

            // The tip sits at the bottom center and the arms sit 3 units above it at the side
            // edges. For example, rect (10, 0, 8, 6) gives tip (14, 6), left (10, 3) and right
            // (18, 3).
            var tip = new Point(rect.CenterX(), rect.Bottom);
            var left = new Point(rect.Left, tip.Y - 3d);
            var right = new Point(rect.Right, tip.Y - 3d);
            Color color;
            if (!enabled)
            {
                color = CurrentTheme().DisabledUiColor();
            }
            else if (highlighted)
            {
                color = CurrentTheme().HighlightUiColor();
            }
            else
            {
                color = CurrentTheme().SecondaryUiColor();
            }
            var pen = color.ToPen(1.5);

            path.AddLine(left, tip);
            path.AddLine(tip, right);
            // The doubled form adds a mirrored chevron pointing up from rect.Top with the same
            // pen, drawn before the lower one.
            if (doubled)
            {
                var upper = new Outline(1d, BoxModel.BorderBox);
                var top = new Point(tip.X, rect.Top);
                var upperLeft = new Point(rect.Left, top.Y + 3d);
                var upperRight = new Point(rect.Right, top.Y + 3d);
                upper.AddLine(upperLeft, top);
                upper.AddLine(top, upperRight);
                ((RenderTarget)target).DrawOutline(pen, upper);
            }
            ((RenderTarget)target).DrawOutline(pen, path);
        }

        /// <summary>
        /// The control type is SplitButton only when buttonExtraWidth is positive; zero or a
        /// negative value draws a plain Button. The background comes first so the icon lands on
        /// top. The optional colors and shadowWidth go straight to DrawBackground.
        /// </summary>
        public void RenderSplitButton(RenderTarget rt, ButtonRenderState renderState, bool borderless, bool isChecked,
            Image image, Point offset, Rect rectangle, ControlSize size, ControlContext context, double buttonExtraWidth, bool selectedHighlight,
            Func<Fill, Fill> fillMap = null, Func<Pen, Pen> penMap = null, bool showMin = false,
            Color? backgroundColor = default, Color? borderColor = default, Color? shadowColor = default, Color? highlightColor = default,
            double shadowWidth = 2d, Size? drawSize = default)
        {
            var controlType = buttonExtraWidth > 0d ? ControlType.SplitButton : ControlType.Button;
            var instanceBuilder = new ButtonInstance();
            instanceBuilder.SetContext(context);
            instanceBuilder.SetSize(size);
            instanceBuilder.SetControlType(controlType);
            instanceBuilder.State = ButtonStates.ToControlState(renderState);
            instanceBuilder.SetEnabled(true);
            instanceBuilder.SetBounds(rectangle);
            instanceBuilder.Text = String.Empty;
            instanceBuilder.SetShowBorder(!borderless);
            instanceBuilder.SetIsChecked(isChecked);
            instanceBuilder.SetShowMin(showMin);
            instanceBuilder.SetSelectedHighlight(selectedHighlight);
            var instance = instanceBuilder;

            DrawBackground(rt, instance, true, shadowWidth, backgroundColor, borderColor, shadowColor, highlightColor);
            DrawIcon(buttonExtraWidth, renderState, rectangle, rt, image, offset, instance, fillMap, penMap, drawSize);
        }

        /// <summary>
        /// Does nothing when image is null. The icon is placed inside bounds narrowed by
        /// buttonExtraWidth, then shifted by half a pixel and by offset, then snapped.
        /// </summary>
        private void DrawIcon(double buttonExtraWidth, ButtonRenderState renderState, Rect bounds, RenderTarget rt, Image image, Point offset,
            ButtonInstance instance, Func<Fill, Fill> fillMap, Func<Pen, Pen> penMap, Size? drawSize = default)
        {
            var scope = new IconColorScope();
            scope.renderState = renderState;
            if (image == null)
            {
                return;
            }

            // drawSize, when given, replaces the image's own size.
            Size iconSize = drawSize ?? image.Size;
            // For example, bounds 40 wide with buttonExtraWidth 12 give a 28-wide area for
            // RenderExtensions.Center to place the icon in.
            Rect area = RenderExtensions.Center(iconSize, bounds - new Size(buttonExtraWidth, 0d)) + Point.HalfPixel + offset;
            Rect dest = area.Snap();

            var vectorImage = image as VectorImage;
            if (vectorImage != null)
            {
                // Opacity stays NaN unless the state is disabled (0.2) or mouse-over in a toolbar
                // context (0.8).
                double opacity = double.NaN;
                if (ButtonStates.Disabled(scope.renderState))
                {
                    opacity = 0.2;
                }
                else if (instance.GetContext() == ControlContext.Toolbar && ButtonStates.MouseOver(scope.renderState))
                {
                    opacity = 0.8;
                }

                // Passing no maps makes DrawVectorImage leave the image's existing maps in place.
                if (instance.KeepImageColors())
                {
                    DrawVectorImage(rt, vectorImage, dest, opacity, null, null);
                    return;
                }

                // Maps from the caller replace the scope's state-based maps.
                var fills = fillMap ?? new Func<Fill, Fill>(scope.MapFill);
                var pens = penMap ?? new Func<Pen, Pen>(scope.MapPen);
                DrawVectorImage(rt, vectorImage, dest, opacity, fills, pens);
                return;
            }

            // Unlike the vector branch, the raster branch skips the 0.8 toolbar dimming when the
            // state is Selected.
            if (ButtonStates.Disabled(scope.renderState))
            {
                rt.DrawImage(image, dest, 0.2);
                return;
            }
            if (instance.GetContext() == ControlContext.Toolbar && ButtonStates.MouseOver(scope.renderState) && !ButtonStates.Selected(scope.renderState))
            {
                rt.DrawImage(image, dest, 0.8);
                return;
            }
            rt.DrawImage(image, dest);
        }

        /// <summary>
        /// Draws only vector images; any other object returns without drawing. Any mouse-over gives
        /// 0.8, with no toolbar check, and the state-based fill and pen maps are always used.
        /// </summary>
        public static void DrawStateImage(object target, object image, Rect rect, ButtonRenderState renderState = ButtonRenderState.Default)
        {
            var scope = new StateColorScope();
            scope.state = renderState;

            var vectorImage = image as VectorImage;
            if (vectorImage == null)
            {
                return;
            }

            double overlayOpacity;
            if (ButtonStates.Disabled(scope.state))
            {
                overlayOpacity = 0.2;
            }
            else if (ButtonStates.MouseOver(scope.state))
            {
                overlayOpacity = 0.8;
            }
            else
            {
                overlayOpacity = double.NaN;
            }

            DrawVectorImage(target, vectorImage, rect, overlayOpacity, new Func<Fill, Fill>(scope.MapFill), new Func<Pen, Pen>(scope.MapPen));
        }

        /// <summary>
        /// image must be a VectorImage and target a RenderTarget. The maps are installed only when
        /// at least one of them is non-null. In that case both are set, so a null one clears that
        /// map while rendering.
        /// </summary>
        public static void DrawVectorImage(object target, object image, Rect rect, double opacity, Func<Fill, Fill> fillMap, Func<Pen, Pen> penMap)
        {
            bool remap;
            if (fillMap == null) {
                remap = penMap != null;
            } else {
                remap = true;
            }
            bool hasMaps = remap;
            Func<Fill, Fill> previousFillMap = ((VectorImage)image).GetFillMap();
            Func<Pen, Pen> previousPenMap = ((VectorImage)image).GetPenMap();
            if (hasMaps) {
                ((VectorImage)image).SetFillMap(fillMap);
                ((VectorImage)image).SetPenMap(penMap);
            }
            // The image renders at rect.Size inside a layer pushed at rect.Location with the given
            // opacity. The finally block disposes the layer even when Render throws.
            IDisposable layer = RenderExtensions.PushLayer(target, rect.Location, opacity, double.NaN);
            try {
                ((VectorImage)image).Render((RenderTarget)target, new Size?(rect.Size));
            } finally {
                if (layer != null) {
                    layer.Dispose();
                }
            }
            // Restoring the earlier maps keeps this call's remapping from leaking into later
            // renders of the same image object.
            if (hasMaps) {
                ((VectorImage)image).SetFillMap(previousFillMap);
                ((VectorImage)image).SetPenMap(previousPenMap);
            }
        }

        /// <summary>
        /// Resolves a fill in priority order. A solid fill whose color is a key in SelectedColors
        /// gets the mapped color when the state is selected and not disabled. Otherwise, with no
        /// map, the fill's color is converted by the theme; otherwise the map decides. Non-solid
        /// fills skip the first step.
        /// </summary>
        public static Fill MapFillColor(object fill, ButtonRenderState state, Func<Fill, Fill> map)
        {
            SolidFill solid = fill as SolidFill;
            Color color, mapped;
            if (solid != null)
            {
                color = solid.Color;
                if (ButtonStates.Selected(state) && !ButtonStates.Disabled(state) && SelectedColors().ContainsKey(color))
                {
                    mapped = SelectedColors()[color];
                    return mapped.ToFill();
                }
            }
            if (map == null) {
                mapped = CurrentTheme().ToThemeColor(((Fill)fill).Color);
                return mapped.ToFill();
            }
            return map.Invoke((Fill)fill);
        }

        /// <summary>
        /// Follows the same order as MapFillColor but for pens. Both color branches return a new
        /// pen of width 1, whatever the width of the incoming pen.
        /// </summary>
        private static Pen MapPenColor(object pen, ButtonRenderState state, Func<Pen, Pen> map)
        {
            SolidFill solid = ((Pen)pen).GetFill() as SolidFill;
            Color color, mapped;
            if (solid != null) {
                color = solid.Color;
                if (ButtonStates.Selected(state) && !ButtonStates.Disabled(state) && SelectedColors().ContainsKey(color)) {
                    mapped = SelectedColors()[color];
                    return mapped.ToPen(1d);
                }
            }
            if (map == null) {
                mapped = CurrentTheme().ToThemeColor(((Pen)pen).Color);
                return mapped.ToPen(1d);
            }
            return map.Invoke((Pen)pen);
        }
    }
}
