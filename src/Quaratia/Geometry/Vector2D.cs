/*
 * Represents a mutable 2D point or displacement with double components, with arithmetic, rounding,
 * clamping, tolerant equality and conversions to polar form, sizes, rectangles and transform
 * matrices. Equality (==, Equals, IsZero, and through them the dot and cross operators) goes
 * through NumericExtensions.IsNear with tolerance 1E-05 rather than exact comparison. Most methods
 * return new vectors, but ConstrainProportions, RestrictTo and Flip change the receiver in place,
 * so calling them on a copy, such as a readonly field or a value read from DirectionVectors,
 * changes only that copy. The constants and the direction table are built once in the static
 * constructor.
 */
using System;
using System.Collections.Generic;
using Quaratia.Geometry.Polar;
using Quaratia.Platform;
using Size2D = global::Geometry.Size2D;
using pA5n = global::Geometry.Rect;

namespace Quaratia.Geometry
{
	public struct Vector2D
	{
		private double x;

		private double y;

		public static readonly Vector2D Zero;

		public static readonly Vector2D One;

		public static readonly Vector2D Ten;

		public static readonly Vector2D NaN;

		/// <summary>
		/// The origin, as readable callers name it (PointD.Empty); the same value as Zero.
		/// </summary>
		public static Vector2D Empty => Zero;

		/// <summary>
		/// Maps each Direction to a unit step where Y grows downward (Down is (0, 1)); None maps to
		/// the origin. The dictionary itself stays mutable and is shared by every caller.
		/// </summary>
		public static readonly Dictionary<Direction, Vector2D> DirectionVectors;

