/*
 * Wraps another drawing surface and, for each call it forwards, weakens colours by a saturation
 * value read from a style object before the inner surface draws anything. The static factory wraps
 * only when enabled and given a style; otherwise it hands back the original surface. Setting Style
 * recomputes both the saturation value and a cached colour matrix. Pens, brushes, colours and text
 * styles are adjusted and passed on; images get the cached matrix or a pushed saturation effect;
 * the remaining members delegate unchanged to the inner surface, returned by pF57.
 */
namespace qrnZ {
    public class BrnB : lrbk.FrbA, ttR.INativeWrapper, System.IDisposable {
        /// <summary>
        /// Colour matrix built from the clamped saturation each time Style is set; image calls pass
        /// it in place of the caller's matrix.
        /// </summary>
        double[][] saturationMatrix;
        KrrO.Orr7 style;
        readonly lrbk.FrbA inner;
        /// <summary>
        /// Local value exposed through nF5A and cF5R; it is not forwarded to the inner surface.
        /// </summary>
        bool flag = false;
        /// <summary>
        /// With enabled false or a null style the caller gets the same graphics object back, so
        /// code that compares surfaces by reference still sees the original.
        /// </summary>
        public static lrbk.FrbA YcIM(object graphics, object style, bool enabled = true) => enabled && style != null ? new BrnB((lrbk.FrbA)graphics, (KrrO.Orr7)style) : (lrbk.FrbA)graphics;
        public KrrO.Orr7 Style {
            get => style;
            // Assigning the style rebuilds saturationMatrix; the constructor relies on this to
            // fill the matrix before any image call.
            set {
                style = value;
                UpdateSaturationMatrix();
            }
        }
        /// <summary>
        /// Computed again on every read from the current Style, so each drawing call sees changes
        /// made after construction.
        /// </summary>
        double Saturation => Gryj.sryw.ColorSaturation(Style);
        string FontName => Style.Pn52().Value;
        public lrbk.FrbA pF57() => inner;
        BrnB(lrbk.FrbA graphics, KrrO.Orr7 style) {
            Lraj.eraw.uYtZJ6();
            Style = style;
            inner = graphics;
        }
        /// <summary>
        /// A negative saturation is clamped to 0 for the matrix only; the Saturation property
        /// itself still returns the negative value to other callers.
        /// </summary>
        void UpdateSaturationMatrix() {
            double colorSaturation;
            colorSaturation = Saturation;
            if (Saturation < 0) {
                colorSaturation = 0;
            }
            saturationMatrix = XrKJ.WrKo.fnQu(colorSaturation);
        }
        public void Dispose() {
        }
        public void yF5q(Rendering.Stroke pen, ShapeGeometry.ShapePath path) => aF5G(pen, new System.Collections.Generic.List<ShapeGeometry.ShapePath>{
            path
        });
        /// <summary>
        /// All stroked paths go through here, so every line and rectangle outline gets the pen
        /// built from Saturation.
        /// </summary>
        public void aF5G(Rendering.Stroke pen, System.Collections.Generic.List<ShapeGeometry.ShapePath> paths) {
            Rendering.Stroke adjustedRect = pen.WithOpacity(Saturation);
            pF57().aF5G(adjustedRect, paths);
        }
        public bool nF5A() => flag;
        public void cF5R(bool value) => flag = value;

