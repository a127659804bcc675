/*
 * Paints the icon, selection border and dropdown chevron of buttons and split buttons. MveC and
 * YveD fill a control model from the render state, draw the chrome or a border, then call Ive7.
 * Ive7 fits the icon into the bounds less the arrow strip and picks an opacity from the state.
 * Vector images are drawn by hve8, which installs brush and pen transforms for that one draw and
 * then puts the earlier ones back. Cved and Mve9 are the default transforms, and Oveb draws the
 * chevron.
 */
namespace norratra
{
    public abstract partial class HtN
    {
        public void MveC(Ix7j.jx7C graphics, Quaratia.Platform.ButtonRenderState state, bool drawChrome, ox7b.IImage image, global::Geometry.Vector2D imageOffset, gxqi.Qxqy bounds, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context, double arrowWidth, bool active, bool focused)
        {
            var model = new xvE.kvh();
            model.pvl6(context);
            model.evlX(size);
            model.MvlN(Quaratia.Platform.ControlType.SplitButton);
            model.State = G2e.a2K.WviK(state);
            model.MvZB(true);
            model.KvZt(bounds);
            model.Text = "";
            model.QvCb(active);
            // The hover flag is set only when the button is not active and the state passes both
            // the jvi1 and MouseOver checks.
            model.JvCl(G2e.a2K.jvi1(state) && G2e.a2K.MouseOver(state) && !active);
            model.DvCo(focused);
            if (drawChrome)
            {
                vveQ(graphics, model);
            }
            else if ((state & Quaratia.Platform.ButtonRenderState.Selected) > 0)
            {
                var border = new rxAc.PathData(default(global::Quaratia.RectD?), Quaratia.Platform.BoxModel.BorderBox);
                border.VmNu(new global::Quaratia.RectD(1d));
                border.AddRoundedRectangle((nxqb.IPointQuad)bounds, 0d, Quaratia.Platform.Position.All);
                graphics.tCyd(avcn().avG7().lm7n(1d), border);
                // Both end points come from bounds and are moved left by arrowWidth, so the
                // divider marks where the arrow strip begins.
                graphics.oCyy(avcn().avG7().lm7n(1d), bounds.dCh9() - new global::Geometry.Vector2D(arrowWidth, 0d), bounds.QChL() - new global::Geometry.Vector2D(arrowWidth, 0d));
            }
            // The icon is drawn after the chrome or border so it lands on top of them.
            Ive7(arrowWidth, state, bounds, graphics, image, imageOffset, model, null, null);
            if (!drawChrome)
            {
                // The chevron gets a box arrowWidth wide and as tall as the button. Its corner is
                // the same bounds point used for the divider, moved left by arrowWidth. The
                // chevron is stroked, enabled and not highlighted.
                Oveb(graphics, new gxqi.Qxqy(bounds.dCh9() - new global::Geometry.Vector2D(arrowWidth, 0d), new global::Quaratia.SizeD(arrowWidth, bounds.Height)), model.qvlY(), true, false, false, false);
            }
        }

        private static void Oveb(object graphics, gxqi.Qxqy bounds, Quaratia.Platform.ControlContext context, bool enabled = true, bool bothDirections = false, bool highlighted = false, bool filled = false)
        {
            // The first argument is 0 for a filled chevron and 1 for a stroked one.
            rxAc.PathData path = new rxAc.PathData(filled ? 0d : 1d, Quaratia.Platform.BoxModel.BorderBox);
            if (filled)
            {
                // The bar starts 3 units above Bottom and is 4 units tall, so it reaches 1 unit
                // past the bounds. For example, Bottom 20 gives a bar from Y 17 to 21.
                gxqi.Qxqy bar = new gxqi.Qxqy(new global::Geometry.Vector2D(bounds.Left, bounds.Bottom - 3d), new global::Quaratia.SizeD(bounds.Width, 4d));
                path.AddTriangle((nxqb.IPointQuad)bar, 180d, Quaratia.Platform.Drawing.TurnDirection.None);
                ((Ix7j.jx7C)graphics).gCy3(enabled ? highlighted ? new bxAi.MxAy(avcn().PrimaryUiAccentColor) : new bxAi.MxAy(avcn().ACeN()) : new bxAi.MxAy(avcn().MediumUiColor), path);
            }
            else
            {
                // The tip sits on the bottom edge and both arms rise 3 units to the left and right
                // edges. For example, Bottom 20 puts the arm ends at Y 17.
                global::Geometry.Vector2D tip = new global::Geometry.Vector2D(bounds.fWyR(), bounds.Bottom);
                global::Geometry.Vector2D left = new global::Geometry.Vector2D(bounds.Left, tip.Y - 3d);
                global::Geometry.Vector2D right = new global::Geometry.Vector2D(bounds.Right, tip.Y - 3d);
                // Highlighted gives gCiH, any other enabled state gives ACeN, and disabled gives
                // FvEm. Every pen is 1.5 wide.
                global::Strokes.StrokePen pen = (enabled ? highlighted ? avcn().gCiH() : context == Quaratia.Platform.ControlContext.AnnEditor ? avcn().ACeN() : avcn().ACeN() : avcn().FvEm()).lm7n(1.5);
                path.AddLine(left, tip);
                path.AddLine(tip, right);
                if (bothDirections)
                {
                    // The upward chevron is a separate path that mirrors the lower one, with its
                    // arms 3 units below Top. It is stroked before the lower path, with the same
                    // pen.
                    rxAc.PathData upperPath = new rxAc.PathData(1d, Quaratia.Platform.BoxModel.BorderBox);
                    global::Geometry.Vector2D upperTip = new global::Geometry.Vector2D(tip.X, bounds.Top);
                    global::Geometry.Vector2D upperLeft = new global::Geometry.Vector2D(bounds.Left, upperTip.Y + 3d);
                    global::Geometry.Vector2D upperRight = new global::Geometry.Vector2D(bounds.Right, upperTip.Y + 3d);
                    upperPath.AddLine(upperLeft, upperTip);
                    upperPath.AddLine(upperTip, upperRight);
                    ((Ix7j.jx7C)graphics).tCyd(pen, upperPath);
                }
                ((Ix7j.jx7C)graphics).tCyd(pen, path);
            }
        }