		public double X
		{
			readonly get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		public double Y
		{
			readonly get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		public bool IsZero
		{
			get
			{
				return this == Zero;
			}
		}

		public bool IsNaN
		{
			get
			{
				// IsNaN needs both components to be NaN, while HasNaN needs only one: (NaN, 3) is
				// HasNaN but not IsNaN.
				if (!double.IsNaN(X))
				{
					return false;
				}
				return double.IsNaN(Y);
			}
		}

		public bool HasNaN
		{
			get
			{
				if (double.IsNaN(X))
				{
					return true;
				}
				return double.IsNaN(Y);
			}
		}

		/// <summary>
		/// True when either component is NaN, as HasNaN; Size2D.IsUnset reads the same way.
		/// </summary>
		public bool IsUnset()
		{
			return HasNaN;
		}

		static Vector2D()
		{
			dLvA.DLvO.MTTr();
			Zero = new Vector2D(0.0, 0.0);
			One = new Vector2D(1.0, 1.0);
			Ten = new Vector2D(10.0, 10.0);
			NaN = new Vector2D(double.NaN, double.NaN);
			Dictionary<Direction, Vector2D> directions = new Dictionary<Direction, Vector2D>();
			directions[Direction.Down] = new Vector2D(0.0, 1.0);
			directions[Direction.Up] = new Vector2D(0.0, -1.0);
			directions[Direction.Left] = new Vector2D(-1.0, 0.0);
			directions[Direction.Right] = new Vector2D(1.0, 0.0);
			directions[Direction.None] = new Vector2D(0.0, 0.0);
			DirectionVectors = directions;
		}

		public Vector2D(double x, double y)
		{
			dLvA.DLvO.MTTr();
			this = default(Vector2D);
			X = x;
			Y = y;
		}

		public static implicit operator Vector2D((double X, double Y) tuple)
		{
			return new Vector2D(tuple.X, tuple.Y);
		}

		public static Vector2D operator -(Vector2D value)
		{
			return new Vector2D(-value.X, -value.Y);
		}

		public static Vector2D operator +(Vector2D left, Vector2D right)
		{
			return new Vector2D(left.X + right.X, left.Y + right.Y);
		}

		public static Vector2D operator -(Vector2D left, Vector2D right)
		{
			return new Vector2D(left.X - right.X, left.Y - right.Y);
		}

		/// <summary>
		/// Width pairs with X and Height with Y; dividing by a zero Width or Height follows double
		/// rules and yields infinity or NaN instead of throwing.
		/// </summary>
		public static Vector2D operator +(Vector2D left, Size2D size)
		{
			return new Vector2D(left.X + size.Width, left.Y + size.Height);
		}

		public static Vector2D operator -(Vector2D left, Size2D size)
		{
			return new Vector2D(left.X - size.Width, left.Y - size.Height);
		}

		public static Vector2D operator *(Vector2D left, Size2D size)
		{
			return new Vector2D(left.X * size.Width, left.Y * size.Height);
		}

		public static Vector2D operator /(Vector2D left, Size2D size)
		{
			return new Vector2D(left.X / size.Width, left.Y / size.Height);
		}

		/// <summary>
		/// The scalar applies to both components, so (1, 2) + 3 gives (4, 5).
		/// </summary>
		public static Vector2D operator +(Vector2D left, double value)
		{
			return new Vector2D(left.X + value, left.Y + value);
		}

		public static Vector2D operator -(Vector2D left, double value)
		{
			return new Vector2D(left.X - value, left.Y - value);
		}

		public static Vector2D operator *(Vector2D left, double value)
		{
			return new Vector2D(left.X * value, left.Y * value);
		}

		public static Vector2D operator /(Vector2D left, double value)
		{
			return new Vector2D(left.X / value, left.Y / value);
		}

		public Vector2D Offset(double dx, double dy)
		{
			return new Vector2D(X + dx, Y + dy);
		}

		public PolarVector ToPolar()
		{
			// Near-zero vectors return PolarVector.Zero directly, so Atan never sees 0/0.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(X, 1E-05) && global::Utilities.Numerics.NumericExtensions.IsZero(Y, 1E-05))
			{
				return PolarVector.Zero;
			}
			// Atan only covers (-π/2, π/2), so adding π for negative X handles the left half
			// plane. Example: (-1, 1) gives Atan(-1) = -π/4, plus π = 3π/4, with radius √2. Phi
			// ends up in [-π/2, 3π/2) rather than Atan2's range.
			double phi = Math.Atan(Y / X);
			if (X < 0.0)
			{
				phi += Math.PI;
			}
			return new PolarVector(Math.Sqrt((X * X) + (Y * Y)), phi);
		}

		public double AngleTo(Vector2D target)
		{
			// Returns degrees measured from negative Y, turning toward positive X: Atan2 gives -90
			// for a target straight above, so adding 90 maps above to 0, right to 90, below to 180
			// and left to 270. The range is (-90, 270], and a target equal to this vector gives
			// 90.
			return Math.Atan2(target.Y - Y, target.X - X) * (180.0 / Math.PI) + 90.0;
		}

		public Vector2D Round(int decimals = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.Round(X, decimals, mode), global::Utilities.Numerics.NumericExtensions.Round(Y, decimals, mode));
		}

		public Vector2D Abs()
		{
			return new Vector2D(Math.Abs(X), Math.Abs(Y));
		}

		public Vector2D ApplyPrecision()
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.Floor(X), global::Utilities.Numerics.NumericExtensions.Floor(Y));
		}

