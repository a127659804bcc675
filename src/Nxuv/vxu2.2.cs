using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MelsaVan;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using Shared.Numerics;
using Qxqy = gxqi.Qxqy;
using vxqL = global::Geometry.Vector2D;
using pUt = global::Geometry.AffineTransform;
using zxA9 = global::Strokes.StrokePen;

namespace Nxuv
{
    /// <summary>
    /// Build C's SVG drawing surface (readable twin Quaratia.Platform.SVGRenderer, build B's
    /// MrnF.Trn1): what is drawn becomes SVG elements under one svg root, the transforms, clips
    /// and saved states are kept as steps (xxax.Rxas), and the drawn bounds give the size and
    /// view box of the document.
    /// Left out, because their element and attribute names are strings build C hides and no C
    /// file uses: the root's version attribute, the definitions element (gradients, filters,
    /// clip paths, embedded images), groups (the view transform group, opacity layers, shadow
    /// groups), use elements and url references (clip-path, filter), the dash offset, the
    /// preserveAspectRatio values, the style element and the foreignObject of HTML content.
    /// </summary>
    public partial class vxu2 : Ix7j.jx7C
    {
        private readonly List<XElement> rootElements;

        private readonly List<XElement> shadowElements;

        private Qxqy bounds;

        private readonly XDocument document;

        private xxax.Rxas state;

        public ViewBoxMode IWRn;

        private readonly LineHeightOptions lineHeightOptions;

        private vxqL origin;

        private pUt viewTransform;

        private StringBuilder styles;

        private bool highQuality;

        private Uxqk.uxqN shadow;

        private double scale;

        private bool opacityLocked;

        private ColorTransforms.ImageColorTransform imageFilter;

        public vxu2(LineHeightOptions options)
        {
            VxDz.txDm.oWct5B();
            origin = vxqL.NaN;
            viewTransform = pUt.Identity();
            shadow = new Uxqk.uxqN(false, 0d, 0d, 10d, 0d, null);
            rootElements = new List<XElement>();
            shadowElements = new List<XElement>();
            state = new xxax.Rxas();
            state.lWxJ = new List<Uxu0.Cxut>();
            bounds = Qxqy.BWy2;
            lineHeightOptions = options;
            document = new XDocument();
            document.Add(new XElement(sxQR.CWidgetBase.PrimaryNamespace + wxDc.FxDB.bJku(529060)));
        }

        public vxu2(LineHeightOptions options, vxu2 source) : this(options)
        {
            document = source.document;
        }

        public BmV.ImageAsset TWOe()
        {
            MemoryStream stream = new MemoryStream();
            GetDocument().Save(stream);
            return new BmV.ImageAsset(stream, wxDc.FxDB.bJku(2606), null, true);
        }

        /// <summary>
        /// Stretchy mode: the document gets a size but no view box, and the content is to be moved
        /// by minus the point (by the view transform group, which is left out).
        /// </summary>
        public void DWOS(vxqL point)
        {
            IWRn = ViewBoxMode.Stretchy;
            origin = point;
        }

        /// <summary>
        /// Content is appended on every call, so calling this twice on one surface adds it twice.
        /// The group that carries the view transform (origin, rotated bounds) is left out: content
        /// goes straight under the root, as when the origin is unset and the view transform is
        /// identity.
        /// </summary>
        public XDocument GetDocument()
        {
            XElement root = document.Root;
            foreach (XElement element in rootElements)
            {
                root.Add(element);
            }
            // Without drawn bounds the root gets no size and no view box.
            if (!bounds.LWyC())
            {
                WriteViewBox(root);
            }
            return document;
        }

        public void eWOX(nxqb.IPointQuad area)
        {
            Qxqy rect = area.BoundingRect;
            bounds = bounds.LWyC() ? rect : exQj.dxQC.Em6r(bounds, rect, false);
        }

