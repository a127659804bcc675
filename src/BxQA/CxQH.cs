/*
 * Builds up a text script in a StringBuilder as a drawing surface, and YmY7 returns the text. The
 * constructor writes a header first, using the name and the size padded by 6. Each draw or fill
 * call then appends text fragments looked up by number through wxDc.FxDB.bJku. Style comes from
 * AppendStroke or AppendFill, then the call's geometry. _currentPath remembers the last path whose
 * segments were written, so drawing the same path again appends only the new style. Numbers go in
 * through double.ToString() or string.Format, which use the current culture's number format.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BxQA {
    public partial class CxQH : Ix7j.jx7C, ttR.INativeWrapper, System.IDisposable {
        /// <summary>
        /// Starts with room for 4000 characters and grows as calls append. Text is only ever added,
        /// never removed.
        /// </summary>
        private readonly StringBuilder _script;
        /// <summary>
        /// Last path written by AppendPathData, compared with Equals in IsCurrentPath. It stays
        /// null until the first path stroke or fill.
        /// </summary>
        private rxAc.PathData _currentPath;
        private readonly double _width;
        private readonly double _height;
        private bool _firstOption;
        private bool _secondOption;
        private double _scaleFactor;
        private bool _thirdOption;
        private ColorTransforms.ImageColorTransform _context;

        public CxQH(double width, double height, string name) {
            VxDz.txDm.oWct5B();
            CCye(1d);
            _script = new StringBuilder(4000);
            _width = width;
            _height = height;
            _currentPath = null;
            // Header size is padded by 6 on each axis. For example, width 100 and height 50 are
            // written as 106 and 56.
            _script.Append(wxDc.FxDB.bJku(441492) + name + wxDc.FxDB.bJku(441524) + (width + 6d).ToString() + wxDc.FxDB.bJku(3172) + (height + 6d).ToString() + wxDc.FxDB.bJku(22070));
        }

        public void Dispose() { Close(); }
        public void Close() { }
        /// <summary>
        /// Returns everything appended so far without clearing it, so repeated calls give growing
        /// text.
        /// </summary>
        public string YmY7() { return _script.ToString(); }

        public bool sCyU() { return _firstOption; }

        public void rCyS(bool value) { _firstOption = value; }

        public IEnumerable<gxqi.Qxqy> FCyP() { return Wgh.zgc.WTqS<gxqi.Qxqy>(dCyR()); }

        /// <summary>
        /// Same bracket as the other drawing calls: fragment 441548 (also appended by Save), style,
        /// body, then 441604 (also appended by kCyG). The start point uses fragment 441572 and the
        /// end point uses 441582.
        /// </summary>
        public void oCyy(global::Strokes.StrokePen pen, double x1, double y1, double x2, double y2) {
            _script.Append(wxDc.FxDB.bJku(441548));
            AppendStroke(pen);
            _script.Append(wxDc.FxDB.bJku(441560));
            _script.Append(wxDc.FxDB.bJku(441572) + x1.ToString() + wxDc.FxDB.bJku(3172) + y1.ToString() + wxDc.FxDB.bJku(22070));
            _script.Append(wxDc.FxDB.bJku(441582) + x2.ToString() + wxDc.FxDB.bJku(3172) + y2.ToString() + wxDc.FxDB.bJku(22070));
            _script.Append(wxDc.FxDB.bJku(441592));
            _script.Append(wxDc.FxDB.bJku(441604));
        }

        public void oCyy(global::Strokes.StrokePen pen, global::Geometry.Vector2D start, global::Geometry.Vector2D end) {
            oCyy(pen, start.X, start.Y, end.X, end.Y);
        }

        /// <summary>
        /// Only index 0 takes fragment 441616; every later point takes 272200. An empty array still
        /// appends the bracket, style and the 441560 and 441592 fragments.
        /// </summary>
        public void ICyx(global::Strokes.StrokePen pen, global::Geometry.Vector2D[] points) {
            _script.Append(wxDc.FxDB.bJku(441548));
            AppendStroke(pen);
            _script.Append(wxDc.FxDB.bJku(441560));
            int index = 0;
            while (index < points.Length) {
                _script.Append(wxDc.FxDB.bJku(1512) + (index == 0 ? wxDc.FxDB.bJku(441616) : wxDc.FxDB.bJku(272200)) + wxDc.FxDB.bJku(53636) + points[index].X.ToString() + wxDc.FxDB.bJku(3172) + points[index].Y.ToString() + wxDc.FxDB.bJku(22070));
                index++;
            }
            _script.Append(wxDc.FxDB.bJku(441592));
            _script.Append(wxDc.FxDB.bJku(441604));
        }

        /// <summary>
        /// If path Equals the cached path, no geometry is appended, and the output relies on the
        /// segments written by an earlier call. Otherwise the path's segments are written and the
        /// path becomes the new cache entry.
        /// </summary>
        public void tCyd(global::Strokes.StrokePen pen, rxAc.PathData path) {
            _script.Append(wxDc.FxDB.bJku(441548));
            AppendStroke(pen);
            if (!IsCurrentPath(path)) {
                AppendPathData(path.qmNR());
                _currentPath = path;
            }
            _script.Append(wxDc.FxDB.bJku(441592));
            _script.Append(wxDc.FxDB.bJku(441604));
        }

        public void hCyh(global::Strokes.StrokePen pen, List<rxAc.PathData> paths) { }

        public void JCyH(global::Strokes.StrokePen pen, int x, int y, int width, int height) {
            JCyH(pen, (double)x, (double)y, (double)width, (double)height);
        }

        /// <summary>
        /// A rectangle is one fragment holding x, y, width and height, with no separate path
        /// fragments.
        /// </summary>
        public void JCyH(global::Strokes.StrokePen pen, double x, double y, double width, double height) {
            _script.Append(wxDc.FxDB.bJku(441548));
            AppendStroke(pen);
            _script.Append(wxDc.FxDB.bJku(441622) + x.ToString() + wxDc.FxDB.bJku(3172) + y.ToString() + wxDc.FxDB.bJku(3172) + width.ToString() + wxDc.FxDB.bJku(3172) + height.ToString() + wxDc.FxDB.bJku(22070));
            _script.Append(wxDc.FxDB.bJku(441604));
        }

        public void JCyH(global::Strokes.StrokePen pen, gxqi.Qxqy rect) {
            JCyH(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Writes the center, then the radii through the same fragment LCxJ uses for scaling. For
        /// bounds (10, 20, 40, 30), the center is 30, 35 and the radii are 20, 15. This call ends
        /// with fragment 441724 rather than 441604.
        /// </summary>
        public void uCyb(yxAb.GxAR fill, gxqi.Qxqy bounds) {
            _script.Append(wxDc.FxDB.bJku(441548));
            AppendFill(fill);
            _script.Append(wxDc.FxDB.bJku(441632) + (bounds.X + bounds.Width / 2d).ToString() + wxDc.FxDB.bJku(3172) + (bounds.Y + bounds.Height / 2d).ToString() + wxDc.FxDB.bJku(22070));
            _script.Append(wxDc.FxDB.bJku(441642) + (bounds.Width / 2d).ToString() + wxDc.FxDB.bJku(3172) + (bounds.Height / 2d).ToString() + wxDc.FxDB.bJku(22070));
            _script.Append(wxDc.FxDB.bJku(441652));
            _script.Append(wxDc.FxDB.bJku(441710));
            _script.Append(wxDc.FxDB.bJku(441724));
        }

        public bool iCya() { return _secondOption; }

        public void qCyY(bool value) { _secondOption = value; }

        public double qCyi() { return _scaleFactor; }

        public void CCye(double value) { _scaleFactor = value; }

        public bool jCyn() { return _thirdOption; }

        public void qCyt(bool value) { _thirdOption = value; }

        public ColorTransforms.ImageColorTransform bCyl() { return _context; }

        public void bCy1(ColorTransforms.ImageColorTransform value) { _context = value; }

        /// <summary>
        /// Uses the same path cache as tCyd, so a stroke followed by a fill of an equal path writes
        /// its segments once. It ends with 441738 where stroking uses 441592.
        /// </summary>
        public void gCy3(yxAb.GxAR fill, rxAc.PathData path) {
            _script.Append(wxDc.FxDB.bJku(441548));
            AppendFill(fill);
            if (!IsCurrentPath(path)) {
                AppendPathData(path.qmNR());
                _currentPath = path;
            }
            _script.Append(wxDc.FxDB.bJku(441738));
            _script.Append(wxDc.FxDB.bJku(441604));
        }

        public void tCyO(yxAb.GxAR fill, List<rxAc.PathData> paths) { }
        public void tCym(yxAb.GxAR fill, int x, int y, int width, int height) {
            tCym(fill, (double)x, (double)y, (double)width, (double)height);
        }

        /// <summary>
        /// Each rectangle gets its own bracketed fill; an empty array appends nothing.
        /// </summary>
        public void zCy8(yxAb.GxAR fill, params gxqi.Qxqy[] rects) {
            for (int i = 0; i < rects.Length; i++)
                tCym(fill, rects[i]);
        }

        /// <summary>
        /// Same shape as the stroked rectangle, but with fill style and fragment 441750.
        /// </summary>
        public void tCym(yxAb.GxAR fill, double x, double y, double width, double height) {
            _script.Append(wxDc.FxDB.bJku(441548));
            AppendFill(fill);
            _script.Append(wxDc.FxDB.bJku(441750) + x.ToString() + wxDc.FxDB.bJku(3172) + y.ToString() + wxDc.FxDB.bJku(3172) + width.ToString() + wxDc.FxDB.bJku(3172) + height.ToString() + wxDc.FxDB.bJku(22070));
            _script.Append(wxDc.FxDB.bJku(441604));
        }

        public void tCym(yxAb.GxAR fill, gxqi.Qxqy rect) {
            tCym(fill, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Returns InterpolationMode.Default whatever PCys was given.
        /// </summary>
        public Quaratia.Platform.Drawing.InterpolationMode rCy4() { return Quaratia.Platform.Drawing.InterpolationMode.Default; }

        public void PCys(Quaratia.Platform.Drawing.InterpolationMode mode) { }

        public void jCyk() { _script.Append(wxDc.FxDB.bJku(441760)); }
        public void kCyG(Qx74.Nx7L state) { _script.Append(wxDc.FxDB.bJku(441604)); }
        /// <summary>
        /// Turns degrees into radians before writing; for example, 90 becomes about 1.5708.
        /// </summary>
        public void MCyz(double degrees) { _script.Append(wxDc.FxDB.bJku(441794) + (3.141592653589793 * degrees / 180d).ToString() + wxDc.FxDB.bJku(22070)); }
        /// <summary>
        /// Appends the same opening fragment that every drawing call starts with, and returns null.
        /// </summary>
        public Qx74.Nx7L Save() { _script.Append(wxDc.FxDB.bJku(441548)); return null; }
        public void LCxJ(double scaleX, double scaleY) { _script.Append(wxDc.FxDB.bJku(441642) + scaleX.ToString() + wxDc.FxDB.bJku(3172) + scaleY.ToString() + wxDc.FxDB.bJku(22070)); }
        public void BCxN(global::Geometry.Vector2D offset) { _script.Append(wxDc.FxDB.bJku(441804)); }
        public void BCxN(double offsetX, double offsetY) { _script.Append(wxDc.FxDB.bJku(441804)); }

        /// <summary>
        /// The null check keeps Equals from being called before any path has been cached.
        /// </summary>
        private bool IsCurrentPath(rxAc.PathData path) { return _currentPath != null && path.Equals(_currentPath); }

        /// <summary>
        /// A solid brush (bxAi.MxAy) writes the color as R, OmoQ(), B and alpha scaled from 0–255
        /// to 0–1, so A 255 gives 1 and A 0 gives 0. A gxAW.VxAD brush goes through FormatGradient,
        /// and any other brush writes no color. Width is always written. A width that divides
        /// evenly by 2 (0, 2, 4, but not 1 or 1.5) adds fragment 441882.
        /// </summary>
        private void AppendStroke(global::Strokes.StrokePen pen) {
            if (pen.GmNH() is bxAi.MxAy)
                _script.Append(wxDc.FxDB.bJku(441830) + pen.Color.R.ToString() + wxDc.FxDB.bJku(3172) + pen.Color.OmoQ().ToString() + wxDc.FxDB.bJku(3172) + pen.Color.B.ToString() + wxDc.FxDB.bJku(3172) + (pen.Color.A / 255d).ToString() + wxDc.FxDB.bJku(441852));
            else if (pen.GmNH() is gxAW.VxAD)
                _script.Append(wxDc.FxDB.bJku(441862) + FormatGradient(pen.GmNH()) + wxDc.FxDB.bJku(22070));
            _script.Append(wxDc.FxDB.bJku(441872) + pen.Width.ToString() + wxDc.FxDB.bJku(22070));
            if (pen.Width % 2d == 0d)
                _script.Append(wxDc.FxDB.bJku(441882));
        }

        /// <summary>
        /// Same color rules as AppendStroke, with different fragments and no width.
        /// </summary>
        private void AppendFill(yxAb.GxAR fill) {
            bxAi.MxAy solidFill = fill as bxAi.MxAy;
            if (solidFill != null)
                _script.Append(wxDc.FxDB.bJku(441912) + solidFill.Color.R.ToString() + wxDc.FxDB.bJku(3172) + solidFill.Color.OmoQ().ToString() + wxDc.FxDB.bJku(3172) + solidFill.Color.B.ToString() + wxDc.FxDB.bJku(3172) + (solidFill.Color.A / 255d).ToString() + wxDc.FxDB.bJku(441852));
            else if (fill is gxAW.VxAD)
                _script.Append(wxDc.FxDB.bJku(441934) + FormatGradient(fill) + wxDc.FxDB.bJku(22070));
        }

        /// <summary>
        /// The cast throws InvalidCastException for a brush that is not CxAe.sxAK. Center() and
        /// mm7P() coordinates are rounded to two places with midpoints away from zero, so 0.125
        /// becomes 0.13. Each stop from cm7K() then adds its umAQ() value, its color channels and
        /// its alpha divided by 255.
        /// </summary>
        private static string FormatGradient(object brush) {
            var gradient = (CxAe.sxAK)brush;
            double x = gradient.Center().X;
            double y = gradient.Center().Y;
            double minX = gradient.mm7P().X;
            double minY = gradient.mm7P().Y;
            string result = string.Format(wxDc.FxDB.bJku(441944), global::Shared.Numerics.NumberExtensions.Round(x, 2, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(y, 2, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(minX, 2, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(minY, 2, MidpointRounding.AwayFromZero));
            using (var enumerator = gradient.cm7K().GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    var stop = enumerator.Current;
                    result = string.Concat(result, string.Format(wxDc.FxDB.bJku(441990), stop.umAQ(), stop.Color.R, stop.Color.OmoQ(), stop.Color.B, stop.Color.A / 255d));
                }
            }
            return result;
        }

        /// <summary>
        /// Opens with fragment 441560. Only the first item may write a starting point; later lines
        /// write just their end point. Line coordinates and arc points are rounded to two places,
        /// while ellipse values are written unrounded inside their own bracket.
        /// </summary>
        private void AppendPathData(IEnumerable<rxAc.PathData.PathDataItem> segments) {
            _script.Append(wxDc.FxDB.bJku(441560));
            bool isFirst = true;
            using (var enumerator = segments.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    switch (enumerator.Current.PathType) {
                        case Quaratia.Platform.Drawing.PathDataType.Arc:
                            var arc = enumerator.Current as rxAc.PathData.ArcData;
                            // The end angle is the start yByC() plus hByD(), so hByD() acts as the
                            // sweep.
                            AppendArc(arc.X, arc.Y, arc.Width, arc.Height, arc.yByC(), arc.yByC() + arc.hByD(), isFirst);
                            break;
                        case Quaratia.Platform.Drawing.PathDataType.Close:
                            _script.Append(wxDc.FxDB.bJku(442056));
                            break;
                        case Quaratia.Platform.Drawing.PathDataType.Ellipse:
                            var oval = enumerator.Current as rxAc.PathData.EllipseData;
                            _script.Append(wxDc.FxDB.bJku(441548));
                            _script.Append(wxDc.FxDB.bJku(441632) + (oval.X + oval.Width / 2d).ToString() + wxDc.FxDB.bJku(3172) + (oval.Y + oval.Height / 2d).ToString() + wxDc.FxDB.bJku(22070));
                            _script.Append(wxDc.FxDB.bJku(441642) + (oval.Width / 2d).ToString() + wxDc.FxDB.bJku(3172) + (oval.Height / 2d).ToString() + wxDc.FxDB.bJku(22070));
                            _script.Append(wxDc.FxDB.bJku(441652));
                            _script.Append(wxDc.FxDB.bJku(441604));
                            break;
                        case Quaratia.Platform.Drawing.PathDataType.Line:
                            var line = enumerator.Current as rxAc.PathData.LineData;
                            // When a line is the first item, its start point is written with
                            // 441572 before its end point.
                            if (isFirst)
                                _script.Append(wxDc.FxDB.bJku(441572) + global::Shared.Numerics.NumberExtensions.Round(line.Start.X, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(3172) + global::Shared.Numerics.NumberExtensions.Round(line.Start.Y, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(22070));
                            _script.Append(wxDc.FxDB.bJku(441582) + global::Shared.Numerics.NumberExtensions.Round(line.End.X, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(3172) + global::Shared.Numerics.NumberExtensions.Round(line.End.Y, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(22070));
                            break;
                    }
                    // isFirst clears after any item, including Close, Ellipse or an unhandled
                    // type. A line that follows one of these writes no start point.
                    if (isFirst) isFirst = false;
                }
            }
        }

        /// <summary>
        /// Splits the sweep into equal pieces of at most 30 degrees. From 0 to 90 gives three
        /// pieces of 30, and from 0 to 100 gives ceiling(3.33) = 4 pieces of 25. A zero or negative
        /// sweep is clamped to one piece; for example, −90 stays a single −90 piece.
        /// </summary>
        private void AppendArc(double x, double y, double width, double height, double startAngle, double endAngle, bool isFirst) {
            int segmentCount = (int)Math.Ceiling((endAngle - startAngle) / 30d);
            if (segmentCount < 1)
                segmentCount = 1;
            double sweep = (endAngle - startAngle) / segmentCount;
            double radiusX = width / 2d;
            double radiusY = height / 2d;
            double centerX = x + radiusX;
            double centerY = y + radiusY;
            for (int index = 0; index < segmentCount; index++) {
                double startRadians = 0.017453292519943295 * (startAngle + index * sweep);
                double endRadians = startRadians + 0.017453292519943295 * sweep;
                double startCos = Math.Cos(startRadians);
                double startSin = Math.Sin(startRadians);
                double endCos = Math.Cos(endRadians);
                double endSin = Math.Sin(endRadians);
                // halfSweep is half of the piece's sweep in radians. On a unit circle, the
                // tangents at the piece's two ends meet at distance 1/cos(halfSweep) along the
                // middle angle; for 30 degrees that is about 1.035. Scaling by the radii carries
                // that point onto the ellipse.
                double halfSweep = 3.141592653589793 * sweep / 360d;
                double controlDistance = Math.Abs(1d / Math.Cos(halfSweep));
                double controlCos = controlDistance * Math.Cos(startRadians + halfSweep);
                double controlSin = controlDistance * Math.Sin(startRadians + halfSweep);
                // Every piece writes its start point. Fragment 441616 appears only for the first
                // piece of the first path item, and every other piece uses 272200.
                _script.Append(wxDc.FxDB.bJku(1512) + (isFirst && index == 0 ? wxDc.FxDB.bJku(441616) : wxDc.FxDB.bJku(272200)) + wxDc.FxDB.bJku(53636) + global::Shared.Numerics.NumberExtensions.Round(startCos * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(3172) + global::Shared.Numerics.NumberExtensions.Round(startSin * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(22070));
                // Writes the control point followed by the piece's end point, four rounded numbers
                // in all.
                _script.Append(wxDc.FxDB.bJku(442068) + global::Shared.Numerics.NumberExtensions.Round(controlCos * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(3172) + global::Shared.Numerics.NumberExtensions.Round(controlSin * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(3172) + global::Shared.Numerics.NumberExtensions.Round(endCos * radiusX + centerX, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(3172) + global::Shared.Numerics.NumberExtensions.Round(endSin * radiusY + centerY, 2, MidpointRounding.AwayFromZero).ToString() + wxDc.FxDB.bJku(22070));
            }
        }
    }
}
