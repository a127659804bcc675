/*
 * XMcX wraps another PAk1 drawing surface and applies a saturation value to what is drawn on it.
 * The saturation value is read from a style object. The factory zMcS decides whether wrapping is
 * needed; otherwise the container is returned as is. Setting Style rebuilds a cached color matrix.
 * The Saturation property, by contrast, is re-read from Style on every access. Strokes, fills,
 * text brushes, circle and shadow colors are adjusted with that value before the call goes to the
 * inner surface. Images and text either get the cached matrix or run inside a saturation scope.
 * Most other members forward unchanged to the same inner surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VMcZ
{
    //------------------------------------------------------------------------------------------------------------------
    public class XMcX : xAkU.PAk1, ttR.INativeWrapper, System.IDisposable
    {
        /// <summary>
        /// Cached result of KABK.fABu.JAYc for the clamped saturation. It is rebuilt only by the
        /// Style setter, so it can lag behind Saturation, which is re-read from Style each time.
        /// </summary>
        private double[][] saturationMatrix;
        private iA1F.HA1L style;
        //--------------------------------------------------------------------------------------------------------------
        public static xAkU.PAk1 zMcS(object container, object region, bool isMixed = true)
        {
            // The result is a PAk1: either the container itself or a new XMcX that wraps it.
            xAkU.PAk1 result = null;

            // No wrapper is made when mixing is off or there is no region. The cast of container
            // throws InvalidCastException if it is not a PAk1.
            if (!isMixed || null == region)
            {
                return (xAkU.PAk1)container;
            }

            // Casting region to HA1L throws InvalidCastException for any other non-null type, so
            // callers must pass a style of that type.
            result = new XMcX((xAkU.PAk1)container, (iA1F.HA1L)region);

            return result;
        }

        //--------------------------------------------------------------------------------------------------------------
        private readonly xAkU.PAk1 innerSurface;
        //--------------------------------------------------------------------------------------------------------------------
        private XMcX(xAkU.PAk1 container, iA1F.HA1L region)
        {
            dLvA.DLvO.MTTr();
            // Assigning through the property, not the field, runs UpdateSaturationMatrix. The
            // matrix therefore exists before any drawing call. It depends only on Style, so it can
            // be built before innerSurface is set.
            Style = region;
            innerSurface = container;
        }

        //--------------------------------------------------------------------------------------------------------------
        public iA1F.HA1L Style
        {
            get => style;
            set
            {
                style = value;
                // This is the only place the cached matrix is refreshed. Code that replaces the
                // style object must go through this setter.
                UpdateSaturationMatrix();
            }
        }

        //--------------------------------------------------------------------------------------------------------------
        public xAkU.PAk1 pFgw() => innerSurface;

        //--------------------------------------------------------------------------------------------------------------
        private double Saturation => VOPp.oOP2.ColorSaturation(Style);

        //--------------------------------------------------------------------------------------------------------------------
        private string StyleFontName => Style.jAy2().Value;

        //--------------------------------------------------------------------------------------------------------------
        private void UpdateSaturationMatrix()
        {
            // Negative saturation is clamped to zero for the matrix only. For example, -0.4 builds
            // the matrix for 0, while 0.7 is used unchanged. Other methods still see the unclamped
            // Saturation.
            double saturation = Saturation < 0 ? 0 : Saturation;

            saturationMatrix = KABK.fABu.JAYc(saturation);
        }


        //--------------------------------------------------------------------------------------------------------------
        bool storedFlag;
        //--------------------------------------------------------------------------------------------------------------
        public bool LFgG() => storedFlag;
        //--------------------------------------------------------------------------------------------------------------
        public void pFgE(bool a)
        {
            // The flag is only stored here and returned by LFgG. It is never passed to the inner
            // surface.
            storedFlag = a;
        }


        //--------------------------------------------------------------------------------------------------------------
        public void Dispose() { }

        //--------------------------------------------------------------------------------------------------------------
        public void nFgu(AxShape.AxLinePen layer, AAfl.ShapePath figure)
        {
            // Wrapping the single figure in a list lets single and multiple strokes share the pen
            // adjustment in CFgS.
            CFgS(layer, new List<AAfl.ShapePath> { figure });
        }

        //--------------------------------------------------------------------------------------------------------------
        public void CFgS(AxShape.AxLinePen layer, List<AAfl.ShapePath> figures)
        {
            // eAng derives a pen from the saturation, and the derived pen goes to the inner
            // surface. The caller's layer is not passed on.
            AxShape.AxLinePen sizeRect = layer.eAng(Saturation);

            pFgw().CFgS(sizeRect, figures);
        }

        //--------------------------------------------------------------------------------------------------------------
        public void QFgk(uABq.BrushBase geometry, AAfl.ShapePath figure)
        {
            // When IsOne reports -Saturation as one within 1e-05 (saturation near -1), the fill is
            // skipped entirely and nothing reaches the inner surface.
            if (global::Utilities.Numerics.NumericExtensions.IsOne(-Saturation, 1e-05))
            {
                return;
            }

            // The brush passed down has its alpha taken from Saturation. For example, saturation
            // 0.5 gives WithAlpha(0.5).
            uABq.BrushBase finalGeometry = geometry.WithAlpha(Saturation);

            pFgw().QFgk(finalGeometry, figure);
        }


        //--------------------------------------------------------------------------------------------------------------
        public void YFga(uABq.BrushBase geometry, List<AAfl.ShapePath> figures)
        {
            // This is the same skip test as QFgk, written as a guard around the draw instead of an
            // early return.
            if (!global::Utilities.Numerics.NumericExtensions.IsOne(-Saturation, 1e-05))
            {
                uABq.BrushBase finalGeometry = geometry.WithAlpha(Saturation);

                pFgw().YFga(finalGeometry, figures);
            }
        }


        //--------------------------------------------------------------------------------------------------------------
        public void fFgD(uABq.BrushBase geometry, params global::Geometry.Rect[] rects)
        {
            // Each rectangle is filled on its own through aFg7 and QFgk, so the saturation check
            // and alpha apply per rectangle. An empty array draws nothing.
            for (int i = 0; i < rects.Length; i++)
            {
                aFg7(geometry, rects[i]);
            }
        }


        //--------------------------------------------------------------------------------------------------------------
        public void aFg7(uABq.BrushBase geometry, double x, double y, double width, double height)
        {
            global::Geometry.Rect rect = new global::Geometry.Rect(x, y, width, height);
            // A null bounding box is passed as the path thickness, and the path is built in
            // BorderBox mode.
            BAW8.BoundingBox? thickness = null;

            AAfl.ShapePath figure = new AAfl.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
            figure.AddRectangle((NA5v.GA5f)rect);
            // Closing the path makes the rectangle a filled region. Routing it through QFgk
            // applies the saturation skip test and the alpha.
            figure.Close();

            QFgk(geometry, figure);
        }

        //--------------------------------------------------------
        // Text
        //--------------------------------------------------------
        public void PFgp(string text, FontServices.FontSpec font, uABq.BrushBase textOrigin, global::Geometry.Rect layoutRect)
        {
            // The font may be swapped for the style's font, and the brush alpha is set from
            // Saturation before the inner surface draws the text.
            FontServices.FontSpec transformedFont = ApplyStyleFont(font, layoutRect, text, out global::Geometry.Rect transformedLayoutRect);

            uABq.BrushBase transformedTextOrigin = textOrigin.WithAlpha(Saturation);

            pFgw().PFgp(text, transformedFont, transformedTextOrigin, layoutRect);
        }

        //--------------------------------------------------------
        public void PFgp(string text, FontServices.FontSpec font, uABq.BrushBase textOrigin, global::Geometry.Rect layoutRect,
            EAnD.cAn7 shadow)
        {
            // This does the same font and brush adjustment as the overload without a shadow. The
            // shadow is passed through unchanged.
            FontServices.FontSpec transformedFont = ApplyStyleFont(font, layoutRect, text, out _);

            uABq.BrushBase transformedTextOrigin = textOrigin.WithAlpha(Saturation);

            pFgw().PFgp(text, transformedFont, transformedTextOrigin, layoutRect, shadow);
        }



        //--------------------------------------------------------------------------------------------------------------
        private FontServices.FontSpec ApplyStyleFont(FontServices.FontSpec font, global::Geometry.Rect textBox, string withText, out global::Geometry.Rect newTextBox)
        {
            // The caller's font and box are returned unchanged unless the style names a different
            // font.
            FontServices.FontSpec transformedFont = font;
            newTextBox = textBox;

            // The style font is applied only when its name differs from the string returned by
            // lLQ0.ELQe.ULf1(212730). StyleFontName is evaluated on each use.
            if (StyleFontName != lLQ0.ELQe.ULf1(212730))
            {
                // The new FontSpec takes the style's font name and font.PAQq() from the original.
                // RAQU then copies HAQ1() from the original font.
                FontServices.FontSpec styledFont = new FontServices.FontSpec(StyleFontName, font.PAQq());
                styledFont.RAQU(font.HAQ1());
                transformedFont = styledFont;

                // The text is measured with the substituted font at the box's width through dFNg,
                // which forwards to the inner surface. Only the height of the output box changes.
                global::Geometry.Size2D measured = dFNg(withText, transformedFont, newTextBox.Width, true);
                newTextBox.Height = measured.Height;
            }

            return transformedFont;
        }


        //--------------------------------------------------------------------------------------------------------------
        public void aFgW(AxShape.AxLinePen layer, global::Geometry.Rect geometry) => throw new NotSupportedException();

        /// <summary>
        /// This and aFgW always throw NotSupportedException, so callers of the wrapper cannot use
        /// either.
        /// </summary>
        public void LFgl(uABq.BrushBase geometry, global::Geometry.Rect layerSize) => throw new NotSupportedException();

        //--------------------------------------------------------------------------------------------------------------
        // forwarders
        //--------------------------------------------------------------------------------------------------------------

        public bool AFgm() => pFgw().AFgm();
        /// <summary>
        /// Forwarders in this block pass values through untouched. Only the members that call eAng,
        /// WithAlpha or tAYx with Saturation change colors.
        /// </summary>
        public void JFgh(bool value) => pFgw().JFgh(value);

        /// <summary>
        /// The border color is adjusted by tAYx with the saturation before the circle is drawn.
        /// </summary>
        public void NFNc(double x, double y, double radius, KABK.fABu borderColor, bool dash = false)
            => pFgw().NFNc(x, y, radius, borderColor.tAYx(Saturation), dash);

        public void bFgz(global::Geometry.Rect region = default) => pFgw().bFgz(region);
        public void OFNx() => pFgw().OFNx();

        public global::Geometry.Rect AFNr(global::Geometry.Rect source, Dast.Effects.Shadow options) => pFgw().AFNr(source, options);

        public void bFgJ(global::Geometry.Rect gradRect, List<AAfl.ShapePath> shadows, double a, Dast.Effects.Shadow options)
        {
            // Only the shadow's color is adjusted. Copy receives null for its first five
            // parameters and the adjusted color as the sixth.
            KABK.fABu? adjustedColor = options.Color.tAYx(Saturation);
            Dast.Effects.Shadow adjustedOptions = options.Copy(null, null, null, null, null, adjustedColor);
            pFgw().bFgJ(gradRect, shadows, a, adjustedOptions);
        }

        public double mFgo() => pFgw().mFgo();

        public void aFgQ(double value) => pFgw().aFgQ(value);

        public bool nFgf() => pFgw().nFgf();

        public void vFgv(bool value) => pFgw().vFgv(value);

        /// <summary>
        /// The null-conditional yields null here, and no call in uFge, if the inner surface is
        /// null. Most other forwarders would instead throw NullReferenceException.
        /// </summary>
        public yAZN.mAZg zFgn() => pFgw()?.zFgn();

        public void uFge(yAZN.mAZg value) => pFgw()?.uFge(value);

        public void bFg8(EAkj.xAkT text, global::Geometry.Rect textRect, double[][] colorMatrix)
        {
            // Near full saturation (within 1e-05 of one), the two-argument inner overload is used.
            // Otherwise the cached saturationMatrix is sent. In neither branch is the caller's
            // colorMatrix passed on.
            if (global::Utilities.Numerics.NumericExtensions.IsOne(Saturation, 1e-05))
            {
                pFgw().bFg8(text, textRect);
                return;
            }

            pFgw().bFg8(text, textRect, saturationMatrix);
        }

        //--------------------------------------------------------------------------------------------------------------
        public void bFg8(EAkj.xAkT text, global::Geometry.Rect textRect, double alpha)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsOne(Saturation, 1e-05))
            {
                pFgw().bFg8(text, textRect, alpha);
                return;
            }

            // This is the shared cached array, not a copy. Writing alpha into element [3][3] stays
            // in saturationMatrix for later calls until Style is set again.
            double[][] matrix = saturationMatrix;
            matrix[3][3] = alpha;
            pFgw().bFg8(text, textRect, matrix);
        }

        //--------------------------------------------------------------------------------------------------------------
        public void bFg8(EAkj.xAkT text, global::Geometry.Rect textRect, global::Geometry.Rect layoutRect,
            double[][] colorMatrix = null)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsOne(Saturation, 1e-05))
            {
                pFgw().bFg8(text, textRect, layoutRect, colorMatrix);
                return;
            }

            // Instead of a matrix, a style object carrying the saturation is installed through
            // eAZd.PAZt.SAZn. Here the scope is opened on this wrapper.
            yAZN.mAZg saturationStyle = new yAZN.mAZg();
            saturationStyle.ColorSaturation = Saturation;

            System.IDisposable scope = eAZd.PAZt.SAZn(this, saturationStyle);

            try
            {
                double[][] nullColor = null;

                // A null matrix is passed, so the inner surface draws while the saturation scope
                // is active.
                pFgw().bFg8(text, textRect, layoutRect, nullColor);
            }
            finally
            {
                // Disposing in finally closes the scope even when drawing throws. The null check
                // covers SAZn returning null.
                scope?.Dispose();
            }
        }

        //--------------------------------------------------------------------------------------------------------------
        public void lFg2(SOWk.CacheableImageSource drawing, global::Geometry.Rect rect, bool verticalMirror)
        {
            System.IDisposable scope;

            // At saturation within 1e-05 of one, no scope is created, and the later Dispose is
            // skipped through the null-conditional.
            if (global::Utilities.Numerics.NumericExtensions.IsOne(Saturation, 1e-05))
            {
                scope = null;
            }
            else
            {
                xAkU.PAk1 surface = pFgw();
                yAZN.mAZg saturationStyle = new yAZN.mAZg();
                saturationStyle.ColorSaturation = Saturation;
                // Unlike the layout overload of bFg8, the scope here is opened on the inner
                // surface rather than on this wrapper.
                scope = eAZd.PAZt.SAZn(surface, saturationStyle);
            }

            try
            {
                pFgw().lFg2(drawing, rect, verticalMirror);
            }
            finally
            {
                scope?.Dispose();
            }
        }

        //--------------------------------------------------------------------------------------------------------------
        public void GFgX(AxShape.AxLinePen layer, double x1, double y1, double x2, double y2)
        {
            BAW8.BoundingBox? thickness = null;

            AAfl.ShapePath figure = new AAfl.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
            // The path's box is set from the pen width before the line is added.
            figure.XAvW(new BAW8.BoundingBox(layer.Width));

            figure.AddLine(x1, y1, x2, y2);

            // Going through nFgu means the pen is adjusted by eAng like any other stroke.
            nFgu(layer, figure);
        }

        //--------------------------------------------------------------------------------------------------------------
        public void tFgK(AxShape.AxLinePen layer, double x, double y, double width, double height)
        {
            BAW8.BoundingBox? thickness = null;
            AAfl.ShapePath figure = new AAfl.ShapePath(thickness, Quaratia.Platform.BoxModel.BorderBox);
            global::Geometry.Rect rect = new global::Geometry.Rect(x, y, width, height);

            // Only three edges are added. Close supplies the fourth, from bottom-left back to
            // top-left.
            figure.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
            figure.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
            figure.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            figure.Close();

            nFgu(layer, figure);
        }

        /// <summary>
        /// The inner surface must also implement INativeWrapper, or this cast throws
        /// InvalidCastException.
        /// </summary>
        public object NativeObject => ((ttR.INativeWrapper)pFgw()).NativeObject;

        public global::Geometry.Rect dFgj() => pFgw().dFgj();

        public IEnumerable<global::Geometry.Rect> KFgb() => pFgw().KFgb();

        public double zFgi() => pFgw().zFgi();

        public double gFgB() => pFgw().gFgB();

        public Quaratia.Platform.Drawing.InterpolationMode AFgY() => pFgw().AFgY();

        public void cFg3(Quaratia.Platform.Drawing.InterpolationMode a) => pFgw().cFg3(a);

        public void Clear(KABK.fABu color) => pFgw().Clear(color);

        public void bFg8(EAkj.xAkT text, double x, double y, double width, double height) => bFg8(text, new global::Geometry.Rect(x, y, width, height));

        /// <summary>
        /// The rectangle takes its size from the text's own Size at the given origin.
        /// </summary>
        public void bFg8(EAkj.xAkT text, global::Quaratia.Geometry.Vector2D origin) => bFg8(text, new global::Geometry.Rect(origin, text.Size));

        /// <summary>
        /// This passes a 5x5 identity matrix. When saturation is not near one, the matrix overload
        /// above substitutes saturationMatrix for it.
        /// </summary>
        public void bFg8(EAkj.xAkT text, global::Geometry.Rect textRect)
            => bFg8(text, textRect, new double[][]
                {
                    new double[] {1, 0, 0, 0, 0},
                    new double[] {0, 1, 0, 0, 0},
                    new double[] {0, 0, 1, 0, 0},
                    new double[] {0, 0, 0, 1, 0},
                    new double[] {0, 0, 0, 0, 1},
                });

        /// <summary>
        /// Measurement is delegated to the inner surface. ApplyStyleFont relies on this to size
        /// text boxes for substituted fonts.
        /// </summary>
        public global::Geometry.Size2D dFNg(string text, FontServices.FontSpec font, double width, bool preserveFormatting = true)
            => pFgw().dFNg(text, font, width, preserveFormatting);

        /// <summary>
        /// State tokens from Save come from the inner surface, and XFg0 hands them back to it.
        /// </summary>
        public xAkA.tAkO Save() => pFgw().Save();

        public void hFgC() => pFgw().hFgC();

        public void XFg0(xAkA.tAkO state) => pFgw().XFg0(state);

        public void DFg6(double cx, double cy) => pFgw().DFg6(cx, cy);

        public void YFNV(global::Geometry.Rect geometry, Quaratia.Platform.Drawing.CombineMode combineMode) => pFgw().YFNV(geometry, combineMode);

        public void YFNV(AAfl.ShapePath figure, Quaratia.Platform.Drawing.CombineMode combineMode) => pFgw().YFNV(figure, combineMode);

        public void YFNV(IEnumerable<AAfl.ShapePath> figures, Quaratia.Platform.Drawing.CombineMode combineMode, bool clear)
            => pFgw().YFNV(figures, combineMode, clear);

        public void TFNN() => pFgw().TFNN();

        public void nFg4(
            Quaratia.Platform.Drawing.AxCoordinateSpace from,
            Quaratia.Platform.Drawing.AxCoordinateSpace to,
            global::Quaratia.Geometry.Vector2D[] Points) => pFgw().nFg4(from, to, Points);

        public void jFgP(global::Quaratia.Geometry.Vector2D point) => jFgP(point.X, point.Y);

        public void jFgP(double x, double y) => pFgw().jFgP(x, y);

        public void gFgR(double milliseconds) => pFgw().gFgR(milliseconds);

        public void SetOpacity(double opacity) => pFgw().SetOpacity(opacity);

        public bool GFgt() => pFgw().GFgt();

        public void vFgd(bool enabled) => pFgw().vFgd(enabled);

        public void GFgX(AxShape.AxLinePen layer, global::Quaratia.Geometry.Vector2D a, global::Quaratia.Geometry.Vector2D b) => GFgX(layer, a.X, a.Y, b.X, b.Y);

        public void DFgZ(AxShape.AxLinePen layer, global::Quaratia.Geometry.Vector2D[] rawpoints)
        {
            // The polyline pen is adjusted by eAng, the same way CFgS adjusts pens for paths.
            AxShape.AxLinePen sizeRect = layer.eAng(Saturation);

            pFgw().DFgZ(sizeRect, rawpoints);
        }

        public void tFgK(AxShape.AxLinePen layer, global::Geometry.Rect layerRect)
            => tFgK(layer, layerRect.X, layerRect.Y, layerRect.Width, layerRect.Height);

        /// <summary>
        /// The integer overloads widen to double and reuse the double versions, so all rectangle
        /// outlines follow one path.
        /// </summary>
        public void tFgK(AxShape.AxLinePen layer, int x, int y, int width, int height)
            => tFgK(layer, (double)x, (double)y, (double)width, (double)height);

        public void aFg7(uABq.BrushBase geometry, global::Geometry.Rect rect)
            => aFg7(geometry, rect.X, rect.Y, rect.Width, rect.Height);

        /// <summary>
        /// This widens to double and ends in QFgk, so the saturation skip test and brush alpha
        /// apply.
        /// </summary>
        public void aFg7(uABq.BrushBase geometry, int x, int y, int width, int height)
            => aFg7(geometry, (double)x, (double)y, (double)width, (double)height);

        public void xFg5(NA5v.GA5f Application, NA5v.GA5f NetBase)
        {
            // Both arguments go to the inner surface without any saturation adjustment.
            pFgw().xFg5(Application, NetBase);
        }

    }
    //----------------------------------------------------------
}
//------------------------------------------------------------------------------------------------------------------
