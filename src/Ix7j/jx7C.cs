using System.Collections.Generic;

namespace Ix7j
{
    /// <summary>
    /// The drawing surface of build C: pens stroke, fills paint, text and images are drawn in the
    /// current transform, which Save and kCyG snapshot and restore, and clip layers narrow what is
    /// painted. mxL9.QxLE draws with Direct2D, BxQA.CxQH writes a canvas script and PxAo.FxAY
    /// draws into an image.
    /// </summary>
    public interface jx7C : System.IDisposable
    {
        /// <summary>The visible area in the current user space.</summary>
        gxqi.Qxqy dCyR();

        /// <summary>The visible areas, one for each clip layer.</summary>
        IEnumerable<gxqi.Qxqy> FCyP();

        /// <summary>The surface that drawing goes to at this moment.</summary>
        jx7C pCy5();

        bool sCyU();

        void rCyS(bool value);

        /// <summary>Locks the opacity, so that SetOpacity changes nothing while it is set.</summary>
        void tCyc(bool value);

        /// <summary>The scale factor of the surface (device pixels to one unit).</summary>
        double qCyi();

        void CCye(double value);

        /// <summary>Sets how images drawn scaled are resampled.</summary>
        void PCys(Quaratia.Platform.Drawing.InterpolationMode mode);

        /// <summary>
        /// The colour filter images drawn next go through, and its setter (build A's twin is
        /// PAk1.zFgn/uFge, build B's FrbA.kF5y/NF5a); null or off draws them plainly.
        /// </summary>
        ColorTransforms.ImageColorTransform bCyl();

        void bCy1(ColorTransforms.ImageColorTransform value);

        /// <summary>Fills the whole surface with the color.</summary>
        void Clear(nxAg.NxAU color);

        /// <summary>Draws a line.</summary>
        void oCyy(global::Strokes.StrokePen pen, global::Geometry.Vector2D start, global::Geometry.Vector2D end);

        void oCyy(global::Strokes.StrokePen pen, double x1, double y1, double x2, double y2);

        /// <summary>Draws a polyline through the points.</summary>
        void ICyx(global::Strokes.StrokePen pen, global::Geometry.Vector2D[] points);

        /// <summary>Strokes one path.</summary>
        void tCyd(global::Strokes.StrokePen pen, rxAc.PathData path);

        /// <summary>Strokes several paths with the same pen.</summary>
        void hCyh(global::Strokes.StrokePen pen, List<rxAc.PathData> paths);

        /// <summary>Strokes a rectangle.</summary>
        void JCyH(global::Strokes.StrokePen pen, gxqi.Qxqy rect);

        void JCyH(global::Strokes.StrokePen pen, double x, double y, double width, double height);

        void JCyH(global::Strokes.StrokePen pen, int x, int y, int width, int height);

        /// <summary>Strokes an ellipse inside the rectangle.</summary>
        void BCyE(global::Strokes.StrokePen pen, gxqi.Qxqy bounds);

        /// <summary>Fills one path.</summary>
        void gCy3(yxAb.GxAR fill, rxAc.PathData path);

        /// <summary>Fills several paths with the same fill.</summary>
        void tCyO(yxAb.GxAR fill, List<rxAc.PathData> paths);

        /// <summary>Fills a rectangle.</summary>
        void tCym(yxAb.GxAR fill, gxqi.Qxqy rect);

        void tCym(yxAb.GxAR fill, double x, double y, double width, double height);

        void tCym(yxAb.GxAR fill, int x, int y, int width, int height);

        /// <summary>Fills each of the rectangles.</summary>
        void zCy8(yxAb.GxAR fill, params gxqi.Qxqy[] rects);

        /// <summary>Fills an ellipse inside the rectangle.</summary>
        void uCyb(yxAb.GxAR fill, gxqi.Qxqy bounds);

        /// <summary>Draws the text in the font and fill, laid out inside the rectangle.</summary>
        void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, gxqi.Qxqy bounds);

        /// <summary>Draws the text with the given alignment and wrapping settings.</summary>
        void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, gxqi.Qxqy bounds, bxAt.VxAv format);

        /// <summary>The size the text takes in the font, wrapped at the width when wrap is set.</summary>
        global::Quaratia.SizeD XCxp(string text, pxAF.gxAJ font, double maxWidth = 65000.0, bool wrap = true);

        /// <summary>Draws the image at its own size with its top left corner at the point.</summary>
        void yCxI(ox7b.IImage image, global::Geometry.Vector2D location);

        void yCxI(ox7b.IImage image, gxqi.Qxqy bounds);

        /// <summary>Draws the image into the rectangle with the opacity.</summary>
        void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, double opacity);

        /// <summary>Draws the image into the rectangle through a color matrix.</summary>
        void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, double[][] colorMatrix);

        /// <summary>Draws the source part of the image into the rectangle.</summary>
        void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, gxqi.Qxqy source, double[][] colorMatrix = null);

        void yCxI(ox7b.IImage image, double x, double y, double width, double height);

        /// <summary>Snapshot of the drawing state, for kCyG.</summary>
        Qx74.Nx7L Save();

        /// <summary>Restores a snapshot taken by Save.</summary>
        void kCyG(Qx74.Nx7L state);

        /// <summary>Resets the transform.</summary>
        void jCyk();

        /// <summary>Moves the origin.</summary>
        void BCxN(double offsetX, double offsetY);

        void BCxN(global::Geometry.Vector2D offset);

        /// <summary>Turns the transform by the angle in degrees.</summary>
        void MCyz(double degrees);

        /// <summary>Scales the transform.</summary>
        void LCxJ(double scaleX, double scaleY);

        /// <summary>Maps the points in place from one coordinate space to the other.</summary>
        void UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace from, Quaratia.Platform.Drawing.AxCoordinateSpace to, global::Geometry.Vector2D[] points);

        /// <summary>Sets the opacity of what is drawn next; each change is a layer to pop.</summary>
        void SetOpacity(double opacity);

        /// <summary>Starts a shadow pass: offset, blur and color of the shadow of what follows.</summary>
        void HCxV(double offsetX, double offsetY, double blur, nxAg.NxAU color, bool start = false);

        /// <summary>The rectangle grown to cover the shadow it casts.</summary>
        gxqi.Qxqy ACxj(gxqi.Qxqy rect, Uxqk.uxqN shadow);

        /// <summary>Starts a shadow pass over the area: what follows is drawn offscreen until fCxo.</summary>
        void OCxK(gxqi.Qxqy area = default(gxqi.Qxqy));

        /// <summary>Ends the shadow pass started by OCxK and draws the shadow and the content back.</summary>
        void fCxo();

        /// <summary>Pushes a clip layer made of the paths, combined with the current clip.</summary>
        void UCx7(IEnumerable<rxAc.PathData> paths, Quaratia.Platform.Drawing.CombineMode mode, bool antialias);

        void UCx7(gxqi.Qxqy rect, Quaratia.Platform.Drawing.CombineMode mode);

        void UCx7(rxAc.PathData path, Quaratia.Platform.Drawing.CombineMode mode);

        /// <summary>Clips to the area between the two shapes.</summary>
        void YCxZ(nxqb.IPointQuad outer, nxqb.IPointQuad inner);

        /// <summary>Pops the last clip layer.</summary>
        void mCxC();
    }
}
