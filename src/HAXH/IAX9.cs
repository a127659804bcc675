/*
 * Builds SVG-style markup as text: each drawing call appends a fragment to one StringBuilder in
 * call order, and MAXT returns everything written so far. The constructor writes the header. Most
 * shape methods then append " <path", a stroke or fill description from AppendStroke or
 * AppendFill, and the geometry. Path outlines go through AppendPathData, which writes lines
 * directly and splits arcs into pieces of at most 30 degrees in AppendArc. The lastPath field is
 * shared by the path-drawing methods, so a path equal to the previous one has its data skipped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Platform.Drawing;
using AxGraphics = xAkU.PAk1;
using ISvgSource = ttR.INativeWrapper;
using AxPath = AAfl.ShapePath;
using PathSegment = AAfl.ShapePath.PathSegment;
using LineSegment = AAfl.ShapePath.LineSegment;
using ArcSegment = AAfl.ShapePath.ArcSegment;
using EllipseSegment = AAfl.ShapePath.EllipseSegment;
using AxTextStyle = yAZN.mAZg;
using AxPen = AxShape.AxLinePen;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxRect = global::Geometry.Rect;
using AxBrush = uABq.BrushBase;
using AxSolidBrush = oABs.ColorBrush;
using AxGradientBrush = VABn.hABv;
using AxGradient = PAB3.ShapeBrush;
using NumberRounding = global::Utilities.Numerics.NumericExtensions;
using Sequences = eVaz.mVap;

namespace HAXH
{
    public partial class IAX9 : AxGraphics, ISvgSource,
        IDisposable
    {
        /// <summary>
        /// The only output buffer. Calls only append to it and nothing is ever removed, so the
        /// output order is exactly the call order.
        /// </summary>
        private readonly StringBuilder svg;
        /// <summary>
        /// Holds the last path whose data nFgu or QFgk wrote. It is null until the first such call
        /// and is compared with Equals to skip repeating the same geometry.
        /// </summary>
        private AxPath lastPath;
        private readonly double width;
        private readonly double height;
        private bool smoothing;
        private bool snapping;
        /// <summary>
        /// Starts at 1 because the constructor calls aFgQ before anything else.
        /// </summary>
        private double scale;
        private bool highQuality;
        private AxTextStyle textStyle;

        public IAX9(double width, double height, string widthText)
        {
            aFgQ(1d);
            // 4000 characters is only the starting capacity; the builder grows as needed.
            svg = new StringBuilder(4000);
            this.width = width;
            this.height = height;
            lastPath = null;
            // widthText goes in verbatim. The height attribute joins width+6 and height+6 with a
            // comma, so 100 by 50 gives "106,56", formatted by double.ToString in the current
            // culture.
            svg.Append("<svg width=\"" + widthText + "\" height=\"" + (width + 6).ToString() + "," +
                       (height + 6).ToString() + "");
        }

        public void Dispose()
        {
            // Dispose routes through Close, so a using block and an explicit Close end the same
            // way.
            Close();
        }

        public void Close()
        {
        }

        public string MAXT()
        {
            // Reading the text does not reset the buffer, so repeated calls return growing
            // prefixes of the same output.
            return svg.ToString();
        }

        public bool LFgG()
        {
            return smoothing;
        }

        public void pFgE(bool value)
        {
            smoothing = value;
        }

        public IEnumerable<AxRect> KFgb()
        {
            return Sequences.yVDZ<AxRect>(dFgj());
        }

        public void GFgX(AxPen pen, double x1, double y1, double x2, double y2)
        {
            // Coordinates are written unrounded, unlike AppendPathData. For example, (0,0) to
            // (10,5) gives " M 0,0 L 10,5".
            svg.Append(" <path");
            AppendStroke(pen);
            svg.Append(" d=\"");
            svg.Append(" M " + x1.ToString() + "," + y1.ToString() + "");
            svg.Append(" L " + x2.ToString() + "," + y2.ToString() + "");
            svg.Append("\"");
            svg.Append("/>");
        }

        public void GFgX(AxPen pen, AxPoint start, AxPoint end)
        {
            GFgX(pen, start.X, start.Y, end.X, end.Y);
        }

        public void DFgZ(AxPen pen, AxPoint[] points)
        {
            svg.Append(" <path");
            AppendStroke(pen);
            svg.Append(" d=\"");
            // Points are joined by single spaces, with no space before the first and no M or L
            // commands. An empty array leaves the d attribute empty.
            for (int c = 0; c < points.Length; c++)
            {
                svg.Append("" + (c == 0 ? "" : " ") + "" + points[c].X.ToString() + "," + points[c].Y.ToString() + "");
            }

            svg.Append("\"");
            svg.Append("/>");
        }

        public void nFgu(AxPen pen, AxPath path)
        {
            svg.Append(" <path");
            AppendStroke(pen);
            // Data is written, and lastPath updated, only when this path differs from the previous
            // one.
            if (!IsLastPath(path))
            {
                AppendPathData(path.tAvu());
                lastPath = path;
            }

            // The closing quote is appended even when the data was skipped.
            svg.Append("\"");
            svg.Append("/>");
        }

        public void CFgS(AxPen pen, List<AxPath> paths)
        {
        }

        public void tFgK(AxPen pen, int x, int y, int w, int h)
        {
            // The int values are widened to double, so both overloads produce the same text.
            tFgK(pen, (double)x, (double)y, (double)w, (double)h);
        }

        public void tFgK(AxPen pen, double x, double y, double w, double h)
        {
            svg.Append(" <path");
            AppendStroke(pen);
            svg.Append(" <rect x=\"" + x.ToString() + "," + y.ToString() + "," + w.ToString() + "," + h.ToString() + "");
            svg.Append("/>");
        }

        public void tFgK(AxPen pen, AxRect rect)
        {
            tFgK(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void LFgl(AxBrush brush, AxRect rect)
        {
            svg.Append(" <path");
            AppendFill(brush);
            // The rectangle centre and half extents are derived here. For example, a rect at
            // (10,20) of size 40×30 gives centre 30,35 and halves 20,15.
            svg.Append(" x1=\"" + (rect.X + rect.Width / 2d).ToString() + "," +
                       (rect.Y + rect.Height / 2d).ToString() + "");
            svg.Append(" translate(" + (rect.Width / 2d).ToString() + "," + (rect.Height / 2d).ToString() + "");
            svg.Append("");
            svg.Append("");
            svg.Append("\"/>");
        }

        public bool AFgm()
        {
            return snapping;
        }

        public void JFgh(bool value)
        {
            snapping = value;
        }

        public double mFgo()
        {
            return scale;
        }

        public void aFgQ(double value)
        {
            scale = value;
        }

        public bool nFgf()
        {
            return highQuality;
        }

        public void vFgv(bool value)
        {
            highQuality = value;
        }

        public AxTextStyle zFgn()
        {
            return textStyle;
        }

        public void uFge(AxTextStyle value)
        {
            textStyle = value;
        }

        /// <summary>
        /// Follows the same lastPath rule as nFgu, but with a fill description instead of a stroke.
        /// </summary>
        public void QFgk(AxBrush brush, AxPath path)
        {
            svg.Append(" <path");
            AppendFill(brush);
            if (!IsLastPath(path))
            {
                AppendPathData(path.tAvu());
                lastPath = path;
            }

            svg.Append("\"");
            svg.Append("/>");
        }

        public void YFga(AxBrush brush, List<AxPath> paths)
        {
        }

        public void aFg7(AxBrush brush, int x, int y, int w, int h)
        {
            aFg7(brush, (double)x, (double)y, (double)w, (double)h);
        }

        public void fFgD(AxBrush brush, params AxRect[] rects)
        {
            foreach (AxRect rect in rects)
            {
                // Each rectangle goes through the AxRect overload of aFg7 in array order. An empty
                // array appends nothing.
                aFg7(brush, rect);
            }
        }

        public void aFg7(AxBrush brush, double x, double y, double w, double h)
        {
            svg.Append(" <path");
            AppendFill(brush);
            // x, y, w and h are joined by commas, unrounded.
            svg.Append("<ellipse cx=\"" + x.ToString() + "," + y.ToString() + "," + w.ToString() + "," + h.ToString() + "");
            svg.Append("/>");
        }

        public void aFg7(AxBrush brush, AxRect rect)
        {
            aFg7(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public InterpolationMode AFgY()
        {
            // Always reports Default, whatever was passed to cFg3.
            return InterpolationMode.Default;
        }

        public void cFg3(InterpolationMode mode)
        {
        }

        public void hFgC()
        {
            svg.Append("</clipPath>");
        }

        public void XFg0(xAkA.tAkO state)
        {
            svg.Append("/>");
        }

        public void gFgR(double angle)
        {
            // The angle is converted from degrees to radians before writing, so 90 becomes about
            // 1.5708.
            svg.Append(" transform=\"rotate(" + (3.141592653589793 * angle / 180).ToString() + "");
        }

        public xAkA.tAkO Save()
        {
            // Save appends " <path" and returns null. XFg0 appends "/>" without reading its
            // argument, so the text from the two calls pairs up.
            svg.Append(" <path");
            return null;
        }

        public void DFg6(double x, double y)
        {
            svg.Append(" translate(" + x.ToString() + "," + y.ToString() + "");
        }

        public void jFgP(AxPoint point)
        {
            // Both overloads append only " L ". The coordinates passed in are not written.
            svg.Append(" L ");
        }

        public void jFgP(double x, double y)
        {
            svg.Append(" L ");
        }

        private bool IsLastPath(AxPath path)
        {
            // With no previous path there is nothing to compare, so the first path's data is
            // always written.
            if (lastPath == null)
            {
                return false;
            }

            // The result depends on the Equals implementation of the path type.
            return path.Equals(lastPath);
        }

        private void AppendStroke(AxPen pen)
        {
            // The runtime type of the pen's brush object selects which colour form is written.
            object brush = pen.qAnO();
            if (brush is AxSolidBrush)
            {
                // The alpha channel is scaled from 0–255 to 0–1, so A=255 gives 1 and A=128 gives
                // about 0.50196.
                svg.Append("" + pen.Color.R.ToString() + "," + pen.Color.NAYn().ToString() + "," +
                           pen.Color.B.ToString() + "," + (pen.Color.A / 255d).ToString() + "");
            }
            else if (brush is AxGradientBrush)
            {
                svg.Append("" + GradientDefinition(brush) + "");
            }

            // The width is appended whatever the brush type. If the brush is neither solid nor
            // gradient, only the width is written.
            svg.Append("" + pen.Width.ToString() + "");
            // This branch matches whole even widths such as 2 or 4, but not 1.5 or 3.
            if (pen.Width % 2d == 0d)
            {
                svg.Append("");
            }
        }

        private void AppendFill(AxBrush brush)
        {
            // A solid brush returns early, so the gradient test runs only for other brushes. A
            // brush of neither kind appends nothing.
            AxSolidBrush solid = brush as AxSolidBrush;
            if (solid != null)
            {
                svg.Append("" + solid.Color.R.ToString() + "," + solid.Color.NAYn().ToString() + "," +
                           solid.Color.B.ToString() + "," + (solid.Color.A / 255d).ToString() + "");
                return;
            }

            if (brush is AxGradientBrush)
            {
                svg.Append("" + GradientDefinition(brush) + "");
            }
        }

        private static string GradientDefinition(object gradient)
        {
            // This direct cast throws InvalidCastException if the object is not an AxGradient.
            AxGradient shape = (AxGradient)gradient;
            AxPoint center = shape.Center();
            AxPoint focus = shape.SecondPoint();
            // Coordinates are rounded to two decimals with midpoints away from zero, so 3.125
            // becomes 3.13 and -3.125 becomes -3.13.
            string definition = string.Format("",
                NumberRounding.Round(center.X, 2, MidpointRounding.AwayFromZero),
                NumberRounding.Round(center.Y, 2, MidpointRounding.AwayFromZero),
                NumberRounding.Round(focus.X, 2, MidpointRounding.AwayFromZero),
                NumberRounding.Round(focus.Y, 2, MidpointRounding.AwayFromZero));
            // One fragment per stop is concatenated, in the order GetElements yields them.
            foreach (var stop in shape.GetElements())
            {
                definition += string.Format("", stop.yAl2(), stop.Color.R, stop.Color.NAYn(), stop.Color.B,
                    stop.Color.A / 255d);
            }

            return definition;
        }

        private void AppendPathData(IEnumerable<PathSegment> segments)
        {
            svg.Append(" d=\"");
            // This flag is true only for the first segment and is cleared after every segment of
            // any type. As a result, only a leading line writes an M, and only a leading arc loses
            // its first separator.
            bool first = true;
            foreach (PathSegment segment in segments)
            {
                switch (segment.PathType)
                {
                    case PathDataType.Arc:
                        ArcSegment arc = (ArcSegment)segment;
                        // The end angle is fqrK() plus cqra(), both passed on in degrees.
                        AppendArc(arc.X, arc.Y, arc.Width, arc.Height, arc.fqrK(), arc.fqrK() + arc.cqra(), first);
                        break;
                    case PathDataType.Close:
                        svg.Append(" Z");
                        break;
                    case PathDataType.Ellipse:
                        EllipseSegment ellipse = (EllipseSegment)segment;
                        // An ellipse segment writes a nested element fragment inside the d
                        // attribute text.
                        svg.Append(" <path");
                        svg.Append(" x1=\"" + (ellipse.X + ellipse.Width / 2d).ToString() + "," +
                                   (ellipse.Y + ellipse.Height / 2d).ToString() + "");
                        svg.Append(" translate(" + (ellipse.Width / 2d).ToString() + "," +
                                   (ellipse.Height / 2d).ToString() + "");
                        svg.Append("");
                        svg.Append("/>");
                        break;
                    case PathDataType.Line:
                        LineSegment line = (LineSegment)segment;
                        // Later lines get no M and continue from wherever the previous segment
                        // ended.
                        if (first)
                        {
                            svg.Append(" M " +
                                       NumberRounding.Round(line.Start.X, 2, MidpointRounding.AwayFromZero).ToString() + "," +
                                       NumberRounding.Round(line.Start.Y, 2, MidpointRounding.AwayFromZero).ToString() + "");
                        }

                        svg.Append(" L " +
                                   NumberRounding.Round(line.End.X, 2, MidpointRounding.AwayFromZero).ToString() + "," +
                                   NumberRounding.Round(line.End.Y, 2, MidpointRounding.AwayFromZero).ToString() + "");
                        break;
                }

                first = false;
            }
        }

        private void AppendArc(double x, double y, double w, double h, double startAngle, double endAngle, bool first)
        {
            // Each piece spans at most 30 degrees. From 0 to 90 this gives 3 pieces of 30. From 0
            // to 100 it gives ceil(3.33)=4 pieces of 25.
            int count = (int)Math.Ceiling((endAngle - startAngle) / 30d);
            // A zero or negative span makes Ceiling return 0 or less. Forcing 1 keeps the division
            // below defined, and the single piece carries the whole span.
            if (count < 1)
            {
                count = 1;
            }

            double sweep = (endAngle - startAngle) / count;
            double radiusX = w / 2d;
            double radiusY = h / 2d;
            // The arc is given by its bounding box, so the centre is the top-left corner plus the
            // radii.
            double centerX = x + radiusX;
            double centerY = y + radiusY;
            for (int i = 0; i < count; i++)
            {
                // Angles are converted from degrees to radians. Piece i starts i sweeps after
                // startAngle.
                double start = 0.017453292519943295 * (startAngle + i * sweep);
                double end = start + 0.017453292519943295 * sweep;
                double cosStart = Math.Cos(start);
                double sinStart = Math.Sin(start);
                double cosEnd = Math.Cos(end);
                double sinEnd = Math.Sin(end);
                // This is half of one piece's sweep, in radians (π·sweep/360).
                double halfSweep = 3.141592653589793 * sweep / 360d;
                // 1/cos(half) is the distance from the centre of a unit circle to where the
                // tangents at the piece's two ends meet, at angle start+half. For a 30-degree
                // piece it is about 1.0353.
                double factor = Math.Abs(1d / Math.Cos(halfSweep));
                double controlX = factor * Math.Cos(start + halfSweep);
                double controlY = factor * Math.Sin(start + halfSweep);

                // This writes the piece's start point. The leading space is dropped only for the
                // first piece of a leading arc segment.
                svg.Append("" + (first && i == 0 ? "" : " ") + "" +
                           NumberRounding.Round(cosStart * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString() + "," +
                           NumberRounding.Round(sinStart * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString() + "");
                // This writes the control point and then the end point, scaled by the radii,
                // shifted to the centre and rounded to two decimals.
                svg.Append("" +
                           NumberRounding.Round(controlX * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString() + "," +
                           NumberRounding.Round(controlY * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString() + "," +
                           NumberRounding.Round(cosEnd * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString() + "," +
                           NumberRounding.Round(sinEnd * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString() + "");
            }
        }
    }
}