		public Vector2D Quantize(Size2D step)
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple(X, step.Width), global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple(Y, step.Height));
		}

		public Vector2D Truncate()
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.Ceiling(X), global::Utilities.Numerics.NumericExtensions.Ceiling(Y));
		}

		public Vector2D Min(Vector2D other)
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.Max(X, other.X), global::Utilities.Numerics.NumericExtensions.Max(Y, other.Y));
		}

		public Vector2D Max(Vector2D other)
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.Min(X, other.X), global::Utilities.Numerics.NumericExtensions.Min(Y, other.Y));
		}

		public Vector2D Clamp(pA5n bounds)
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.Clamp(X, bounds.Left, bounds.Right), global::Utilities.Numerics.NumericExtensions.Clamp(Y, bounds.Top, bounds.Bottom));
		}

		/// <summary>
		/// The upper bounds are the Size2D's Width and Height used directly as coordinates, not
		/// added to min.
		/// </summary>
		public Vector2D Clamp(Vector2D min, Size2D max)
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.Clamp(X, min.X, max.Width), global::Utilities.Numerics.NumericExtensions.Clamp(Y, min.Y, max.Height));
		}

		/// <summary>
		/// Forces the vector, treated as a width and height, to the aspect ratio of bounds. The
		/// checks run All, then Horizontal, then Vertical, so a freedom passing All never reaches
		/// the single-axis branches, and a freedom passing none leaves the vector unchanged. A zero
		/// bounds Width or Height gives infinity or NaN.
		/// </summary>
		public void ConstrainProportions(pA5n bounds, MovementFreedom freedom, Orientation orientation = Orientation.None)
		{
			if (global::Quaratia.Platform.PlatformEnumExtensions.All(freedom))
			{
				if (orientation == Orientation.None)
				{
					double height = X * bounds.Height / bounds.Width;
					if (height != Y)
					{
						Y = height;
						// Recomputing X from the new Y returns X up to floating-point rounding, so
						// the net effect is that Y follows X.
						X = Y * bounds.Width / bounds.Height;
					}
				}
				else if (orientation == Orientation.Vertical)
				{
					double width = Y * bounds.Width / bounds.Height;
					if (width != X)
					{
						X = width;
						Y = X * bounds.Height / bounds.Width;
					}
				}
				else
				{
					// Any orientation other than None and Vertical keeps the side that is larger
					// relative to the ratio and enlarges the other one. Example: with bounds
					// 200×100 and (50, 40), the height 25 is not above 40, so X becomes 40·200/100
					// = 80.
					double height = X * bounds.Height / bounds.Width;
					if (height > Y)
					{
						Y = height;
					}
					else
					{
						X = Y * bounds.Width / bounds.Height;
					}
				}
			}
			else if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(freedom))
			{
				Y = X * bounds.Height / bounds.Width;
			}
			else if (global::Quaratia.Platform.PlatformEnumExtensions.Vertical(freedom))
			{
				X = Y * bounds.Width / bounds.Height;
			}
		}

		public void RestrictTo(MovementFreedom freedom)
		{
			// Zeroes each axis the freedom does not allow, so a freedom allowing neither axis
			// leaves the origin.
			if (!global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(freedom))
			{
				X = 0.0;
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.Vertical(freedom))
			{
				Y = 0.0;
			}
		}

		public void Flip(Position position)
		{
			if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
			{
				X = -X;
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
			{
				Y = -Y;
			}
		}

		public Vector2D Flipped(Position position)
		{
			// Copying the value first leaves the receiver unchanged, because Vector2D is a value
			// type and Flip mutates only result.
			Vector2D result = this;
			result.Flip(position);
			return result;
		}

		public Size2D ToSize()
		{
			return new Size2D(X, Y);
		}

		public pA5n RectTo(Vector2D other)
		{
			// Passes the smaller coordinates and the absolute differences, so the order of the two
			// points does not matter: (5, 1) to (2, 4) gives location (2, 1) and size 3×3.
			return new pA5n(Math.Min(X, other.X), Math.Min(Y, other.Y), Math.Abs(other.X - X), Math.Abs(other.Y - Y));
		}

		public pA5n SquareAt(double size, Position anchor = Position.Center)
		{
			pA5n square = new pA5n(X, Y, size, size);
			// square[anchor] is the square's point for anchor, and shifting Location by this minus
			// that point puts that anchor onto this vector.
			square.Location = square.Location + (this - square[anchor]);
			return square;
		}

		public pA5n SquareAtOffset(double size, Vector2D offset, Position anchor = Position.Center)
		{
			pA5n square = new pA5n(X, Y, size, size);
			pA5n shifted = square + offset;
			// The anchor is read from the shifted copy but the unshifted square is moved, so the
			// result equals SquareAt(size, anchor) moved by -offset.
			square.Location = square.Location + (this - shifted[anchor]);
			return square;
		}

		public pA5n CircleBounds(double radius)
		{
			// Example: radius 3 at (10, 10) gives location (7, 7) and size 6×6.
			return new pA5n(X - radius, Y - radius, radius * 2.0, radius * 2.0);
		}

		public static bool operator ==(Vector2D left, Vector2D right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Vector2D left, Vector2D right)
		{
			return !(left == right);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Vector2D))
			{
				return false;
			}
			return Equals((Vector2D)obj);
		}

		public bool Equals(Vector2D other)
		{
			if (!XEquals(other))
			{
				return false;
			}
			return YEquals(other);
		}

		/// <summary>
		/// Two vectors whose components are all NaN count as equal through the IsNaN check,
		/// whatever the tolerant comparison returns. A vector with a single NaN component gets no
		/// such allowance.
		/// </summary>
		public bool EqualsOrBothNaN(Vector2D other)
		{
			if (XEquals(other) && YEquals(other))
			{
				return true;
			}
			if (!IsNaN)
			{
				return false;
			}
			return other.IsNaN;
		}

		public bool XEquals(Vector2D other)
		{
			// Uses the same 1E-05 default tolerance as Equals and IsZero.
			return global::Utilities.Numerics.NumericExtensions.IsNear(X, other.X, 1E-05);
		}

		public bool XEquals(Vector2D other, double tolerance)
		{
			return global::Utilities.Numerics.NumericExtensions.IsNear(X, other.X, tolerance);
		}

		public bool YEquals(Vector2D other)
		{
			return global::Utilities.Numerics.NumericExtensions.IsNear(Y, other.Y, 1E-05);
		}

		public bool YEquals(Vector2D other, double tolerance)
		{
			return global::Utilities.Numerics.NumericExtensions.IsNear(Y, other.Y, tolerance);
		}

		public Vector2D Fix()
		{
			return new Vector2D(global::Utilities.Numerics.NumericExtensions.SnapToZero(X), global::Utilities.Numerics.NumericExtensions.SnapToZero(Y));
		}

		public override int GetHashCode()
		{
			// X's hash is multiplied by 397 before the XOR, so (a, b) and (b, a) do not simply
			// produce the same hash.
			int hash = X.GetHashCode() * 397;
			return hash ^ Y.GetHashCode();
		}

		public override string ToString()
		{
			// Doubles concatenated here are formatted with the current culture, so the decimal
			// separator can vary by locale.
			return GetType().Name + lLQ0.ELQe.ULf1(223950) + X + lLQ0.ELQe.ULf1(12766) + Y + lLQ0.ELQe.ULf1(21124);
		}

		internal string Format()
		{
			return string.Format(lLQ0.ELQe.ULf1(514412), X, Y);
		}

		internal string FormatInvariant()
		{
			return EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(514436), new object[2] { X, Y });
		}

		/// <summary>
		/// With counterClockwise, (1, 0) becomes (0, 1); otherwise it becomes (0, -1). (-Y, X) is
		/// the counter-clockwise turn in axes with Y up, so on a Y-down layout the visible turn is
		/// reversed.
		/// </summary>
		public Vector2D Perpendicular(bool counterClockwise)
		{
			if (!counterClockwise)
			{
				return new Vector2D(Y, -X);
			}
			return new Vector2D(-Y, X);
		}

		public double LengthSquared()
		{
			return X * X + Y * Y;
		}

		public double ManhattanLength()
		{
			return Math.Abs(X) + Math.Abs(Y);
		}

		public double Length()
		{
			// Axis-aligned cases return the other component's magnitude without a square root. A
			// component IsZero accepts within 1E-05 is ignored, so (0.000001, 3) gives 3.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(X, 1E-05))
			{
				return Math.Abs(Y);
			}
			if (global::Utilities.Numerics.NumericExtensions.IsZero(Y, 1E-05))
			{
				return Math.Abs(X);
			}
			return Math.Sqrt(LengthSquared());
		}

		public static double operator *(Vector2D left, Vector2D right)
		{
			// Returns 0 whenever either vector equals Zero under tolerant equality. Otherwise it
			// is the ordinary dot product: (3, 4)·(1, 2) = 11.
			if (left == Zero || right == Zero)
			{
				return 0.0;
			}
			return left.X * right.X + left.Y * right.Y;
		}

		public static double operator ^(Vector2D left, Vector2D right)
		{
			if (left == Zero || right == Zero)
			{
				return 0.0;
			}
			// This is the z part of the 2D cross product, and its sign gives the turn direction:
			// (1, 0)^(0, 1) = 1.
			return left.X * right.Y - left.Y * right.X;
		}

		public static Vector2D operator *(global::Geometry.Matrix matrix, Vector2D point)
		{
			return new Vector2D(point.X * matrix.jVKf() + point.Y * matrix.NVKe() + matrix.DVKa(), point.X * matrix.iVKX() + point.Y * matrix.UVKu() + matrix.mVKD());
		}

		/// <summary>
		/// A tolerance of 0.0001 on sin² allows about 0.57° of deviation, and vectors pointing in
		/// opposite directions also count as parallel.
		/// </summary>
		public bool IsParallel(Vector2D other, double tolerance = 0.0001)
		{
			return ParallelDeviation(other) < tolerance;
		}

		public double ParallelDeviation(Vector2D other)
		{
			double cross = this ^ other;
			// This is cross²/(|a|²|b|²), which is sin² of the angle between the vectors: (1, 0)
			// and (1, 1) give 1/(1·2) = 0.5. A zero-length vector gives 0/0 = NaN, and NaN <
			// tolerance is false.
			return cross * cross / (LengthSquared() * other.LengthSquared());
		}

		public bool IsPerpendicular(Vector2D other, double tolerance = 0.0001)
		{
			return PerpendicularDeviation(other) < tolerance;
		}

		public double PerpendicularDeviation(Vector2D other)
		{
			double dot = this * other;
			// This is cos² of the angle between the vectors, so 0 means perpendicular; zero-length
			// input gives NaN, as in ParallelDeviation.
			return dot * dot / (LengthSquared() * other.LengthSquared());
		}

		public static global::Geometry.Matrix CreateRotation(Vector2D center, double sine, double cosine)
		{
			// The first matrix holds the cosine and sine terms with center as its offset, the
			// second is an identity with -center as offset, and tVKm combines them. Sine and
			// cosine must be a consistent pair, or the result also scales.
			global::Geometry.Matrix rotation = default(global::Geometry.Matrix);
			rotation.lVKv(cosine);
			rotation.XVKK(cosine);
			rotation.OVK0(-sine);
			rotation.jVKZ(sine);
			rotation.vVKk(center.X);
			rotation.HVKC(center.Y);
			global::Geometry.Matrix translation = default(global::Geometry.Matrix);
			translation.lVKv(1.0);
			translation.OVK0(0.0);
			translation.jVKZ(0.0);
			translation.XVKK(1.0);
			translation.vVKk(-center.X);
			translation.HVKC(-center.Y);
			return rotation.tVKm(translation);
		}

		public static global::Geometry.Matrix CreateAxisScale(Vector2D axisX, Vector2D axisY, double scaleX, double scaleY)
		{
			// The basis matrix takes axisX and axisY as columns and is chained with the scale and
			// the basis inverse through tVKm. The two axes must not be parallel, or the basis has
			// no inverse.
			global::Geometry.Matrix basis = default(global::Geometry.Matrix);
			basis.lVKv(axisX.X);
			basis.OVK0(axisY.X);
			basis.jVKZ(axisX.Y);
			basis.XVKK(axisY.Y);
			global::Geometry.Matrix inverse = basis.bVKh();
			global::Geometry.Matrix scale = default(global::Geometry.Matrix);
			scale.lVKv(scaleX);
			scale.OVK0(0.0);
			scale.jVKZ(0.0);
			scale.XVKK(scaleY);
			global::Geometry.Matrix result = basis.tVKm(scale);
			return result.tVKm(inverse);
		}
	}
}