        /// <summary>
        /// Rotated bounds set the view transform back to their unrotated frame, so the content is
        /// written upright; the bounds become that frame.
        /// </summary>
        public void dWOA(nxqb.IPointQuad area)
        {
            if (!area.Rotation.IsZero(1e-05))
            {
                viewTransform = area.RCh7().RChr() * area.RChr().Invert();
            }
            bounds = area.RCh7();
        }

        /// <summary>
        /// Stretchy mode writes only the size. In letter-box mode the shorter side loses two units
        /// and the origin moves in by one, e.g. a 100 by 200 area gets a view box 98 wide starting
        /// at x + 1 (its preserveAspectRatio value is left out).
        /// </summary>
        private void WriteViewBox(XElement root)
        {
            string width = bounds.Width.ToCultureString();
            string height = bounds.Height.ToCultureString();
            fWRT(root, wxDc.FxDB.bJku(80840), bounds.Width);
            fWRT(root, wxDc.FxDB.bJku(80854), bounds.Height);
            vxqL location = bounds.Location;
            if (IWRn == ViewBoxMode.Stretchy)
            {
                return;
            }
            if (IWRn == ViewBoxMode.LetterBox)
            {
                if (bounds.Width < bounds.Height)
                {
                    width = (bounds.Width - 2d).ToCultureString();
                    location.X += 1d;
                }
                else
                {
                    height = (bounds.Height - 2d).ToCultureString();
                    location.Y += 1d;
                }
            }
            DWRv(root, wxDc.FxDB.bJku(529178), string.Concat(location.X.ToCultureString(), wxDc.FxDB.bJku(3272), location.Y.ToCultureString(), wxDc.FxDB.bJku(3272), width, wxDc.FxDB.bJku(3272), height));
        }

        /// <summary>
        /// Rich text goes in as HTML inside a foreignObject placed at the bounds, under the current
        /// transform (readable twin SVGRenderer.AddHtml, build B's Trn1.vcuu). The element's name and
        /// the markup's replacement text (B's 530142, 530172) are hidden strings whose build C ids
        /// are not known, so the markup is left out.
        /// </summary>
        public void dWOL(Qxqy area, string markup)
        {
        }

        /// <summary>Collects CSS for the document's style element.</summary>
        public void RWOz(StringBuilder css)
        {
            if (styles == null)
            {
                styles = new StringBuilder();
            }
            styles.Append(css);
        }

        public void Dispose()
        {
        }

        public bool sCyU()
        {
            return highQuality;
        }

        public void rCyS(bool value)
        {
            highQuality = value;
        }

        public Ix7j.jx7C pCy5()
        {
            return this;
        }

        /// <summary>
        /// The two union calls differ: eWOX passes false and drawing passes true.
        /// </summary>
        private void ExpandBounds(Qxqy area)
        {
            bounds = bounds.LWyC() ? area : exQj.dxQC.Em6r(bounds, area, true);
        }

        /// <summary>SVG output keeps images as they are; the viewer resamples them.</summary>
        public void PCys(Quaratia.Platform.Drawing.InterpolationMode mode) { }

        /// <summary>
        /// The colour filter images drawn next go through. Build B's twin Trn1 also adds a filter
        /// element to those images; its names are strings build C hides, so here the filter is
        /// only kept and images are written unfiltered.
        /// </summary>
        public ColorTransforms.ImageColorTransform bCyl()
        {
            return imageFilter;
        }

        public void bCy1(ColorTransforms.ImageColorTransform value)
        {
            imageFilter = value;
        }

        /// <summary>SVG output is not clipped to an area, so the visible area is unbounded.</summary>
        public Qxqy dCyR()
        {
            return Qxqy.PWyV;
        }

        public IEnumerable<Qxqy> FCyP()
        {
            return new List<Qxqy> { dCyR() };
        }

        /// <summary>A new SVG document is blank; there is nothing to clear.</summary>
        public void Clear(nxAg.NxAU color)
        {
        }

