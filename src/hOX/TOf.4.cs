/*
 * Paints one windowless button or glyph, chosen by a CustomDrawType value, into a renderer, with
 * colors that follow the button's state. nqMJ reads buttonState once into enabled, mouse-over,
 * selected and callout flags. It may then paint a standard button background over the full
 * rectangle, shrinks the rectangle by the padding, and switches on drawType. Each listed case
 * draws its outline, image, fill or caption and returns at once; any other value draws nothing
 * beyond the background. The two arrow-style families are mapped to an ArrowStyle and handed to
 * IqMx, and every theme color comes from Uqam().
 */
namespace hOX {
    public abstract partial class TOf {
        /// <summary>
        /// Draws one button or glyph into rect. Padding is taken off every side before the switch,
        /// so shape cases work in the inner area while the background covers the outer one. Only
        /// the NameFilter mark reads focusedWidth, as its stroke width, and only SplitButtonLeft
        /// reads calloutPadding, as its text offset. controlSize feeds the Page, RoundedRect,
        /// PrimaryButton and WidgetDropDown cases. context affects AspectRatio, the account cases
        /// and WidgetDropDown, but never the background, which always uses the Form context.
        /// </summary>
        public void nqMJ(lrbk.FrbA renderer, Quaratia.Platform.ButtonRenderState buttonState, bool drawBackground, Quaratia.Platform.WindowlessControls.CustomDrawType drawType, DrxM.prxs rect, Quaratia.Platform.ControlSize controlSize,
                xrnm.wrnp padding, string caption, Quaratia.Platform.ControlContext context, int focusedWidth, xrnm.wrnp calloutPadding) {
            // drawState carries this control in mdv along with the mouse-over and selected flags.
            // Its mdw and mdx members are later handed to the images of the AspectRatio,
            // MoreLessInfo and Browse cases.
            var drawState = new bfv();
            drawState.mdv = this;
            // The state is read once from buttonState, and every later test takes its flags from
            // it through l50.i5Q. A true Gqit result is the disabled case, since enabled is its
            // negation.
            var state = l50.i5Q.gq3g(buttonState);
            var enabled = !l50.i5Q.Gqit(state);
            // Mouse-over shows only when the button is enabled and exactly one of VqiC and Bq3r
            // holds. If both hold, or neither, it is off, and a disabled button never shows it.
            var drawMouseOver = drawState.drawMouseOver = enabled ? l50.i5Q.VqiC(state) != l50.i5Q.Bq3r(state) : false;
            // Worked through the line above: an enabled button without mouse-over has VqiC equal
            // to Bq3r, so this flag is true only when both hold. Only the PreviousArrow/NextArrow
            // and the two Repeater cases read it.
            var drawSelectedCallout = enabled && !drawMouseOver && l50.i5Q.Bq3r(state);
            // Selected comes straight from Fqi8 and, unlike mouse-over, is not cleared when the
            // button is disabled.
            bool drawSelected = drawState.drawSelected = l50.i5Q.Fqi8(state);
            // The background uses rect before padding is removed, so it fills the whole outer
            // area. Moving the padding step above this block would shrink the background as well.
            if (drawBackground) {
                var controlRenderProperties = new g7i.Q7X();
                // Context and control type are fixed to Form and Button here, whatever context the
                // caller passed. The text is empty, so the background draws no caption of its own;
                // any caption comes from the case below.
                controlRenderProperties.PqsL(Quaratia.Platform.ControlContext.Form);
                controlRenderProperties.Pqsx(Quaratia.Platform.ControlType.Button);
                controlRenderProperties.State = state;
                controlRenderProperties.Iqsw(rect);
                controlRenderProperties.Text = "";
                controlRenderProperties.gqsC(false);
                var drawProperties = controlRenderProperties;
                WqMc(renderer, drawProperties);
            }

            // Padding comes off both sides of each axis. Example: rect (10, 10, 100, 40) with
            // padding 4×2 becomes (14, 12, 92, 36). A padding larger than half the size leaves a
            // negative width or height, which is not clamped here.
            if (!padding.IsEmpty()) {
                rect = new DrxM.prxs(rect.X + padding.Width, rect.Y + padding.Height, rect.Width - (2.0 * padding.Width), rect.Height - (2.0 * padding.Height));
            }

            // Shapes use the padded rect. Several cases replace rect with a box of their own
            // before drawing.
            switch (drawType) {
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AspectRatio: {
                        // Unselected shows unlock_ratio and selected shows lock_ratio. The image
                        // receives drawState.mdw before it is drawn.
                        var image = !drawSelected ? t7O.c77.unlock_ratio : t7O.c77.lock_ratio;
                        ((orK9.drKR)(object)image).HnM1(drawState.mdw);
                        // rect takes the image's own size, so the icon is drawn unscaled. Its
                        // location is then nudged from the padded location by (2, 5) in a toolbar,
                        // or by (3, 0) anywhere else.
                        rect.Size = image.Size;
                        var location = rect.Location;
                        irxv.srxh vector = (context != Quaratia.Platform.ControlContext.Toolbar) ? new irxv.srxh(3.0, 0.0) : new irxv.srxh(2.0, 5.0);
                        rect.Location = location + vector;
                        renderer.YFQM(image, rect);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AddPage: {
                        var thickness = 1.0;
                        var iconSize = new xrnm.wrnp(12.0, 14.0);
                        // The 12×14 icon is centered and its offset floored to whole pixels.
                        // Example: a 30×24 area gives (floor(15 − 6), floor(12 − 7)) = (9, 5), so
                        // the icon box starts at the area's location plus (9, 5).
                        var offset = new irxv.srxh(global::MathUtilities.MathExtensions.Floor((rect.Width / 2.0) - (iconSize.Width / 2.0)), global::MathUtilities.MathExtensions.Floor((rect.Height / 2.0) - (iconSize.Height / 2.0)));
                        var iconRect = new DrxM.prxs(rect.Location + offset, iconSize);
                        // Hover and selection both switch to the accent color. The | operator on
                        // two bools evaluates both sides and gives the same result as ||.
                        var color = (drawMouseOver | drawSelected) ? new Rendering.Stroke(Uqam().CanvasAccentColor, thickness) : new Rendering.Stroke(Uqam().StrongContrastUiColor, thickness);
                        var box = new ShapeGeometry.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
                        box.RoundedRectangle(iconRect, 2.0, Quaratia.Platform.Position.All);
                        renderer.yF5q(color, box);
                        // Two 5-pixel strokes inside the box. The first runs from 2 to 7 pixels
                        // right of the left edge, at the floored Cc7L value used as y. The second
                        // runs from 3 to 8 pixels below the top, at the floored wc7U value used as
                        // x. Flooring keeps the 1-pixel lines on whole coordinates.
                        renderer.dF52(color, new irxv.srxh(iconRect.Left + 2.0, global::MathUtilities.MathExtensions.Floor(iconRect.Cc7L())), new irxv.srxh(iconRect.Left + 7.0, global::MathUtilities.MathExtensions.Floor(iconRect.Cc7L())));
                        renderer.dF52(color, new irxv.srxh(global::MathUtilities.MathExtensions.Floor(iconRect.wc7U()), iconRect.Top + 3.0), new irxv.srxh(global::MathUtilities.MathExtensions.Floor(iconRect.wc7U()), iconRect.Top + 8.0));
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Folder: {
                        var thickness = 1.0;
                        var color = (drawMouseOver | drawSelected) ? new Rendering.Stroke(Uqam().CanvasAccentColor, thickness) : new Rendering.Stroke(Uqam().StrongContrastUiColor, thickness);
                        xrnm.wrnp size = new xrnm.wrnp(13.0, 11.0);
                        // Same centering as AddPage, here for a 13×11 outline. Example: a 24×24
                        // area gives (floor(12 − 6.5), floor(12 − 5.5)) = (5, 6).
                        var offset = new irxv.srxh(global::MathUtilities.MathExtensions.Floor((rect.Width / 2.0) - (size.Width / 2.0)), global::MathUtilities.MathExtensions.Floor((rect.Height / 2.0) - (size.Height / 2.0)));
                        var folderRect = new DrxM.prxs(rect.Location + offset, size);
                        var boxModel = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        // One closed outline of seven points that starts and ends at OFWM. From
                        // OFWM it steps to OFWM + (4, 0) and OFWM + (6, 2), then passes through
                        // lFWF + (−1, 2), YFWe + (−1, −1) and GFWh + (0, −1). SmoothCurveTo gets
                        // 0.0 as its second argument.
                        boxModel.SmoothCurveTo(new irxv.srxh[] { folderRect.OFWM(), folderRect.OFWM() + new irxv.srxh(4.0, 0.0), folderRect.OFWM() + new irxv.srxh(6.0, 2.0), folderRect.lFWF() + new irxv.srxh(-1.0, 2.0), folderRect.YFWe() + new irxv.srxh(-1.0, -1.0), folderRect.GFWh() + new irxv.srxh(0.0, -1.0), folderRect.OFWM() }, 0.0);
                        renderer.yF5q(color, boxModel);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Search: {
                        var thickness = 1.0;
                        var radius = 5.0;
                        // The glyph is placed from the padded rect's X and Y with fixed sizes, and
                        // is not scaled to the rect.
                        var x = rect.X;
                        var y = rect.Y;
                        // Cos and Sin of this angle are equal, about 0.707. With radius 5, the
                        // handle starts about 3.54 pixels right of and below (x, y) and runs
                        // diagonally to (x + 11, y + 11).
                        var angle = 0.7853981633974483;
                        var circle = new ShapeGeometry.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
                        var handle = new ShapeGeometry.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
                        // Color follows only Fqi8, the same test as drawSelected; hover does not
                        // change this glyph.
                        var color = l50.i5Q.Fqi8(state) ? Uqam().CanvasAccentColor.cnQc(1.0) : Uqam().CanvasEmphasisColor.cnQc(1.0);
                        circle.EllipseBy(x, y, radius, radius);
                        handle.LineTo(x + (radius * System.Math.Cos(angle)), y + (radius * System.Math.Sin(angle)), x + 11.0, y + 11.0);
                        // Order matters here. The handle is stroked first, then the circle is
                        // filled with the secondary background, which paints over any part of the
                        // handle that falls inside it. The circle outline goes on last, on top of
                        // both.
                        renderer.yF5q(color, handle);
                        renderer.kFQ9(Uqam().SecondaryBackgroundColor.mnQn(), circle);
                        renderer.yF5q(color, circle);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Hamburger: {
                        // Three 3×3 squares at x = 7 and y = 0, 5 and 10, each step being
                        // thickness + gap = 5. These coordinates are absolute and use neither the
                        // rect's location nor its size.
                        var thickness = 3.0;
                        var gap = 2;
                        var left = 7;
                        var color = (drawMouseOver | drawSelected) ? new Rendering.Stroke(Uqam().CanvasAccentColor) : new Rendering.Stroke(Uqam().StrongContrastUiColor);
                        renderer.uF54(color, new DrxM.prxs(left, 0.0, thickness, thickness));
                        renderer.uF54(color, new DrxM.prxs(left, thickness + gap, thickness, thickness));
                        renderer.uF54(color, new DrxM.prxs(left, (thickness * 2.0) + (gap * 2), thickness, thickness));
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Page: {
                        // Page drawing is handed to HqM6 with 1.0 and the two flags, and false as
                        // the last argument.
                        HqM6(renderer, rect, controlSize, 1.0, drawMouseOver, drawSelected, false);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.VerticalLine: {
                        var thickness = 2.0;
                        var color = new Rendering.Stroke(Uqam().PrimaryBorderColor, thickness);
                        // The vertical line is always the primary border color at width 2, with no
                        // hover or selection variant.
                        renderer.dF52(color, rect.TFW0(), rect.YFWT());
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HorizontalLine: {
                        var thickness = 2.0;
                        // The horizontal line, unlike the vertical one, turns to the accent color
                        // on hover; selection alone does not change it.
                        var color = new Rendering.Stroke(((!drawMouseOver) ? Uqam().StrongContrastUiColor : Uqam().CanvasAccentColor), thickness);
                        renderer.dF52(color, rect.vFWO(), rect.mFWP());
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.BorderVerticalLine: {
                        // A disabled button fills with the grid color at alpha 100. Once enabled,
                        // hover wins over selection, and the plain case uses the grid color
                        // without that alpha. The whole padded rect is filled, so the caller's
                        // rect sets the line's thickness.
                        var borderOverlayColor = Uqam().CanvasGridColor.WithAlpha(100);
                        if (enabled) {
                            borderOverlayColor = drawMouseOver ? Uqam().CanvasAccentColor : (drawSelected ? Uqam().StrongContrastUiColor : Uqam().CanvasGridColor);
                        }

                        var brush = new FrKM.ErKs(borderOverlayColor);
                        renderer.FFQD(brush, rect);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.BorderHorizontalLine: {
                        // Same as the vertical border case; the orientation comes only from the
                        // rect the caller passes.
                        var borderOverlayColor = Uqam().CanvasGridColor.WithAlpha(100);
                        if (enabled) {
                            borderOverlayColor = drawMouseOver ? Uqam().CanvasAccentColor : (drawSelected ? Uqam().StrongContrastUiColor : Uqam().CanvasGridColor);
                        }

                        var brush = new FrKM.ErKs(borderOverlayColor);
                        renderer.FFQD(brush, rect);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopLeft: {
                        // Scale(0.6) is handed to BcjX with a point 40% into the rect on both
                        // axes. Because 0.4 + 0.6 = 1, a box 60% of the size starting at that
                        // point ends on the original right and bottom edges. Example: (0, 0, 20,
                        // 20) gives the point (8, 8) for a 12×12 box.
                        rect = rect.Scale(0.6).BcjX(new irxv.srxh(rect.X + (0.4 * rect.Width), rect.Y + (0.4 * rect.Height)));

                        var corner = rect.Vcjt(0);
                        var thickness = 2.0;
                        var balance = 0.9;
                        var boxModel = new ShapeGeometry.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
                        // Four Bezier points. The two ends sit at GFWh + (0, 2) and lFWF + (2, 0).
                        // Each middle point comes from HnX9 applied to one end and the shared OFWM
                        // point with balance 0.9. true is passed as Bezier's second argument.
                        boxModel.Bezier(new irxv.srxh[] { corner.GFWh() + new irxv.srxh(0.0, 2.0), lrVk.hrVA.HnX9(corner.GFWh(), corner.OFWM(), balance), lrVk.hrVA.HnX9(corner.lFWF(), corner.OFWM(), balance), corner.lFWF() + new irxv.srxh(2.0, 0.0) }, true);
                        // This color rule matches the border cases: faded grid color when
                        // disabled, otherwise hover, then selected, then the plain grid color. The
                        // other three corners repeat it.
                        var borderOverlayColor = Uqam().CanvasGridColor.WithAlpha(100);
                        if (enabled) {
                            borderOverlayColor = drawMouseOver ? Uqam().CanvasAccentColor : (drawSelected ? Uqam().StrongContrastUiColor : Uqam().CanvasGridColor);
                        }

                        var color = new Rendering.Stroke(borderOverlayColor, thickness);
                        renderer.yF5q(color, boxModel);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomLeft: {
                        // Same steps as the top-left corner, but the point given to BcjX keeps the
                        // original Y and moves only 40% to the right.
                        rect = rect.Scale(0.6).BcjX(new irxv.srxh(rect.X + (0.4 * rect.Width), rect.Y));

                        var corner = rect.Vcjt(0);
                        var thickness = 2.0;
                        var balance = 0.9;
                        var boxModel = new ShapeGeometry.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
                        // The ends are OFWM − (0, 2) and YFWe + (2, 0), and GFWh is the shared
                        // point for both middle points.
                        boxModel.Bezier(new irxv.srxh[] { corner.OFWM() - new irxv.srxh(0.0, 2.0), lrVk.hrVA.HnX9(corner.OFWM(), corner.GFWh(), balance), lrVk.hrVA.HnX9(corner.YFWe(), corner.GFWh(), balance), corner.YFWe() + new irxv.srxh(2.0, 0.0) }, true);
                        var borderOverlayColor = Uqam().CanvasGridColor.WithAlpha(100);
                        if (enabled) {
                            borderOverlayColor = drawMouseOver ? Uqam().CanvasAccentColor : (drawSelected ? Uqam().StrongContrastUiColor : Uqam().CanvasGridColor);
                        }

                        var color = new Rendering.Stroke(borderOverlayColor, thickness);
                        renderer.yF5q(color, boxModel);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopRight: {
                        // The point given to BcjX keeps the original X and moves only 40% down.
                        rect = rect.Scale(0.6).BcjX(new irxv.srxh(rect.X, rect.Y + (0.4 * rect.Height)));

                        var corner = rect.Vcjt(0);
                        var thickness = 2.0;
                        var balance = 0.9;
                        var boxModel = new ShapeGeometry.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
                        // The ends are OFWM − (2, 0) and YFWe + (0, 2), and lFWF is the shared
                        // point.
                        boxModel.Bezier(new irxv.srxh[] { corner.OFWM() - new irxv.srxh(2.0, 0.0), lrVk.hrVA.HnX9(corner.OFWM(), corner.lFWF(), balance), lrVk.hrVA.HnX9(corner.YFWe(), corner.lFWF(), balance), corner.YFWe() + new irxv.srxh(0.0, 2.0) }, true);
                        var borderOverlayColor = Uqam().CanvasGridColor.WithAlpha(100);
                        if (enabled) {
                            borderOverlayColor = drawMouseOver ? Uqam().CanvasAccentColor : (drawSelected ? Uqam().StrongContrastUiColor : Uqam().CanvasGridColor);
                        }

                        var color = new Rendering.Stroke(borderOverlayColor, thickness);
                        renderer.yF5q(color, boxModel);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomRight: {
                        // The point is the rect's own location, so only the 0.6 scale changes the
                        // box.
                        rect = rect.Scale(0.6).BcjX(new irxv.srxh(rect.X, rect.Y));

                        var corner = rect.Vcjt(0);
                        var thickness = 2.0;
                        var balance = 0.9;
                        var boxModel = new ShapeGeometry.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
                        // The ends are GFWh − (2, 0) and lFWF − (0, 2), and YFWe is the shared
                        // point.
                        boxModel.Bezier(new irxv.srxh[] { corner.GFWh() - new irxv.srxh(2.0, 0.0), lrVk.hrVA.HnX9(corner.GFWh(), corner.YFWe(), balance), lrVk.hrVA.HnX9(corner.lFWF(), corner.YFWe(), balance), corner.lFWF() - new irxv.srxh(0.0, 2.0) }, true);
                        var borderOverlayColor = Uqam().CanvasGridColor.WithAlpha(100);
                        if (enabled) {
                            borderOverlayColor = drawMouseOver ? Uqam().CanvasAccentColor : (drawSelected ? Uqam().StrongContrastUiColor : Uqam().CanvasGridColor);
                        }

                        var color = new Rendering.Stroke(borderOverlayColor, thickness);
                        renderer.yF5q(color, boxModel);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.ReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SkinnyTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Diamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Crow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleFilledTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleHollowTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleCrossBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowHollowCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledSquare:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowSquare:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HalfReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarHollowCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowCrossBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowDiamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBarReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowDiamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledDiamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SlantedBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CurvedReverseCrow: {
                        // Each left-facing type is looked up in YqDK to get its ArrowStyle key,
                        // and that style is drawn by IqMx pointing Left along with the hover and
                        // selected flags.
                        IqMx(renderer, YqDK.GetKeyFromValue(drawType), Quaratia.Platform.Direction.Left, rect, drawMouseOver, drawSelected);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NoArrow: {
                        // NoArrow draws ArrowStyle.None through the same helper, pointing Right.
                        IqMx(renderer, Quaratia.Platform.ArrowStyle.None, Quaratia.Platform.Direction.Right, rect, drawMouseOver, drawSelected);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CirclePlus: {
                        var thickness = 1.0;
                        var color = (drawMouseOver | drawSelected) ? new Rendering.Stroke(Uqam().CanvasAccentColor, thickness) : new Rendering.Stroke(Uqam().StrongContrastUiColor, thickness);
                        // The padded rect is replaced by a fixed 12×12 box at its location, so
                        // this glyph ignores the caller's size. The box is drawn with uF54, then
                        // NqMd receives the same box, stroke and a (3, 3) value.
                        rect = new DrxM.prxs(rect.X, rect.Y, 12.0, 12.0);
                        renderer.uF54(color, rect);
                        NqMd(renderer, rect, color, new NrVy.prKz(3.0, 3.0));
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CirclePlusSolid: {
                        var thickness = 1.0;
                        var outerColor = (drawMouseOver | drawSelected) ? Uqam().CanvasAccentColor : Uqam().StrongContrastUiColor;
                        // The work is done by dqM4. The outer color follows hover or selection,
                        // the inner color is always StrongContrastTextColor, and thickness 1.0 is
                        // passed along.
                        dqM4(renderer, rect, outerColor, Uqam().StrongContrastTextColor, thickness, new NrVy.prKz(3.0, 3.0));
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CircleCross: {
                        var outerColor = (drawMouseOver | drawSelected) ? Uqam().CanvasAccentColor : Uqam().StrongContrastUiColor;
                        var fill = new FrKM.ErKs(outerColor);
                        // The whole rect is filled with YFQo in the hover-dependent color, then
                        // two diagonals are drawn over it in the strong-contrast text color.
                        renderer.YFQo(fill, rect);

                        var color = new Rendering.Stroke(Uqam().StrongContrastTextColor, 1.0);
                        var quad = 3;
                        // Each diagonal is inset 3 pixels, and its far end is pulled in by the
                        // stroke width too. Example: rect (0, 0, 12, 12) with width 1 gives (3,
                        // 3)–(8, 8) and (3, 8)–(8, 3).
                        renderer.dF52(color, rect.Left + quad, rect.Top + quad, (rect.Right - quad) - color.Width, (rect.Bottom - quad) - color.Width);
                        renderer.dF52(color, rect.Left + quad, (rect.Bottom - quad) - color.Width, (rect.Right - quad) - color.Width, rect.Top + quad);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TourNextButton:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.OK:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.OKAlt: {
                        var boxModel = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        boxModel.RoundedRectangle(rect, 2.0, Quaratia.Platform.Position.All);
                        // The nested ternary picks a palette by type, then a shade by state. OK
                        // uses the accent button colors; OKAlt uses the danger colors, with BqkY()
                        // when disabled; TourNextButton uses MediumPlusUiColor, TourPopUpHeader or
                        // Hqk1(). In each palette the disabled test comes first, then VqiC selects
                        // the pressed-named shade.
                        var color = (drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.OK) ? ((drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.OKAlt) ? (l50.i5Q.Gqit(state) ? Uqam().MediumPlusUiColor : ((!l50.i5Q.VqiC(state)) ? Uqam().TourPopUpHeader : Uqam().Hqk1())) : (l50.i5Q.Gqit(state) ? Uqam().BqkY() : ((!l50.i5Q.VqiC(state)) ? Uqam().DangerButtonColor : Uqam().DangerButtonPressedColor))) : (l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledColor : ((!l50.i5Q.VqiC(state)) ? Uqam().AccentButtonColor : Uqam().AccentButtonPressedColor));
                        var strokePaint = new Rendering.Stroke(color, 1.0);
                        var fillPaint = new FrKM.ErKs(color);
                        // Fill goes down first and the same-colored 1-pixel stroke after it, so
                        // the outline sits on top of the fill.
                        renderer.kFQ9(fillPaint, boxModel);
                        renderer.yF5q(strokePaint, boxModel);
                        // The constructor receives Near, Near and None, then the initializer,
                        // which runs after the constructor, overrides both alignments to Center
                        // and trimming to Word. The later cases build their formats the same way.
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        var textColor = l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledTextColor : Uqam().PrimaryButtonTextColor;
                        // The caption is drawn with uqHr() across the whole padded rect. A
                        // disabled button uses AccentButtonDisabledTextColor.
                        renderer.FFQe(caption, uqHr(), textColor.mnQn(), rect, format);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.ReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SkinnyTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleFilledTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleHollowTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleCrossBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowHollowCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledSquareRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowSquareRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HalfReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarHollowCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowCrossBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowDiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBarReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowDiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledDiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SlantedBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CurvedReverseCrowRight: {
                        // Right-facing types are resolved through pqDf instead of YqDK and drawn
                        // pointing Right.
                        IqMx(renderer, pqDf.GetKeyFromValue(drawType), Quaratia.Platform.Direction.Right, rect, drawMouseOver, drawSelected);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRect: {
                        // An outline-only button whose border and caption share one color.
                        // Disabled is tested first, then Eq6b() is used when VqiC holds, otherwise
                        // the normal border color.
                        var buttonColor = l50.i5Q.Gqit(state) ? Uqam().SecondaryButtonDisabledBorderColor : (l50.i5Q.VqiC(state) ? Uqam().Eq6b() : Uqam().SecondaryButtonBorderColor);
                        var boxModel = new ShapeGeometry.ShapePath(2.0, Quaratia.Platform.BoxModel.BorderBox);
                        boxModel.RoundedRectangle(rect, 3.0, Quaratia.Platform.Position.All);
                        var strokePaint = new Rendering.Stroke(buttonColor, 2.0);
                        renderer.yF5q(strokePaint, boxModel);
                        // The font face comes from fraD.xraI.qESJ with a fixed id and its size
                        // from sqwB(controlSize), so the caption's size follows controlSize.
                        var font = new orKY.DrKi(fraD.xraI.qESJ(392318), sqwB(controlSize));
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        renderer.FFQe(caption, font, new FrKM.ErKs(buttonColor), rect, format);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.PrimaryButton: {
                        // Unlike the OK case, the pressed-named color is used when either VqiC or
                        // Mq3j holds.
                        var buttonColor = l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledColor : ((l50.i5Q.VqiC(state) || l50.i5Q.Mq3j(state)) ? Uqam().AccentButtonPressedColor : Uqam().AccentButtonColor);
                        // default(NrVy.prKz?) passes null as the path's first argument where other
                        // cases pass a stroke width. This path is only filled, never stroked.
                        var boxModel = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
                        boxModel.RoundedRectangle(rect, 2.0, Quaratia.Platform.Position.All);
                        renderer.kFQ9(new FrKM.ErKs(buttonColor), boxModel);
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        var textColor = (l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledTextColor : Uqam().PrimaryButtonTextColor);
                        // Micro controls draw the caption with uqHr(); every other size uses
                        // BqaN().
                        renderer.FFQe(caption, (controlSize != Quaratia.Platform.ControlSize.Micro) ? BqaN() : uqHr(), textColor.mnQn(), rect, format);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRectPrime: {
                        // Filled with the secondary border palette, using the same VqiC-or-Mq3j
                        // test and corner radius 3. The caption is always PrimaryButtonTextColor,
                        // whether disabled or not.
                        var buttonColor = l50.i5Q.Gqit(state) ? Uqam().SecondaryButtonDisabledBorderColor : ((l50.i5Q.VqiC(state) || l50.i5Q.Mq3j(state)) ? Uqam().Eq6b() : Uqam().SecondaryButtonBorderColor);
                        var boxModel = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
                        boxModel.RoundedRectangle(rect, 3.0, Quaratia.Platform.Position.All);
                        renderer.kFQ9(new FrKM.ErKs(buttonColor), boxModel);
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        renderer.FFQe(caption, BqaN(), new FrKM.ErKs(Uqam().PrimaryButtonTextColor), rect, format);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AccountOption:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Login: {
                        // On the welcome screen the icon and text both use the paint from
                        // XrKJ.WrKo.WnfR(). Elsewhere they use the emphasis and primary text
                        // colors, and no icon shape is drawn.
                        bool isWelcomeScreen = context == Quaratia.Platform.ControlContext.WelcomeScreen;
                        PrKP.xrK4 iconPaint = !isWelcomeScreen ? Uqam().CanvasEmphasisColor.mnQn() : new FrKM.ErKs(XrKJ.WrKo.WnfR());
                        if (isWelcomeScreen) {
                            var userBoxModel = new ShapeGeometry.ShapePath(0.0, Quaratia.Platform.BoxModel.BorderBox);
                            // The icon is built from fixed fractional sizes. A 6.7×6.4 ellipse
                            // sits at OFWM + (6, 5.3). Below it, a rounded-top 11.7×4.8 rectangle
                            // starts 2.5 left of the ellipse and 1 below its bottom, so it spans
                            // from −2.5 to 9.2 relative to the ellipse's left edge.
                            var origUserRect = new DrxM.prxs(rect.OFWM() + new irxv.srxh(6.0, 5.3), 6.7, 6.4);
                            userBoxModel.Ellipse(origUserRect);
                            renderer.kFQ9(iconPaint, userBoxModel);
                            var bodyBoxModel = new ShapeGeometry.ShapePath(0.0, Quaratia.Platform.BoxModel.BorderBox);
                            var origBodyRect = new DrxM.prxs(origUserRect.Left - 2.5, origUserRect.Bottom + 1.0, 11.7, 4.8);
                            bodyBoxModel.RoundedTopRectangle(origBodyRect, 3.0, 0.0);
                            renderer.kFQ9(iconPaint, bodyBoxModel);
                        }

                        // Font size is 9 on the welcome screen and 11 elsewhere, with the face
                        // taken from Current.kqah().
                        var font = new orKY.DrKi(Current.kqah(), isWelcomeScreen ? 9.0 : 11.0);
                        PrKP.xrK4 textPaint = isWelcomeScreen ? new FrKM.ErKs(XrKJ.WrKo.WnfR()) : Uqam().PrimaryTextColor.mnQn();

                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };

                        // The text box starts 17 pixels right of the rect but keeps the rect's
                        // full size. Left alignment and word trimming apply inside that shifted
                        // box.
                        renderer.FFQe(caption, font, textPaint, new DrxM.prxs(rect.Location + new irxv.srxh(17.0, 0.0), rect.Size), format);

                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.AccountOption) {
                            var boxModel = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
                            // AccountOption adds a 10×5 mark placed at rect.mFWP() shifted by
                            // ocrV(7, 0) on the welcome screen, or by ocrV(17, 0) elsewhere. Its
                            // two segments meet at colorChip.YFWT() and are stroked with the icon
                            // paint.
                            DrxM.prxs colorChip = new DrxM.prxs(isWelcomeScreen ? (rect.mFWP().ocrV(7.0, 0.0)) : (rect.mFWP().ocrV(17.0, 0.0)), new xrnm.wrnp(10.0, 5.0));
                            boxModel.LineTo(colorChip.OFWM(), colorChip.YFWT());
                            boxModel.LineTo(colorChip.YFWT(), colorChip.lFWF());
                            renderer.yF5q(new Rendering.Stroke(iconPaint), boxModel);
                        }

                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Close: {
                        var gButton = (object)t7O.c77.close as orK9.drKR;
                        // The close image is drawn through XqMF, which receives the raw
                        // buttonState rather than the state read at the top.
                        XqMF(renderer, gButton, rect, buttonState);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.ManageAccounts: {
                        var boxModel = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        boxModel.RoundedRectangle(rect, 2.0, Quaratia.Platform.Position.All);
                        // The border turns ValidationNeutralColor when disabled. The fill switches
                        // to the secondary background only when the button is enabled and VqiC
                        // holds.
                        var strokePaint = new Rendering.Stroke((l50.i5Q.Gqit(state) ? Uqam().ValidationNeutralColor : Uqam().SecondaryUiAccentColor), 1.0);
                        var fillPaint = new FrKM.ErKs(((l50.i5Q.Gqit(state) || !l50.i5Q.VqiC(state)) ? Uqam().PrimaryBackgroundColor : Uqam().SecondaryBackgroundColor));
                        renderer.kFQ9(fillPaint, boxModel);
                        renderer.yF5q(strokePaint, boxModel);
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        var textColor = (l50.i5Q.Gqit(state) ? Uqam().ValidationNeutralColor : Uqam().SecondaryButtonTextColor);
                        // ManageAccounts draws its caption with EqHg(); Cancel uses uqHr().
                        renderer.FFQe(caption, (drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.ManageAccounts) ? uqHr() : EqHg(), new FrKM.ErKs(textColor), rect, format);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimary:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimaryAlt: {
                        var boxModel = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        boxModel.RoundedRectangle(rect, 2.0, Quaratia.Platform.Position.All);
                        // Same palette logic as OK and OKAlt: the primary type takes the accent
                        // colors and the Alt type the danger colors. The caption here uses BqaN().
                        var color = (drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimary) ? (l50.i5Q.Gqit(state) ? Uqam().BqkY() : ((!l50.i5Q.VqiC(state)) ? Uqam().DangerButtonColor : Uqam().DangerButtonPressedColor)) : (l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledColor : ((!l50.i5Q.VqiC(state)) ? Uqam().AccentButtonColor : Uqam().AccentButtonPressedColor));
                        var strokePaint = new Rendering.Stroke(color, 1.0);
                        var fillPaint = new FrKM.ErKs(color);
                        renderer.kFQ9(fillPaint, boxModel);
                        renderer.yF5q(strokePaint, boxModel);
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        var textColor = l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledTextColor : Uqam().PrimaryButtonTextColor;
                        renderer.FFQe(caption, BqaN(), textColor.mnQn(), rect, format);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondary:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondaryAlt: {
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        // A text-only link with no shape. Disabled uses DisabledTextColor;
                        // otherwise VqiC picks the pressed-named shade, accent for
                        // WebAccountSecondary and danger for the Alt type.
                        var textColor = (drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondary) ? (l50.i5Q.Gqit(state) ? Uqam().DisabledTextColor : ((!l50.i5Q.VqiC(state)) ? Uqam().DangerButtonColor : Uqam().DangerButtonPressedColor)) : (l50.i5Q.Gqit(state) ? Uqam().DisabledTextColor : ((!l50.i5Q.VqiC(state)) ? Uqam().AccentButtonColor : Uqam().AccentButtonPressedColor));
                        renderer.FFQe(caption, BqaN(), textColor.mnQn(), rect, format);
                        // The underline is drawn only for an enabled button with VqiC. The caption
                        // is measured by YFQT with a maximum width of 65000, and the line is
                        // centered on rect.YFWT(), 12 pixels above it. Example: a 60-pixel caption
                        // gives a line from YFWT + (−30, −12) to YFWT + (31, −12), 61 pixels long.
                        if (!l50.i5Q.Gqit(state) && l50.i5Q.VqiC(state)) {
                            var textDimension = renderer.YFQT(caption, BqaN(), 65000.0, true);
                            renderer.dF52(textColor.cnQc(2.0), rect.YFWT() - new irxv.srxh(textDimension.Width / 2.0, 12.0), rect.YFWT() + new irxv.srxh((textDimension.Width / 2.0) + 1.0, -12.0));
                        }

                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NameFilter: {
                        // Hover or selection switches to PrimaryUiAccentColor. The text is a fixed
                        // string fetched by id, drawn with a kqah() font of size 12 and no format.
                        var filterColor = (drawMouseOver | drawSelected) ? Uqam().PrimaryUiAccentColor : Uqam().StrongContrastUiColor;
                        var font = new orKY.DrKi(kqah(), 12.0);
                        renderer.FFQe(fraD.xraI.qESJ(392336), font, new FrKM.ErKs(filterColor), rect);
                        if (drawSelected) {
                            // The 18×18 mark box is centered by the rect's size but placed from
                            // the origin, not from rect.X and rect.Y. Example: a 30×30 rect gives
                            // a box at (6, 6). The line runs from 2 right of OFWM to 2 left of
                            // YFWe, at focusedWidth.
                            var markRect = new DrxM.prxs(new irxv.srxh((rect.Width / 2.0) - 9.0, (rect.Height / 2.0) - 9.0), new xrnm.wrnp(18.0, 18.0));
                            renderer.dF52(new Rendering.Stroke(filterColor, focusedWidth), markRect.OFWM() + new irxv.srxh(2.0, 0.0), markRect.YFWe() + new irxv.srxh(-2.0, 0.0));
                        }

                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown: {
                        // The drop-down frame uses the caller's context and controlSize, unlike
                        // the fixed Form background at the top, and hqMt paints it.
                        var controlRenderProperties = new g7i.Q7X();
                        controlRenderProperties.PqsL(context);
                        controlRenderProperties.Pqsx(Quaratia.Platform.ControlType.DropDownList);
                        controlRenderProperties.Jqsb(true);
                        controlRenderProperties.State = state;
                        controlRenderProperties.nqsK(controlSize);
                        controlRenderProperties.Iqsw(rect);
                        controlRenderProperties.gqsC(false);
                        var drawProperties = controlRenderProperties;
                        hqMt(renderer, drawProperties);
                        // A null or empty caption leaves only the frame.
                        if (string.IsNullOrEmpty(caption)) {
                            return;
                        }

                        // The text width is reduced by sharedCount, then the rect is changed by
                        // (6, 5, −6, −5) through the rect + operator.
                        DrxM.prxs textRect = new DrxM.prxs(rect.Location, rect.Size - new xrnm.wrnp(sharedCount, 0.0));
                        textRect += new DrxM.prxs(6.0, 5.0, -6.0, -5.0);
                        TextFormatting.TextFormat format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near
                        };
                        // The caption goes through uqMn with the primary text color, the enabled
                        // flag, top-left alignment and the adjusted text rect.
                        uqMn(renderer, caption, uqHr(), new Mrn8.Xrna(Uqam().PrimaryTextColor), format, enabled, textRect, false);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Browse: {
                        var gButton = (object)t7O.c77.browse as orK9.drKR;
                        // The browse image receives drawState.mdx, while the AspectRatio and
                        // MoreLessInfo images receive mdw.
                        gButton.tnMR(drawState.mdx);
                        renderer.YFQM(gButton, rect);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.MoreLessInfo: {
                        var image = !drawSelected ? t7O.c77.settings_more : t7O.c77.settings_less;
                        ((orK9.drKR)(object)image).HnM1(drawState.mdw);
                        // Selected shows settings_less and unselected shows settings_more. Hover
                        // passes 0.8 instead of 1.0 as YFQM's third argument.
                        renderer.YFQM(image, rect, (!drawMouseOver) ? 1.0 : 0.8);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceHorizontal:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceVertical: {
                        // The rounded highlight appears only on hover or selection. Selected uses
                        // ExtTextColor at alpha 85, hover alone at alpha 34.
                        if (drawSelected | drawMouseOver) {
                            var boxModel = new ShapeGeometry.ShapePath(0.0, Quaratia.Platform.BoxModel.BorderBox);
                            boxModel.RoundedRectangle(rect, 2.0, Quaratia.Platform.Position.All);
                            var highlightPaint = (!drawSelected) ? Uqam().ExtTextColor.WithAlpha(34).mnQn() : Uqam().ExtTextColor.WithAlpha(85).mnQn();
                            renderer.kFQ9(highlightPaint, boxModel);
                        }

                        var thickness = 2.0;
                        // The lines use the rect changed by (5, 5, −10, −10). SliceBoth draws both
                        // lines, SliceHorizontal only the vFWO–mFWP line, and SliceVertical only
                        // the TFW0–YFWT line.
                        var lineRect = rect + new DrxM.prxs(5.0, 5.0, -10.0, -10.0);
                        var color = new Rendering.Stroke(Uqam().ExtTextColor, thickness);
                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth || drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceHorizontal) {
                            renderer.dF52(color, lineRect.vFWO(), lineRect.mFWP());
                        }

                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth || drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceVertical) {
                            renderer.dF52(color, lineRect.TFW0(), lineRect.YFWT());
                        }

                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.PreviousArrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NextArrow: {
                        var arrowWidth = 7;
                        var arrowHeight = 11;
                        // The 7×11 arrow box is centered by the rect's size only and placed from
                        // the origin. Example: a 21×25 rect gives (7, 7, 7, 11).
                        var arrowRect = new DrxM.prxs((rect.Width - arrowWidth) / 2.0, (rect.Height - arrowHeight) / 2.0, arrowWidth, arrowHeight);
                        // Disabled uses QqAw(); hover or the callout flag uses bqAT(); otherwise
                        // the color is DynamicPanelColor.
                        var color = !enabled ? Uqam().QqAw() : (!(drawSelectedCallout | drawMouseOver) ? Uqam().DynamicPanelColor : Uqam().bqAT());
                        var strokePaint = new Rendering.Stroke(color, 1.0);

                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.PreviousArrow) {
                            // Each arrow is an open three-point line drawn by qF5t. The Previous
                            // arrow's last point is moved 1 down. The Next arrow's points are all
                            // moved 1 right, and its last point also 1 down.
                            renderer.qF5t(strokePaint, new irxv.srxh[] { arrowRect.dc7A(), arrowRect.vFWO(), arrowRect.yc79().ocrV(0.0, 1.0) });
                        }

                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.NextArrow) {
                            renderer.qF5t(strokePaint, new irxv.srxh[] { arrowRect.OFWM().ocrV(1.0, 0.0), arrowRect.Vc7o().ocrV(1.0, 0.0), arrowRect.qc7s().ocrV(1.0, 1.0) });
                        }

                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonLeft: {
                        var boxModel = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        // The left half passes angle 270 to RoundedTopRectangle, while the right
                        // half below passes 90; both use radius 2 and the same accent palette.
                        boxModel.RoundedTopRectangle(rect, 2.0, 270.0);
                        var color = l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledColor : ((!l50.i5Q.VqiC(state)) ? Uqam().AccentButtonColor : Uqam().AccentButtonPressedColor);
                        var strokePaint = new Rendering.Stroke(color, 1.0);
                        var fillPaint = new FrKM.ErKs(color);
                        renderer.kFQ9(fillPaint, boxModel);
                        renderer.yF5q(strokePaint, boxModel);
                        var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
                            VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                            Trimming = Quaratia.Platform.AxStringTrimming.Word
                        };
                        var location = rect.Location;
                        // The caption box starts at the location shifted by calloutPadding but
                        // keeps the full rect size, with left alignment and vertical centering.
                        DrxM.prxs textRect = new DrxM.prxs(location + calloutPadding, rect.Size);
                        var textColor = l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledTextColor : Uqam().PrimaryButtonTextColor;
                        renderer.FFQe(caption, uqHr(), textColor.mnQn(), textRect, format);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonRight: {
                        var boxModel = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        boxModel.RoundedTopRectangle(rect, 2.0, 90.0);
                        var color = (l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledColor : ((!l50.i5Q.VqiC(state)) ? Uqam().AccentButtonColor : Uqam().AccentButtonPressedColor));
                        var strokePaint = new Rendering.Stroke(color, 1.0);
                        var fillPaint = new FrKM.ErKs(color);
                        renderer.kFQ9(fillPaint, boxModel);
                        renderer.yF5q(strokePaint, boxModel);
                        var size = new xrnm.wrnp(7.0, 4.0);
                        // The 7×4 triangle is centered, moved 1 pixel up and left, then rounded.
                        // Example: rect (100, 0, 20, 24) gives left = Round(105.5) = 106 and top =
                        // Round(9) = 9. Math.Round rounds halves to the even neighbour by default.
                        var left = System.Math.Round(rect.Location.X + ((rect.Width - size.Width) / 2.0) - 1.0);
                        var top = System.Math.Round(rect.Location.Y + ((rect.Height - size.Height) / 2.0) - 1.0);
                        var arrowLocation = new irxv.srxh(left, top);
                        var arrowBoxModel = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        // The triangle gets angle 180 and TurnDirection.None. It is stroked at
                        // width 1 and then filled with the same button-text color.
                        arrowBoxModel.Triangle(new DrxM.prxs(arrowLocation, size), 180.0, Quaratia.Platform.Drawing.TurnDirection.None);
                        var accentTextColor = l50.i5Q.Gqit(state) ? Uqam().AccentButtonDisabledTextColor : Uqam().PrimaryButtonTextColor;
                        renderer.yF5q(accentTextColor.cnQc(1.0), arrowBoxModel);
                        renderer.kFQ9(accentTextColor.mnQn(), arrowBoxModel);
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddCol: {
                        // The background is painted first, and the hover or callout overlay goes
                        // on top of it.
                        PrKP.xrK4 backgroundPaint = Uqam().PrimaryBackgroundColor.mnQn();
                        renderer.FFQD(backgroundPaint, rect);
                        var drawBlueMouseOver = drawSelectedCallout | drawMouseOver;
                        if (drawBlueMouseOver) {
                            renderer.FFQD(Uqam().DataGridEditCellColor.mnQn(), rect);
                        }

                        // The header band runs from the rect's location at full width and mqDo
                        // height. Its color is chosen disabled first, then hover or callout, then
                        // the panel border color.
                        var border = new DrxM.prxs(rect.Location, new xrnm.wrnp(rect.Width, mqDo));
                        renderer.FFQD((!enabled) ? Uqam().MediumPlusUiColor.mnQn() : (!drawBlueMouseOver ? Uqam().PanelBorderColor.mnQn() : Uqam().DataGridHeaderMouseOverColor.mnQn()), border);
                        var color = Uqam().DataGridHeaderBorderColor.cnQc(1.0);
                        // A line between the band's qc7s and yc79 points is drawn in the header
                        // border color at width 1.
                        renderer.dF52(color, border.qc7s(), border.yc79());
                        // zqaQ() returning true picks the dark add image; false picks the light
                        // one.
                        var image = !zqaQ() ? t7O.c77.datagrid_add_light : t7O.c77.datagrid_add_dark;
                        // The image is centered on the band by subtracting half its width and
                        // height from the band's center.
                        renderer.YFQM(image, border.Center.ocrV(-image.Width / 2, -image.Height / 2));
                        // Two more lines in the header border color, OFWM–GFWh and GFWh–YFWe, mark
                        // the cell's edges.
                        renderer.dF52(color, rect.OFWM(), rect.GFWh());
                        renderer.dF52(color, rect.GFWh(), rect.YFWe());
                        return;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddRow: {
                        PrKP.xrK4 backgroundPaint = Uqam().PrimaryBackgroundColor.mnQn();
                        renderer.FFQD(backgroundPaint, rect);
                        if (drawSelectedCallout | drawMouseOver) {
                            renderer.FFQD(Uqam().DataGridEditCellColor.mnQn(), rect);
                        }

                        var image = !zqaQ() ? t7O.c77.datagrid_add_light : t7O.c77.datagrid_add_dark;
                        // The add image sits 7 pixels right of rect.vFWO(), raised by half its
                        // height so that point is its vertical center, and is drawn at its own
                        // size.
                        renderer.YFQM(image, new DrxM.prxs(rect.vFWO().ocrV(7.0, -image.Height / 2), image.Size));
                        var color = Uqam().DataGridHeaderBorderColor.cnQc(1.0);
                        // The edge lines here run OFWM–lFWF and lFWF–YFWe, in the header border
                        // color.
                        renderer.dF52(color, rect.OFWM(), rect.lFWF());
                        renderer.dF52(color, rect.lFWF(), rect.YFWe());
                        return;
                    }
            }

            // Reached only by drawType values without a case; apart from the optional background,
            // nothing is drawn for them.
            return;
        }
    }
}
