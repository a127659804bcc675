/*
 * Builds outlines for a rounded rectangle whose topRight and bottomLeft corners are cut into two
 * steps, each one worldOffset deep, plus two L-shaped lines that follow those steps. All points
 * are fractions of the rectangle (0 to 1), so offsets and radii are divided by its width or
 * height. Init caps the corner radius, builds outlines for up to three rectangles at different
 * radii, builds the two lines and converts each line through GetEX. Both builders take one of
 * three routes: a zero radius gives straight polygons, a radius up to worldOffset gives separate
 * corner arcs, and a larger radius makes neighbouring arcs overlap, so they are cut at their
 * crossings. Corner supplies every four-point curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CAed;
using NA5v;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zAia;

namespace DocumentGeneration.Shapes
{
    /// <summary>
    /// Shape generator whose static helpers can be called without an instance; Init stores its
    /// results in inherited members.
    /// </summary>
    class RoundRectangleWithBannerShapeGenerator : IMrk.zMra
    {
        /// <summary>
        /// Read by HasNoInstance and GetInstance; it may be null.
        /// </summary>
        static RoundRectangleWithBannerShapeGenerator instance;

        /// <summary>
        /// Runs after base initialization and fills the outline and line members from the radius
        /// and offset that the base class exposes.
        /// </summary>
        protected override void Init(SVST.kVS9<gAg0.QAge> s, Quaratia.Platform.Shape _shape, global::Geometry.Rect wsCond, double offset, Quaratia.Platform.BoxModel total, double pixelSize, bool selected, NMgO.IMgU settings)
        {
            base.Init(s, _shape, wsCond, offset, total, pixelSize, selected, settings);


            // Example: a 100 by 60 rect with offset 10 gives min(30 - 10, 50 - 10) = 20.
            var radiusCornerModifier = getInsideExpansionRadiusModifier(BAz1(), mMrC);

            // The radius is capped so the corner arcs fit in the half-size left after the offset.
            QAzu.CornerRadius = Math.Min(PAz9(), radiusCornerModifier);

            if (mMrC < BorderWidth)
            {
                XAzH(0.0);
            }

            // Clamped at zero, so a subtraction larger than the radius sends GetGeometries down
            // its sharp-corner branch.
            double minorRadius = Math.Max(PAz9() - EAzh, 0);
            bMrP = GetGeometries(GMrR, minorRadius, mMrC);

            // Outline at the full radius for the rectangle from BAz1().
            IMr5 = GetGeometries(BAz1(), PAz9(),
                mMrC);

            // The third outline is only built when this flag is set, and it passes through
            // PathAdjuster.NAip.
            if (aFcB())
            {
                double minOuRadius = Math.Max(PAz9() - eAzo, 0);
                NMr4 = PathAdjuster.NAip(GetGeometries(XMr6, minOuRadius, mMrC));
            }

            // Two dividing lines that follow the steps, then each one is converted by GetEX.
            qMr8 = GetIntersectionLineWithShape(yAzV(), PAz9(), BorderWidth, sAzW,
                mMrC);

            wAzG = qMr8.Select(GetEX).ToList();
        }

        /// <summary>
        /// Half of the smaller side minus the offset; the result goes negative when the offset
        /// exceeds half a side.
        /// </summary>
        internal static double getInsideExpansionRadiusModifier(GA5f rect, double worldOffset)
        {
            double halfHeight = rect.Height / 2d - worldOffset;
            double halfWidth = rect.Width / 2d - worldOffset;
            return Math.Min(halfHeight, halfWidth);
        }

        /// <summary>
        /// Returns the closed stepped outline in unit coordinates; radius and worldOffset are in
        /// the rect's own units and are divided by its width or height.
        /// </summary>
        internal static List<PathAdjuster> GetGeometries(GA5f rect, double radius, double worldOffset)
        {
            // Example: width 100 and offset 10 give offsetX 0.1, offsetX2 0.2, inverseX 0.9 and
            // inverseX2 0.8. A zero width or height gives infinite or NaN fractions, because
            // double division does not throw.
            double offsetX = worldOffset / rect.Width;
            double offsetX2 = 2d * offsetX;
            double inverseX = 1d - offsetX;
            double inverseX2 = 1d - offsetX2;
            double offsetY = worldOffset / rect.Height;
            double offsetY2 = 2d * offsetY;
            double inverseY = 1d - offsetY;
            double inverseY2 = 1d - offsetY2;

            // A radius within 1e-05 of zero counts as sharp: twelve points trace the outline
            // clockwise from (1,1), stepping twice near (1,0) and twice near (0,1).
            if (global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1e-05))
            {
                return CA2X.YA2W.VApw(new List<dAPE>()
                {
                    new dAPE(1d, 1d),
                    new dAPE(1d, offsetY2),
                    new dAPE(inverseX, offsetY2),
                    new dAPE(inverseX, offsetY),
                    new dAPE(inverseX2, offsetY),
                    new dAPE(inverseX2, 0d),
                    new dAPE(0d, 0d),
                    new dAPE(0d, inverseY2),
                    new dAPE(offsetX, inverseY2),
                    new dAPE(offsetX, inverseY),
                    new dAPE(offsetX2, inverseY),
                    new dAPE(offsetX2, 1d)
                }).First();
            }

            // Each corner is a four-point curve from Corner; step corners start on their vertical
            // edge (false), while topLeft and bottomRight start on their horizontal edge.
            double radiusX = radius / rect.Width;
            double radiusY = radius / rect.Height;
            // From (radiusX, 0) to (0, radiusY) around the origin corner.
            var topLeft = Corner(new dAPE(0d, 0d), radiusX, radiusY, true);
            var bottomRight = Corner(new dAPE(1d, 1d), -radiusX, -radiusY, true);
            // Three nested arcs at the stepped corner: the outer edge at x = 1, the step at
            // inverseX and the inner edge at inverseX2.
            var topRightOuter = Corner(new dAPE(1d, offsetY2), -radiusX, radiusY, false);
            var topRightStep = Corner(new dAPE(inverseX, offsetY), -radiusX, radiusY, false);
            var topRightInner = Corner(new dAPE(inverseX2, 0d), -radiusX, radiusY, false);
            var bottomLeftOuter = Corner(new dAPE(0d, inverseY2), radiusX, -radiusY, false);
            var bottomLeftStep = Corner(new dAPE(offsetX, inverseY), radiusX, -radiusY, false);
            var bottomLeftInner = Corner(new dAPE(offsetX2, 1d), radiusX, -radiusY, false);

            // When the radius is no larger than a step, neighbouring arcs do not overlap and can
            // be listed whole.
            if (radius <= worldOffset)
            {
                // A NaN pair follows every segment, including the last one, so the list closes
                // back onto bottomRight.
                var separator = new[] { dAPE.NaN, dAPE.NaN };
                var segments = new IEnumerable<dAPE>[]
                {
                    bottomRight,
                    topRightOuter,
                    new[] { new dAPE(inverseX, offsetY2) },
                    topRightStep,
                    new[] { new dAPE(inverseX2, offsetY) },
                    topRightInner,
                    topLeft,
                    bottomLeftOuter,
                    new[] { new dAPE(offsetX, inverseY2) },
                    bottomLeftStep,
                    new[] { new dAPE(offsetX2, inverseY) },
                    bottomLeftInner
                };

                // Eight corners of 4 points, 4 single points and 12 NaN pairs give exactly 60
                // entries.
                var points = new List<dAPE>(60);
                foreach (var segment in segments)
                {
                    points.AddRange(segment);
                    points.AddRange(separator);
                }
                return PathAdjuster.CreateForStartingList(points).ToList();
            }

            // When the radius exceeds the step size, outer and step arcs overlap, so each pair is
            // cut at its crossing.
            var topRightOuterCurve = ToBezier(topRightOuter.ToList());
            var topRightStepCurve = ToBezier(topRightStep.ToList());
            var topRightInnerCurve = ToBezier(topRightInner.ToList());
            // Only the first crossing is used, and the code assumes there is one; entry [0][0] is
            // the parameter on the calling curve and [0][1] on the argument.
            var topOuterStepCrossing = topRightOuterCurve.bA8S(topRightStepCurve, true, false, false);
            // Split at that parameter: part [0] runs up to the crossing and part [1] after it.
            var topOuterParts = topRightOuterCurve.bA0q(topOuterStepCrossing[0][0].Parameter, dAPE.NaN, 0.5).ToList();
            var topStepParts = topRightStepCurve.bA0q(topOuterStepCrossing[0][1].Parameter, dAPE.NaN, 0.5).ToList();
            // The later half of the step arc is then crossed with the inner arc, giving a second
            // cut.
            var topStepInnerCrossing = topStepParts[1].bA8S(topRightInnerCurve, true, false, false);
            var topStepInnerParts = topStepParts[1].bA0q(topStepInnerCrossing[0][0].Parameter, dAPE.NaN, 0.5).ToList();
            var topInnerParts = topRightInnerCurve.bA0q(topStepInnerCrossing[0][1].Parameter, dAPE.NaN, 0.5).ToList();

            // The bottomLeft corner repeats the same two cuts.
            var bottomLeftInnerCurve = ToBezier(bottomLeftInner.ToList());
            var bottomLeftStepCurve = ToBezier(bottomLeftStep.ToList());
            var bottomLeftOuterCurve = ToBezier(bottomLeftOuter.ToList());
            var bottomOuterStepCrossing = bottomLeftOuterCurve.bA8S(bottomLeftStepCurve, true, false, false);
            var bottomOuterParts = bottomLeftOuterCurve.bA0q(bottomOuterStepCrossing[0][0].Parameter, dAPE.NaN, 0.5).ToList();
            var bottomStepParts = bottomLeftStepCurve.bA0q(bottomOuterStepCrossing[0][1].Parameter, dAPE.NaN, 0.5).ToList();
            var bottomStepInnerCrossing = bottomStepParts[1].bA8S(bottomLeftInnerCurve, true, false, false);
            var bottomStepInnerParts = bottomStepParts[1].bA0q(bottomStepInnerCrossing[0][0].Parameter, dAPE.NaN, 0.5).ToList();
            var bottomInnerParts = bottomLeftInnerCurve.bA0q(bottomStepInnerCrossing[0][1].Parameter, dAPE.NaN, 0.5).ToList();

            // Each cut chain lists the first piece's four points, then three points for each
            // following piece, since each piece starts where the previous one ends.
            var bottomRightPoints = bottomRight.ToArray();
            var topLeftPoints = topLeft.ToArray();
            // 36 entries: the bottomRight arc, the trimmed topRight chain, the topLeft arc and the
            // trimmed bottomLeft chain, with NaN pairs between groups and at the end.
            var outline = new List<dAPE>
            {
                bottomRightPoints[0],
                bottomRightPoints[1],
                bottomRightPoints[2],
                bottomRightPoints[3],
                dAPE.NaN,
                dAPE.NaN,
                topOuterParts[0].mAJg,
                topOuterParts[0].WA0E,
                topOuterParts[0].yA0G,
                topOuterParts[0].SAJr,
                topStepInnerParts[0].WA0E,
                topStepInnerParts[0].yA0G,
                topStepInnerParts[0].SAJr,
                topInnerParts[1].WA0E,
                topInnerParts[1].yA0G,
                topInnerParts[1].SAJr,
                dAPE.NaN,
                dAPE.NaN,
                topLeftPoints[0],
                topLeftPoints[1],
                topLeftPoints[2],
                topLeftPoints[3],
                dAPE.NaN,
                dAPE.NaN,
                bottomOuterParts[0].mAJg,
                bottomOuterParts[0].WA0E,
                bottomOuterParts[0].yA0G,
                bottomOuterParts[0].SAJr,
                bottomStepInnerParts[0].WA0E,
                bottomStepInnerParts[0].yA0G,
                bottomStepInnerParts[0].SAJr,
                bottomInnerParts[1].WA0E,
                bottomInnerParts[1].yA0G,
                bottomInnerParts[1].SAJr,
                dAPE.NaN,
                dAPE.NaN
            };
            return PathAdjuster.CreateForStartingList(outline).ToList();
        }

        /// <summary>
        /// Builds two L-shaped lines, one along the first step and one along the second, each
        /// running down from near the top edge and then left toward the left edge.
        /// </summary>
        internal static IEnumerable<List<PathAdjuster>> GetIntersectionLineWithShape(GA5f rect, double radius, double borderWidth, Quaratia.Platform.BoxModel boxModel, double worldOffset)
        {
            double offsetX = worldOffset / rect.Width;
            double offsetX2 = 2d * offsetX;
            double inverseX = 1d - offsetX;
            double inverseX2 = 1d - offsetX2;
            double offsetY = worldOffset / rect.Height;
            double offsetY2 = 2d * offsetY;
            double inverseY = 1d - offsetY;
            double inverseY2 = 1d - offsetY2;

            // Straight case: each line has three points meeting at a right-angle elbow.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1e-05))
            {
                var lines = new List<List<PathAdjuster>>();
                double strokeX, strokeY, halfStrokeX, halfStrokeY;
                // Stroke insets apply only when y1RF accepts the box model; otherwise the lines
                // sit exactly on the step edges.
                if (global::Quaratia.Platform.PlatformEnumExtensions.y1RF(boxModel))
                {
                    strokeX = borderWidth / rect.Width;
                    strokeY = borderWidth / rect.Height;
                    halfStrokeX = strokeX * 0.5;
                    halfStrokeY = strokeY * 0.5;
                }
                else
                {
                    strokeX = 0d;
                    strokeY = 0d;
                    halfStrokeX = 0d;
                    halfStrokeY = 0d;
                }

                // Example: width 100, offset 10, border 2 gives strokeX 0.02, so bottomStart.X =
                // 0.2 + 0.02 = 0.22 and topEnd.X = 0.9 - 0.01 = 0.89.
                var bottomStart = new dAPE(offsetX2 + strokeX, inverseY - halfStrokeY);
                var topEnd = new dAPE(inverseX - halfStrokeX, offsetY2 + strokeY);
                lines.Add(CA2X.YA2W.WApt(new List<dAPE> { topEnd, new dAPE(topEnd.X, bottomStart.Y), bottomStart }).ToList());

                // The second line follows the inner step at inverseX2 and inverseY2.
                var innerBottom = new dAPE(offsetX + strokeX, inverseY2 - halfStrokeY);
                var innerTop = new dAPE(inverseX2 - halfStrokeX, offsetY + strokeY);
                lines.Add(CA2X.YA2W.WApt(new List<dAPE> { innerTop, new dAPE(innerTop.X, innerBottom.Y), innerBottom }).ToList());
                return lines;
            }

            // Only the step arcs are needed here, because the lines follow the steps and not the
            // rectangle's corners.
            double radiusX = radius / rect.Width;
            double radiusY = radius / rect.Height;
            var topRightOuter = Corner(new dAPE(1d, offsetY2), -radiusX, radiusY, false);
            var topRightStep = Corner(new dAPE(inverseX, offsetY), -radiusX, radiusY, false);
            var topRightInner = Corner(new dAPE(inverseX2, 0d), -radiusX, radiusY, false);
            var bottomLeftOuter = Corner(new dAPE(0d, inverseY2), radiusX, -radiusY, false);
            var bottomLeftStep = Corner(new dAPE(offsetX, inverseY), radiusX, -radiusY, false);

            // For small radii the stroke inset is applied whatever the box model.
            if (radius <= worldOffset)
            {
                double strokeX = borderWidth / rect.Width;
                double halfStrokeX = strokeX * 0.5;
                double strokeY = borderWidth / rect.Height;
                double halfStrokeY = strokeY * 0.5;

                var firstStart = new dAPE(inverseX - halfStrokeX, offsetY2 + strokeY);
                var firstEnd = new dAPE(offsetX2 + strokeX, inverseY - halfStrokeY);
                // The elbow is rounded with a corner of the same radius: a straight run, the
                // curve, then a straight run to the end.
                var firstCorner = Corner(new dAPE(firstStart.X, firstEnd.Y), -radiusX, -radiusY, false).ToArray();
                var first = new dAPE[] { firstStart, dAPE.NaN, dAPE.NaN, firstCorner[0], firstCorner[1], firstCorner[2], firstCorner[3], dAPE.NaN, dAPE.NaN, firstEnd };

                var secondStart = new dAPE(inverseX2 - halfStrokeX, offsetY + strokeY);
                var secondEnd = new dAPE(offsetX + strokeX, inverseY2 - halfStrokeY);
                var secondCorner = Corner(new dAPE(secondStart.X, secondEnd.Y), -radiusX, -radiusY, false).ToArray();
                var second = new dAPE[] { secondStart, dAPE.NaN, dAPE.NaN, secondCorner[0], secondCorner[1], secondCorner[2], secondCorner[3], dAPE.NaN, dAPE.NaN, secondEnd };

                return new List<List<PathAdjuster>> { PathAdjuster.CreateForSimplePath(first).ToList(), PathAdjuster.CreateForSimplePath(second).ToList() };
            }

            // Same crossing cuts as in GetGeometries, keeping only the pieces that the lines
            // follow.
            var topRightOuterCurve = ToBezier(topRightOuter.ToList());
            var topRightStepCurve = ToBezier(topRightStep.ToList());
            var topRightInnerCurve = ToBezier(topRightInner.ToList());
            var topOuterStepCrossing = topRightOuterCurve.bA8S(topRightStepCurve, true, false, false);
            var topStepParts = topRightStepCurve.bA0q(topOuterStepCrossing[0][1].Parameter, dAPE.NaN, 0.5).ToList();
            var topStepInnerCrossing = topStepParts[1].bA8S(topRightInnerCurve, true, false, false);
            var topInnerParts = topRightInnerCurve.bA0q(topStepInnerCrossing[0][1].Parameter, dAPE.NaN, 0.5).ToList();

            var bottomLeftStepCurve = ToBezier(bottomLeftStep.ToList());
            var bottomLeftOuterCurve = ToBezier(bottomLeftOuter.ToList());
            var bottomOuterStepCrossing = bottomLeftOuterCurve.bA8S(bottomLeftStepCurve, true, false, false);
            var bottomOuterParts = bottomLeftOuterCurve.bA0q(bottomOuterStepCrossing[0][0].Parameter, dAPE.NaN, 0.5).ToList();
            var bottomStepParts = bottomLeftStepCurve.bA0q(bottomOuterStepCrossing[0][1].Parameter, dAPE.NaN, 0.5).ToList();

            // In this case the box model again decides the stroke inset of the elbow.
            double lineStrokeX, lineStrokeY;
            if (global::Quaratia.Platform.PlatformEnumExtensions.y1RF(boxModel))
            {
                lineStrokeX = borderWidth / rect.Width;
                lineStrokeY = borderWidth / rect.Height;
            }
            else
            {
                lineStrokeX = 0d;
                lineStrokeY = 0d;
            }

            var lineStart = new dAPE(inverseX - lineStrokeX * 0.5, offsetY2 + lineStrokeY);
            var lineEnd = new dAPE(offsetX2 + lineStrokeX, inverseY - lineStrokeY * 0.5);
            // Example: border 2 and radius 20 give -0.05. The factor is set by the border width
            // even when the box model check zeroes the stroke inset.
            double offsetFactor = -borderWidth * 0.5 / radius;
            var lineCorner = Corner(new dAPE(lineStart.X, lineEnd.Y), -radiusX, -radiusY, false).ToArray();
            // The center is the step arc's own center: its Corner origin moved by (-radiusX,
            // +radiusY).
            var topStepOffset = OffsetCurve(new dAPE(inverseX - radiusX, offsetY + radiusY), topStepParts[0], offsetFactor);
            var bottomStepOffset = OffsetCurve(new dAPE(offsetX + radiusX, inverseY - radiusY), bottomStepParts[1], offsetFactor);
            // The offset pieces are listed in reverse, so the line runs from the arc into the
            // rounded elbow and on into the bottom arc.
            var firstLine = new dAPE[]
            {
                topStepOffset[3], topStepOffset[2], topStepOffset[1], topStepOffset[0],
                dAPE.NaN, dAPE.NaN,
                lineCorner[0], lineCorner[1], lineCorner[2], lineCorner[3],
                dAPE.NaN, dAPE.NaN,
                bottomStepOffset[3], bottomStepOffset[2], bottomStepOffset[1], bottomStepOffset[0]
            };

            // Second line: the inner top arc joined to the outer bottom arc through its own elbow.
            var innerStart = new dAPE(inverseX2 - lineStrokeX * 0.5, offsetY + lineStrokeY);
            var innerEnd = new dAPE(offsetX + lineStrokeX, inverseY2 - lineStrokeY * 0.501);
            var innerCorner = Corner(new dAPE(innerStart.X, innerEnd.Y), -radiusX, -radiusY, false).ToArray();
            var topInnerOffset = OffsetCurve(new dAPE(inverseX2 - radiusX, radiusY), topInnerParts[0], offsetFactor);
            var bottomOuterOffset = OffsetCurve(new dAPE(radiusX, inverseY2 - radiusY), bottomOuterParts[1], offsetFactor);
            var secondLine = new dAPE[]
            {
                topInnerOffset[3], topInnerOffset[2], topInnerOffset[1], topInnerOffset[0],
                dAPE.NaN, dAPE.NaN,
                innerCorner[0], innerCorner[1], innerCorner[2], innerCorner[3],
                dAPE.NaN, dAPE.NaN,
                bottomOuterOffset[3], bottomOuterOffset[2], bottomOuterOffset[1], bottomOuterOffset[0]
            };

            return new List<List<PathAdjuster>> { PathAdjuster.CreateForSimplePath(firstLine).ToList(), PathAdjuster.CreateForSimplePath(secondLine).ToList() };
        }

        /// <summary>
        /// Moves each of the four control points by cAJu applied to the center, that point and
        /// factor, and keeps their order.
        /// </summary>
        private static dAPE[] OffsetCurve(dAPE center, aAet curve, double factor)
        {
            return new dAPE[]
            {
                curve.mAJg + oAJZ.dAJX.cAJu(center, curve.mAJg, factor),
                curve.WA0E + oAJZ.dAJX.cAJu(center, curve.WA0E, factor),
                curve.yA0G + oAJZ.dAJX.cAJu(center, curve.yA0G, factor),
                curve.SAJr + oAJZ.dAJX.cAJu(center, curve.SAJr, factor)
            };
        }

        /// <summary>
        /// Reads only the first four points; a shorter list fails on indexing.
        /// </summary>
        private static aAet ToBezier(List<dAPE> points)
        {
            return new aAet(points[0], points[1], points[2], points[3], 0);
        }

        /// <summary>
        /// Four cubic control points around origin: an end point at delta along one axis, two inner
        /// points at the handle fraction of delta on each axis, and an end point at delta along the
        /// other axis.
        /// </summary>
        private static IEnumerable<dAPE> Corner(dAPE origin, double deltaX, double deltaY, bool startHorizontal)
        {
            // Example: deltaX 0.2 places the inner point at 0.088 from the origin.
            const double handle = 0.43999999999999995;
            if (startHorizontal)
            {
                return new dAPE[]
                {
                    new dAPE(origin.X + deltaX, origin.Y),
                    new dAPE(origin.X + deltaX * handle, origin.Y),
                    new dAPE(origin.X, origin.Y + deltaY * handle),
                    new dAPE(origin.X, origin.Y + deltaY)
                };
            }
            // Same curve with the axes swapped: it starts on the vertical leg and ends on the
            // horizontal one.
            return new dAPE[]
            {
                new dAPE(origin.X, origin.Y + deltaY),
                new dAPE(origin.X, origin.Y + deltaY * handle),
                new dAPE(origin.X + deltaX * handle, origin.Y),
                new dAPE(origin.X + deltaX, origin.Y)
            };
        }

        public RoundRectangleWithBannerShapeGenerator()
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// Converts one line using wAzQ; Init applies it to both lines.
        /// </summary>
        private List<AAfl.ShapePath.PathSegment> GetEX(List<PathAdjuster> path)
        {
            return CA2X.YA2W.cA22(wAzQ, path);
        }

        /// <summary>
        /// True while the static field holds no instance.
        /// </summary>
        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        /// <summary>
        /// Returns the static field as it stands, which may be null.
        /// </summary>
        internal static RoundRectangleWithBannerShapeGenerator GetInstance()
        {
            return instance;
        }
    }
}
