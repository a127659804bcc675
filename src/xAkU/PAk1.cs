using System.Collections.Generic;

namespace xAkU
{
    /// <summary>
    /// Painter of build A: the drawing surface that controls, shapes and pages paint on. The
    /// Direct2D painter qqFq.CqFM, the layered wrapper VMcZ.XMcX and the recording painter SAQD.sAQ7
    /// implement it. Build C's readable twin is Prototyping.Drawing.IPainter.
    /// </summary>
    public interface PAk1 : System.IDisposable
    {
        /// <summary>
        /// Bounds of the current clip.
        /// </summary>
        global::Geometry.Rect dFgj();

        /// <summary>
        /// Bounds of every clip on the clip stack.
        /// </summary>
        IEnumerable<global::Geometry.Rect> KFgb();

        /// <summary>
        /// Text scale hint of the painter.
        /// </summary>
        double zFgi();

        /// <summary>
        /// Zoom level of the page being painted.
        /// </summary>
        double gFgB();

        Quaratia.Platform.Drawing.InterpolationMode AFgY();

        void cFg3(Quaratia.Platform.Drawing.InterpolationMode mode);

        /// <summary>
        /// Whether antialiasing is on; pFgE switches it.
        /// </summary>
        bool LFgG();

        void pFgE(bool enabled);

        /// <summary>
        /// Painter for offscreen work, or the wrapped painter of a layer.
        /// </summary>
        PAk1 pFgw();

        /// <summary>
        /// True for a painter that draws to the screen.
        /// </summary>
        bool GFgt();

        /// <summary>
        /// Accessibility mode.
        /// </summary>
        void vFgd(bool enabled);

        /// <summary>
        /// Whether the painter is currently active; JFgh sets it.
        /// </summary>
        bool AFgm();

        void JFgh(bool active);

        /// <summary>
        /// Device pixel ratio; aFgQ sets it.
        /// </summary>
        double mFgo();

        void aFgQ(double ratio);

        /// <summary>
        /// Whether text is drawn; vFgv switches it.
        /// </summary>
        bool nFgf();

        void vFgv(bool enabled);

        /// <summary>
        /// Colour adjustments applied to what is drawn (artwork mode); uFge sets them.
        /// </summary>
        yAZN.mAZg zFgn();

        void uFge(yAZN.mAZg adjustments);

        void Clear(KABK.fABu color);

        void bFg8(EAkj.xAkT image, global::Quaratia.Geometry.Vector2D location);

        void bFg8(EAkj.xAkT image, global::Geometry.Rect destRect, double[][] colorMatrix);

        void bFg8(EAkj.xAkT image, global::Geometry.Rect destRect, double opacity);

        void bFg8(EAkj.xAkT image, global::Geometry.Rect destRect);

        void bFg8(EAkj.xAkT image, global::Geometry.Rect destRect, global::Geometry.Rect sourceRect, double[][] colorMatrix = null);

        void bFg8(EAkj.xAkT image, double x, double y, double width, double height);

        /// <summary>
        /// Draws a vector image source into rect, mirrored vertically when asked.
        /// </summary>
        void lFg2(SOWk.CacheableImageSource image, global::Geometry.Rect rect, bool verticalMirror);

        /// <summary>
        /// Line from one point to another with the pen.
        /// </summary>
        void GFgX(AxShape.AxLinePen pen, global::Quaratia.Geometry.Vector2D from, global::Quaratia.Geometry.Vector2D to);

        void GFgX(AxShape.AxLinePen pen, double x1, double y1, double x2, double y2);

        /// <summary>
        /// Connected lines through the points.
        /// </summary>
        void DFgZ(AxShape.AxLinePen pen, global::Quaratia.Geometry.Vector2D[] points);

        /// <summary>
        /// Outline of one path.
        /// </summary>
        void nFgu(AxShape.AxLinePen pen, AAfl.ShapePath shape);

        void CFgS(AxShape.AxLinePen pen, List<AAfl.ShapePath> shapes);

        /// <summary>
        /// Outline of an ellipse inside the rectangle.
        /// </summary>
        void aFgW(AxShape.AxLinePen pen, global::Geometry.Rect rect);

