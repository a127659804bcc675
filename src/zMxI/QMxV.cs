/*
 * Generates the outline of four arrow-like shapes as point lists normalised to the shape's size
 * and turns them into outline and render paths. TFc3 picks a point generator by Type and passes it
 * to BuildGeometry. BuildGeometry calls that generator twice with iAzm: once for the outline
 * stored in IAzw and wAzG, and once, transformed by wAzQ, for the render paths. Every generator
 * starts from pMx1, and three of them map its points through QAph, wApm or fApo. pMx1 picks one of
 * three point layouts, depending on how much width is left beside a 50-degree slope spanning the
 * full height.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace zMxI
{
    class QMxV : CA2X.YA2W
    {
        /// <summary>
        /// The 50-degree slope's trigonometry is computed once and shared by every instance and
        /// every call to pMx1.
        /// </summary>
        private static readonly double Sin50 = Math.Sin(Math.PI * 50 / 180);
        private static readonly double Cos50 = Math.Cos(Math.PI * 50 / 180);
        private static readonly double Tan50 = Math.Tan(Math.PI * 50 / 180);

        /// <summary>
        /// Types other than the four arrow shapes fall through the switch, so no geometry is built
        /// for them.
        /// </summary>
        public override void TFc3()
        {
            switch (this.Type)
            {
                case Quaratia.Platform.Shape.Arrow_01:
                    this.BuildGeometry(this.wAzQ, this.GetArrowPoints);
                    break;
                case Quaratia.Platform.Shape.Arrow_02:
                    this.BuildGeometry(this.wAzQ, this.GetSecondArrowPoints);
                    break;
                case Quaratia.Platform.Shape.Arrow_03:
                    this.BuildGeometry(this.wAzQ, this.GetThirdArrowPoints);
                    break;
                case Quaratia.Platform.Shape.Arrow_04:
                    this.BuildGeometry(this.wAzQ, this.GetFourthArrowPoints);
                    break;
            }
        }

        /// <summary>
        /// When the y1RF check on sAzW succeeds and the bounds width is within 1e-5 of eAzo, it
        /// sets gAz0, calls lApV, and returns without touching IAzw, wAzG or the render paths.
        /// </summary>
        private void BuildGeometry(global::Geometry.Matrix matrix, Func<double, IEnumerable<global::Quaratia.Geometry.Vector2D>> func)
        {
            List<zAia.PathAdjuster> outlinePaths;
            List<iA8Z.nA8X> renderPaths;
            if (global::Quaratia.Platform.PlatformEnumExtensions.y1RF(this.sAzW))
            {
                global::Geometry.Rect bounds = this.yAzV();
                if (global::Utilities.Numerics.NumericExtensions.IsNear(bounds.Width, this.eAzo, 1e-5))
                {
                    this.gAz0 = true;
                    this.lApV(this.gAz0, false);
                    return;
                }
            }
            // func is evaluated here and again below, and each call reads yAzV afresh, so both
            // path sets use the size current at that moment.
            outlinePaths = this.DApx(func(this.iAzm));
            this.IAzw.Add(eVaz.mVap.lVD1(CA2X.YA2W.pA27(outlinePaths, false)));
            // jA2R reads IAzw, so the outline must be added first or wAzG would not include it.
            this.wAzG = CA2X.YA2W.jA2R(this.IAzw, this.BorderWidth);
            List<global::Quaratia.Geometry.Vector2D> temp = eVaz.mVap.lVD1(eVaz.mVap.Select(func(this.iAzm), point => matrix * point));
            // The render list is closed with a NaN pair, matching the pairs that pMx1 puts between
            // segments.
            temp.Add(global::Quaratia.Geometry.Vector2D.NaN);
            temp.Add(global::Quaratia.Geometry.Vector2D.NaN);
            renderPaths = eVaz.mVap.lVD1(CA2X.YA2W.pA27(eVaz.mVap.lVD1(zAia.PathAdjuster.CreateForStartingList(temp)), false));
            // The render paths are only handed to dApg when XAzv is set; otherwise they are built
            // and dropped.
            if (this.XAzv)
            {
                this.dApg(renderPaths);
            }
        }

        /// <summary>
        /// size must be an NA5v.GA5f or every cast below throws. Results are divided by Width or
        /// Height, so 1 on either axis means the full extent.
        /// </summary>
        internal static IEnumerable<global::Quaratia.Geometry.Vector2D> pMx1(object size, double strokeWidth, double offset = 0)
        {
            // The tip is 10% and the curve 30% of the height. For example, height 100 gives
            // tipLength 10 and curveLength 30.
            double tipLength = ((NA5v.GA5f)size).Height * 0.1;
            double tipLengthX = tipLength / ((NA5v.GA5f)size).Width;
            double tipLengthY = tipLength / ((NA5v.GA5f)size).Height;
            double strokeX = strokeWidth / ((NA5v.GA5f)size).Width;
            double strokeY = strokeWidth / ((NA5v.GA5f)size).Height;
            double rightEdge = 1 - strokeX;
            double curveLength = ((NA5v.GA5f)size).Height * 0.3;
            double curveLengthX = curveLength / ((NA5v.GA5f)size).Width;
            // Horizontal run of a 50-degree line over the full height. For height 100 that is 100
            // / 1.1918, about 83.91.
            double slopeRun = Math.Abs(((NA5v.GA5f)size).Height) / Tan50;
            // Where the slope meets the curve. With height 100 and stroke 2, X = 83.91 - 30·0.7660
            // - 2 ≈ 58.93 and Y = 30·(1 - 0.6428) + 2 ≈ 12.72.
            global::Quaratia.Geometry.Vector2D slopeEnd = new global::Quaratia.Geometry.Vector2D(slopeRun - curveLength * Sin50 - strokeWidth, curveLength * (1 - Cos50) + strokeWidth);
            double slopeEndX = Math.Abs(slopeEnd.X / ((NA5v.GA5f)size).Width);
            double slopeEndY = Math.Abs(slopeEnd.Y / ((NA5v.GA5f)size).Height);
            double startX = 0;
            // The sloped branches are used only if the slope end plus two strokes fits in the
            // width. At width 200, 62.93 < 200, so this branch is taken.
            if (slopeEnd.X + strokeWidth * 2 < Math.Abs(((NA5v.GA5f)size).Width))
            {
                // A non-zero offset shifts the sloped line through PAps and moves the stroke and
                // tip values inward by the normalised offset.
                if (!global::Utilities.Numerics.NumericExtensions.IsZero(offset, 1e-5))
                {
                    double offsetX = offset / ((NA5v.GA5f)size).Width;
                    double offsetY = offset / ((NA5v.GA5f)size).Height;
                    hAJm.XAJd line1 = new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0, 1), new global::Quaratia.Geometry.Vector2D(slopeEndX, slopeEndY));
                    PAps(line1, offsetX, offsetY, out var point1, out var point2, true);
                    startX = HApH(point1, point2, 1);
                    // Growing curveLengthX by exactly how far slopeEndX moves keeps the curve's
                    // far end at the same X.
                    curveLengthX += slopeEndX - point2.X;
                    slopeEndX = point2.X;
                    slopeEndY = point2.Y;
                    strokeX += offsetX;
                    strokeY += offsetY;
                    tipLengthX -= offsetX;
                    tipLengthY -= offsetY;
                    rightEdge = 1 - strokeX;
                }
                // The curve and tip need slopeEnd.X + curveLength + tipLength + strokeWidth of
                // room. In the width-200 example that is 100.93 < 200, so the full outline is
                // used.
                if (slopeEnd.X + curveLength + tipLength + strokeWidth < Math.Abs(((NA5v.GA5f)size).Width))
                {
                    // Order: start on the bottom edge, slope, curve into the top line, the rounded
                    // corner via the 0.56 fractions of the tip, then down the right edge.
                    // Consecutive segments are separated by a NaN pair.
                    List<global::Quaratia.Geometry.Vector2D> points = new List<global::Quaratia.Geometry.Vector2D>
                    {
                        new global::Quaratia.Geometry.Vector2D(startX, 1),
                        global::Quaratia.Geometry.Vector2D.NaN,
                        global::Quaratia.Geometry.Vector2D.NaN,
                        new global::Quaratia.Geometry.Vector2D(slopeEndX, slopeEndY),
                        new global::Quaratia.Geometry.Vector2D(slopeEndX * 1.1, slopeEndY * 1.1 - 0.1),
                        new global::Quaratia.Geometry.Vector2D((slopeEndX + curveLengthX) * 0.8, strokeY),
                        new global::Quaratia.Geometry.Vector2D(slopeEndX + curveLengthX, strokeY),
                        global::Quaratia.Geometry.Vector2D.NaN,
                        global::Quaratia.Geometry.Vector2D.NaN,
                        new global::Quaratia.Geometry.Vector2D(1 - tipLengthX - strokeX, strokeY),
                        new global::Quaratia.Geometry.Vector2D(1 - tipLengthX*0.56 - strokeX, strokeY),
                        new global::Quaratia.Geometry.Vector2D(rightEdge, tipLengthY * 0.56 + strokeY),
                        new global::Quaratia.Geometry.Vector2D(rightEdge, tipLengthY + strokeY),
                        global::Quaratia.Geometry.Vector2D.NaN,
                        global::Quaratia.Geometry.Vector2D.NaN,
                        new global::Quaratia.Geometry.Vector2D(rightEdge, 1)
                    };
                    return points;
                }
                else
                {
                    // Without room for curve and tip, the slope ends in a horizontal run at
                    // slopeEndY to the right edge, then drops to the bottom.
                    List<global::Quaratia.Geometry.Vector2D> points = new List<global::Quaratia.Geometry.Vector2D>
                    {
                        new global::Quaratia.Geometry.Vector2D(startX, 1),
                        global::Quaratia.Geometry.Vector2D.NaN,
                        global::Quaratia.Geometry.Vector2D.NaN,
                        new global::Quaratia.Geometry.Vector2D(slopeEndX, slopeEndY),
                        global::Quaratia.Geometry.Vector2D.NaN,
                        global::Quaratia.Geometry.Vector2D.NaN,
                        new global::Quaratia.Geometry.Vector2D(rightEdge, slopeEndY),
                        global::Quaratia.Geometry.Vector2D.NaN,
                        global::Quaratia.Geometry.Vector2D.NaN,
                        new global::Quaratia.Geometry.Vector2D(rightEdge, 1)
                    };
                    return points;
                }
            }
            double slopeHeight;
            // Too narrow for the full slope, so the line rises at 50 degrees across the whole
            // width. For width 50, height 100 and stroke 2: slopeHeight = 50·1.1918/100 ≈ 0.596,
            // and the peak is at (0.96, 0.404).
            slopeHeight = ((NA5v.GA5f)size).Width * Tan50 / ((NA5v.GA5f)size).Height;
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(offset, 1e-5))
            {
                double offsetX = offset / ((NA5v.GA5f)size).Width;
                double offsetY = offset / ((NA5v.GA5f)size).Height;
                hAJm.XAJd line2 = new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0, 1), new global::Quaratia.Geometry.Vector2D(rightEdge, 1 - slopeHeight));
                PAps(line2, offsetX, offsetY, out var start, out var end, true);
                startX = HApH(start, end, 1);

                // With an offset, the right edge moves in and the peak height is re-read from the
                // offset line at that new X through mAp9.
                rightEdge = rightEdge - offsetX;
                var adjustedY = mAp9(start, end, rightEdge);
                slopeHeight = 1 - adjustedY;
            }
            List<global::Quaratia.Geometry.Vector2D> points2 = new List<global::Quaratia.Geometry.Vector2D>
            {
                new global::Quaratia.Geometry.Vector2D(startX, 1),
                global::Quaratia.Geometry.Vector2D.NaN,
                global::Quaratia.Geometry.Vector2D.NaN,
                new global::Quaratia.Geometry.Vector2D(rightEdge, 1 - slopeHeight),
                global::Quaratia.Geometry.Vector2D.NaN,
                global::Quaratia.Geometry.Vector2D.NaN,
                new global::Quaratia.Geometry.Vector2D(rightEdge, 1)
            };
            return points2;
        }

        private IEnumerable<global::Quaratia.Geometry.Vector2D> GetArrowPoints(double strokeWidth)
        {
            // The size is read from yAzV on every call, so the points follow the current bounds.
            return QMxV.pMx1(this.yAzV(), strokeWidth);
        }

        private IEnumerable<global::Quaratia.Geometry.Vector2D> GetSecondArrowPoints(double strokeWidth)
        {
            // Same base outline as the first arrow, with each point passed through QAph.
            return eVaz.mVap.Select(QMxV.pMx1(this.yAzV(), strokeWidth), point => QAph(point));
        }

        private IEnumerable<global::Quaratia.Geometry.Vector2D> GetThirdArrowPoints(double strokeWidth)
        {
            return eVaz.mVap.Select(QMxV.pMx1(this.yAzV(), strokeWidth), point => wApm(point));
        }

        private IEnumerable<global::Quaratia.Geometry.Vector2D> GetFourthArrowPoints(double strokeWidth)
        {
            return eVaz.mVap.Select(QMxV.pMx1(this.yAzV(), strokeWidth), point => fApo(point));
        }
    }
}