        /// <summary>
        /// Returns without drawing when Saturation is within 1e-05 of -1, because the check negates
        /// it before comparing with one.
        /// </summary>
        public void kFQ9(PrKP.xrK4 brush, ShapeGeometry.ShapePath path) {
            if (global::MathUtilities.MathExtensions.IsOne(-Saturation, 1e-05)) {
                return;
            }
            PrKP.xrK4 adjustedBrush = brush.jnUh(Saturation);
            pF57().kFQ9(adjustedBrush, path);
        }
        public void GFQl(PrKP.xrK4 brush, System.Collections.Generic.List<ShapeGeometry.ShapePath> paths) {
            if (global::MathUtilities.MathExtensions.IsOne(-Saturation, 1e-05)) {
                return;
            }
            PrKP.xrK4 adjustedBrush = brush.jnUh(Saturation);
            pF57().GFQl(adjustedBrush, paths);
        }
        /// <summary>
        /// Fills each rectangle separately, so every one gets its own path and its own saturation
        /// check; an empty array draws nothing.
        /// </summary>
        public void cFQL(PrKP.xrK4 brush, params DrxM.prxs[] rects) {
            for (int i = 0; i < rects.Length; i++) {
                DrxM.prxs rect = rects[i];
                FFQD(brush, rect);
            }
        }
        /// <summary>
        /// Turns the rectangle into a closed path so the fill goes through kFQ9 and gets the same
        /// saturation handling as path fills.
        /// </summary>
        public void FFQD(PrKP.xrK4 brush, double x, double y, double width, double height) {
            DrxM.prxs rect;
            rect = new DrxM.prxs(x, y, width, height);
            var path = new ShapeGeometry.ShapePath(default(System.Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox);
            path.PlainRectangle((zrxP.Erx4)rect);
            path.ClosePath();
            kFQ9(brush, path);
        }
        /// <summary>
        /// The rectangle measured by ResolveFont is not passed on; the inner surface still gets the
        /// caller's bounds.
        /// </summary>
        public void FFQe(string text, orKY.DrKi baseFont, PrKP.xrK4 brush, DrxM.prxs bounds) {
            DrxM.prxs rect;
            orKY.DrKi font;
            font = ResolveFont(baseFont, bounds, text, out rect);
            PrKP.xrK4 adjustedBrush;
            adjustedBrush = brush.jnUh(Saturation);
            pF57().FFQe(text, font, adjustedBrush, bounds);
        }
        public void FFQe(string text, orKY.DrKi baseFont, PrKP.xrK4 brush, DrxM.prxs bounds, TextFormatting.TextFormat options) {
            DrxM.prxs dimension;
            orKY.DrKi font;
            font = ResolveFont(baseFont, bounds, text, out dimension);
            PrKP.xrK4 adjustedBrush;
            adjustedBrush = brush.jnUh(Saturation);
            pF57().FFQe(text, font, adjustedBrush, bounds, options);
        }
        /// <summary>
        /// When the style's font name differs from the fixed name returned by qESJ, a new font is
        /// built with that name, keeping the other values read from the original font, and the text
        /// is measured at the given width with wrapping to update the height in dimension;
        /// otherwise the font and size come back unchanged.
        /// </summary>
        orKY.DrKi ResolveFont(orKY.DrKi font, DrxM.prxs maxSize, string text, out DrxM.prxs dimension) {
            orKY.DrKi resolvedFont;
            resolvedFont = font;
            dimension = maxSize;
            if (FontName != fraD.xraI.qESJ(207532)) {
                resolvedFont = new orKY.DrKi(FontName, font.onwq());
                resolvedFont.bnwG(font.Dnw7());
                xrnm.wrnp measured;
                measured = YFQT(text, resolvedFont, dimension.Width, true);
                dimension.Height = measured.Height;
            }
            return resolvedFont;
        }
        /// <summary>
        /// Stroking a plain rectangle this way throws; the rF5z overloads draw rectangle outlines
        /// as paths instead.
        /// </summary>
        public void uF54(Rendering.Stroke pen, DrxM.prxs rect) {
            throw new System.NotSupportedException();
        }
        public void YFQo(PrKP.xrK4 brush, DrxM.prxs rect) {
            throw new System.NotSupportedException();
        }
        public bool fF5V() => pF57().fF5V();
        public void fF55(bool value) => pF57().fF55(value);
        /// <summary>
        /// The circle colour is passed through hnQI with Saturation before the inner surface draws
        /// it.
        /// </summary>
        public void gFQJ(double x, double y, double radius, XrKJ.WrKo color, bool fill = false) => pF57().gFQJ(x, y, radius, color.hnQI(Saturation), fill);
        public void CFQO(DrxM.prxs rect = default) => pF57().CFQO(rect);
        public void nFQ0() => pF57().nFQ0();
        public DrxM.prxs AFQP(DrxM.prxs rect, VrxX.brxf textStyle) => pF57().AFQP(rect, textStyle);
        public void KFQF(DrxM.prxs rect, System.Collections.Generic.List<ShapeGeometry.ShapePath> paths, double offset, VrxX.brxf style) {
            VrxX.brxf source;
            source = style;
            VrxX.brxf adjustedStyle;
            // Only the colour argument is set in the copy, so it changes the colour and keeps the
            // style's other values.
            adjustedStyle = source.Copy(null, null, null, null, null, new System.Nullable<XrKJ.WrKo>(style.Color.hnQI(Saturation)));
            pF57().KFQF(rect, paths, offset, adjustedStyle);
        }
        public double gF5Q() => pF57().gF5Q();
        public void qF5W(double value) => pF57().qF5W(value);
        public bool FF5H() => pF57().FF5H();
        public void AF5X(bool value) => pF57().AF5X(value);
        /// <summary>
        /// Unlike most forwarders, this getter and NF5a tolerate a null inner surface by returning
        /// null or doing nothing.
        /// </summary>
        public OrVn.SrVx kF5y() {
            var objectValue = pF57();
            if (objectValue is null) {
                return null;
            }
            return objectValue.kF5y();
        }
        public void NF5a(OrVn.SrVx effect) {
            if (pF57() != null) {
                pF57().NF5a(effect);
            }
        }
        /// <summary>
        /// At saturation 1 the image is drawn without any matrix; otherwise saturationMatrix is
        /// used in place of the matrix argument.
        /// </summary>
        public void YFQM(BrbP.Jrb4 image, DrxM.prxs rect, double[][] matrix) {
            if (global::MathUtilities.MathExtensions.IsOne(Saturation, 1e-05)) {
                pF57().YFQM(image, rect);
                return;
            }
            pF57().YFQM(image, rect, saturationMatrix);
        }
        public void YFQM(BrbP.Jrb4 image, DrxM.prxs rect, double opacity) {
            if (global::MathUtilities.MathExtensions.IsOne(Saturation, 1e-05)) {
                pF57().YFQM(image, rect, opacity);
                return;
            }
            // Each row is cloned so that writing the opacity cell changes only this call's copy
            // and not the shared cached matrix.
            var matrix = new double[saturationMatrix.Length][];
            for (int i = 0; i < matrix.Length; i++) {
                matrix[i] = (double[])saturationMatrix[i].Clone();
            }
            // In a 5x5 colour matrix, cell [3][3] scales alpha, so opacity 0.5 halves each pixel's
            // alpha on top of the saturation change.
            matrix[3][3] = opacity;
            pF57().YFQM(image, rect, matrix);
        }
        public void YFQM(BrbP.Jrb4 image, DrxM.prxs destination, DrxM.prxs source, double[][] matrix = null) {
            if (global::MathUtilities.MathExtensions.IsOne(Saturation, 1e-05)) {
                pF57().YFQM(image, destination, source, matrix);
                return;
            }
            OrVn.SrVx effect;
            effect = new OrVn.SrVx();
            effect.ColorSaturation = Saturation;
            // The effect is pushed only for the duration of the inner draw and disposed
            // afterwards, and null is passed so no other colour matrix is applied.
            using (lrVk.hrVA.znvz(this, effect)){
                pF57().YFQM(image, destination, source, null);
            }
        }
        /// <summary>
        /// Here the effect goes to the inner surface directly; at saturation 1 the using block gets
        /// null and just draws.
        /// </summary>
        public void VFQh(Yl3.ImageAsset shape, DrxM.prxs rect, bool flag) {
            System.IDisposable outlineDisposable;
            if (!global::MathUtilities.MathExtensions.IsOne(Saturation, 1e-05)) {
                var effect = new OrVn.SrVx();
                effect.ColorSaturation = Saturation;
                outlineDisposable = lrVk.hrVA.znvz(pF57(), effect);
            }
            else {
                outlineDisposable = null;
            }
            using (outlineDisposable){
                pF57().VFQh(shape, rect, flag);
            }
        }
        public void dF52(Rendering.Stroke pen, double x1, double y1, double x2, double y2) {
            ShapeGeometry.ShapePath rectPath;
            ShapeGeometry.ShapePath linePath;
            linePath = new ShapeGeometry.ShapePath(default(System.Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox);
            // The path is given the pen width through Snas before the segment is added, then
            // stroked like any other path.
            linePath.Snas(new NrVy.prKz(pen.Width));
            rectPath = linePath;
            rectPath.LineTo(x1, y1, x2, y2);
            yF5q(pen, rectPath);
        }
        /// <summary>
        /// Three explicit edges plus ClosePath make the fourth, left edge back to the top-left
        /// corner.
        /// </summary>
        public void rF5z(Rendering.Stroke pen, double x, double y, double width, double height) {
            var path = new ShapeGeometry.ShapePath(default(System.Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox);
            var rect = new DrxM.prxs(x, y, width, height);
            path.LineTo(rect.Left, rect.Top, rect.Right, rect.Top);
            path.LineTo(rect.Right, rect.Top, rect.Right, rect.Bottom);
            path.LineTo(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            path.ClosePath();
            yF5q(pen, path);
        }
        public object NativeObject => ((ttR.INativeWrapper)pF57()).NativeObject;
        public DrxM.prxs gF5Z() => pF57().gF5Z();
        public System.Collections.Generic.IEnumerable<DrxM.prxs> GF5b() => pF57().GF5b();
        public double AF5i() => pF57().AF5i();
        public double eF5s() => pF57().eF5s();
        public Quaratia.Platform.Drawing.InterpolationMode YF5k() => pF57().YF5k();
        public void nF5U(Quaratia.Platform.Drawing.InterpolationMode mode) => pF57().nF5U(mode);
        public void Clear(XrKJ.WrKo color) {
            pF57().Clear(color);
        }
        public void YFQM(BrbP.Jrb4 image, double x, double y, double width, double height) => YFQM(image, new DrxM.prxs(x, y, width, height));
        public void YFQM(BrbP.Jrb4 image, irxv.srxh location) => YFQM(image, new DrxM.prxs(location, image.Size));
        /// <summary>
        /// An identity matrix is passed, which the matrix overload replaces with saturationMatrix
        /// unless saturation is 1.
        /// </summary>
        public void YFQM(BrbP.Jrb4 image, DrxM.prxs rect) => YFQM(image, rect, new double[][] {
            new double[] {
                1,
                0,
                0,
                0,
                0
            },
            new double[] {
                0,
                1,
                0,
                0,
                0
            },
            new double[] {
                0,
                0,
                1,
                0,
                0
            },
            new double[] {
                0,
                0,
                0,
                1,
                0
            },
            new double[] {
                0,
                0,
                0,
                0,
                1
            }
        });
        public xrnm.wrnp YFQT(string text, orKY.DrKi font, double width, bool wrap = true) => pF57().YFQT(text, font, width, wrap);
        /// <summary>
        /// State objects come from the inner surface, so values saved here can be restored through
        /// either wrapper or inner.
        /// </summary>
        public Brbv.Jrbh Save() => pF57().Save();
        public void MFQ1() => pF57().MFQ1();
        public void MF5f(Brbv.Jrbh state) => pF57().MF5f(state);
        public void NFQp(double x, double y) => pF57().NFQp(x, y);
        public void gFQB(DrxM.prxs rect, Quaratia.Platform.Drawing.CombineMode mode) => pF57().gFQB(rect, mode);
        public void gFQB(ShapeGeometry.ShapePath path, Quaratia.Platform.Drawing.CombineMode mode) => pF57().gFQB(path, mode);
        public void gFQB(System.Collections.Generic.IEnumerable<ShapeGeometry.ShapePath> paths, Quaratia.Platform.Drawing.CombineMode mode, bool flag) => pF57().gFQB(paths, mode, flag);
        public void qFQn() => pF57().qFQn();
        public void MFQg(Quaratia.Platform.Drawing.AxCoordinateSpace destination, Quaratia.Platform.Drawing.AxCoordinateSpace source, irxv.srxh[] points) => pF57().MFQg(destination, source, points);
        public void jFQu(irxv.srxh point) => jFQu(point.X, point.Y);
        public void jFQu(double x, double y) => pF57().jFQu(x, y);
        public void vFQc(double angle) => pF57().vFQc(angle);
        public void SetOpacity(double opacity) => pF57().SetOpacity(opacity);
        public bool EF5S() => pF57().EF5S();
        public void bF5x(bool value) => pF57().bF5x(value);
        public void dF52(Rendering.Stroke pen, irxv.srxh start, irxv.srxh end) => dF52(pen, start.X, start.Y, end.X, end.Y);
        /// <summary>
        /// Draws one segment per neighbouring pair, so n points give n-1 lines; 0 or 1 point draws
        /// nothing.
        /// </summary>
        public void qF5t(Rendering.Stroke pen, irxv.srxh[] points) {
            for (int i = 0; i < points.Length - 1; i++) {
                dF52(pen, points[i], points[i + 1]);
            }
        }
        public void rF5z(Rendering.Stroke pen, DrxM.prxs rect) => rF5z(pen, rect.X, rect.Y, rect.Width, rect.Height);
        public void rF5z(Rendering.Stroke pen, int x, int y, int width, int height) => rF5z(pen, (double)x, (double)y, (double)width, (double)height);
        /// <summary>
        /// Rectangle and integer overloads all arrive at the double overload, which builds the fill
        /// path.
        /// </summary>
        public void FFQD(PrKP.xrK4 brush, DrxM.prxs rect) => FFQD(brush, rect.X, rect.Y, rect.Width, rect.Height);
        public void FFQD(PrKP.xrK4 brush, int x, int y, int width, int height) => FFQD(brush, (double)x, (double)y, (double)width, (double)height);
        public void WFQC(zrxP.Erx4 first, zrxP.Erx4 second) => pF57().WFQC(first, second);
    }
}
