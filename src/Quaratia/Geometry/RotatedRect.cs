/*
 * Models a rectangle turned by an angle about a pivot point, keeping the unrotated BaseRect, the
 * angle and pivot, and the four turned corners that most queries read. Corners are computed once
 * per change by UpdateCorners or the cos/sin constructor, with exact branches for right angles and
 * a rotation matrix otherwise. Derived points, containment, intersection, bounds and local-frame
 * conversions then work from those corners. Mutating methods (Rotate, FlipHorizontal) rebuild
 * through Initialize, while resize and translation return copies. A lazily built Transform and a
 * cached InverseTransform convert between the shape's unit frame and world coordinates.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;

namespace Quaratia.Geometry
{
    public partial class RotatedRect : IShape
    {
        private const double Tolerance = 1e-05;
        /// <summary>
        /// Placed between the base rect, rotation and pivot text in ToString.
        /// </summary>
        private const string ToStringSeparator = "<separator>";

        /// <summary>
        /// The object initializer sets isEmpty, so this instance compares unequal to Zero or any
        /// other shape built from Rect.Empty, since EqualsCore checks the flag.
        /// </summary>
        public static readonly RotatedRect Empty = new RotatedRect(Rect.Empty, 0d) { isEmpty = true };

        private bool isEmpty;
        /// <summary>
        /// Cache for InverseTransform, keyed by BaseRect and Rotation; an identity value counts as
        /// not yet computed.
        /// </summary>
        private Matrix cachedInverse;
        private Rect cachedInverseRect;
        private double cachedInverseRotation;
        /// <summary>
        /// Identity means Transform has not been built yet; UpdateCorners resets it so the next
        /// read rebuilds it from the new corners.
        /// </summary>
        private Matrix transform = Matrix.Identity;

        /// <summary>
        /// Unlike Empty, returns a new non-flagged instance on each read.
        /// </summary>
        public static RotatedRect Zero => new RotatedRect(Rect.Empty, 0d);

        public Point this[Position position]
        {
            get
            {
                switch (position)
                {
                    case Position.Left:
                        return LeftCenter;
                    case Position.Top:
                        return TopCenter;
                    case Position.TopLeft:
                        return TopLeft;
                    case Position.Right:
                        return RightCenter;
                    case Position.TopRight:
                        return TopRight;
                    case Position.Bottom:
                        return BottomCenter;
                    case Position.BottomLeft:
                        return BottomLeft;
                    case Position.BottomRight:
                        return BottomRight;
                    case Position.Center:
                        return Center;
                    default:
                        // Any Position not listed maps to Point.Invalid, not an exception.
                        return Point.Invalid;
                }
            }
        }

        public bool IsEmpty()
        {
            return isEmpty;
        }

        public Point TopLeft { get; private set; }
        public Point TopRight { get; private set; }
        public Point BottomLeft { get; private set; }
        public Point BottomRight { get; private set; }

        /// <summary>
        /// Edge midpoints come from the turned corners, so they follow the rotation; BaseRect's own
        /// midpoints would not.
        /// </summary>
        public Point TopCenter => GeometryHelper.Interpolate(TopLeft, TopRight, 0.5);
        public Point BottomCenter => GeometryHelper.Interpolate(BottomLeft, BottomRight, 0.5);
        public Point LeftCenter => GeometryHelper.Interpolate(TopLeft, BottomLeft, 0.5);
        public Point RightCenter => GeometryHelper.Interpolate(TopRight, BottomRight, 0.5);

        public Point RotationCenter { get; private set; }

        /// <summary>
        /// Location, Size, Width and Height come from the unrotated BaseRect, while Center is the
        /// midpoint of the turned TopLeft–BottomRight diagonal.
        /// </summary>
        public Point Location => BaseRect.Location;
        public Size Size => BaseRect.Size;
        public double Width => BaseRect.Width;
        public double Height => BaseRect.Height;
        public Point Center => GeometryHelper.Interpolate(TopLeft, BottomRight, 0.5);

        public double Sin { get; private set; }
        public double Cos { get; private set; }

        public Rect BaseRect { get; private set; }
        public Rect SourceRect => BaseRect;

        public double Rotation { get; private set; }

        /// <summary>
        /// Right angles take exact branches so Sin and Cos are exactly 0, 1 or -1 and the corners
        /// carry no floating-point drift; every other angle goes through the pivot rotation matrix.
        /// </summary>
        private void UpdateCorners()
        {
            if (MathUtil.IsAngle0(Rotation))
            {
                SetCornersAt0();
            }
            else if (MathUtil.IsAngle90(Rotation))
            {
                SetCornersAt90();
            }
            else if (MathUtil.IsAngle180(Rotation))
            {
                SetCornersAt180();
            }
            else if (MathUtil.IsAngle270(Rotation))
            {
                SetCornersAt270();
            }
            else
            {
                Point center = RotationCenter;
                double radians = MathUtil.DegreesToRadians(Rotation);
                Sin = Math.Sin(radians);
                Cos = Math.Cos(radians);
                Matrix rotation = Point.RotationMatrix(center, Sin, Cos);
                TopLeft = rotation * BaseRect.TopLeft;
                TopRight = rotation * BaseRect.TopRight;
                BottomLeft = rotation * BaseRect.BottomLeft;
                BottomRight = rotation * BaseRect.BottomRight;
            }
            transform = Matrix.Identity;
        }

        private void SetCornersAt0()
        {
            Sin = 0d;
            Cos = 1d;
            TopLeft = BaseRect.TopLeft;
            TopRight = BaseRect.TopRight;
            BottomLeft = BaseRect.BottomLeft;
            BottomRight = BaseRect.BottomRight;
        }

        /// <summary>
        /// With pivot at the box center the shift is zero: a 4x2 rect at (0,0) with center (2,1)
        /// gets TopLeft (3,-1), TopRight (3,3), BottomLeft (1,-1) and BottomRight (1,3), each
        /// corner turned a quarter about the center.
        /// </summary>
        private void SetCornersAt90()
        {
            Sin = 1d;
            Cos = 0d;
            double halfWidth = Width / 2d;
            double halfHeight = Height / 2d;
            Point fromPivot = BaseRect.Center - RotationCenter;
            // shift equals the perpendicular of the center's offset from the pivot minus that
            // offset, which moves the turned box so its center swings about RotationCenter instead
            // of staying in place.
            Point shift = fromPivot.Perpendicular(true) - fromPivot;
            double x = BaseRect.Center.X;
            double y = BaseRect.Center.Y;
            TopLeft = new Point(x + halfHeight, y - halfWidth) + shift;
            TopRight = new Point(x + halfHeight, y + halfWidth) + shift;
            BottomLeft = new Point(x - halfHeight, y - halfWidth) + shift;
            BottomRight = new Point(x - halfHeight, y + halfWidth) + shift;
        }

        private void SetCornersAt180()
        {
            Sin = 0d;
            Cos = -1d;
            // Adding 2·(pivot − center) reflects the center through the pivot. Corners swap
            // diagonally: for rect (0,0,4,2) with pivot (0,0), TopLeft becomes (4,2)+(−4,−2) =
            // (0,0) and BottomRight becomes (−4,−2).
            Point shift = (RotationCenter - BaseRect.Center) * 2d;
            TopLeft = BaseRect.BottomRight + shift;
            TopRight = BaseRect.BottomLeft + shift;
            BottomLeft = BaseRect.TopRight + shift;
            BottomRight = BaseRect.TopLeft + shift;
        }

        private void SetCornersAt270()
        {
            Sin = -1d;
            Cos = 0d;
            double halfWidth = Width / 2d;
            double halfHeight = Height / 2d;
            Point fromPivot = BaseRect.Center - RotationCenter;
            // Same pivot correction as the 90-degree case, with the perpendicular taken the other
            // way.
            Point shift = fromPivot.Perpendicular(false) - fromPivot;
            double x = BaseRect.Center.X;
            double y = BaseRect.Center.Y;
            TopLeft = new Point(x - halfHeight, y + halfWidth) + shift;
            TopRight = new Point(x - halfHeight, y - halfWidth) + shift;
            BottomLeft = new Point(x + halfHeight, y + halfWidth) + shift;
            BottomRight = new Point(x + halfHeight, y - halfWidth) + shift;
        }

        public RotatedRect(Rect rect, Point rotationCenter, double rotation = 0d)
        {
            Initialize(rect, rotationCenter, rotation);
        }

        /// <summary>
        /// Snaps to right angles first: cos near zero picks 90 or 270 by the sign of sin, then sin
        /// near zero picks 0 or 180 by the sign of cos. Those early returns skip Sin/Cos
        /// normalization and the matrix path.
        /// </summary>
        public RotatedRect(Rect rect, double cos, double sin, Point rotationCenter)
        {
            BaseRect = rect;
            RotationCenter = rotationCenter;

            if (MathUtil.IsZero(cos, Tolerance))
            {
                if (sin > 0d)
                {
                    SetCornersAt90();
                    Rotation = 90d;
                    return;
                }
                SetCornersAt270();
                Rotation = 270d;
                return;
            }

            if (MathUtil.IsZero(sin, Tolerance))
            {
                if (cos > 0d)
                {
                    SetCornersAt0();
                    Rotation = 0d;
                    return;
                }
                SetCornersAt180();
                Rotation = 180d;
                return;
            }

            // A near-zero direction falls back to no rotation; otherwise the pair is scaled to
            // unit length, e.g. (3,4) becomes (0.6,0.8) and Rotation about 53.13 degrees.
            double lengthSquared = cos * cos + sin * sin;
            if (MathUtil.IsZero(lengthSquared, Tolerance))
            {
                cos = 1d;
                sin = 0d;
            }
            else if (!MathUtil.IsNegligible(lengthSquared, Tolerance))
            {
                double length = Math.Sqrt(lengthSquared);
                cos = cos / length;
                sin = sin / length;
            }

            Sin = sin;
            Cos = cos;
            // Atan2 yields an angle in (−180, 180], so this path can store negative rotations
            // while the snapped paths store 0, 90, 180 or 270.
            Rotation = MathUtil.RadiansToDegrees(Math.Atan2(sin, cos));

            Matrix rotation = Point.RotationMatrix(rotationCenter, Sin, Cos);
            TopLeft = rotation * BaseRect.TopLeft;
            TopRight = rotation * BaseRect.TopRight;
            BottomLeft = rotation * BaseRect.BottomLeft;
            BottomRight = rotation * BaseRect.BottomRight;
        }

        /// <summary>
        /// Copies geometry but not the transform or inverse cache, so a copy starts with an
        /// identity transform and rebuilds it on demand.
        /// </summary>
        private RotatedRect(RotatedRect other)
        {
            BaseRect = other.BaseRect;
            Rotation = other.Rotation;
            RotationCenter = other.RotationCenter;
            Sin = other.Sin;
            Cos = other.Cos;
            TopLeft = other.TopLeft;
            TopRight = other.TopRight;
            BottomLeft = other.BottomLeft;
            BottomRight = other.BottomRight;
        }

        /// <summary>
        /// Near-zero angles return the plain rect cast to IShape instead of wrapping it.
        /// </summary>
        public static IShape Create(Rect rect, double rotation)
        {
            if (MathUtil.IsZero(rotation, Tolerance))
            {
                return (IShape)rect;
            }
            return new RotatedRect(rect, rotation);
        }

        /// <summary>
        /// The handle lies at half the width from the center: center (0,0), handle (−3,0) and
        /// halfHeight 1 give direction (3,0) and base rect (−3,−1,6,2).
        /// </summary>
        public static RotatedRect FromCenterAndDirection(Point center, Point handle, double halfHeight)
        {
            Point direction = center - handle;
            double length = direction.Length();
            return new RotatedRect(new Rect(center.X - length, center.Y - halfHeight, length * 2d, halfHeight * 2d), direction.X, direction.Y);
        }

        private void Initialize(Rect rect, Point rotationCenter, double rotation)
        {
            BaseRect = rect;
            Rotation = rotation;
            // All three values must be set before UpdateCorners, which reads them; an invalid
            // pivot falls back to the rect's center.
            RotationCenter = rotationCenter.IsInvalid() ? rect.Center : rotationCenter;
            UpdateCorners();
        }

        public bool Contains(Point point)
        {
            Rect rect = BaseRect;
            // Rotates the query point back by −Rotation about the pivot into BaseRect's frame, so
            // one axis-aligned test covers any angle.
            Point local = MathUtil.IsZero(Rotation, Tolerance)
                ? point
                : GeometryHelper.RotatePoint(point, RotationCenter, -Rotation);
            return rect.Contains(local);
        }

        public bool IntersectsWith(Rect rect)
        {
            if (MathUtil.IsZero(Rotation, Tolerance))
            {
                return BaseRect.IntersectsWith(rect);
            }
            // Two convex rectangles are disjoint exactly when an edge normal of one of them
            // separates them, so both shapes' axes are tested before reporting overlap.
            if (GeometryHelper.HasSeparatingAxis(this, rect))
            {
                return false;
            }
            return !GeometryHelper.HasSeparatingAxis(rect, this);
        }

        public bool IntersectsWithAny(IEnumerable<Rect> rects)
        {
            return EnumerableUtil.Any<Rect>(rects, IntersectsWith);
        }

        public IShape Resize(Size delta, Position anchor)
        {
            // No minimum size is applied here.
            return Resized(delta, anchor, default(Size));
        }

        /// <summary>
        /// Builds a rect centered on the segment's midpoint, with the segment's length and a
        /// thickness of area/length so the area stays fixed. Start (0,0), end (4,0), area 8 give
        /// rect (0,−1,4,2). A zero-length segment gives an empty size at start, and flip values
        /// other than 1 or 2 leave the rect unflipped.
        /// </summary>
        public static RotatedRect FromLine(Point start, Point end, double area, int flip, double startOffset = 0d, double endOffset = 0d, bool vertical = false)
        {
            Point direction = end - start;
            double lengthSquared = direction.LengthSquared();
            Rect rect;

            if (MathUtil.IsZero(lengthSquared, Tolerance))
            {
                rect = new Rect(start, Size.Empty);
            }
            else
            {
                Point middle = (start + end) * 0.5;
                double length = Math.Sqrt(lengthSquared);
                if (vertical)
                {
                    // The offsets push the rect sideways along the segment's perpendicular, scaled
                    // by (startOffset+endOffset)/(2·lengthSquared); the side depends on the
                    // direction's sign.
                    Point shift = direction.Perpendicular(direction.X < 0d) * ((startOffset + endOffset) / (lengthSquared * 2d));
                    Point origin = new Point(middle.X - area / (length * 2d), middle.Y - length / 2d);
                    rect = new Rect(origin + shift, area / length, length);
                }
                else
                {
                    Point shift = direction.Perpendicular(direction.Y < 0d) * ((startOffset + endOffset) / (lengthSquared * 2d));
                    Point origin = new Point(middle.X - length / 2d, middle.Y - area / (length * 2d));
                    rect = new Rect(origin + shift, length, area / length);
                }
            }

            if (flip == 1)
            {
                rect = rect.Flip(false);
            }
            else if (flip == 2)
            {
                rect = rect.Flip(true);
            }

            if (vertical)
            {
                // Vertical mode swaps the rect's sides, and the direction passed is (Y, −X), a
                // quarter turn from the horizontal case.
                return new RotatedRect(rect, direction.Y, -direction.X);
            }
            return new RotatedRect(rect, direction.X, direction.Y);
        }

        public RotatedRect Resized(Size delta, Position anchor, Size minimumSize = default)
        {
            // The pivot keeps its offset from the center, the corners are rebuilt, then the whole
            // shape is moved so the anchor point stays where it was; growing the width by 2 with
            // anchor TopLeft leaves TopLeft in place.
            Rect resized = (BaseRect + delta).WithMinimumSize(minimumSize);
            RotatedRect result = new RotatedRect(this);
            result.BaseRect = resized;
            result.RotationCenter = resized.Center + RotationCenter - Center;
            result.UpdateCorners();
            result.Offset(this[anchor] - result[anchor]);
            return result;
        }

        /// <summary>
        /// Moves every stored point by the same delta, which keeps the angle, so Sin, Cos and
        /// Rotation are left alone.
        /// </summary>
        private void Offset(Point delta)
        {
            BaseRect = BaseRect + delta;
            TopLeft = TopLeft + delta;
            TopRight = TopRight + delta;
            BottomRight = BottomRight + delta;
            BottomLeft = BottomLeft + delta;
            RotationCenter = RotationCenter + delta;
        }

        public static RotatedRect operator +(RotatedRect shape, Point delta)
        {
            // Works on a copy, so the left operand is never changed.
            RotatedRect result = new RotatedRect(shape);
            result.Offset(delta);
            return result;
        }

        public IShape Translate(Point delta)
        {
            return this + delta;
        }

        /// <summary>
        /// Moves by −BaseRect.Location, so the unrotated rect starts at the origin; the turned
        /// corners move by the same amount.
        /// </summary>
        public IShape AtOrigin => Translate(-Location);

        public Rect BoundingRect
        {
            get
            {
                if (MathUtil.IsNegligible(Rotation, Tolerance))
                {
                    return BaseRect;
                }

                // Axis-aligned box around the four turned corners; the 90-degree 4x2 example above
                // gives (1,−1,2,4).
                double[] xs = new double[] { TopLeft.X, TopRight.X, BottomLeft.X, BottomRight.X };
                double[] ys = new double[] { TopLeft.Y, TopRight.Y, BottomLeft.Y, BottomRight.Y };
                double left = EnumerableUtil.Min(xs);
                double top = EnumerableUtil.Min(ys);
                return new Rect(left, top, EnumerableUtil.Max(xs) - left, EnumerableUtil.Max(ys) - top);
            }
        }

        public static bool operator ==(RotatedRect left, RotatedRect right)
        {
            // Two null references are equal; a null left side against a non-null right is not.
            if ((object)left == null)
            {
                return (object)right == null;
            }
            return left.EqualsCore(right);
        }

        public static bool operator !=(RotatedRect left, RotatedRect right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return EqualsCore(obj as RotatedRect);
        }

        /// <summary>
        /// Pivot and base rect must match exactly, while Rotation only needs to lie within
        /// Tolerance.
        /// </summary>
        protected bool EqualsCore(RotatedRect other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if (isEmpty != other.isEmpty)
            {
                return false;
            }
            if (RotationCenter != other.RotationCenter)
            {
                return false;
            }
            if (!MathUtil.AreClose(Rotation, other.Rotation, Tolerance))
            {
                return false;
            }
            return BaseRect == other.BaseRect;
        }

        public override int GetHashCode()
        {
            // Mixes BaseRect and Rotation hashes with multiplier 397 and XOR; the pivot and empty
            // flag are not included.
            return (BaseRect.GetHashCode() * 397) ^ Rotation.GetHashCode();
        }

        public override string ToString()
        {
            return string.Concat(BaseRect.ToString(), ToStringSeparator, Rotation.ToString(), ToStringSeparator, RotationCenter.ToString());
        }

        public void FlipHorizontal()
        {
            Rect rect = BaseRect;
            // Starts the rect at its right edge with a negative width, mirroring it in place, and
            // re-pivots on the current turned Center.
            Initialize(new Rect(rect.Right, rect.Top, -Width, Height), Center, Rotation);
        }

        public void Rotate(double angle)
        {
            // Pivots on the current turned Center, which replaces any earlier RotationCenter.
            Initialize(BaseRect, Center, Rotation + angle);
        }

        /// <summary>
        /// Mutates this instance and returns it for chaining; near-zero angles are skipped.
        /// </summary>
        public RotatedRect RotateBy(double angle = 0d)
        {
            if (!MathUtil.IsZero(angle, Tolerance))
            {
                Rotate(angle);
            }
            return this;
        }

        public static void GetCornerOffsets(IShape reference, IShape other, out Point topLeftOffset, out Point bottomRightOffset)
        {
            // Expresses corner differences in the reference's local axes, as fractions of its
            // width and height vectors: for an unrotated 4x2 reference at (0,0), another TopLeft
            // at (−2,0) gives offset (−0.5,0).
            Point topLeftDelta = other.TopLeft - reference.TopLeft;
            Point bottomRightDelta = other.BottomRight - reference.BottomRight;
            topLeftOffset = reference.ToLocal(topLeftDelta);
            bottomRightOffset = reference.ToLocal(bottomRightDelta);
        }

        public Point ToLocal(Point vector)
        {
            return InverseTransform * vector;
        }

        public static Point ToUnitCoordinates(Point point, Point xAxis, Point yAxis, Point origin)
        {
            // A zero axis cannot be inverted, so the point is projected onto the other axis and
            // 0.5 is used for the missing coordinate.
            if (xAxis == Point.Zero)
            {
                LineSegment segment = new LineSegment(origin, origin + yAxis);
                segment.Point = point;
                return new Point(0.5, segment.ProjectionRatio());
            }
            if (yAxis == Point.Zero)
            {
                LineSegment segment = new LineSegment(origin, origin + xAxis);
                segment.Point = point;
                return new Point(segment.ProjectionRatio(), 0.5);
            }

            Matrix axes = default(Matrix);
            axes.SetM11(xAxis.X);
            axes.SetM12(xAxis.Y);
            axes.SetM21(yAxis.X);
            axes.SetM22(yAxis.Y);
            return axes.Inverted() * (point - origin);
        }

        public Matrix InverseTransform
        {
            get
            {
                // Reuses the cached inverse only when BaseRect matches exactly and Rotation is
                // within Tolerance.
                if (BaseRect == cachedInverseRect
                    && MathUtil.AreClose(Rotation, cachedInverseRotation, Tolerance)
                    && !cachedInverse.IsIdentity())
                {
                    return cachedInverse;
                }

                cachedInverseRect = BaseRect;
                cachedInverseRotation = Rotation;
                Matrix axes = CreateAxisMatrix();
                cachedInverse = axes.Inverted();
                return cachedInverse;
            }
        }

        private Matrix CreateAxisMatrix()
        {
            // Rows hold the width edge (TopLeft→TopRight) and height edge (TopLeft→BottomLeft), so
            // unit coordinates (1,0) and (0,1) map onto those edges.
            Point xAxis = TopRight - TopLeft;
            Point yAxis = BottomLeft - TopLeft;
            Matrix axes = default(Matrix);
            axes.SetM11(xAxis.X);
            axes.SetM21(yAxis.X);
            axes.SetM12(xAxis.Y);
            axes.SetM22(yAxis.Y);
            return axes;
        }

        public Matrix Transform
        {
            get
            {
                if (transform.IsIdentity())
                {
                    transform = CreateAxisMatrix();
                    // Adding TopLeft as the offset makes the unit square (0..1, 0..1) map onto the
                    // turned rectangle.
                    transform.SetOffsetX(TopLeft.X);
                    transform.SetOffsetY(TopLeft.Y);
                }
                return transform;
            }
        }

        public IShape Plus(double delta)
        {
            // Changes the source rect by delta but keeps the same cos, sin and pivot, so the
            // result has the same angle.
            return new RotatedRect(SourceRect + delta, Cos, Sin, RotationCenter);
        }

        public IShape Minus(double delta)
        {
            return new RotatedRect(SourceRect - delta, Cos, Sin, RotationCenter);
        }

        public static bool IsRightAngle(double angle)
        {
            return MathUtil.IsAngle0(angle)
                || MathUtil.IsAngle90(angle)
                || MathUtil.IsAngle180(angle)
                || MathUtil.IsAngle270(angle);
        }

        public bool IsAxisAligned => IsRightAngle(Rotation);

        public Rect GetExpandedRect(Point topLeftOffset, Point bottomRightOffset)
        {
            Point xAxis = TopRight - TopLeft;
            Point yAxis = BottomLeft - TopLeft;
            // Offsets are in unit-axis fractions as from GetCornerOffsets; the two moved corners
            // are then turned back by −angle about their midpoint to recover an unrotated rect.
            // Zero offsets give BaseRect's size, centered on the turned Center.
            Point first = TopLeft + xAxis * topLeftOffset.X + yAxis * topLeftOffset.Y;
            Point second = BottomRight + xAxis * bottomRightOffset.X + yAxis * bottomRightOffset.Y;
            Matrix unrotate = Point.RotationMatrix((first + second) * 0.5, -Sin, Cos);
            Point topLeft = unrotate * first;
            Point bottomRight = unrotate * second;
            return new Rect(topLeft, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        public static Rect GetRotatedUnion(Rect first, Rect second, double rotation)
        {
            RotatedRect reference = new RotatedRect(first, rotation);
            RotatedRect other = new RotatedRect(second, rotation);
            Point topLeftOffset, bottomRightOffset;
            GetCornerOffsets(reference, other, out topLeftOffset, out bottomRightOffset);
            // Extents are in the reference's units, where the reference spans 0..1 and the other's
            // right edge is 1 + bottomRightOffset.X. At rotation 0, a 4x2 reference at (0,0) and
            // the same size shifted 8 right give offsets (2,0), min (0,0) and max (2,0). The union
            // is then (0,0)–(12,2).
            double minX = Math.Min(Math.Min(0d, topLeftOffset.X), 1d + bottomRightOffset.X);
            double maxX = Math.Max(Math.Max(0d, topLeftOffset.X - 1d), bottomRightOffset.X);
            double minY = Math.Min(Math.Min(0d, topLeftOffset.Y), 1d + bottomRightOffset.Y);
            double maxY = Math.Max(Math.Max(0d, topLeftOffset.Y - 1d), bottomRightOffset.Y);
            return reference.GetExpandedRect(new Point(minX, minY), new Point(maxX, maxY));
        }
    }
}