        /// <summary>
        /// Fills an ellipse inside the rectangle.
        /// </summary>
        void LFgl(uABq.BrushBase brush, global::Geometry.Rect rect);

        void PFgp(string text, FontServices.FontSpec font, uABq.BrushBase brush, global::Geometry.Rect rect);

        void PFgp(string text, FontServices.FontSpec font, uABq.BrushBase brush, global::Geometry.Rect rect, EAnD.cAn7 format);

        /// <summary>
        /// Fills one path.
        /// </summary>
        void QFgk(uABq.BrushBase brush, AAfl.ShapePath shape);

        void YFga(uABq.BrushBase brush, List<AAfl.ShapePath> shapes);

        /// <summary>
        /// Outline of a rectangle.
        /// </summary>
        void tFgK(AxShape.AxLinePen pen, global::Geometry.Rect rect);

        void tFgK(AxShape.AxLinePen pen, double x, double y, double width, double height);

        void tFgK(AxShape.AxLinePen pen, int x, int y, int width, int height);

        /// <summary>
        /// Fills a rectangle.
        /// </summary>
        void aFg7(uABq.BrushBase brush, global::Geometry.Rect rect);

        void aFg7(uABq.BrushBase brush, double x, double y, double width, double height);

        void aFg7(uABq.BrushBase brush, int x, int y, int width, int height);

        void fFgD(uABq.BrushBase brush, params global::Geometry.Rect[] rects);

        /// <summary>
        /// Size the text takes in the font, wrapped at maxWidth when wrap is set.
        /// </summary>
        global::Geometry.Size2D dFNg(string text, FontServices.FontSpec font, double maxWidth = 65000.0, bool wrap = true);

        xAkA.tAkO Save();

        void XFg0(xAkA.tAkO state);

        /// <summary>
        /// Resets the transform to the identity.
        /// </summary>
        void hFgC();

        void jFgP(double x, double y);

        void jFgP(global::Quaratia.Geometry.Vector2D offset);

        void DFg6(double scaleX, double scaleY);

        /// <summary>
        /// Rotation by an angle.
        /// </summary>
        void gFgR(double angle);

        void YFNV(global::Geometry.Rect rect, Quaratia.Platform.Drawing.CombineMode mode);

        void YFNV(AAfl.ShapePath shape, Quaratia.Platform.Drawing.CombineMode mode);

        void YFNV(IEnumerable<AAfl.ShapePath> shapes, Quaratia.Platform.Drawing.CombineMode mode, bool antialias);

        /// <summary>
        /// Resets the clip.
        /// </summary>
        void TFNN();

        /// <summary>
        /// Clips to the area between two outlines.
        /// </summary>
        void xFg5(NA5v.GA5f outer, NA5v.GA5f inner);

        void nFg4(Quaratia.Platform.Drawing.AxCoordinateSpace fromSpace, Quaratia.Platform.Drawing.AxCoordinateSpace toSpace, global::Quaratia.Geometry.Vector2D[] points);

        void SetOpacity(double opacity);

        /// <summary>
        /// Simple border drawn around the painted area: corner radius, stroke width, whiteness of
        /// the inner line and colour, dashed when asked.
        /// </summary>
        void NFNc(double roundedBoxRadius, double strokeWidth, double whiteness, KABK.fABu color, bool dashed = false);

        /// <summary>
        /// Starts a shadow layer over the given bounds (the whole target by default).
        /// </summary>
        void bFgz(global::Geometry.Rect bounds = default(global::Geometry.Rect));

        /// <summary>
        /// Ends the shadow layer started by bFgz and draws it.
        /// </summary>
        void OFNx();

        /// <summary>
        /// Bounds that the shadow adds around source.
        /// </summary>
        global::Geometry.Rect AFNr(global::Geometry.Rect source, Dast.Effects.Shadow shadow);

        /// <summary>
        /// Draws the shadow of the shapes within clipBounds.
        /// </summary>
        void bFgJ(global::Geometry.Rect clipBounds, List<AAfl.ShapePath> shapes, double spread, Dast.Effects.Shadow shadow);
    }
}
