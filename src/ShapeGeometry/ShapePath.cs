/*
 * Builds a shape outline as an ordered list of path segments and also defines the segment classes
 * that make up that list. The static factories create a ShapePath with a border size and box
 * model, call one instance builder, and then usually append a CloseSegment. Most box-based
 * builders first pass the rectangle through AdjustBounds, which moves and resizes it by the border
 * width (Size.Left), odd sizes, rotation and BoxModel, and then append lines or Beziers to the
 * shared private list. Line builders shift their points by half a unit instead. Size and BoxModel
 * are read when a builder runs, so set them before calling one.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ShapeGeometry
{
    public partial class ShapePath
    {

        #region ATTRIBUTES

        /// <summary>
        /// Border size. Its Left value is used as the border width throughout; a Bottom of zero
        /// changes how AdjustBounds grows bounds and makes AddRoundedCorners leave out the bottom
        /// edge.
        /// </summary>
        private NrVy.prKz size;
        /// <summary>
        /// Passed to l50.i5Q.Cql5 and l50.i5Q.zqlS to pick bounds, radius and connector offsets; it
        /// only affects segments appended after it is set.
        /// </summary>
        private BoxModel boxModel;
        /// <summary>
        /// Every builder appends to this list, so the order of calls is the order of the outline;
        /// segments are never removed or reordered here.
        /// </summary>
        private List<PathSegment> path;

        /// <summary>
        /// Uniform size of 1, used by the Rectangle and Triangle factories when no size is given.
        /// </summary>
        public readonly static NrVy.prKz DefaultSize;
        static ShapePath() { DefaultSize = new NrVy.prKz(1d); }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Plain setter: changing Size does not touch segments already in the list, only later
        /// builder calls.
        /// </summary>
        public NrVy.prKz Size
        {
            get => size;
            set
            {
                size = value;
            }
        }

        public BoxModel BoxModel
        {
            get => boxModel;
            set
            {
                boxModel = value;
            }
        }

        /// <summary>
        /// The setter copies the given sequence into a new list, so later changes to the caller's
        /// collection do not reach this shape; the getter hands out the live list.
        /// </summary>
        public IEnumerable<PathSegment> Path { get => path; set => path = new List<PathSegment>(value); }

        #endregion


        #region CONSTRUCTORS

        /// <summary>
        /// Creates a new shape and initializes the path
        /// </summary>
        /// <param name="size">Border thickness of the shape. Left unset if null</param>
        /// <param name="boxModel">Determines wether stroke is considered as inside or outside. Also affects measurements</param>
        public ShapePath(NrVy.prKz? size = null, BoxModel boxModel = BoxModel.BorderBox)
        {
            // Goes through the Path setter, so the field always holds a list before any builder
            // runs.
            Path = new List<PathSegment>();
            // When size is null the field keeps its default value, and builders then read Left and
            // Bottom from that default.
            if (size != null) Size = size.Value;
            BoxModel = boxModel;
        }

        /// <summary>
        /// A path of straight lines through the points, in order, with the size left unset;
        /// Polygon closes it afterwards.
        /// </summary>
        public ShapePath(irxv.srxh[] points) : this((NrVy.prKz?)null, BoxModel.BorderBox)
        {
            Polyline(points);
        }

        /// <summary>
        /// A path along the four edges of the shape (turned as the shape is), with the size left
        /// unset; callers close it afterwards.
        /// </summary>
        public ShapePath(zrxP.Erx4 rect) : this((NrVy.prKz?)null, BoxModel.BorderBox)
        {
            PlainRectangle(rect);
        }

        /// <summary>The segments of the path (the internal list itself).</summary>
        public IEnumerable<PathSegment> TnaU() => Path;

        /// <summary>Sets the border thickness.</summary>
        public void Snas(NrVy.prKz value) => Size = value;

        /// <summary>
        /// rect must be a zrxP.Erx4 or the cast throws InvalidCastException; the radius is applied
        /// to all four corners and the figure is closed.
        /// </summary>
        public static ShapePath Rectangle(object rect, NrVy.prKz? size = null, BoxModel boxModel = BoxModel.BorderBox, double cornerRadius = 0)
        {
            var shape = new ShapePath(size ?? DefaultSize, boxModel);
            shape.RoundedRectangle((zrxP.Erx4)rect, cornerRadius, Position.All);
            shape.ClosePath();
            return shape;
        }

        /// <summary>
        /// Draws four straight sides with no rounding; borderWidth becomes the size passed to the
        /// constructor.
        /// </summary>
        public static ShapePath PlainRectangle(object rect, double borderWidth, BoxModel boxModel = BoxModel.BorderBox)
        {
            var shape = new ShapePath(borderWidth, boxModel);
            shape.PlainRectangle((zrxP.Erx4)rect);
            shape.ClosePath();
            return shape;
        }

        /// <summary>
        /// Like the other Rectangle factory, but cornerPositions selects which corners are rounded;
        /// with anything other than Position.All the radius goes through AdjustRadius instead of
        /// ClampRadius.
        /// </summary>
        public static ShapePath Rectangle(object rect, double cornerRadius, NrVy.prKz? size = null, BoxModel boxModel = BoxModel.BorderBox, Position cornerPositions = Position.All)
        {
            var shape = new ShapePath(size ?? DefaultSize, boxModel);
            shape.RoundedRectangle((zrxP.Erx4)rect, cornerRadius, cornerPositions);
            shape.ClosePath();
            return shape;
        }

        /// <summary>
        /// Always uses BorderBox and TurnDirection.None, so only the rotation argument turns the
        /// triangle.
        /// </summary>
        public static ShapePath Triangle(object rect, double rotation = 0, NrVy.prKz? size = null)
        {
            var shape = new ShapePath(size ?? DefaultSize, BoxModel.BorderBox);
            shape.Triangle((zrxP.Erx4)rect, rotation, TurnDirection.None);
            shape.ClosePath();
            return shape;
        }

        /// <summary>
        /// The closing segment supplies the fourth side, which Diamond itself does not draw.
        /// </summary>
        public static ShapePath Diamond(object rect, double borderWidth, BoxModel boxModel = BoxModel.BorderBox)
        {
            var shape = new ShapePath(borderWidth, boxModel);
            shape.Diamond((zrxP.Erx4)rect);
            shape.ClosePath();
            return shape;
        }

        /// <summary>
        /// Four Bezier quarters from Ellipse followed by a CloseSegment.
        /// </summary>
        public static ShapePath Ellipse(object rect, double borderWidth, BoxModel boxModel = BoxModel.BorderBox)
        {
            var shape = new ShapePath(borderWidth, boxModel);
            shape.Ellipse((zrxP.Erx4)rect);
            shape.ClosePath();
            return shape;
        }

        /// <summary>
        /// The points become straight lines with the size left unset, so the half-unit shift
        /// depends on the default Size.Left.
        /// </summary>
        public static ShapePath Polygon(params irxv.srxh[] points)
        {
            var shape = new ShapePath(points);
            shape.ClosePath();
            return shape;
        }

        /// <summary>
        /// Returns two closed outlines of the given rectangles, with the dragged one first and the
        /// target second, even though the target's shape is built first.
        /// </summary>
        public static List<ShapePath> Connectors(object dragedConn, object connectTo)
        {
            var End = new ShapePath((zrxP.Erx4)connectTo);
            End.ClosePath();
            var Start = new ShapePath((zrxP.Erx4)dragedConn);
            Start.ClosePath();
            var list = new List<ShapePath>();
            list.Add(Start);
            list.Add(End);
            return list;
        }

        #endregion

        #region HELPER METHODS

        /// <summary>
        /// Approximates the arc around a center between two points with a cubic bezier
        /// </summary>
        public static irxv.srxh[] ArcToBezier(irxv.srxh start, irxv.srxh end, double centerX, double centerY, bool outward)
        {
            // Vectors from the center to each end point; the control points are derived from these
            // radius vectors.
            double ax = start.X - centerX;
            double ay = start.Y - centerY;
            double bx = end.X - centerX;
            double by = end.Y - centerY;
            // The 2D cross product of the two radius vectors; its sign gives the turn direction
            // and its size the sine of the swept angle scaled by the radii.
            double cross = ax * by - ay * bx;

            // A near-zero cross means the two ends are collinear with the center, for example a
            // half circle, so the general formula would divide by about zero. Equal end points
            // skip this shortcut and fall through to the general formula.
            if (global::MathUtilities.MathExtensions.IsZero(cross, 1e-05) && !(start == end))
            {
                // Each offset is the radius vector turned a quarter turn and scaled by 0.56. For
                // start (1,0), end (-1,0) and center (0,0), both offsets are (0,-0.56), so outward
                // gives controls (1,-0.56) and (-1,-0.56), and the other choice mirrors them.
                var startOffset = new irxv.srxh(ay * 0.56, -ax * 0.56);
                var endOffset = new irxv.srxh(-by * 0.56, bx * 0.56);
                var startControl = outward ? start + startOffset : start - startOffset;
                var endControl = outward ? end + endOffset : end - endOffset;
                return new[] { start, startControl, endControl, end };
            }

            // q1 is the squared start radius and q2 is q1 plus the dot product of the two radius
            // vectors.
            double q1 = ax * ax + ay * ay;
            double q2 = q1 + ax * bx + ay * by;
            // Tangent length per unit of radius. For a quarter circle with center (0,0), start
            // (1,0) and end (0,1): cross = 1, q1 = 1, q2 = 1, factor = 1.3333 × (1.4142 − 1) ≈
            // 0.5523, giving controls (1, 0.5523) and (0.5523, 1).
            double factor = 1.3333333333333333 * (Math.Sqrt(2d * q1 * q2) - q2) / cross;

            return new[]
            {
                start,
                new irxv.srxh(start.X - factor * ay, start.Y + factor * ax),
                new irxv.srxh(end.X + factor * by, end.Y - factor * bx),
                end,
            };
        }

        #endregion

        #region METHODS

        #region Arc

        /// <summary>
        /// Appends the arc as given, with no pixel-grid adjustment and no AdjustBounds call.
        /// </summary>
        public void ArcBy(double x, double y, double width, double height, double startAngle, double sweepAngle)
        {
            path.Add(new ArcSegment(x, y, width, height, startAngle, sweepAngle));
        }

        #endregion Arc

        /// <summary>
        /// Appends whatever segment curve.xFQx() returns, unchanged.
        /// </summary>
        public void AddCurve(Vrxd.Qrx3 curve)
        {
            path.Add(curve.xFQx());
        }

        #region Ellipse

        /// <summary>
        /// Builds a DrxM.prxs from the four numbers and reuses Ellipse, so the same bounds
        /// adjustment applies.
        /// </summary>
        public void EllipseBy(double x, double y, double width, double height)
        {
            Ellipse(new DrxM.prxs(x, y, width, height));
        }

        public void Ellipse(zrxP.Erx4 rect)
        {
            // The fill bounds are computed but discarded; only the outer bounds are drawn.
            var bounds = AdjustBounds(rect, out _, true, TurnDirection.None);

            // Each quarter runs between two of the bounds' points. Its two inner control points
            // come from HnX9 toward a shared point of the bounds at 0.56. The four quarters chain
            // end to start, YFWT, vFWO, TFW0, mFWP and back to YFWT, and each one has EndsFigure
            // set to true.
            AddBezier(path, new[] { bounds.YFWT(), lrVk.hrVA.HnX9(bounds.YFWT(), bounds.GFWh(), 0.56), lrVk.hrVA.HnX9(bounds.vFWO(), bounds.GFWh(), 0.56), bounds.vFWO() }, true);
            AddBezier(path, new[] { bounds.vFWO(), lrVk.hrVA.HnX9(bounds.vFWO(), bounds.OFWM(), 0.56), lrVk.hrVA.HnX9(bounds.TFW0(), bounds.OFWM(), 0.56), bounds.TFW0() }, true);
            AddBezier(path, new[] { bounds.TFW0(), lrVk.hrVA.HnX9(bounds.TFW0(), bounds.lFWF(), 0.56), lrVk.hrVA.HnX9(bounds.mFWP(), bounds.lFWF(), 0.56), bounds.mFWP() }, true);
            AddBezier(path, new[] { bounds.mFWP(), lrVk.hrVA.HnX9(bounds.mFWP(), bounds.YFWe(), 0.56), lrVk.hrVA.HnX9(bounds.YFWT(), bounds.YFWe(), 0.56), bounds.YFWT() }, true);
        }

        #endregion Ellipse

        #region LineTo

        public void LineTo(double x1, double y1, double x2, double y2)
        {
            LineTo(new irxv.srxh(x1, y1), new irxv.srxh(x2, y2));
        }

        /// <summary>
        /// Add a line between two points 
        /// </summary>
        public void LineTo(irxv.srxh start, irxv.srxh end)
        {
            // Shifts the end points for the current border width before storing them, so a line
            // may not pass exactly through the given points.
            AdaptLinePoints(start, end, Size.Left, out var p1, out var p2);
            path.Add(new LineSegment(p1, p2));
        }

        /// <summary>
        /// Shifts the points of a line by half a pixel depending on the border width and their alignment
        /// </summary>
        public static void AdaptLinePoints(irxv.srxh p1, irxv.srxh p2, double borderWidth, out irxv.srxh adaptedP1, out irxv.srxh adaptedP2)
        {
            // Borders for which IsOddMultiple does not hold keep their points unchanged.
            if (!global::MathUtilities.MathExtensions.IsOddMultiple(borderWidth))
            {
                adaptedP1 = p1;
                adaptedP2 = p2;
                return;
            }

            var offset = 0.5;
            // When McjE holds, only Y is moved by 0.5; both new points take their Y from p1.
            if (p1.McjE(p2))
            {
                adaptedP1 = new irxv.srxh(p1.X, p1.Y + offset);
                adaptedP2 = new irxv.srxh(p2.X, p1.Y + offset);
            }
            else if (p1.Jcjc(p2))
            {
                adaptedP1 = new irxv.srxh(p1.X + offset, p1.Y);
                adaptedP2 = new irxv.srxh(p2.X + offset, p2.Y);
            }
            else
            {
                // Any other line moves both points by 0.5 through the srxh plus double operator.
                adaptedP1 = p1 + offset;
                adaptedP2 = p2 + offset;
            }
        }

        #endregion LineTo

        #region Polyline

        /// <summary>
        /// Each consecutive pair of adapted points becomes one LineSegment; the figure is not
        /// closed here.
        /// </summary>
        public void Polyline(irxv.srxh[] points)
        {
            // An empty array adds nothing; without this guard AdaptPoints would throw on
            // points[0].
            if (!points.Any()) return;

            // Materialised once because the lazy sequence is indexed and then skipped.
            List<irxv.srxh> adapted = AdaptedPoints(points, Size.Left).ToList();
            var start = adapted[0];
            // One point gives one adapted point and therefore no segments; n distinct points give
            // n − 1 lines.
            foreach (var end in adapted.Skip(1))
            {
                path.Add(new LineSegment(start, end));
                start = end;
            }
        }

        /// <summary>
        /// points must be an irxv.srxh array or the cast throws; the result is lazy and has to be
        /// enumerated to run.
        /// </summary>
        public static IEnumerable<irxv.srxh> AdaptedPoints(object points, double borderWidth)
        {
            return AdaptPoints((irxv.srxh[])points, borderWidth);
        }

        /// <summary>
        /// Precondition: at least one point, because points[0] is read right away.
        /// </summary>
        private static IEnumerable<irxv.srxh> AdaptPoints(irxv.srxh[] points, double borderWidth)
        {
            var start = points[0];
            for (int i = 1; i < points.Length; i++)
            {
                var end = points[i];
                // Consecutive duplicates are compared on the original points and dropped, so A, B,
                // B, C yields three points, not four.
                if (points[i - 1] == end) continue;

                // The start passed here is the previous line's adapted end, so a shared vertex
                // takes the value of the earlier line's end, adjusted again for the next line.
                AdaptLinePoints(start, end, borderWidth, out var adaptedStart, out var adaptedEnd);
                yield return adaptedStart;
                start = adaptedEnd;
            }
            // The last adapted end closes the sequence, so the output has one point more than the
            // number of non-duplicate pairs.
            yield return start;
        }

        #endregion Polyline

        #region SmoothCurveTo

        /// <summary>
        /// Each segment starts at the original previous point; a shifted point is not carried into
        /// the next iteration.
        /// </summary>
        public void SmoothCurveTo(irxv.srxh[] points, double rotation = 0)
        {
            // Border 3 gives 3 % 2 = 1, so the offset is 0.5; border 2 gives 0 and no shift.
            double xOffset = global::MathUtilities.MathExtensions.IsZero(Size.Left % 2d, 1e-05) ? 0d : 0.5;
            // When Is180Degrees holds for the rotation, a Jcjc pair always moves its point down by
            // the offset, whatever the direction of the pair.
            bool alwaysDown = global::MathUtilities.MathExtensions.Is180Degrees(rotation);

            for (int i = 1; i < points.Length; i++)
            {
                var pointMax = points[i - 1];
                var point = points[i];

                // adapts points if they are aligned, except for the last segment
                if (i != points.Length - 1)
                {
                    // Only the end point of each pair moves; the last pair is skipped by the check
                    // above so the path ends at the given point.
                    if (pointMax.McjE(point))
                    {
                        point = point + new irxv.srxh(xOffset, 0d);
                    }
                    else if (pointMax.Jcjc(point))
                    {
                        // Moves the point further along the direction the pair already runs in, or
                        // always down when alwaysDown is set.
                        if (point.Y > pointMax.Y || alwaysDown)
                            point = point + new irxv.srxh(0d, xOffset);
                        else
                            point = point - new irxv.srxh(0d, xOffset);
                    }
                }

                // LineTo then applies AdaptLinePoints on top of this offset, so both shifts can
                // add up.
                LineTo(pointMax, point);
            }
        }

        #endregion SmoothCurveTo

        /// <summary>
        /// Adds the raw points with no half-unit shift, unlike LineTo.
        /// </summary>
        private void AddLine(List<PathSegment> path, irxv.srxh start, irxv.srxh end)
        {
            path.Add(new LineSegment(start, end));
        }

        /// <summary>
        /// Joins the points in order, so k points give k − 1 lines; repeat the first point at the
        /// end to draw the closing side explicitly.
        /// </summary>
        private void AddLines(List<PathSegment> path, params irxv.srxh[] points)
        {
            for (int i = 1; i < points.Length; i++)
            {
                AddLine(path, points[i - 1], points[i]);
            }
        }

        /// <summary>
        /// Close the path drawn so far
        /// </summary>
        public void ClosePath()
        {
            // Most factories call this last; CopyPaths and AddConnector call it when their input
            // forms a closed figure.
            path.Add(new CloseSegment());
        }

        public void StartFigure()
        {
        }

        /// <summary>
        /// Appends the matrix as a segment of its own, between the segments added before and after
        /// it.
        /// </summary>
        public void Transform(DrKL.HrKt matrix)
        {
            path.Add(new TransformSegment(matrix));
        }

        /// <summary>
        /// The points are stored as given, with no bounds adjustment; endsFigure sets the segment's
        /// EndsFigure field.
        /// </summary>
        public void Bezier(irxv.srxh[] points, bool endsFigure = true)
        {
            AddBezier(path, points, endsFigure);
        }

        private void AddBezier(List<PathSegment> path, irxv.srxh[] points, bool endsFigure = true)
        {
            path.Add(new BezierSegment { ControlPoints = points, EndsFigure = endsFigure });
        }

        /// <summary>
        /// Aligns the bounds of a shape to the pixel grid for its border and rotation
        /// </summary>
        private qrxm.Irxp AdjustBounds(zrxP.Erx4 rect, out qrxm.Irxp fillBounds, bool adjustFill = true, TurnDirection direction = TurnDirection.None)
        {
            // A rect that is already a qrxm.Irxp keeps its own rotation; any other rect is wrapped
            // with rotation 0.
            var bounds = rect as qrxm.Irxp ?? new qrxm.Irxp((DrxM.prxs)rect, 0d);
            double border = Size.Left;
            // The C# remainder keeps the sign, so −90 stays −90 and does not become 270.
            double rotation = bounds.Rotation % 360d;
            // With tolerance 1e-05, a height of 11 counts as odd and a height of 10 as even; the
            // same holds for the width below.
            bool oddHeight = !global::MathUtilities.MathExtensions.IsZero(bounds.Height % 2d, 1e-05);
            bool oddHeightA = oddHeight && global::MathUtilities.MathExtensions.Is90Degrees(rotation);
            bool oddHeightB = oddHeight && global::MathUtilities.MathExtensions.Is270Degrees(rotation);
            bool oddWidth = !global::MathUtilities.MathExtensions.IsZero(bounds.Width % 2d, 1e-05);
            bool oddWidthA = oddWidth && global::MathUtilities.MathExtensions.Is90Degrees(rotation);
            bool oddWidthB = oddWidth && global::MathUtilities.MathExtensions.Is270Degrees(rotation);
            // Negative borders take the even-border branches.
            bool evenBorder = global::MathUtilities.MathExtensions.IsZero(border % 2d, 1e-05) || border < 0d;

            // The first matching case wins, and an odd height with an odd width takes precedence.
            // For example, width 10, height 10, rotation 0 and border 1 reach the final case: the
            // border is odd, so the offset is 0.5.
            double outerOffset =
                oddHeightA && oddWidth ? (evenBorder ? 0d : 0.5) :
                oddHeightB && oddWidth ? (evenBorder ? 0d : 0.5) :
                oddHeightA ? (evenBorder ? 0.5 : 1d) :
                oddHeightB ? (evenBorder ? -0.5 : 0d) :
                oddWidthA ? (evenBorder ? -0.5 : 0d) :
                oddWidthB ? (evenBorder ? 0.5 : 1d) :
                (evenBorder ? 0d : 0.5);

            // Even borders grow the outer box by one unit in each direction; odd borders start
            // from xrnm.wrnp.ncIT.
            xrnm.wrnp outerGrowth = evenBorder ? new xrnm.wrnp(1d, 1d) : xrnm.wrnp.ncIT;
            double shiftX = 0d;
            // With a positive border and a zero Size.Bottom, the outer box also grows by the
            // offset, along X when turned and along Y otherwise. When turned clockwise, it is also
            // moved back by that amount.
            if (border > 0d && Size.Bottom == 0d)
            {
                outerGrowth = outerGrowth + (direction != TurnDirection.None ? new xrnm.wrnp(outerOffset, 0d) : new xrnm.wrnp(0d, outerOffset));
                if (direction == TurnDirection.Clockwise)
                {
                    shiftX = -outerOffset;
                }
            }

            // Rotations of 180 or more move both locations back by one unit.
            double rotationShift = rotation >= 180d ? 1d : 0d;
            // Rotation 90 gives −1, rotation 180 gives 0 and rotation 270 gives +1; values in (0,
            // 45] give 0.
            double verticalShift = rotation > 225d ? 1d : rotation >= 180d ? 0d : rotation > 45d ? -1d : 0d;

            // The double is added to and subtracted from both coordinates of the location.
            irxv.srxh outerLocation = bounds.Location + outerOffset - rotationShift;
            outerLocation = new irxv.srxh(outerLocation.X + shiftX, outerLocation.Y + verticalShift);

            // Same case order as outerOffset, but without the dependence on the border.
            double innerOffset =
                oddHeightA && oddWidth ? 0d :
                oddHeightB && oddWidth ? 0d :
                oddHeightA ? 0.5 :
                oddHeightB ? -0.5 :
                oddWidthA ? -0.5 :
                oddWidthB ? 0.5 : 0d;

            var innerGrowth = new xrnm.wrnp(1d, 1d);
            irxv.srxh innerLocation = bounds.Location + innerOffset - rotationShift;
            innerLocation = new irxv.srxh(innerLocation.X, innerLocation.Y + verticalShift);

            // This block applies only when l50.i5Q.Cql5 holds for BoxModel; otherwise both boxes
            // keep the offsets and growth computed above.
            if (l50.i5Q.Cql5(BoxModel))
            {
                if (border <= 0d)
                {
                    innerGrowth = xrnm.wrnp.ncIT;
                }
                // A negative width flips the signs of the horizontal shifts, and flipped adds one
                // extra unit of correction.
                int sign = rect.Size.Width < 0d ? -1 : 1;
                int flipped = sign >= 0 ? 0 : 1;
                // Border 1 gives 0, border 3 gives 1 and border 4 gives ceil(1.5) = 2.
                double halfBorder = global::MathUtilities.MathExtensions.Ceiling((border - 1d) / 2d);
                outerLocation = outerLocation + new irxv.srxh(halfBorder * sign - flipped, halfBorder);
                // Border 3 shrinks by 3 and border 4 by 5; border 1 is special-cased to 1.
                double shrink = border != 1d ? 2d * halfBorder + 1d : 1d;
                outerGrowth = outerGrowth - new xrnm.wrnp(shrink * sign, shrink);

                if (adjustFill && border > 0d)
                {
                    // For border 2 with a positive width: first subtract (1,1), then add (2,2)
                    // below, a net move of (1,1). The growth goes (1,1), then (3,3), then (−2,−2).
                    innerLocation = innerLocation - new irxv.srxh(sign + (evenBorder ? flipped : 0), 1d);
                    innerGrowth = innerGrowth + new xrnm.wrnp(2 * sign - (evenBorder ? 0 : 2 * flipped), 2d);
                }
                if (border > 0d)
                {
                    // Moves the fill inside the stroke by the full border width on each side.
                    innerLocation = innerLocation + new irxv.srxh(border * sign, border);
                    innerGrowth = innerGrowth - new xrnm.wrnp((2d * border + 1d) * sign, 2d * border + 1d);
                }
                // An open-bottom size (Bottom 0) lets both boxes extend again along the turned
                // axis: the outer box by half the stroke, rounded down, and the fill by border −
                // 1.
                if (border > 0d && Size.Bottom == 0d)
                {
                    double halfStroke = global::MathUtilities.MathExtensions.Floor(border / 2d);
                    outerGrowth = outerGrowth + (direction != TurnDirection.None ? new xrnm.wrnp(halfStroke, 0d) : new xrnm.wrnp(0d, halfStroke));
                    innerGrowth = innerGrowth + (direction != TurnDirection.None ? new xrnm.wrnp(border - 1d, 0d) : new xrnm.wrnp(0d, border - 1d));
                    if (direction == TurnDirection.Clockwise)
                    {
                        outerLocation = outerLocation - new irxv.srxh(halfStroke, 0d);
                        innerLocation = innerLocation - new irxv.srxh(border - 1d, 0d);
                    }
                }
            }

            // Both boxes keep the original MFWJ() value and rotation; only their location and size
            // change.
            var outerBounds = new qrxm.Irxp(new DrxM.prxs(outerLocation, bounds.Size + outerGrowth), bounds.MFWJ(), bounds.Rotation);
            fillBounds = new qrxm.Irxp(new DrxM.prxs(innerLocation, bounds.Size + innerGrowth), bounds.MFWJ(), bounds.Rotation);
            return outerBounds;
        }

        #region Rectangle

        /// <summary>
        /// Passing false for adjustFill only affects the fill bounds, which are discarded here
        /// anyway.
        /// </summary>
        public void PlainRectangle(zrxP.Erx4 rect)
        {
            // The five points return to the start, so this draws all four sides before any
            // CloseSegment is added.
            var bounds = AdjustBounds(rect, out _, false, TurnDirection.None);
            AddLines(path, bounds.OFWM(), bounds.lFWF(), bounds.YFWe(), bounds.GFWh(), bounds.OFWM());
        }

        /// <summary>
        /// Returns the adjusted bounds so callers can place other content in the same box.
        /// </summary>
        public qrxm.Irxp CutCornerRectangle(zrxP.Erx4 rect, double cut)
        {
            var bounds = AdjustBounds(rect, out _, true, TurnDirection.None);
            AddCutCornerRectangle(path, bounds, cut);
            return bounds;
        }

        private void AddCutCornerRectangle(List<PathSegment> path, qrxm.Irxp bounds, double cut)
        {
            // The ratios are relative to the adjusted bounds; for example, a width of 100 and a
            // cut of 10 give 0.1.
            double widthRatio = cut / bounds.Width;
            double heightRatio = cut / bounds.Height;
            // The corner at lFWF is replaced by two points taken by HnX9 from it toward its
            // neighbours, which makes a bevelled edge.
            AddLines(path, bounds.OFWM(), lrVk.hrVA.HnX9(bounds.lFWF(), bounds.OFWM(), widthRatio), lrVk.hrVA.HnX9(bounds.lFWF(), bounds.YFWe(), heightRatio), bounds.YFWe(), bounds.GFWh(), bounds.OFWM());
        }

        #endregion Rectangle

        #region Triangle

        /// <summary>
        /// Rotation in degrees; any rotation not near zero is applied by replacing rect with
        /// rect.oFWm(rotation) before the bounds are adjusted.
        /// </summary>
        public void Triangle(zrxP.Erx4 rect, double rotation = 0, TurnDirection direction = TurnDirection.None)
        {
            if (!global::MathUtilities.MathExtensions.IsZero(rotation, 1e-05))
            {
                rect = rect.oFWm(rotation);
            }
            // Bounds are always adjusted without a turn direction; direction only reaches the
            // corner choice in AddTriangle.
            var bounds = AdjustBounds(rect, out _, true, TurnDirection.None);
            AddTriangle(path, bounds, direction);
        }

        private void AddTriangle(List<PathSegment> path, zrxP.Erx4 rect, TurnDirection direction = TurnDirection.None)
        {
            GetCorners(rect, direction, out var topLeft, out var topRight, out var bottomRight, out var bottomLeft);
            // HnX9 at 0.5 between the top corners gives the apex.
            var apex = lrVk.hrVA.HnX9(topLeft, topRight, 0.5);
            // Only two sides are drawn; the base comes from the CloseSegment the caller adds.
            AddLines(path, bottomLeft, apex, bottomRight);
        }

        #endregion Triangle

        /// <summary>
        /// Returns the corners of the rectangle, turned by the given direction
        /// </summary>
        private static void GetCorners(zrxP.Erx4 rect, TurnDirection direction, out irxv.srxh topLeft, out irxv.srxh topRight, out irxv.srxh bottomRight, out irxv.srxh bottomLeft)
        {
            // Clockwise: each label takes the point that TurnDirection.None gives to the next
            // corner clockwise, so the outline is drawn turned by a quarter.
            if (direction == TurnDirection.Clockwise)
            {
                topLeft = rect.lFWF();
                topRight = rect.YFWe();
                bottomRight = rect.GFWh();
                bottomLeft = rect.OFWM();
            }
            else if (direction == TurnDirection.CounterClockwise)
            {
                // CounterClockwise: each label takes the point that None gives to the previous
                // corner.
                topLeft = rect.GFWh();
                topRight = rect.OFWM();
                bottomRight = rect.lFWF();
                bottomLeft = rect.YFWe();
            }
            else
            {
                topLeft = rect.OFWM();
                topRight = rect.lFWF();
                bottomRight = rect.YFWe();
                bottomLeft = rect.GFWh();
            }
        }

        /// <summary>
        /// Snaps the relative positions along the width and height of the bounds to the pixel grid
        /// </summary>
        private static double SnapRatios(qrxm.Irxp bounds, double widthRatio, ref double heightRatio)
        {
            // Returns the snapped width ratio and writes the snapped height ratio back through the
            // ref parameter.
            var origin = bounds.OFWM();

            // When Is180Degrees holds, the width runs along X and the height along Y. Ceiling is
            // used when Is360Degrees also holds, and Floor otherwise.
            if (global::MathUtilities.MathExtensions.Is180Degrees(bounds.Rotation))
            {
                // The fractional part of the origin, for example 0.5 for X = 10.5, is kept so the
                // snapped point stays on the same sub-unit offset as the origin.
                double fractionX = origin.X - global::MathUtilities.MathExtensions.Floor(origin.X);
                double fractionY = origin.Y - global::MathUtilities.MathExtensions.Floor(origin.Y);

                if (global::MathUtilities.MathExtensions.Is360Degrees(bounds.Rotation))
                {
                    widthRatio = (global::MathUtilities.MathExtensions.Ceiling(lrVk.hrVA.HnX9(origin, bounds.lFWF(), widthRatio).X) - fractionX - origin.X) / bounds.Width;
                    heightRatio = (global::MathUtilities.MathExtensions.Ceiling(lrVk.hrVA.HnX9(origin, bounds.YFWe(), heightRatio).Y) - fractionY - origin.Y) / bounds.Height;
                }
                else
                {
                    widthRatio = (global::MathUtilities.MathExtensions.Floor(lrVk.hrVA.HnX9(origin, bounds.lFWF(), widthRatio).X) + fractionX - origin.X) / bounds.Width;
                    heightRatio = (global::MathUtilities.MathExtensions.Floor(lrVk.hrVA.HnX9(origin, bounds.YFWe(), heightRatio).Y) + fractionY - origin.Y) / bounds.Height;
                }

                // Absolute values keep the ratios positive whichever way the rotated edge runs.
                widthRatio = Math.Abs(widthRatio);
                heightRatio = Math.Abs(heightRatio);
            }
            else if (global::MathUtilities.MathExtensions.Is90Degrees(bounds.Rotation))
            {
                // When Is90Degrees holds, the axes swap: the width ratio is snapped along Y and
                // the height ratio along X.
                double fractionY = Math.Abs(origin.Y - global::MathUtilities.MathExtensions.Floor(origin.Y));
                double fractionX = Math.Abs(origin.X - global::MathUtilities.MathExtensions.Floor(origin.X));

                if (global::MathUtilities.MathExtensions.Is270Degrees(bounds.Rotation))
                {
                    widthRatio = (global::MathUtilities.MathExtensions.Floor(lrVk.hrVA.HnX9(origin, bounds.lFWF(), widthRatio).Y) + fractionY - origin.Y) / bounds.Width;
                    heightRatio = (global::MathUtilities.MathExtensions.Floor(lrVk.hrVA.HnX9(origin, bounds.YFWe(), heightRatio).X) - fractionX - origin.X) / bounds.Height;
                }
                else
                {
                    widthRatio = (global::MathUtilities.MathExtensions.Ceiling(lrVk.hrVA.HnX9(origin, bounds.lFWF(), widthRatio).Y) - fractionY - origin.Y) / bounds.Width;
                    heightRatio = (global::MathUtilities.MathExtensions.Ceiling(lrVk.hrVA.HnX9(origin, bounds.YFWe(), heightRatio).X) + fractionX - origin.X) / bounds.Height;
                }

                widthRatio = Math.Abs(widthRatio);
                heightRatio = Math.Abs(heightRatio);
            }

            return widthRatio;
        }

        #region RoundedRectangle

        /// <summary>
        /// Draw a rounded rectangle inside the bounding box
        /// </summary>
        /// <param name="rect">Bounding box of the rectangle</param>
        /// <param name="cornerRadius">Corner radius of each corner</param>
        /// <param name="position">Corner positions, which will be drawn with the specified radius</param>
        public qrxm.Irxp RoundedRectangle(zrxP.Erx4 rect, double cornerRadius, Position position = Position.All)
        {
            // Passing false for adjustFill leaves the fill bounds unchanged; the outline is drawn
            // on the outer bounds.
            var bounds = AdjustBounds(rect, out _, false, TurnDirection.None);
            // With bounds of 40 × 20 and a radius of 15, the result is min(15, min(10, 20)) = 10.
            double clampedRadius = ClampRadius(cornerRadius, bounds, 0.5, 0.5);
            double adjustedRadius = AdjustRadius(cornerRadius);
            // Position.All uses the clamped radius on every corner. Other positions pass the
            // unclamped AdjustRadius value to lrVk.hrVA.pnXu, which builds the per-corner radii.
            NrVy.prKz radii = position == Position.All ? new NrVy.prKz(clampedRadius) : lrVk.hrVA.pnXu(position, adjustedRadius);
            AddRoundedCorners(path, bounds, radii, TurnDirection.None);
            return bounds;
        }

        private double ClampRadius(double radius, qrxm.Irxp bounds, double heightFactor = 0.5, double widthFactor = 0.5)
        {
            // Absolute sizes are used, so flipped bounds with negative sizes still clamp against
            // their magnitude.
            radius = Math.Min(radius, Math.Min(Math.Abs(bounds.Height) * heightFactor, Math.Abs(bounds.Width) * widthFactor));
            return radius;
        }

        private double AdjustRadius(double radius)
        {
            // A radius of zero stays zero, so square corners are not given a correction.
            if (radius == 0d) return 0d;

            // With border 2, when zqlS holds, the correction is max(2.25 − 1, 0) = 1.25, so radius
            // 5 becomes 6.25; otherwise it is −2, giving 3. With border 6 and zqlS, the correction
            // clamps to 0.
            double correction = l50.i5Q.zqlS(BoxModel) ? Math.Max(2.25 - Size.Left / 2d, 0d) : -Size.Left;
            return Math.Max(radius + correction, 0d);
        }

        private static TurnDirection GetTurnDirection(double rotation)
        {
            // Angles are normalised first, and only values close to 90 or 270 (tolerance 1e-05)
            // count as turns.
            rotation = global::MathUtilities.MathExtensions.NormalizeDegrees(rotation);
            if (global::MathUtilities.MathExtensions.IsClose(rotation, 90d, 1e-05)) return TurnDirection.Clockwise;
            if (global::MathUtilities.MathExtensions.IsClose(rotation, 270d, 1e-05)) return TurnDirection.CounterClockwise;
            return TurnDirection.None;
        }

        /// <summary>
        /// A rotation of 90 or 270 is handled by turning the corner labels; any other non-zero
        /// rotation is applied with rect.oFWm.
        /// </summary>
        public void RoundedTopRectangle(zrxP.Erx4 rect, double cornerRadius, double rotation = 0)
        {
            var direction = GetTurnDirection(rotation);
            if (!global::MathUtilities.MathExtensions.IsZero(rotation, 1e-05) && direction == TurnDirection.None)
            {
                rect = rect.oFWm(rotation);
            }
            var bounds = AdjustBounds(rect, out _, true, direction);
            // A height factor of 1 allows a radius up to the full height: bounds 40 wide and 10
            // high with radius 30 give min(30, min(10, 20)) = 10.
            cornerRadius = ClampRadius(cornerRadius, bounds, 1d, 0.5);
            // Only the two top corners are rounded; Left and Top carry the radius and Right and
            // Bottom are 0.
            AddRoundedCorners(path, bounds, new NrVy.prKz(cornerRadius, cornerRadius, 0d, 0d), direction);
        }

        private void AddCorner(List<PathSegment> path, irxv.srxh corner, irxv.srxh from, irxv.srxh to, double fromRatio, double toRatio)
        {
            // A zero or non-finite fromRatio draws nothing, so a square corner just lets the two
            // neighbouring edges meet; toRatio is not checked.
            if (global::MathUtilities.MathExtensions.IsZero(fromRatio, 1e-05) || global::MathUtilities.MathExtensions.IsNaNOrInfinity(fromRatio)) return;

            // The curve runs from the point at fromRatio toward from, to the point at toRatio
            // toward to, with its inner control points at 0.445 of the same ratios.
            AddBezier(path, new[] { lrVk.hrVA.HnX9(corner, from, fromRatio), lrVk.hrVA.HnX9(corner, from, fromRatio * 0.445), lrVk.hrVA.HnX9(corner, to, toRatio * 0.445), lrVk.hrVA.HnX9(corner, to, toRatio) }, true);
        }

        private void AddEdge(List<PathSegment> path, irxv.srxh start, irxv.srxh end, double startRatio, double endRatio)
        {
            // Non-finite ratios, such as those from a zero-sized side, become 0, so the edge then
            // spans the full side.
            startRatio = !global::MathUtilities.MathExtensions.IsNaNOrInfinity(startRatio) ? startRatio : 0d;
            endRatio = !global::MathUtilities.MathExtensions.IsNaNOrInfinity(endRatio) ? endRatio : 0d;
            AddLine(path, lrVk.hrVA.HnX9(start, end, startRatio), lrVk.hrVA.HnX9(end, start, endRatio));
        }

        /// <summary>
        /// The radii map by field: Left to top-left, Top to top-right, Right to bottom-right and
        /// Bottom to bottom-left.
        /// </summary>
        private void AddRoundedCorners(List<PathSegment> path, qrxm.Irxp bounds, NrVy.prKz radii, TurnDirection direction)
        {
            double width = bounds.Width;
            double height = bounds.Height;
            // A turned outline walks the bounds a quarter turn round, so its horizontal sides lie
            // along the bounds' height.
            if (direction != TurnDirection.None)
            {
                width = bounds.Height;
                height = bounds.Width;
            }

            GetCorners(bounds, direction, out var topLeft, out var topRight, out var bottomRight, out var bottomLeft);

            // A ratio is the radius divided by the side length: radius 10 gives 0.25 on a 40-unit
            // side and 0.5 on a 20-unit side.
            double topLeftX = radii.Left / width;
            double topLeftY = radii.Left / height;
            double topRightX = radii.Top / width;
            double topRightY = radii.Top / height;
            double bottomRightX = radii.Right / width;
            double bottomRightY = radii.Right / height;
            double bottomLeftX = radii.Bottom / width;
            double bottomLeftY = radii.Bottom / height;

            // Drawn in a fixed order: bottom-left corner, left edge, top-left corner, top edge,
            // top-right corner, right edge, bottom-right corner.
            AddCorner(path, bottomLeft, bottomRight, topLeft, bottomLeftX, bottomLeftY);
            AddEdge(path, bottomLeft, topLeft, bottomLeftY, topLeftY);
            AddCorner(path, topLeft, bottomLeft, topRight, topLeftY, topLeftX);
            AddEdge(path, topLeft, topRight, topLeftX, topRightX);
            AddCorner(path, topRight, topLeft, bottomRight, topRightX, topRightY);
            AddEdge(path, topRight, bottomRight, topRightY, bottomRightY);
            AddCorner(path, bottomRight, topRight, bottomLeft, bottomRightY, bottomRightX);
            // With a Bottom size of zero the bottom edge is left out, so the figure stays open
            // there unless a CloseSegment is added afterwards.
            if (Size.Bottom > 0d)
            {
                AddEdge(path, bottomRight, bottomLeft, bottomRightX, bottomLeftX);
            }
        }

        #endregion RoundedRectangle

        #region Connector

        /// <summary>
        /// The rect is wrapped like in AdjustBounds but not adjusted; the connector points are
        /// mapped into it as given.
        /// </summary>
        public void Connector(zrxP.Erx4 rect, List<prKE.frKT> segments, double borderWidth)
        {
            var bounds = rect as qrxm.Irxp ?? new qrxm.Irxp((DrxM.prxs)rect, 0d);
            AddConnector(path, bounds, segments);
        }

        /// <summary>
        /// Needs at least one segment, because First() throws InvalidOperationException on an empty
        /// list.
        /// </summary>
        private void AddConnector(List<PathSegment> path, qrxm.Irxp bounds, List<prKE.frKT> segments)
        {
            // prKE.frKT.fnU4 is run on the list before anything is read from it.
            prKE.frKT.fnU4(segments);
            var current = segments.First();
            bool closed = true;
            // When l50.i5Q.zqlS holds for BoxModel, every mapped point is moved by one unit.
            double offset = l50.i5Q.zqlS(BoxModel) ? 1d : 0d;

            // Runs Count times, and the last pass pairs the final segment with segments[0], so the
            // outline can wrap round to its start.
            for (int i = 1; i <= segments.Count; i++)
            {
                var next = i < segments.Count ? segments[i] : segments[0];
                // When prKE.frKT.nnUi holds for a pair, nothing is drawn for it and the walk moves
                // on.
                if (prKE.frKT.nnUi(current, next))
                {
                    current = next;
                    continue;
                }

                // onU9 is mapped into the bounds with lrVk.hrVA.HnX3.
                irxv.srxh start = lrVk.hrVA.HnX3(bounds, current.onU9) + offset;
                irxv.srxh end = lrVk.hrVA.HnX3(bounds, next.onU9) + offset;
                // When Kcjm() holds for a control value, the end point itself is used, which gives
                // a curve with no handle on that side.
                irxv.srxh startControl = !current.hnUU.Kcjm() ? lrVk.hrVA.HnX3(bounds, current.hnUU) + offset : start;
                irxv.srxh endControl = !next.snUm.Kcjm() ? lrVk.hrVA.HnX3(bounds, next.snUm) + offset : end;

                // Beziers are added with EndsFigure false so that consecutive pieces join into one
                // figure.
                if (current.HigherSegmentExists)
                {
                    AddBezier(path, new[] { start, startControl, endControl, end }, false);
                }
                else
                {
                    // A missing segment breaks the outline: the figure is not closed later, and
                    // the last segment so far is marked as ending a figure, which expects it to be
                    // a BezierSegment.
                    closed = false;
                    if (path.Any())
                    {
                        ((BezierSegment)path.Last()).EndsFigure = true;
                    }
                }
                current = next;
            }

            // The final segment always ends the figure; this cast also expects a BezierSegment at
            // the end of the list.
            if (path.Any())
            {
                ((BezierSegment)path.Last()).EndsFigure = true;
            }
            // The outline is closed only if no pair was left out for a missing segment.
            if (closed)
            {
                ClosePath();
            }
        }

        #endregion Connector

        /// <summary>
        /// Places the paths of a custom shape, given relative to a unit box, into the bounds
        /// </summary>
        public void CustomShape(zrxP.Erx4 rect, List<PathSegment> paths)
        {
            // Arcs and lines from the unit shape are placed with HnX3 against these adjusted
            // bounds.
            var bounds = AdjustBounds(rect, out _, true, TurnDirection.None);
            // 0.017453292519943295 is π/180, so a bounds rotation of 90 adds about 1.5708 to each
            // TrueArc angle.
            double rotation = bounds.Rotation * 0.017453292519943295;

            // Starts from the identity matrix. The scale by height/width is applied between a
            // rotation and its inverse, and between inaT calls with the origin corner and its
            // negation.
            var matrix = new DrKL.HrKt(1d, 0d, 0d, 1d, 0d, 0d);
            var origin = bounds.OFWM();
            matrix.inaT(origin.X, origin.Y);
            matrix.Rotate(bounds.Rotation);
            matrix.Scale(1d, bounds.Height / bounds.Width);
            matrix.Rotate(-bounds.Rotation);
            matrix.inaT(-origin.X, -origin.Y);
            var transform = new TransformSegment(matrix);

            // Only Arc, Line and TrueArc segments are placed; any other segment type in paths is
            // dropped.
            foreach (var segment in paths)
            {
                switch (segment.PathType)
                {
                    case Quaratia.Platform.Drawing.PathDataType.Arc:
                        {
                            var arc = (ArcSegment)segment;
                            var position = lrVk.hrVA.HnX3(bounds, new irxv.srxh(arc.X, arc.Y));
                            // Unit sizes are scaled by the bounds: an arc width of 0.5 in bounds
                            // 200 wide becomes 100. The angles are kept as they are.
                            ArcBy(position.X, position.Y, arc.Width * bounds.Width, arc.Height * bounds.Height, arc.StartAngle, arc.SweepAngle);
                        }
                        break;

                    case Quaratia.Platform.Drawing.PathDataType.Line:
                        {
                            var line = (LineSegment)segment;
                            // Goes through LineTo, so the half-unit border shift applies to the
                            // mapped points.
                            LineTo(lrVk.hrVA.HnX3(bounds, line.Start), lrVk.hrVA.HnX3(bounds, line.End));
                        }
                        break;

                    case Quaratia.Platform.Drawing.PathDataType.TrueArc:
                        {
                            var arc = (TrueArcSegment)segment;
                            var start = lrVk.hrVA.HnX3(bounds, new irxv.srxh(arc.X, arc.Y));
                            var end = lrVk.hrVA.HnX3(bounds, new irxv.srxh(arc.EndX, arc.EndY));
                            // CenterY is first multiplied by width/height, which offsets the
                            // height/width scale in the matrix attached below.
                            var center = lrVk.hrVA.HnX3(bounds, new irxv.srxh(arc.CenterX, arc.CenterY * bounds.Width / bounds.Height));
                            // A new segment is built, so the caller's TrueArcSegment objects are
                            // left unchanged.
                            var placed = new TrueArcSegment(start.X, start.Y, end.X, end.Y, arc.Width * bounds.Width, arc.Height * bounds.Height, arc.IsLargeArc, arc.Rotation)
                            {
                                Transform = transform,
                                StartAngle = arc.StartAngle + rotation,
                                EndAngle = arc.EndAngle + rotation,
                                CenterX = center.X,
                                CenterY = center.Y,
                            };
                            path.Add(placed);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Arcs are re-created from their values; TrueArc, Bezier and Line segments are added as
        /// the same objects, so later changes to them show in both lists. Other segment types are
        /// dropped.
        /// </summary>
        public void AddClosePath(List<PathSegment> paths)
        {
            foreach (var item in paths)
            {
                if (item.PathType == Quaratia.Platform.Drawing.PathDataType.Arc)
                {
                    var arc = item as ArcSegment;
                    var start = new irxv.srxh(arc.X, arc.Y);
                    ArcBy(start.X, start.Y, arc.Width, arc.Height, arc.StartAngle, arc.SweepAngle);
                }
                else if (item.PathType == Quaratia.Platform.Drawing.PathDataType.TrueArc || item.PathType == Quaratia.Platform.Drawing.PathDataType.Bezier || item.PathType == Quaratia.Platform.Drawing.PathDataType.Line)
                {
                    path.Add(item);
                }
            }
        }

        /// <summary>
        /// Adds every segment as the same object, in order, with no bounds adjustment;
        /// registerDrawn adds a CloseSegment after them.
        /// </summary>
        public void CopyPaths(List<PathSegment> paths, bool registerDrawn)
        {
            // The loop variable shadows the field, which is why the field is reached through
            // this.path.
            foreach (var path in paths)
            {
                this.path.Add(path);
            }
            if (registerDrawn)
                ClosePath();
        }

        /// <summary>
        /// The size is set after construction as a uniform prKz of borderWidth, and the box model
        /// is BorderBox.
        /// </summary>
        public static ShapePath PolygonFromPath(double borderWidth, bool registerDrawn, List<PathSegment> paths)
        {
            ShapePath shape = new ShapePath(default(NrVy.prKz?), BoxModel.BorderBox);

            shape.Size = new NrVy.prKz(borderWidth);
            shape.CopyPaths(paths, registerDrawn);
            return shape;
        }

        /// <summary>
        /// Creates one shape per list; the box model is set after construction, so the
        /// constructor's BorderBox does not last.
        /// </summary>
        public static List<ShapePath> MultipleConnectorsFromBeziers(IEnumerable<List<LrK2.ErKC>> pointLists, double borderWidth, BoxModel boxModel)
        {
            var value = new List<ShapePath>();

            foreach (var pointList in pointLists)
            {
                // creates a new shape for each line for individual styling
                var shape = new ShapePath(default(NrVy.prKz?), BoxModel.BorderBox);
                shape.Size = new NrVy.prKz(borderWidth);
                shape.BoxModel = boxModel;

                // A null last entry marks a closed figure: the nulls are filtered out and a
                // CloseSegment is added. An empty list throws here.
                if (pointList.Last() == null)
                {
                    shape.CopyPaths(pointList.Where(curve => curve != null).Select(x => x.xFQx()).ToList(), true);
                }
                else
                {
                    // Without the null marker the curves are copied open; a null anywhere else
                    // would throw when xFQx() is called on it.
                    shape.CopyPaths(pointList.Select(x => x.xFQx()).ToList(), false);
                }
                value.Add(shape);
            }
            return value;

        }

        /// <summary>
        /// Snaps a coordinate to the pixel grid relative to an origin
        /// </summary>
        public static double SnapToGrid(double value, double reference, double origin, bool snapDown = true)
        {
            // All comparisons are made relative to origin, and origin is added back to the result.
            double relative = value - origin;
            double floor = global::MathUtilities.MathExtensions.Floor(relative);
            double fraction = relative - floor;

            // Values within 0.1 of a grid line snap to it: 5.05 gives 5 and 5.95 gives 6.
            if (fraction < 0.1) return floor + origin;
            if (fraction > 0.9) return floor + origin + 1d;

            // Between those bands the reference decides. With value 5.4, origin 0, reference 3 and
            // snapDown true, 5 ≥ 3 matches snapDown and gives 5; with reference 8 the result is 6.
            double referenceFloor = global::MathUtilities.MathExtensions.Floor(reference - origin);
            bool atOrAbove = floor > referenceFloor || global::MathUtilities.MathExtensions.IsClose(floor, referenceFloor, 1e-05);
            // snapDown false reverses the choice, so values at or above the reference round up
            // instead.
            if (atOrAbove == snapDown) return floor + origin;
            if (global::MathUtilities.MathExtensions.IsClose(relative, floor, 1e-05)) return floor + origin;
            return floor + origin + 1d;
        }

        #region Diamond

        /// <summary>
        /// The fill bounds are discarded; the outline uses the outer bounds.
        /// </summary>
        public void Diamond(zrxP.Erx4 rect)
        {
            var bounds = AdjustBounds(rect, out _, true, TurnDirection.None);
            AddDiamond(path, bounds);
        }

        private void AddDiamond(List<PathSegment> path, qrxm.Irxp bounds)
        {
            // Three sides through four points; the CloseSegment from the Diamond factory draws the
            // fourth.
            AddLines(path, bounds.TFW0(), bounds.mFWP(), bounds.YFWT(), bounds.vFWO());
        }

        #endregion Diamond

        #region Arrow icons

        /// <summary>
        /// Bounds are adjusted like the other shapes before the style's points are placed.
        /// </summary>
        public void ArrowIcon(zrxP.Erx4 rect, ArrowStyle style)
        {
            var bounds = AdjustBounds(rect, out _, true, TurnDirection.None);
            AddArrowIcon(path, bounds, style);
        }

        private void AddArrowIcon(List<PathSegment> path, qrxm.Irxp bounds, ArrowStyle style)
        {
            // Each coordinate is given to onXi as a pixel count divided by the bounds width, so
            // the same icon points come out in a box of any width.
            switch (style)
            {
                // Arrow and OpenArrow share the same open three-point path.
                case ArrowStyle.Arrow:
                case ArrowStyle.OpenArrow:
                    AddLines(path, lrVk.hrVA.onXi(bounds, 1d / bounds.Width, 11d / bounds.Width), lrVk.hrVA.onXi(bounds, 6d / bounds.Width, 6d / bounds.Width), lrVk.hrVA.onXi(bounds, 11d / bounds.Width, 11d / bounds.Width));
                    return;
                case ArrowStyle.Stealth:
                    AddLines(path, lrVk.hrVA.onXi(bounds, 6d / bounds.Width, 6d / bounds.Width), lrVk.hrVA.onXi(bounds, 2d / bounds.Width, 11d / bounds.Width), lrVk.hrVA.onXi(bounds, 6d / bounds.Width, 9d / bounds.Width), lrVk.hrVA.onXi(bounds, 10d / bounds.Width, 11d / bounds.Width));
                    return;
                case ArrowStyle.Diamond:
                    AddLines(path, lrVk.hrVA.onXi(bounds, 6d / bounds.Width, 6d / bounds.Width), lrVk.hrVA.onXi(bounds, 3d / bounds.Width, 9d / bounds.Width), lrVk.hrVA.onXi(bounds, 6d / bounds.Width, 12d / bounds.Width), lrVk.hrVA.onXi(bounds, 9d / bounds.Width, 9d / bounds.Width));
                    return;
                // Bar is a single line; for a border where IsOddMultiple holds, each end is pushed
                // 0.5 outward along the line so the ends cover whole units.
                case ArrowStyle.Bar:
                    var start = lrVk.hrVA.onXi(bounds, 1d / bounds.Width, 12d / bounds.Width);
                    var end = lrVk.hrVA.onXi(bounds, 11d / bounds.Width, 12d / bounds.Width);
                    if (global::MathUtilities.MathExtensions.IsOddMultiple(Size.Left))
                    {
                        if (start.Jcjc(end))
                        {
                            start = start + new irxv.srxh(0d, -0.5);
                            end = end + new irxv.srxh(0d, 0.5);
                        }
                        else if (start.McjE(end))
                        {
                            start = start + new irxv.srxh(-0.5, 0d);
                            end = end + new irxv.srxh(0.5, 0d);
                        }
                    }
                    AddLines(path, start, end);
                    return;
                // Styles not listed add no segments.
                default:
                    return;
            }
        }

        #endregion Arrow icons

        #endregion


        #region PATH SEGMENT CLASSES

        #region Node Classes

        /// <summary>
        /// Base class for every entry in the path list; PathType lets callers switch on the kind
        /// and cast, as CustomShape and AddClosePath do.
        /// </summary>
        public abstract class PathSegment
        {
            #region PROPERTIES
            public abstract Quaratia.Platform.Drawing.PathDataType PathType { get; }
            #endregion

            /// <summary>
            /// Returns the first point of the segment
            /// </summary>
            /// <returns></returns>
            public abstract irxv.srxh GetStartPoint();
            /// <summary>
            /// Returns the points that span the segment
            /// </summary>
            /// <returns></returns>
            public abstract IEnumerable<irxv.srxh> GetExtentPoints();
        }


        /// <summary>
        /// Path arc node
        /// </summary>
        public class ArcSegment : PathSegment
        {
            #region PROPERTIES
            public double X { get; }
            public double Y { get; }
            public double Width { get; }
            public double Height { get; }
            public double StartAngle { get; }
            public double SweepAngle { get; }

            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.Arc;
            #endregion PROPERTIES

            /// <summary>
            /// Uses the half-width as the radius for both axes.
            /// </summary>
            public override irxv.srxh GetStartPoint() => CalculateCoordinates(StartAngle);
            public irxv.srxh GetEndPoint() => CalculateCoordinates(StartAngle + SweepAngle);
            /// <summary>The start angle in degrees.</summary>
            public double mI7M() => StartAngle;
            /// <summary>The sweep angle in degrees; negative sweeps run the other way.</summary>
            public double jI7H() => SweepAngle;
            /// <summary>
            /// Converts the angles to radians, treats a negative sweep as running the other way,
            /// and uses the centre of the X/Y/Width/Height box.
            /// </summary>
            public override IEnumerable<irxv.srxh> GetExtentPoints()
            {
                return TrueArcSegment.GetQuadrantBounds(global::MathUtilities.MathExtensions.ToRadians(StartAngle), global::MathUtilities.MathExtensions.ToRadians(StartAngle + SweepAngle), SweepAngle < 0, new irxv.srxh(X + Width * 0.5, Y + Height * 0.5), new xrnm.wrnp(Width, Height));
            }
            /// <summary>
            /// Calculates coordinates of the start and end point of an arc
            /// </summary>
            /// <param name="offsetDegrees"></param>
            /// <returns></returns>
            private irxv.srxh CalculateCoordinates(double offsetDegrees)
            {
                // Example: X = 0, Y = 0, Width = 20 and an angle of 90 give (10 + 10·cos 90°, 10 +
                // 10·sin 90°) = (10, 20).
                var radius = Width * 0.5;

                var x = radius + X + radius * Math.Cos(global::MathUtilities.MathExtensions.ToRadians(offsetDegrees));
                var y = radius + Y + radius * Math.Sin(global::MathUtilities.MathExtensions.ToRadians(offsetDegrees));

                return new irxv.srxh(x, y);

            }

            #region CONSTRUCTOR
            public ArcSegment(double x, double y, double width, double height, double startAngle, double sweepAngle)
            {
                X = x;
                Y = y;
                Width = width;
                Height = height;
                StartAngle = startAngle;
                SweepAngle = sweepAngle;
            }
            #endregion CONSTRUCTOR
        }

        /// <summary>
        /// Path arc node given by end points
        /// </summary>
        public class TrueArcSegment : PathSegment
        {
            #region PROPERTIES
            public double X { get; }
            public double Y { get; }
            public double EndX { get; }
            public double EndY { get; }
            public double Width { get; }
            public double Height { get; }
            public bool IsLargeArc { get; }
            public double Rotation { get; }

            /// <summary>
            /// These are left unset by the constructor; CustomShape assigns them after placing the
            /// arc. StartAngle and EndAngle are in radians there.
            /// </summary>
            public double StartAngle { get; set; }
            public double EndAngle { get; set; }
            public double CenterX { get; set; }
            public double CenterY { get; set; }
            public TransformSegment Transform { get; set; }

            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.TrueArc;
            #endregion PROPERTIES


            public override irxv.srxh GetStartPoint() => new irxv.srxh(X, Y);
            /// <summary>
            /// IsLargeArc is passed as the direction flag for the quadrant walk.
            /// </summary>
            public override IEnumerable<irxv.srxh> GetExtentPoints()
            {
                return GetQuadrantBounds(StartAngle, EndAngle, IsLargeArc, new irxv.srxh(CenterX, CenterY), new xrnm.wrnp(Width, Height));
            }

            /// <summary>
            /// Returns the four corners of a box round the arc: each side reaches the ellipse's
            /// extent only when a quadrant on that side is touched, and otherwise stops at the
            /// centre.
            /// </summary>
            internal static IEnumerable<irxv.srxh> GetQuadrantBounds(double startAngle, double endAngle, bool reverse, irxv.srxh center, xrnm.wrnp size)
            {
                // Both angles are passed through Vrxd.Qrx3.CcOM before their quadrants are worked
                // out.
                double start = Vrxd.Qrx3.CcOM(startAngle);
                double end = Vrxd.Qrx3.CcOM(endAngle);
                int startQuadrant = GetQuadrant(start);
                int endQuadrant = GetQuadrant(end);
                bool[] quadrants = new bool[4];
                quadrants[startQuadrant] = true;
                quadrants[endQuadrant] = true;
                // When both ends fall in one quadrant, the arc either stays inside it or wraps the
                // whole way round; in the second case all four quadrants are marked.
                if (startQuadrant == endQuadrant)
                {
                    if (start > end != reverse)
                    {
                        quadrants[0] = quadrants[1] = quadrants[2] = quadrants[3] = true;
                    }
                }
                else
                {
                    // Walks from the start quadrant to the end quadrant in steps of one, forward
                    // or backward, wrapping at 4, and marks each quadrant on the way.
                    int quadrant = startQuadrant;
                    while (quadrant != endQuadrant)
                    {
                        quadrants[quadrant] = true;
                        if (reverse)
                        {
                            global::MathUtilities.MathExtensions.DecrementCyclic(4, ref quadrant);
                        }
                        else
                        {
                            global::MathUtilities.MathExtensions.IncrementCyclic(4, ref quadrant);
                        }
                    }
                }
                // If CcOM yields 0.1 and 2.0 with no reverse, quadrants 0 and 1 are marked, so
                // left and right reach the full width, top is the centre and the bottom reaches
                // half the height below the centre.
                double left = (quadrants[1] || quadrants[2]) ? (center.X - size.Width * 0.5) : center.X;
                double right = (quadrants[0] || quadrants[3]) ? (center.X + size.Width * 0.5) : center.X;
                double top = (quadrants[2] || quadrants[3]) ? (center.Y - size.Height * 0.5) : center.Y;
                double bot = (quadrants[0] || quadrants[1]) ? (center.Y + size.Height * 0.5) : center.Y;
                return new irxv.srxh[4]
                {
                new irxv.srxh(left, top),
                new irxv.srxh(left, bot),
                new irxv.srxh(right, top),
                new irxv.srxh(right, bot)
                };
            }

            /// <summary>
            /// Maps radians to quadrants: (0, π/2] gives 0, (π/2, π] and exactly −π give 1, (−π,
            /// −π/2] gives 2 and (−π/2, 0] gives 3, so an angle of 0 falls in 3.
            /// </summary>
            private static int GetQuadrant(double angle)
            {
                if (angle > 0d)
                {
                    return angle > Math.PI / 2.0 ? 1 : 0;
                }
                if (angle == -Math.PI)
                {
                    return 1;
                }
                return angle > -Math.PI / 2.0 ? 3 : 2;
            }

            public TrueArcSegment(double x, double y, double endX, double endY, double width, double height, bool isLargeArc, double rotation)
            {
                X = x;
                Y = y;
                EndX = endX;
                EndY = endY;
                Width = width;
                Height = height;
                IsLargeArc = isLargeArc;
                Rotation = rotation;
            }
        }
        /// <summary>
        /// Path end node
        /// </summary>
        public class CloseSegment : PathSegment
        {
            #region PROPERTIES
            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.Close;
            #endregion PROPERTIES

            /// <summary>
            /// A close marker has no point of its own, so any code reading start points must skip
            /// CloseSegment entries.
            /// </summary>
            public override irxv.srxh GetStartPoint()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// An empty list, so a close marker adds nothing to extent calculations.
            /// </summary>
            public override IEnumerable<irxv.srxh> GetExtentPoints() => new List<irxv.srxh>();
        }
        /// <summary>
        /// Path ellipse node
        /// </summary>
        public class EllipseSegment : PathSegment
        {
            #region PROPERTIES
            public double X { get; }
            public double Y { get; }
            public double Width { get; }
            public double Height { get; }

            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.Ellipse;
            #endregion PROPERTIES

            /// <summary>
            /// The start point reported is the centre of the box, not a point on the outline.
            /// </summary>
            public override irxv.srxh GetStartPoint() => new irxv.srxh(X + Width / 2.0, Y + Height / 2.0);
            /// <summary>
            /// The four corners of the X/Y/Width/Height box.
            /// </summary>
            public override IEnumerable<irxv.srxh> GetExtentPoints() => new irxv.srxh[4]
            {
            new irxv.srxh(X, Y),
            new irxv.srxh(X + Width, Y),
            new irxv.srxh(X, Y + Height),
            new irxv.srxh(X + Width, Y + Height)
            };

            public EllipseSegment(double x, double y, double width, double height)
            {
                X = x;
                Y = y;
                Width = width;
                Height = height;
            }
        }
        /// <summary>
        /// Path line node
        /// </summary>
        [DebuggerDisplay("LineData S:{Start} E:{End}")]
        public class LineSegment : PathSegment
        {
            #region PROPERTIES
            public irxv.srxh Start { get; }
            public irxv.srxh End { get; }
            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.Line;
            #endregion PROPERTIES

            public override irxv.srxh GetStartPoint() => Start;
            public override IEnumerable<irxv.srxh> GetExtentPoints() => new irxv.srxh[2] { Start, End };

            public LineSegment(irxv.srxh start, irxv.srxh end)
            {
                Start = start;
                End = end;
            }
        }
        /// <summary>
        /// Path transform node
        /// </summary>
        public class TransformSegment : PathSegment
        {
            #region PROPERTIES
            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.Transform;

            /// <summary>
            /// Matrix specific for transform paths
            /// </summary>
            public DrKL.HrKt Matrix { get; }
            #endregion PROPERTIES

            /// <summary>
            /// Throws like CloseSegment; the matrix has no point of its own.
            /// </summary>
            public override irxv.srxh GetStartPoint() { throw new NotSupportedException(); }

            public override IEnumerable<irxv.srxh> GetExtentPoints() => new List<irxv.srxh>();

            public TransformSegment(DrKL.HrKt matrix)
            {
                Matrix = matrix;
            }
        }
        /// <summary>
        /// Path bezier node
        /// </summary>
        [DebuggerDisplay("{DebugString}")]
        public class BezierSegment : PathSegment
        {
            #region FIELDS
            private irxv.srxh[] controlPoints;
            /// <summary>
            /// Public field with a default of true. AddConnector sets it to false on joined pieces
            /// and sets it back to true on the last one.
            /// </summary>
            public bool EndsFigure = true;
            #endregion FIELDS

            #region PROPERTIES
            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.Bezier;

            /// <summary>
            /// Points with which the curve is created
            /// </summary>
            public irxv.srxh[] ControlPoints
            {
                get => controlPoints;
                set => controlPoints = value;
            }

            /// <summary>
            /// Read only through the DebuggerDisplay attribute, to list the points in the debugger.
            /// </summary>
            private string DebugString
            {
                get { return "points: " + string.Join(", ", controlPoints.Select(p => p.xcju())); }
            }
            #endregion PROPERTIES

            /// <summary>
            /// Throws if ControlPoints is null or empty, because the first entry is read directly.
            /// </summary>
            public override irxv.srxh GetStartPoint() => controlPoints[0];
            public override IEnumerable<irxv.srxh> GetExtentPoints() => controlPoints;
        }
        /// <summary>
        /// Path polybezier node
        /// </summary>
        public class PolyBezierSegment : PathSegment
        {
            #region FIELDS
            private irxv.srxh[] controlPoints;
            #endregion FIELDS

            #region PROPERTIES
            public override Quaratia.Platform.Drawing.PathDataType PathType => Quaratia.Platform.Drawing.PathDataType.PolyBezier;
            public irxv.srxh[] ControlPoints
            {
                get => controlPoints;
                set => controlPoints = value;
            }
            #endregion PROPERTIES

            /// <summary>
            /// Throws NotSupportedException, unlike BezierSegment, even though the control points
            /// are available; only the extents are usable.
            /// </summary>
            public override irxv.srxh GetStartPoint() { throw new NotSupportedException(); }
            public override IEnumerable<irxv.srxh> GetExtentPoints() => ControlPoints;
        }
        #endregion Node Classes

        #endregion PATH SEGMENT CLASSES
    }

}