        /// <summary>
        /// Split buttons are recognised by a positive arrowWidth, and the icon area is
        /// narrowed by that width. Bvcm paints the background before the icon, so the icon stays on
        /// top.
        /// </summary>
        public void YveD(Ix7j.jx7C graphics, Quaratia.Platform.ButtonRenderState state, bool noChrome, bool segmentFlag, ox7b.IImage image, global::Geometry.Vector2D imageOffset, gxqi.Qxqy bounds, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context, double arrowWidth, bool active, System.Func<yxAb.GxAR, yxAb.GxAR> brushTransform = null, System.Func<global::Strokes.StrokePen, global::Strokes.StrokePen> penTransform = null, bool option = false, nxAg.NxAU? color1 = default, nxAg.NxAU? color2 = default, nxAg.NxAU? color3 = default, nxAg.NxAU? color4 = default, double borderWidth = 2d, global::Quaratia.SizeD? imageSize = default)
        {
            // A positive arrowWidth makes this a split button, zero or less a plain button (the readable
            // ButtonRenderer.RenderSplitButton and B's TOf.FqMi twins).
            Quaratia.Platform.ControlType controlType = arrowWidth > 0 ? Quaratia.Platform.ControlType.SplitButton : Quaratia.Platform.ControlType.Button;
            // This model type differs from MveC's, and unlike there, Bvcm always paints the
            // background here.
            var model = new WvJ.yvk();
            model.pvl6(context);
            model.evlX(size);
            model.MvlN(controlType);
            model.State = G2e.a2K.WviK(state);
            model.MvZB(true);
            model.KvZt(bounds);
            model.Text = "";
            // The chrome flag is the inverse of noChrome.
            model.IvZq(!noChrome);
            model.svZi(segmentFlag);
            model.VvZk(option);
            model.HvZK(active);
            Bvcm(graphics, model, true, borderWidth, color1, color2, color3, color4);
            // imageSize is passed through so the centring can use a size other than image.Size.
            Ive7(arrowWidth, state, bounds, graphics, image, imageOffset, model, brushTransform, penTransform, imageSize);
        }

        private void Ive7(double arrowWidth, Quaratia.Platform.ButtonRenderState state, gxqi.Qxqy bounds, Ix7j.jx7C graphics, ox7b.IImage image, global::Geometry.Vector2D imageOffset, WvJ.yvk model, System.Func<yxAb.GxAR, yxAb.GxAR> brushTransform, System.Func<global::Strokes.StrokePen, global::Strokes.StrokePen> penTransform, global::Quaratia.SizeD? imageSize = default)
        {
            // A null image draws nothing, so the caller's background or chevron stays as it is.
            if (image == null)
            {
                return;
            }
            // The icon is centred in bounds narrowed by arrowWidth, and imageOffset is added
            // afterwards. For example, bounds 100 wide with arrowWidth 20 centre the icon in the
            // left 80 units.
            var target = exQj.dxQC.Center(imageSize ?? image.Size, bounds - new global::Quaratia.SizeD(arrowWidth, 0d)) + global::Geometry.Vector2D.Zero + imageOffset;
            var snapped = target.mWMf();
            var vectorImage = (object)image as PxAo.FxAY;
            if (vectorImage != null)
            {
                // NaN stays as the opacity unless the button is disabled (0.2) or hovered in a
                // toolbar context (0.8).
                var opacity = double.NaN;
                if (G2e.a2K.Disabled(state))
                {
                    opacity = 0.2;
                }
                else if (model.qvlY() == Quaratia.Platform.ControlContext.Toolbar && G2e.a2K.MouseOver(state))
                {
                    opacity = 0.8;
                }
                // When cvZ1 is true, no transforms are passed, so hve8 leaves the image's own
                // brush and pen transforms in place.
                if (model.cvZ1())
                {
                    hve8(graphics, vectorImage, snapped, opacity, null, null);
                }
                else
                {
                    // Caller-supplied transforms take priority. Otherwise Cved and Mve9 run with a
                    // null transform, which ends in their avcn().kvQc fallback.
                    hve8(graphics, vectorImage, snapped, opacity, brushTransform ?? (brush => Cved(brush, state, null)), penTransform ?? (pen => Mve9(pen, state, null)));
                }
            }
            else
            {
                // Bitmaps use the same opacities as vector images, but the toolbar hover dimming
                // is also skipped when the button is Selected.
                if (G2e.a2K.Disabled(state))
                {
                    graphics.yCxI(image, snapped, 0.2);
                }
                else if (model.qvlY() == Quaratia.Platform.ControlContext.Toolbar && G2e.a2K.MouseOver(state) && !G2e.a2K.Selected(state))
                {
                    graphics.yCxI(image, snapped, 0.8);
                }
                else
                {
                    graphics.yCxI(image, snapped);
                }
            }
        }

