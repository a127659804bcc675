using System.Collections.Generic;

namespace ixuW
{
    /// <summary>
    /// A drawing surface that paints through another one under a page style (build C's twin of
    /// build A's VMcZ.XMcX): pens, fills, colours and images are desaturated by the style's colour
    /// saturation; everything else is passed to the inner surface unchanged.
    /// </summary>
    public class hxuD : Ix7j.jx7C
    {
        private readonly Ix7j.jx7C innerSurface;

        private IxxO.hxx0 style;

        private double[][] saturationMatrix;

        private bool storedFlag;

        /// <summary>
        /// With no style, or when isMixed is false, the graphics is returned unwrapped.
        /// </summary>
        public static Ix7j.jx7C LWuE(object graphics, object style, bool isMixed = true)
        {
            if (!isMixed || style == null)
            {
                return (Ix7j.jx7C)graphics;
            }
            return new hxuD((Ix7j.jx7C)graphics, (IxxO.hxx0)style);
        }

        private hxuD(Ix7j.jx7C graphics, IxxO.hxx0 style)
        {
            VxDz.txDm.oWct5B();
            Style = style;
            innerSurface = graphics;
        }

        /// <summary>Each change of style rebuilds the saturation matrix.</summary>
        public IxxO.hxx0 Style
        {
            get => style;
            set
            {
                style = value;
                // Negative saturation is clamped to 0 for the matrix only.
                saturationMatrix = nxAg.NxAU.Lm7p(Saturation < 0 ? 0 : Saturation);
            }
        }

        private double Saturation => Xxsz.fxsm.ColorSaturation(Style);

        private bool FullColor => global::Shared.Numerics.NumberExtensions.IsOne(Saturation, 1e-05);

        public Ix7j.jx7C pCy5() => innerSurface;

        public bool sCyU() => storedFlag;

        public void rCyS(bool value)
        {
            storedFlag = value;
        }

        public void Dispose() { }

        public gxqi.Qxqy dCyR() => innerSurface.dCyR();

        public void PCys(Quaratia.Platform.Drawing.InterpolationMode mode) => innerSurface.PCys(mode);

        public ColorTransforms.ImageColorTransform bCyl() => innerSurface.bCyl();

        public void bCy1(ColorTransforms.ImageColorTransform value) => innerSurface.bCy1(value);

        public IEnumerable<gxqi.Qxqy> FCyP() => innerSurface.FCyP();

        public void tCyc(bool value) => innerSurface.tCyc(value);

        public double qCyi() => innerSurface.qCyi();

        public void CCye(double value) => innerSurface.CCye(value);

        public void Clear(nxAg.NxAU color) => innerSurface.Clear(color);

        public gxqi.Qxqy ACxj(gxqi.Qxqy rect, Uxqk.uxqN shadow) => innerSurface.ACxj(rect, shadow);

        public void OCxK(gxqi.Qxqy area = default(gxqi.Qxqy)) => innerSurface.OCxK(area);

        public void fCxo() => innerSurface.fCxo();

        public void oCyy(global::Strokes.StrokePen pen, global::Geometry.Vector2D start, global::Geometry.Vector2D end) => innerSurface.oCyy(pen.WithOpacity(Saturation), start, end);

        public void oCyy(global::Strokes.StrokePen pen, double x1, double y1, double x2, double y2) => innerSurface.oCyy(pen.WithOpacity(Saturation), x1, y1, x2, y2);

        public void ICyx(global::Strokes.StrokePen pen, global::Geometry.Vector2D[] points) => innerSurface.ICyx(pen.WithOpacity(Saturation), points);

        public void tCyd(global::Strokes.StrokePen pen, rxAc.PathData path) => innerSurface.tCyd(pen.WithOpacity(Saturation), path);

        public void hCyh(global::Strokes.StrokePen pen, List<rxAc.PathData> paths) => innerSurface.hCyh(pen.WithOpacity(Saturation), paths);

        public void JCyH(global::Strokes.StrokePen pen, gxqi.Qxqy rect) => innerSurface.JCyH(pen.WithOpacity(Saturation), rect);

        public void JCyH(global::Strokes.StrokePen pen, double x, double y, double width, double height) => innerSurface.JCyH(pen.WithOpacity(Saturation), x, y, width, height);

        public void JCyH(global::Strokes.StrokePen pen, int x, int y, int width, int height) => innerSurface.JCyH(pen.WithOpacity(Saturation), x, y, width, height);

        public void BCyE(global::Strokes.StrokePen pen, gxqi.Qxqy bounds) => innerSurface.BCyE(pen.WithOpacity(Saturation), bounds);

        public void gCy3(yxAb.GxAR fill, rxAc.PathData path) => innerSurface.gCy3(fill.xm7O(Saturation), path);