        /// <summary>
        /// SVG images are skipped here. The image element (embedded data, or a use of one stored
        /// definition per distinct image) is left out; the drawn bounds still grow.
        /// </summary>
        public void yCxI(ox7b.IImage image, double x, double y, double width, double height)
        {
            if (image.GetFormat() == AxImageFormat.Svg)
            {
                return;
            }
            ExpandBounds(new Qxqy(x, y, width, height));
        }

        public void yCxI(ox7b.IImage image, Qxqy rect)
        {
            yCxI(image, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>The image element and its color-matrix filter are left out.</summary>
        public void yCxI(ox7b.IImage image, Qxqy rect, double[][] colorMatrix)
        {
            ExpandBounds(rect);
        }

        /// <summary>The opacity is a color matrix that scales only the alpha channel.</summary>
        public void yCxI(ox7b.IImage image, Qxqy rect, double opacity)
        {
            double[][] matrix = new double[4][];
            for (int i = 0; i < 4; i++)
            {
                matrix[i] = new double[5];
                matrix[i][i] = i == 3 ? opacity : 1d;
            }
            yCxI(image, rect, matrix);
        }

        /// <summary>The whole image is drawn into the destination; the source part is not cut out.</summary>
        public void yCxI(ox7b.IImage image, Qxqy rect, Qxqy source, double[][] colorMatrix = null)
        {
            if (colorMatrix == null)
            {
                yCxI(image, rect);
                return;
            }
            yCxI(image, rect, colorMatrix);
        }

        public void yCxI(ox7b.IImage image, vxqL location)
        {
            yCxI(image, (int)location.X, (int)location.Y, image.Width, image.Height);
        }

        /// <summary>The stroke of a pen: its width, brush and dash pattern.</summary>
        private static vxQD.Path CreateStrokePath(zxA9 pen)
        {
            return new vxQD.Path(pen.Width, SxaK.txaS.rWi0(pen.Brush), pen.DashPattern, null, FillRuleSvg.Unspecified);
        }

        public void oCyy(zxA9 pen, double x1, double y1, double x2, double y2)
        {
            oCyy(pen, new vxqL(x1, y1), new vxqL(x2, y2));
        }

        /// <summary>
        /// The ends are adjusted for the pen width before the transform. The bounds grow by half
        /// the pen width on every side even for a zero-width pen, which then draws nothing.
        /// </summary>
        public void oCyy(zxA9 pen, vxqL start, vxqL end)
        {
            pUt transform = GetTransform();
            vxqL lineStart;
            vxqL lineEnd;
            rxAc.PathData.GetLineFromBorderWidth(start, end, pen.Width, out lineStart, out lineEnd);
            vxQD.Path line = CreateStrokePath(pen);
            line.MoveTo(lineStart);
            line.LineTo(lineEnd);
            if (!transform.IsIdentity())
            {
                line.ApplyTransform(new Txaa.Txau(transform, null));
                lineStart = transform * lineStart;
                lineEnd = transform * lineEnd;
            }
            ExpandBounds(exQj.dxQC.Nm6A(new vxqL[] { lineStart, lineEnd }) + pen.Width * 0.5);
            if (pen.Width.IsZero(1e-05))
            {
                return;
            }
            XElement definitions;
            AddElement(line.ToSvgElement(true, out definitions));
        }

        /// <summary>
        /// Only the bounds use the transformed points; the path gets the points and the transform.
        /// </summary>
        public void ICyx(zxA9 pen, vxqL[] points)
        {
            pUt transform = GetTransform();
            vxqL[] transformed = transform.IsIdentity() ? points : points.Select(point => transform * point).ToArray();
            ExpandBounds(exQj.dxQC.Nm6A(transformed) + pen.Width * 0.5);
            if (pen.Width.IsZero(1e-05))
            {
                return;
            }
            vxQD.Path path = CreateStrokePath(pen);
            rxAc.PathData figure = new rxAc.PathData((global::Quaratia.RectD?)null, BoxModel.BorderBox);
            figure.AddLines(points);
            path.AddFillPaths(new List<rxAc.PathData> { figure }, transform);
            XElement definitions;
            AddElement(path.ToSvgElement(true, out definitions));
        }

        public void tCyd(zxA9 pen, rxAc.PathData path)
        {
            hCyh(pen, new List<rxAc.PathData> { path });
        }

        public void hCyh(zxA9 pen, List<rxAc.PathData> paths)
        {
            vxQD.Path path = CreateStrokePath(pen);
            path.AddFillPaths(paths, GetTransform());
            ExpandBounds(path.GetBounds() + pen.Width * 0.5);
            if (pen.Width.IsZero(1e-05))
            {
                return;
            }
            XElement definitions;
            AddElement(path.ToSvgElement(true, out definitions));
        }

        public void JCyH(zxA9 pen, int x, int y, int width, int height)
        {
            JCyH(pen, (double)x, (double)y, (double)width, (double)height);
        }

        /// <summary>Rectangle outlines are not written.</summary>
        public void JCyH(zxA9 pen, double x, double y, double width, double height)
        {
        }

        public void JCyH(zxA9 pen, Qxqy rect)
        {
            JCyH(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>Ellipses are not written.</summary>
        public void BCyE(zxA9 pen, Qxqy rect)
        {
        }

        public void uCyb(yxAb.GxAR fill, Qxqy rect)
        {
        }

        /// <summary>
        /// Text is laid out with the surface's line-height options. Its SVG output (build A's
        /// layout Render, build B's fjL.fjt.hYX3) is declared in no build and is left out.
        /// </summary>
        public void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, Qxqy rect, bxAt.VxAv format)
        {
        }

        public void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, Qxqy rect)
        {
            fCxL(text, font, fill, rect, bxAt.VxAv.Default);
        }

        /// <summary>
        /// A width of zero or less is measured as 10000, and the size is rounded up to whole units.
        /// </summary>
        public global::Quaratia.SizeD XCxp(string text, pxAF.gxAJ font, double maxWidth = 65000.0, bool wrap = true)
        {
            YwE.hwh layout = AppRuntime.AppHost.RichTextMeasureString(new y2G.f28(text, font, nxAg.NxAU.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), lineHeightOptions);
            return layout.ECSA(maxWidth <= 0d ? 10000d : maxWidth, wrap).Size.Ceiling();
        }

        /// <summary>Clip and transform steps both stay in the list, in the order they were added.</summary>
        private void AddClip(CombineMode mode, bool exclusive, vxQD.Path path)
        {
            exuz.Yxum clip = new exuz.Yxum();
            clip.VWxv = mode;
            clip.KWxm = exclusive;
            clip.AWxs = path;
            state.lWxJ.Add(clip);
        }

        public void YCxZ(nxqb.IPointQuad outer, nxqb.IPointQuad inner)
        {
            vxQD.Path clip = new vxQD.Path(double.NaN, null, null, null, FillRuleSvg.EvenOdd);
            clip.AddRectangle(outer, pUt.Identity());
            clip.AddRectangle(inner, pUt.Identity());
            AddClip(CombineMode.Intersect, true, clip);
        }

        public void UCx7(Qxqy rect, CombineMode mode)
        {
            vxQD.Path clip = new vxQD.Path(double.NaN, null, null, null, FillRuleSvg.EvenOdd);
            clip.AddRectangle(rect, pUt.Identity());
            AddClip(mode, false, clip);
        }

        public void UCx7(rxAc.PathData path, CombineMode mode)
        {
            UCx7(new List<rxAc.PathData> { path }, mode, false);
        }

        public void UCx7(IEnumerable<rxAc.PathData> paths, CombineMode mode, bool antialias)
        {
            vxQD.Path clip = new vxQD.Path(double.NaN, null, null, null, FillRuleSvg.EvenOdd);
            clip.AddFillPaths(paths, pUt.Identity());
            AddClip(mode, false, clip);
        }

        /// <summary>Drops the last clip step.</summary>
        public void mCxC()
        {
            int index = state.lWxJ.FindLastIndex(step => step is exuz.Yxum);
            if (index >= 0)
            {
                state.lWxJ.RemoveAt(index);
            }
        }

        /// <summary>
        /// An open shadow is closed first, so at most one is open. The new shadow starts off; OCxK
        /// turns it on.
        /// </summary>
        public void HCxV(double offsetX, double offsetY, double blur, nxAg.NxAU color, bool start = false)
        {
            if (shadow.On)
            {
                fCxo();
            }
            shadow = new Uxqk.uxqN(false, offsetX, offsetY, blur, 0d, color);
            if (start)
            {
                OCxK(default(Qxqy));
            }
        }

        /// <summary>Opening a shadow drops elements collected earlier.</summary>
        public void OCxK(Qxqy area = default(Qxqy))
        {
            shadow.On = true;
            shadowElements.Clear();
        }

        /// <summary>
        /// The collected elements go back to the document. The blurred copy drawn under them
        /// (filter, group in the definitions, use elements) is left out.
        /// </summary>
        public void fCxo()
        {
            rootElements.AddRange(shadowElements);
            shadowElements.Clear();
            shadow = new Uxqk.uxqN(false, 0d, 0d, 10d, 0d, null);
        }

        /// <summary>
        /// Grows a rectangle to cover its shadow, as the other surfaces do (mxL9.QxLE.ACxj): a
        /// negative offset moves the origin by twice the offset.
        /// </summary>
        public Qxqy ACxj(Qxqy rect, Uxqk.uxqN shadow)
        {
            Qxqy result = rect;
            if (result.IsEmpty(false))
            {
                result = default(Qxqy);
            }
            result.X -= shadow.BlurRadius;
            result.Y -= shadow.BlurRadius;
            result.Width += 3.0 * shadow.BlurRadius;
            result.Height += 3.0 * shadow.BlurRadius;
            if (shadow.OffsetX < 0.0)
            {
                result.X += 2.0 * shadow.OffsetX;
                result.Width -= shadow.OffsetX;
            }
            else
            {
                result.Width += shadow.OffsetX;
            }
            if (shadow.OffsetY < 0.0)
            {
                result.Y += 2.0 * shadow.OffsetY;
                result.Height -= shadow.OffsetY;
            }
            else
            {
                result.Height += shadow.OffsetY;
            }
            return result;
        }

        /// <summary>While a shadow is open, elements are held back until fCxo.</summary>
        private void AddElement(XElement element)
        {
            if (shadow.On)
            {
                shadowElements.Add(element);
                return;
            }
            rootElements.Add(element);
        }

        public double qCyi()
        {
            return scale;
        }

        public void CCye(double value)
        {
            scale = value;
        }

        public void gCy3(yxAb.GxAR fill, rxAc.PathData path)
        {
            tCyO(fill, new List<rxAc.PathData> { path });
        }

        /// <summary>Fills use the non-zero rule; rectangle fills and clips use even-odd.</summary>
        public void tCyO(yxAb.GxAR fill, List<rxAc.PathData> paths)
        {
            vxQD.Path path = new vxQD.Path(double.NaN, null, null, SxaK.txaS.rWi0(fill), FillRuleSvg.NonZero);
            path.AddFillPaths(paths, GetTransform());
            XElement definitions;
            XElement element = path.ToSvgElement(false, out definitions);
            ExpandBounds(path.GetBounds());
            AddElement(element);
        }

        public void tCym(yxAb.GxAR fill, int x, int y, int width, int height)
        {
            tCym(fill, new Qxqy(x, y, width, height));
        }

        public void zCy8(yxAb.GxAR fill, params Qxqy[] rects)
        {
            foreach (Qxqy rect in rects)
            {
                tCym(fill, rect);
            }
        }

        public void tCym(yxAb.GxAR fill, double x, double y, double width, double height)
        {
            tCym(fill, new Qxqy(x, y, width, height));
        }

        /// <summary>
        /// Under a transform the rectangle carries it, and the bounds come from the transformed
        /// shape instead of the plain rectangle.
        /// </summary>
        public void tCym(yxAb.GxAR fill, Qxqy rect)
        {
            pUt transform = GetTransform();
            RxQK.XxQS shape = new RxQK.XxQS(rect, 0d, null, null, SxaK.txaS.rWi0(fill), FillRuleSvg.EvenOdd);
            Qxqy area = rect;
            if (!transform.IsIdentity())
            {
                shape.Transform = new Txaa.Txau(transform, null);
                area = new UxQM.xxQi(rect, shape.Transform).mmp8();
            }
            XElement definitions;
            XElement element = shape.lmpp(out definitions);
            ExpandBounds(area);
            AddElement(element);
        }

        /// <summary>Removes only the transform steps; clip steps stay.</summary>
        public void jCyk()
        {
            state.lWxJ = state.lWxJ.Where(step => !(step is Rxuf.WxuO)).ToList();
        }

        public void kCyG(Qx74.Nx7L saved)
        {
            state = (xxax.Rxas)saved;
        }

        public void MCyz(double degrees)
        {
            AddTransform(new bxaL.Wxaj(degrees, null));
        }

        public Qx74.Nx7L Save()
        {
            return state.Copy();
        }

        public void LCxJ(double scaleX, double scaleY)
        {
            AddTransform(new hxaC.uxaT(new global::Quaratia.SizeD(scaleX, scaleY), null));
        }

        private void AddTransform(Kxaq.nxa7 transform)
        {
            Rxuf.WxuO step = new Rxuf.WxuO();
            step.wWxy = transform;
            state.lWxJ.Add(step);
        }

        /// <summary>
        /// With the opacity locked (tCyc) this does nothing. The opacity layer (a group with an
        /// opacity attribute, closed on restore) is left out.
        /// </summary>
        public void SetOpacity(double opacity)
        {
            if (opacityLocked)
            {
                return;
            }
        }

        public void tCyc(bool value)
        {
            opacityLocked = value;
        }

        /// <summary>
        /// Only the offset and scale of the current transform are used; rotation and skew are not.
        /// </summary>
        public void UCxu(AxCoordinateSpace destination, AxCoordinateSpace source, vxqL[] points)
        {
            if (destination == source)
            {
                return;
            }
            pUt transform = GetTransform();
            vxqL offset = new vxqL(transform.OffsetX(), transform.OffsetY());
            global::Quaratia.SizeD factor = new global::Quaratia.SizeD(transform.M11(), transform.M22());
            for (int i = 0; i < points.Length; i++)
            {
                if (destination == AxCoordinateSpace.World)
                {
                    points[i] = (points[i] + offset) / factor;
                }
                else if (destination == AxCoordinateSpace.Page)
                {
                    points[i] = (points[i] + offset) * factor;
                }
            }
        }

        public void BCxN(vxqL offset)
        {
            AddTransform(new bxaG.Qxa8(offset, null));
        }

        public void BCxN(double offsetX, double offsetY)
        {
            AddTransform(new bxaG.Qxa8(new vxqL(offsetX, offsetY), null));
        }

        /// <summary>
        /// The transform steps composed in the order they were added, the first on the left.
        /// </summary>
        private pUt GetTransform()
        {
            return state.lWxJ.OfType<Rxuf.WxuO>().Aggregate(pUt.Identity(), (current, step) => current * step.wWxy.TWa8);
        }
    }
}