        /// <summary>
        /// Only vector images are drawn, and any other object passed as image does nothing. Unlike
        /// Ive7, the image fills bounds directly with no centring, and hover dims to 0.8 in any
        /// context.
        /// </summary>
        public static void Cveo(object graphics, object image, gxqi.Qxqy bounds, Quaratia.Platform.ButtonRenderState state = Quaratia.Platform.ButtonRenderState.Default)
        {
            double opacity;
            if (image is PxAo.FxAY vectorImage)
            {
                if (G2e.a2K.Disabled(state))
                {
                    opacity = 0.2;
                }
                else if (!G2e.a2K.MouseOver(state))
                {
                    opacity = double.NaN;
                }
                else
                {
                    opacity = 0.8;
                }
                hve8(graphics, vectorImage, bounds, opacity, brush => Cved(brush, state, null), pen => Mve9(pen, state, null));
            }
        }

        /// <summary>
        /// If either transform is non-null, both are installed, so a null one clears that transform
        /// for the duration of the draw.
        /// </summary>
        public static void hve8(object graphics, object image, gxqi.Qxqy bounds, double opacity, System.Func<yxAb.GxAR, yxAb.GxAR> brushTransform, System.Func<global::Strokes.StrokePen, global::Strokes.StrokePen> penTransform)
        {
            var vectorImage = (PxAo.FxAY)image;
            // The current transforms are saved first so the image is back to its previous setup
            // once drawing ends.
            var previousBrushTransform = vectorImage.kmeA();
            var previousPenTransform = vectorImage.Imez();
            if ((brushTransform != null) || (penTransform != null))
            {
                vectorImage.tmej(brushTransform);
                vectorImage.dmcw(penTransform);
            }
            // The km68 scope is positioned at bounds.Location with the given opacity and is
            // disposed before the old transforms are restored.
            using (exQj.dxQC.km68(graphics, bounds.Location, opacity, double.NaN))
            {
                vectorImage.FmeY((Ix7j.jx7C)graphics, bounds.Size);
            }
            if ((brushTransform != null) || (penTransform != null))
            {
                vectorImage.tmej(previousBrushTransform);
                vectorImage.dmcw(previousPenTransform);
            }
        }

        /// <summary>
        /// A solid brush on a selected, enabled button is replaced by its entry in the Gvn2 map
        /// when its colour is a key there. Any other brush goes to transform, or to avcn().kvQc of
        /// its colour when transform is null. The cast throws if brush is not a yxAb.GxAR.
        /// </summary>
        public static yxAb.GxAR Cved(object brush, Quaratia.Platform.ButtonRenderState state, System.Func<yxAb.GxAR, yxAb.GxAR> transform)
        {
            var solidBrush = brush as bxAi.MxAy;
            if (solidBrush != null)
            {
                var color = solidBrush.Color;
                if (G2e.a2K.Selected(state) && !G2e.a2K.Disabled(state) && Gvn2().ContainsKey(color))
                {
                    return Gvn2()[color].Pm7S();
                }
            }
            if (transform == null)
            {
                return avcn().kvQc(((yxAb.GxAR)brush).Color).Pm7S();
            }
            else
            {
                return transform((yxAb.GxAR)brush);
            }
        }

        /// <summary>
        /// This follows the same rules as Cved, applied to the pen's solid brush colour. Pens built
        /// here are always 1.0 wide, whatever width the input pen had.
        /// </summary>
        private static global::Strokes.StrokePen Mve9(object pen, Quaratia.Platform.ButtonRenderState state, System.Func<global::Strokes.StrokePen, global::Strokes.StrokePen> transform)
        {
            var solidBrush = ((global::Strokes.StrokePen)pen).GmNH() as bxAi.MxAy;
            if (solidBrush != null)
            {
                var color = solidBrush.Color;
                if (G2e.a2K.Selected(state) && !G2e.a2K.Disabled(state) && Gvn2().ContainsKey(color))
                {
                    return Gvn2()[color].lm7n(1.0);
                }
            }
            if (transform == null)
            {
                return avcn().kvQc(((global::Strokes.StrokePen)pen).Color).lm7n(1.0);
            }
            return transform((global::Strokes.StrokePen)pen);
        }
    }
}