        public void tCyO(yxAb.GxAR fill, List<rxAc.PathData> paths) => innerSurface.tCyO(fill.xm7O(Saturation), paths);

        public void tCym(yxAb.GxAR fill, gxqi.Qxqy rect) => innerSurface.tCym(fill.xm7O(Saturation), rect);

        public void tCym(yxAb.GxAR fill, double x, double y, double width, double height) => innerSurface.tCym(fill.xm7O(Saturation), x, y, width, height);

        public void tCym(yxAb.GxAR fill, int x, int y, int width, int height) => innerSurface.tCym(fill.xm7O(Saturation), x, y, width, height);

        public void zCy8(yxAb.GxAR fill, params gxqi.Qxqy[] rects) => innerSurface.zCy8(fill.xm7O(Saturation), rects);

        public void uCyb(yxAb.GxAR fill, gxqi.Qxqy bounds) => innerSurface.uCyb(fill.xm7O(Saturation), bounds);

        public void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, gxqi.Qxqy bounds) => innerSurface.fCxL(text, font, fill.xm7O(Saturation), bounds);

        public void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, gxqi.Qxqy bounds, bxAt.VxAv format) => innerSurface.fCxL(text, font, fill.xm7O(Saturation), bounds, format);

        public global::Quaratia.SizeD XCxp(string text, pxAF.gxAJ font, double maxWidth = 65000.0, bool wrap = true) => innerSurface.XCxp(text, font, maxWidth, wrap);

        public void yCxI(ox7b.IImage image, global::Geometry.Vector2D location) => yCxI(image, new gxqi.Qxqy(location, image.Size));

        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds) => yCxI(image, bounds, (double[][])null);

        /// <summary>With full colour the opacity passes through; otherwise it becomes the alpha entry of a copy of the saturation matrix.</summary>
        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, double opacity)
        {
            if (FullColor)
            {
                innerSurface.yCxI(image, bounds, opacity);
                return;
            }
            double[][] matrix = new double[saturationMatrix.Length][];
            for (int i = 0; i < matrix.Length; i++)
                matrix[i] = (double[])saturationMatrix[i].Clone();
            matrix[3][3] = opacity;
            innerSurface.yCxI(image, bounds, matrix);
        }

        /// <summary>The caller's matrix is dropped: at full colour the image is drawn plainly, otherwise with the style's saturation matrix.</summary>
        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, double[][] colorMatrix)
        {
            if (FullColor)
            {
                innerSurface.yCxI(image, bounds);
                return;
            }
            innerSurface.yCxI(image, bounds, saturationMatrix);
        }

        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, gxqi.Qxqy source, double[][] colorMatrix = null) => innerSurface.yCxI(image, bounds, source, FullColor ? colorMatrix : saturationMatrix);

        public void yCxI(ox7b.IImage image, double x, double y, double width, double height) => yCxI(image, new gxqi.Qxqy(x, y, width, height));

        public Qx74.Nx7L Save() => innerSurface.Save();

        public void kCyG(Qx74.Nx7L state) => innerSurface.kCyG(state);

        public void jCyk() => innerSurface.jCyk();

        public void BCxN(double offsetX, double offsetY) => innerSurface.BCxN(offsetX, offsetY);

        public void BCxN(global::Geometry.Vector2D offset) => innerSurface.BCxN(offset);

        public void MCyz(double degrees) => innerSurface.MCyz(degrees);

        public void LCxJ(double scaleX, double scaleY) => innerSurface.LCxJ(scaleX, scaleY);

        public void UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace from, Quaratia.Platform.Drawing.AxCoordinateSpace to, global::Geometry.Vector2D[] points) => innerSurface.UCxu(from, to, points);

        public void SetOpacity(double opacity) => innerSurface.SetOpacity(opacity);

        /// <summary>Only the shadow colour is desaturated.</summary>
        public void HCxV(double offsetX, double offsetY, double blur, nxAg.NxAU color, bool start = false) => innerSurface.HCxV(offsetX, offsetY, blur, color.nm7U(Saturation), start);

        public void UCx7(IEnumerable<rxAc.PathData> paths, Quaratia.Platform.Drawing.CombineMode mode, bool antialias) => innerSurface.UCx7(paths, mode, antialias);

        public void UCx7(gxqi.Qxqy rect, Quaratia.Platform.Drawing.CombineMode mode) => innerSurface.UCx7(rect, mode);

        public void UCx7(rxAc.PathData path, Quaratia.Platform.Drawing.CombineMode mode) => innerSurface.UCx7(path, mode);

        public void YCxZ(nxqb.IPointQuad outer, nxqb.IPointQuad inner) => innerSurface.YCxZ(outer, inner);

        public void mCxC() => innerSurface.mCxC();
    }
}
