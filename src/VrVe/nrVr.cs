/*
 * Builds a text document in one StringBuilder. Each drawing call appends an opening fragment, then
 * stroke or fill attributes, then its geometry, then closing fragments, so the output order is the
 * call order. The constructor writes a header from the title and the size plus 6, and cnpX returns
 * the text built so far. AppendStroke and AppendFill pick attributes by brush type, either solid
 * or linear gradient. Path calls send their segments through AppendPathData, which splits arcs
 * into pieces of at most 30 degrees. Each piece is written as a start point, one control point and
 * an end point.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Platform.Drawing;
using Jrbh = Brbv.Jrbh;
using Zrs = DrxM.prxs;

namespace VrVe
{
    public partial class nrVr : lrbk.FrbA, ttR.INativeWrapper, IDisposable
    {
        /// <summary>
        /// Collects all output in call order. Its initial capacity is 4000 characters, and it grows
        /// as needed.
        /// </summary>
        private readonly StringBuilder svg;
        /// <summary>
        /// Holds the path most recently written by yF5q or kFQ9, and both methods share it. A later
        /// call with an equal path writes its attribute fragments but no geometry. It stays null
        /// until the first path is drawn.
        /// </summary>
        private ShapeGeometry.ShapePath lastPath;

        /// <summary>
        /// Kept from the constructor, which writes these values plus 6 into the header.
        /// </summary>
        private readonly double width;
        private readonly double height;

        private bool flag1;
        private bool flag2;
        /// <summary>
        /// Set to 1 by the constructor through qF5W.
        /// </summary>
        private double graphicsQuality;
        private bool flag3;
        private OrVn.SrVx renderMode;

        /// <summary>
        /// qF5W can run before svg exists because it only assigns graphicsQuality. For a width of
        /// 100 and a height of 50, the header gets "106" and "56", formatted by double.ToString
        /// under the current culture.
        /// </summary>
        public nrVr(double width, double height, string title)
        {
            Lraj.eraw.uYtZJ6();
            qF5W(1d);
            svg = new StringBuilder(4000);
            this.width = width;
            this.height = height;
            lastPath = null;
            svg.Append(string.Concat(fraD.xraI.qESJ(441414), title, fraD.xraI.qESJ(441446), (width + 6d).ToString(),
                fraD.xraI.qESJ(3172), (height + 6d).ToString(), fraD.xraI.qESJ(22070)));
        }

        /// <summary>
        /// Delegates to Close, so disposing and closing take the same path.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
        }

        /// <summary>
        /// Returns a snapshot of the text. Calling it again after more drawing returns the longer
        /// text.
        /// </summary>
        public string cnpX() => svg.ToString();

        public bool nF5A() => flag1;

        public void cF5R(bool value) => flag1 = value;

        public IEnumerable<Zrs> GF5b() => FHt.jHD.B2eT<Zrs>(gF5Z());

        /// <summary>
        /// Writes a two-point path: the opening fragment, the stroke attributes, the data-start
        /// fragment, then the start and end points as x, separator, y. Unlike the coordinates in
        /// AppendPathData, these are written unrounded.
        /// </summary>
        public void dF52(Rendering.Stroke pen, double x1, double y1, double x2, double y2)
        {
            svg.Append(fraD.xraI.qESJ(441470));
            AppendStroke(pen);
            svg.Append(fraD.xraI.qESJ(441482));
            svg.Append(string.Concat(fraD.xraI.qESJ(441494), x1.ToString(), fraD.xraI.qESJ(3172), y1.ToString(), fraD.xraI.qESJ(22070)));
            svg.Append(string.Concat(fraD.xraI.qESJ(441504), x2.ToString(), fraD.xraI.qESJ(3172), y2.ToString(), fraD.xraI.qESJ(22070)));
            svg.Append(fraD.xraI.qESJ(441514));
            svg.Append(fraD.xraI.qESJ(441526));
        }

        public void dF52(Rendering.Stroke pen, irxv.srxh start, irxv.srxh end)
        {
            dF52(pen, start.X, start.Y, end.X, end.Y);
        }

        /// <summary>
        /// The first point takes the fragment chosen when i is 0 and every later point takes the
        /// other one, so all points form one connected path. An empty array writes only the
        /// surrounding fragments. A null array throws at points.Length.
        /// </summary>
        public void qF5t(Rendering.Stroke pen, irxv.srxh[] points)
        {
            svg.Append(fraD.xraI.qESJ(441470));
            AppendStroke(pen);
            svg.Append(fraD.xraI.qESJ(441482));
            for (var i = 0; i < points.Length; i++)
            {
                svg.Append(string.Concat(fraD.xraI.qESJ(1512), i == 0 ? fraD.xraI.qESJ(441538) : fraD.xraI.qESJ(271850),
                    fraD.xraI.qESJ(53272), points[i].X.ToString(), fraD.xraI.qESJ(3172), points[i].Y.ToString(), fraD.xraI.qESJ(22070)));
            }
            svg.Append(fraD.xraI.qESJ(441514));
            svg.Append(fraD.xraI.qESJ(441526));
        }

        /// <summary>
        /// The data-start fragment is appended inside AppendPathData. When the path equals
        /// lastPath, that fragment and all segment data are left out, and only the attributes and
        /// the closing fragments are written.
        /// </summary>
        public void yF5q(Rendering.Stroke pen, ShapeGeometry.ShapePath path)
        {
            svg.Append(fraD.xraI.qESJ(441470));
            AppendStroke(pen);
            if (!IsLastPath(path))
            {
                AppendPathData(path.TnaU());
                lastPath = path;
            }
            svg.Append(fraD.xraI.qESJ(441514));
            svg.Append(fraD.xraI.qESJ(441526));
        }

        public void aF5G(Rendering.Stroke pen, List<ShapeGeometry.ShapePath> paths)
        {
        }

        public void rF5z(Rendering.Stroke pen, int x, int y, int width, int height)
        {
            rF5z(pen, (double) x, (double) y, (double) width, (double) height);
        }

        /// <summary>
        /// All four values go into a single fragment divided by the same separator. No data-start
        /// fragment is written, unlike the line and path calls.
        /// </summary>
        public void rF5z(Rendering.Stroke pen, double x, double y, double width, double height)
        {
            svg.Append(fraD.xraI.qESJ(441470));
            AppendStroke(pen);
            svg.Append(string.Concat(fraD.xraI.qESJ(441544), x.ToString(), fraD.xraI.qESJ(3172), y.ToString(), fraD.xraI.qESJ(3172),
                width.ToString(), fraD.xraI.qESJ(3172), height.ToString(), fraD.xraI.qESJ(22070)));
            svg.Append(fraD.xraI.qESJ(441526));
        }

        public void rF5z(Rendering.Stroke pen, Zrs rect)
        {
            rF5z(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Converts the bounding box to a centre and radii. For bounds (10, 20, 40, 30), the centre
        /// is 30, 35 and the radii are 20, 15. Three closing fragments follow.
        /// </summary>
        public void YFQo(PrKP.xrK4 brush, Zrs bounds)
        {
            svg.Append(fraD.xraI.qESJ(441470));
            AppendFill(brush);
            svg.Append(string.Concat(fraD.xraI.qESJ(441554), (bounds.X + bounds.Width / 2d).ToString(), fraD.xraI.qESJ(3172),
                (bounds.Y + bounds.Height / 2d).ToString(), fraD.xraI.qESJ(22070)));
            svg.Append(string.Concat(fraD.xraI.qESJ(441564), (bounds.Width / 2d).ToString(), fraD.xraI.qESJ(3172),
                (bounds.Height / 2d).ToString(), fraD.xraI.qESJ(22070)));
            svg.Append(fraD.xraI.qESJ(441574));
            svg.Append(fraD.xraI.qESJ(441632));
            svg.Append(fraD.xraI.qESJ(441646));
        }

        public bool fF5V() => flag2;

        public void fF55(bool value) => flag2 = value;

        public double gF5Q() => graphicsQuality;

        public void qF5W(double value) => graphicsQuality = value;

        public bool FF5H() => flag3;

        public void AF5X(bool value) => flag3 = value;

        public OrVn.SrVx kF5y() => renderMode;

        public void NF5a(OrVn.SrVx value) => renderMode = value;

        /// <summary>
        /// Works like yF5q but closes with a different fragment. Because lastPath is shared,
        /// stroking and then filling the same path writes the geometry only once, on the first of
        /// the two calls.
        /// </summary>
        public void kFQ9(PrKP.xrK4 brush, ShapeGeometry.ShapePath path)
        {
            svg.Append(fraD.xraI.qESJ(441470));
            AppendFill(brush);
            if (!IsLastPath(path))
            {
                AppendPathData(path.TnaU());
                lastPath = path;
            }
            svg.Append(fraD.xraI.qESJ(441660));
            svg.Append(fraD.xraI.qESJ(441526));
        }

        public void GFQl(PrKP.xrK4 brush, List<ShapeGeometry.ShapePath> paths)
        {
        }

        public void FFQD(PrKP.xrK4 brush, int x, int y, int width, int height)
        {
            FFQD(brush, (double) x, (double) y, (double) width, (double) height);
        }

        /// <summary>
        /// Draws each rectangle on its own through FFQD. An empty argument list writes nothing.
        /// </summary>
        public void cFQL(PrKP.xrK4 brush, params Zrs[] rects)
        {
            foreach (var rect in rects)
            {
                FFQD(brush, rect);
            }
        }

        /// <summary>
        /// Has the same layout as the stroked rectangle in rF5z, but uses fill attributes and a
        /// different leading fragment.
        /// </summary>
        public void FFQD(PrKP.xrK4 brush, double x, double y, double width, double height)
        {
            svg.Append(fraD.xraI.qESJ(441470));
            AppendFill(brush);
            svg.Append(string.Concat(fraD.xraI.qESJ(441672), x.ToString(), fraD.xraI.qESJ(3172), y.ToString(), fraD.xraI.qESJ(3172),
                width.ToString(), fraD.xraI.qESJ(3172), height.ToString(), fraD.xraI.qESJ(22070)));
            svg.Append(fraD.xraI.qESJ(441526));
        }

        public void FFQD(PrKP.xrK4 brush, Zrs rect)
        {
            FFQD(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Always reports Default, and nF5U does not store its argument.
        /// </summary>
        public InterpolationMode YF5k() => InterpolationMode.Default;

        public void nF5U(InterpolationMode value) { }

        public void MFQ1()
        {
            svg.Append(fraD.xraI.qESJ(441682));
        }

        public void MF5f(Jrbh state)
        {
            svg.Append(fraD.xraI.qESJ(441526));
        }

        /// <summary>
        /// Converts degrees to radians before writing. An angle of 90 is written as
        /// 1.5707963267948966.
        /// </summary>
        public void vFQc(double angle)
        {
            svg.Append(fraD.xraI.qESJ(441716) + (Math.PI * angle / 180d).ToString() + fraD.xraI.qESJ(22070));
        }

        /// <summary>
        /// Appends the same opening fragment that the drawing calls use. MF5f appends the matching
        /// closing fragment, so calls to the two pair up in the output.
        /// </summary>
        public Jrbh Save()
        {
            svg.Append(fraD.xraI.qESJ(441470));
            return null;
        }

        public void NFQp(double x, double y)
        {
            svg.Append(string.Concat(fraD.xraI.qESJ(441564), x.ToString(), fraD.xraI.qESJ(3172), y.ToString(), fraD.xraI.qESJ(22070)));
        }

        public void jFQu(irxv.srxh point)
        {
            svg.Append(fraD.xraI.qESJ(441726));
        }

        public void jFQu(double x, double y) => svg.Append(fraD.xraI.qESJ(441726));

        /// <summary>
        /// The null check comes first, so the first path drawn never matches. If lastPath is set
        /// and path is null, calling Equals throws.
        /// </summary>
        private bool IsLastPath(ShapeGeometry.ShapePath path) => lastPath != null && path.Equals(lastPath);

        /// <summary>
        /// The color is chosen by the type of pen.SnaC(). A solid type writes R, lnQH() and B from
        /// pen.Color, and writes alpha as A/255, so 128 becomes 0.5019607843137255. A gradient goes
        /// through FormatGradient. Any other type writes no color attribute, but the width is
        /// always written.
        /// </summary>
        private void AppendStroke(Rendering.Stroke pen)
        {
            if (pen.SnaC() is FrKM.ErKs)
            {
                svg.Append(string.Concat(fraD.xraI.qESJ(441752), pen.Color.R.ToString(), fraD.xraI.qESJ(3172),
                    pen.Color.lnQH().ToString(), fraD.xraI.qESJ(3172), pen.Color.B.ToString(), fraD.xraI.qESJ(3172),
                    (pen.Color.A / 255d).ToString(), fraD.xraI.qESJ(441774)));
            }
            else if (pen.SnaC() is crKZ.LinearGradient gradient)
            {
                svg.Append(fraD.xraI.qESJ(441784) + FormatGradient(gradient) + fraD.xraI.qESJ(22070));
            }

            svg.Append(fraD.xraI.qESJ(441794) + pen.Width.ToString() + fraD.xraI.qESJ(22070));
            // The extra fragment is added only for even widths such as 2 or 4. A width of 3 leaves
            // a remainder of 1 and 1.5 leaves 1.5, so neither gets it.
            if (pen.Width % 2d == 0d)
                svg.Append(fraD.xraI.qESJ(441804));
        }

        /// <summary>
        /// Works like AppendStroke but reads the color from the brush itself and writes no width.
        /// </summary>
        private void AppendFill(PrKP.xrK4 brush)
        {
            if (brush is FrKM.ErKs solid)
            {
                svg.Append(string.Concat(fraD.xraI.qESJ(441834), solid.Color.R.ToString(), fraD.xraI.qESJ(3172),
                    solid.Color.lnQH().ToString(), fraD.xraI.qESJ(3172), solid.Color.B.ToString(), fraD.xraI.qESJ(3172),
                    (solid.Color.A / 255d).ToString(), fraD.xraI.qESJ(441774)));
            }
            else if (brush is crKZ.LinearGradient gradient)
            {
                svg.Append(fraD.xraI.qESJ(441856) + FormatGradient(gradient) + fraD.xraI.qESJ(22070));
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the gradient is not a prK0.brKQ. The centre and
        /// focus are rounded to two decimals, away from zero, so 0.125 becomes 0.13. string.Format
        /// applies the current culture.
        /// </summary>
        private static string FormatGradient(object brush)
        {
            var gradient = (prK0.brKQ) brush;
            var centerX = gradient.Center().X;
            var centerY = gradient.Center().Y;
            var focusX = gradient.fnUP().X;
            var focusY = gradient.fnUP().Y;

            var result = string.Format(fraD.xraI.qESJ(441866),
                global::MathUtilities.MathExtensions.Round(centerX, 2, MidpointRounding.AwayFromZero),
                global::MathUtilities.MathExtensions.Round(centerY, 2, MidpointRounding.AwayFromZero),
                global::MathUtilities.MathExtensions.Round(focusX, 2, MidpointRounding.AwayFromZero),
                global::MathUtilities.MathExtensions.Round(focusY, 2, MidpointRounding.AwayFromZero));
            // Appends one formatted entry per stop, holding its gnNW() value, its R, lnQH() and B
            // values, and its alpha divided by 255.
            foreach (var stop in gradient.OnUa())
            {
                result = result + string.Format(fraD.xraI.qESJ(441912), stop.gnNW(), stop.Color.R,
                    stop.Color.lnQH(), stop.Color.B, stop.Color.A / 255d);
            }

            return result;
        }

        /// <summary>
        /// isFirst is true only for the first segment, whatever its type. Only a Line in that
        /// position writes its own start point, and only an Arc in that position uses the
        /// first-point fragment. A Line that follows a Close, an Ellipse or an arc therefore writes
        /// just its end point. Segment types not listed here write nothing.
        /// </summary>
        private void AppendPathData(IEnumerable<ShapeGeometry.ShapePath.PathSegment> segments)
        {
            svg.Append(fraD.xraI.qESJ(441482));
            var isFirst = true;
            foreach (var segment in segments)
            {
                switch (segment.PathType)
                {
                    case PathDataType.Arc:
                        var arc = (ShapeGeometry.ShapePath.ArcSegment) segment;
                        AppendArc(arc.X, arc.Y, arc.Width, arc.Height, arc.mI7M(), arc.mI7M() + arc.jI7H(), isFirst);
                        break;
                    case PathDataType.Close:
                        svg.Append(fraD.xraI.qESJ(441978));
                        break;
                    case PathDataType.Ellipse:
                        var ellipse = (ShapeGeometry.ShapePath.EllipseSegment) segment;
                        // An Ellipse segment is written as a complete element of its own, with
                        // opening and closing fragments, in the middle of the path data. It uses
                        // the same centre and radius arithmetic as YFQo.
                        svg.Append(fraD.xraI.qESJ(441470));
                        svg.Append(string.Concat(fraD.xraI.qESJ(441554), (ellipse.X + ellipse.Width / 2d).ToString(), fraD.xraI.qESJ(3172),
                            (ellipse.Y + ellipse.Height / 2d).ToString(), fraD.xraI.qESJ(22070)));
                        svg.Append(string.Concat(fraD.xraI.qESJ(441564), (ellipse.Width / 2d).ToString(), fraD.xraI.qESJ(3172),
                            (ellipse.Height / 2d).ToString(), fraD.xraI.qESJ(22070)));
                        svg.Append(fraD.xraI.qESJ(441574));
                        svg.Append(fraD.xraI.qESJ(441526));
                        break;
                    case PathDataType.Line:
                        var line = (ShapeGeometry.ShapePath.LineSegment) segment;
                        // Line coordinates are rounded to two decimals, away from zero, so 3.125
                        // becomes 3.13.
                        if (isFirst)
                        {
                            svg.Append(string.Concat(fraD.xraI.qESJ(441494),
                                global::MathUtilities.MathExtensions.Round(line.Start.X, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(3172),
                                global::MathUtilities.MathExtensions.Round(line.Start.Y, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(22070)));
                        }
                        svg.Append(string.Concat(fraD.xraI.qESJ(441504),
                            global::MathUtilities.MathExtensions.Round(line.End.X, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(3172),
                            global::MathUtilities.MathExtensions.Round(line.End.Y, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(22070)));
                        break;
                }

                // Cleared after any segment, including unhandled types, so only the first segment
                // counts as first.
                if (isFirst)
                    isFirst = false;
            }
        }

        /// <summary>
        /// Angles are in degrees. A sweep from 0 to 90 gives 3 pieces of 30 degrees each. A sweep
        /// from 0 to 100 gives ceiling(3.33) = 4 pieces of 25 degrees each.
        /// </summary>
        private void AppendArc(double x, double y, double width, double height, double startAngle, double endAngle, bool isFirst)
        {
            var segmentCount = (int) Math.Ceiling((endAngle - startAngle) / 30d);
            // A zero or negative sweep gives a ceiling of 0 or less, so the count is raised to 1.
            // A negative sweep is then drawn as one piece running backward.
            if (segmentCount < 1)
                segmentCount = 1;
            var sweep = (endAngle - startAngle) / segmentCount;
            var radiusX = width / 2d;
            var radiusY = height / 2d;
            var centerX = x + radiusX;
            var centerY = y + radiusY;

            for (var i = 0; i < segmentCount; i++)
            {
                var start = Math.PI / 180d * (startAngle + i * sweep);
                var end = start + Math.PI / 180d * sweep;
                var startCos = Math.Cos(start);
                var startSin = Math.Sin(start);
                var endCos = Math.Cos(end);
                var endSin = Math.Sin(end);
                // halfSweep is half the piece angle in radians, so 30 degrees gives π/12. The
                // control point lies on the bisector at 1/cos(halfSweep) from the centre, which is
                // about 1.0353 for 30 degrees. That is where the tangents at the two ends meet on
                // the unit circle, before the radii scale it.
                var halfSweep = Math.PI * sweep / 360d;
                var controlScale = Math.Abs(1d / Math.Cos(halfSweep));
                var controlCos = controlScale * Math.Cos(start + halfSweep);
                var controlSin = controlScale * Math.Sin(start + halfSweep);

                // Each piece writes its own start point. Only the first piece of an arc that opens
                // the path uses the first-point fragment, which is the same choice qF5t makes for
                // its points.
                svg.Append(string.Concat(fraD.xraI.qESJ(1512),
                    !isFirst || i != 0 ? fraD.xraI.qESJ(271850) : fraD.xraI.qESJ(441538),
                    fraD.xraI.qESJ(53272),
                    global::MathUtilities.MathExtensions.Round(startCos * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(3172),
                    global::MathUtilities.MathExtensions.Round(startSin * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(22070)));
                // Writes one control point and then the end point, each rounded to two decimals.
                svg.Append(string.Concat(fraD.xraI.qESJ(441990),
                    global::MathUtilities.MathExtensions.Round(controlCos * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(3172),
                    global::MathUtilities.MathExtensions.Round(controlSin * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(3172),
                    global::MathUtilities.MathExtensions.Round(endCos * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(3172),
                    global::MathUtilities.MathExtensions.Round(endSin * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString(), fraD.xraI.qESJ(22070)));
            }
        }
    }
}
