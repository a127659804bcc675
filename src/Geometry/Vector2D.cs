/*
 * Vector2D is a mutable double-precision 2D point and vector: arithmetic with other vectors,
 * scalars and UxuM sizes, rounding and clamping, conversion to Qxqy rectangles, and dot and cross
 * products. Equality compares X and Y each within a 1E-05 tolerance, and IsZero and the * and ^
 * operators build on that equality. ConstrainToAspect, Restrict and Mirror change the struct
 * through the X and Y setters, so they only affect the variable they are called on. Static helpers
 * build AffineTransform values for rotation about a point and scaling along chosen axes, and the
 * matrix * vector operator applies them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using G2e;
using gxqi;
using uUy = global::MelsaVan.StringExtensions;
using xxq6;
using Shared.Numerics;

namespace Geometry
{
	public partial struct Vector2D
	{
		public static readonly Vector2D Zero = new Vector2D(0.0, 0.0);

		public static readonly Vector2D One = new Vector2D(1.0, 1.0);

		public static readonly Vector2D Ten = new Vector2D(10.0, 10.0);

		public static readonly Vector2D NaN = new Vector2D(double.NaN, double.NaN);

		/// <summary>
		/// Up maps to negative Y, so these vectors assume Y grows downward; None maps to the zero
		/// vector.
		/// </summary>
		public static readonly Dictionary<Direction, Vector2D> DirectionVectors = new Dictionary<Direction, Vector2D>
		{
			[Direction.Down] = new Vector2D(0.0, 1.0),
			[Direction.Up] = new Vector2D(0.0, -1.0),
			[Direction.Left] = new Vector2D(-1.0, 0.0),
			[Direction.Right] = new Vector2D(1.0, 0.0),
			[Direction.None] = new Vector2D(0.0, 0.0)
		};

		/// <summary>
		/// Backing fields for X and Y; the struct is mutable, and only the setters and the in-place
		/// methods below change them.
		/// </summary>
		private double x;

		private double y;

		public Vector2D(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public double X
		{
			// A readonly getter can be read on readonly instances and in readonly members without
			// the compiler making a defensive copy.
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

		[SpecialName]
		public bool IsZero()
		{
			// The == operator goes through Equals, so a vector whose components are each within
			// 1E-05 of zero also counts as zero.
			return this == Zero;
		}

		[SpecialName]
		public bool IsNaN()
		{
			// Both components must be NaN here; HasNaN below accepts either one.
			if (double.IsNaN(X))
			{
				return double.IsNaN(Y);
			}
			return false;
		}

		[SpecialName]
		public bool HasNaN()
		{
			if (double.IsNaN(X))
			{
				return true;
			}
			return double.IsNaN(Y);
		}

		/// <summary>
		/// Lets a tuple such as (3.0, 4.0) be passed wherever a Vector2D is expected.
		/// </summary>
		public static implicit operator Vector2D((double X, double Y) p)
		{
			return new Vector2D(p.X, p.Y);
		}

		public static Vector2D operator -(Vector2D vector)
		{
			return new Vector2D(0.0 - vector.X, 0.0 - vector.Y);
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
		/// The UxuM operators work per component, pairing X with Width and Y with Height.
		/// </summary>
		public static Vector2D operator +(Vector2D vector, UxuM size)
		{
			return new Vector2D(vector.X + size.Width, vector.Y + size.Height);
		}

		public static Vector2D operator -(Vector2D vector, UxuM size)
		{
			return new Vector2D(vector.X - size.Width, vector.Y - size.Height);
		}

		public static Vector2D operator *(Vector2D vector, UxuM size)
		{
			return new Vector2D(vector.X * size.Width, vector.Y * size.Height);
		}

		public static Vector2D operator /(Vector2D vector, UxuM size)
		{
			return new Vector2D(vector.X / size.Width, vector.Y / size.Height);
		}

		public static Vector2D operator +(Vector2D vector, double value)
		{
			return new Vector2D(vector.X + value, vector.Y + value);
		}

		public static Vector2D operator -(Vector2D vector, double value)
		{
			return new Vector2D(vector.X - value, vector.Y - value);
		}

		public static Vector2D operator *(Vector2D vector, double value)
		{
			return new Vector2D(vector.X * value, vector.Y * value);
		}

		public static Vector2D operator /(Vector2D vector, double value)
		{
			return new Vector2D(vector.X / value, vector.Y / value);
		}

		public Vector2D Offset(double dx, double dy)
		{
			return new Vector2D(X + dx, Y + dy);
		}

		public qxqZ ToPolar()
		{
			// A vector within 1E-05 of the origin returns qxqZ.TWMZ() at once, so Y / X below
			// never divides a near-zero X by a near-zero Y.
			if (NumberExtensions.IsZero(X, 1E-05) && NumberExtensions.IsZero(Y, 1E-05))
			{
				return qxqZ.TWMZ();
			}
			// Atan only covers -90° to 90°, so adding PI for negative X reaches the left
			// half-plane: (-1, 1) gives Atan(-1) = -PI/4, then +PI = 3PI/4. An X of exactly 0 with
			// nonzero Y divides to ±Infinity, and Atan gives ±PI/2.
			double num = Math.Atan(Y / X);
			if (X < 0.0)
			{
				num += Math.PI;
			}
			return new qxqZ(Math.Sqrt(X * X + Y * Y), num);
		}

		public double AngleTo(Vector2D target)
		{
			// Atan2 gives degrees from the +X axis, and the added 90 moves 0 to straight up in the
			// Y-down convention: a target directly above gives -90 + 90 = 0, one directly to the
			// right gives 0 + 90 = 90.
			return Math.Atan2(target.Y - Y, target.X - X) * (180.0 / Math.PI) + 90.0;
		}

		public Vector2D Round(int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
		{
			return new Vector2D(NumberExtensions.Round(X, digits, mode), NumberExtensions.Round(Y, digits, mode));
		}

		public Vector2D Abs()
		{
			return new Vector2D(Math.Abs(X), Math.Abs(Y));
		}

		public Vector2D Floor()
		{
			return new Vector2D(NumberExtensions.Floor(X), NumberExtensions.Floor(Y));
		}

		public Vector2D Snap(UxuM grid)
		{
			// Each component is floored to a multiple of the matching grid dimension, X by Width
			// and Y by Height.
			return new Vector2D(NumberExtensions.FloorToMultiple(X, grid.Width), NumberExtensions.FloorToMultiple(Y, grid.Height));
		}

		public Vector2D Ceiling()
		{
			return new Vector2D(NumberExtensions.Ceiling(X), NumberExtensions.Ceiling(Y));
		}

		public Vector2D Min(Vector2D other)
		{
			return new Vector2D(NumberExtensions.Max(X, other.X), NumberExtensions.Max(Y, other.Y));
		}

		public Vector2D Max(Vector2D other)
		{
			return new Vector2D(NumberExtensions.Min(X, other.X), NumberExtensions.Min(Y, other.Y));
		}

		public Vector2D Clamp(Qxqy bounds)
		{
			// X is clamped into Left..Right and Y into Top..Bottom of the rectangle.
			return new Vector2D(NumberExtensions.Clamp(X, bounds.Left, bounds.Right), NumberExtensions.Clamp(Y, bounds.Top, bounds.Bottom));
		}

		public Vector2D Clamp(Vector2D minimum, UxuM maximum)
		{
			// The size's Width and Height serve as the upper bounds, while minimum gives the lower
			// bounds.
			return new Vector2D(NumberExtensions.Clamp(X, minimum.X, maximum.Width), NumberExtensions.Clamp(Y, minimum.Y, maximum.Height));
		}

		public void ConstrainToAspect(Qxqy reference, MovementFreedom freedom, Orientation orientation = Orientation.None)
		{
			if (a2K.All(freedom))
			{
				if (orientation == Orientation.None)
				{
					// With free movement and no orientation, Y follows from X at the reference
					// aspect ratio, then X is recomputed from the new Y; when Y already matches
					// exactly, nothing changes.
					double num = X * reference.Height / reference.Width;
					if (num == Y)
					{
						return;
					}
					Y = num;
					X = Y * reference.Width / reference.Height;
				}
				else if (orientation == Orientation.Vertical)
				{
					double num2 = Y * reference.Width / reference.Height;
					if (num2 == X)
					{
						return;
					}
					X = num2;
					Y = X * reference.Height / reference.Width;
				}
				else
				{
					// For other orientations only the side that is too small grows: with a 200x100
					// reference, (50, 10) needs Y = 25 > 10, so Y becomes 25, while (50, 40) needs
					// 25 < 40, so X becomes 40 * 200 / 100 = 80.
					double num3 = X * reference.Height / reference.Width;
					if (num3 > Y)
					{
						Y = num3;
					}
					else
					{
						X = Y * reference.Width / reference.Height;
					}
				}
			}
			else if (a2K.Horizontal(freedom))
			{
				// When only one direction is free, the free component is kept and the other is
				// derived from it at the reference ratio.
				Y = X * reference.Height / reference.Width;
			}
			else if (a2K.Vertical(freedom))
			{
				X = Y * reference.Width / reference.Height;
			}
		}

		public void Restrict(MovementFreedom freedom)
		{
			// A component whose direction is not allowed by freedom is set to zero, and an allowed
			// one is left as it is.
			if (!a2K.Horizontal(freedom))
			{
				X = 0.0;
			}
			if (a2K.Vertical(freedom))
			{
				return;
			}
			Y = 0.0;
		}

		public void Mirror(Position position)
		{
			if (a2K.ivxp(position))
			{
				X = 0.0 - X;
			}
			if (!a2K.HvxA(position))
			{
				return;
			}
			Y = 0.0 - Y;
		}

		public Vector2D Mirrored(Position position)
		{
			// Because Vector2D is a struct, result is a copy, so Mirror changes only the copy and
			// this vector stays as it was.
			Vector2D result = default(Vector2D);
			result = this;
			result.Mirror(position);
			return result;
		}

		public UxuM ToSize()
		{
			return new UxuM(X, Y);
		}

		public Qxqy RectTo(Vector2D other)
		{
			// Works in either point order: (5, 8) to (2, 3) gives a rectangle at (2, 3) with width
			// 3 and height 5.
			return new Qxqy(Math.Min(X, other.X), Math.Min(Y, other.Y), Math.Abs(other.X - X), Math.Abs(other.Y - Y));
		}

		public Qxqy SquareAt(double size, Position anchor = Position.Center)
		{
			Qxqy square = default(Qxqy);
			square = new Qxqy(X, Y, size, size);
			// The square starts with its Location at this point, then moves by this point minus
			// square[anchor], the value the square's indexer gives for anchor.
			square.Location += this - square[anchor];
			return square;
		}

		public Qxqy SquareAt(double size, Vector2D offset, Position anchor = Position.Center)
		{
			Qxqy square = default(Qxqy);
			square = new Qxqy(X, Y, size, size);
			// Here offset is added to the square before the anchor lookup, so the square ends up
			// shifted away from this point by that offset.
			square.Location += this - (square + offset)[anchor];
			return square;
		}

		public Qxqy SquareAround(double radius)
		{
			// The square is centred on this point with side 2 * radius.
			return new Qxqy(X - radius, Y - radius, radius * 2.0, radius * 2.0);
		}

		public static bool operator ==(Vector2D left, Vector2D right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Vector2D left, Vector2D right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Objects of any other type, and null, are never equal to a Vector2D.
		/// </summary>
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
			// Each axis is compared within 1E-05, so (1, 2) equals (1.000001, 2).
			if (XEquals(other))
			{
				return YEquals(other);
			}
			return false;
		}

		public bool EqualsOrBothNaN(Vector2D other)
		{
			// NaN is never within tolerance of anything, so this extra check lets two all-NaN
			// vectors count as equal.
			if (XEquals(other) && YEquals(other))
			{
				return true;
			}
			if (!IsNaN())
			{
				return false;
			}
			return other.IsNaN();
		}

		public bool XEquals(Vector2D other)
		{
			return NumberExtensions.IsNear(X, other.X, 1E-05);
		}

		public bool XEquals(Vector2D other, double tolerance)
		{
			return NumberExtensions.IsNear(X, other.X, tolerance);
		}

		public bool YEquals(Vector2D other)
		{
			return NumberExtensions.IsNear(Y, other.Y, 1E-05);
		}

		public bool YEquals(Vector2D other, double tolerance)
		{
			return NumberExtensions.IsNear(Y, other.Y, tolerance);
		}

		public Vector2D Sanitize()
		{
			return new Vector2D(NumberExtensions.ZeroIfNear(X), NumberExtensions.ZeroIfNear(Y));
		}

		public override int GetHashCode()
		{
			double num = default(double);
			num = X;
			// The X hash is multiplied by 397 before the XOR so that swapping X and Y usually
			// gives a different hash.
			int num2 = num.GetHashCode() * 397;
			num = Y;
			return num2 ^ num.GetHashCode();
		}

		public override string ToString()
		{
			// Six pieces are joined: the type name, X, Y and the three separators stored in the
			// string table.
			string[] obj = new string[6]
			{
				GetType().Name,
				wxDc.FxDB.bJku(218654),
				null,
				null,
				null,
				null
			};
			double num = default(double);
			num = X;
			obj[2] = num.ToString();
			obj[3] = wxDc.FxDB.bJku(13712);
			num = Y;
			obj[4] = num.ToString();
			obj[5] = wxDc.FxDB.bJku(22070);
			return string.Concat(obj);
		}

		internal string ToShortString()
		{
			return string.Format(wxDc.FxDB.bJku(526650), X, Y);
		}

		/// <summary>The short form of the point (ToShortString), under the name build C's callers use.</summary>
		public string jWhL()
		{
			return ToShortString();
		}

		internal string ToFormattedString()
		{
			return uUy.FormatWith(wxDc.FxDB.bJku(526674), X, Y);
		}

		public Vector2D Perpendicular(bool counterClockwise)
		{
			if (counterClockwise)
			{
				// With true, (1, 0) becomes (0, 1); with false, it becomes (0, -1).
				return new Vector2D(0.0 - Y, X);
			}
			return new Vector2D(Y, 0.0 - X);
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
			// When one component is within 1E-05 of zero, the absolute value of the other is
			// returned without a square root, so (0.000001, 3) gives exactly 3.
			if (NumberExtensions.IsZero(X, 1E-05))
			{
				return Math.Abs(Y);
			}
			if (NumberExtensions.IsZero(Y, 1E-05))
			{
				return Math.Abs(X);
			}
			return Math.Sqrt(LengthSquared());
		}

		/// <summary>
		/// Dot product; an operand equal to Zero within tolerance gives exactly 0 instead of a tiny
		/// residue.
		/// </summary>
		public static double operator *(Vector2D left, Vector2D right)
		{
			if (left == Zero)
			{
				return 0.0;
			}
			if (right == Zero)
			{
				return 0.0;
			}
			return left.X * right.X + left.Y * right.Y;
		}

		public static double operator ^(Vector2D left, Vector2D right)
		{
			if (left == Zero)
			{
				return 0.0;
			}
			if (right == Zero)
			{
				return 0.0;
			}
			return left.X * right.Y - left.Y * right.X;
		}

		/// <summary>
		/// The 2D cross product, as the ^ operator gives it: near-zero operands give exactly 0.
		/// </summary>
		public double Cross(Vector2D other)
		{
			return this ^ other;
		}

		public static Vector2D operator *(global::Geometry.AffineTransform matrix, Vector2D vector)
		{
			// The 2x2 part of the matrix is applied, then OffsetX and OffsetY are added as a
			// translation.
			return new Vector2D(vector.X * matrix.M11() + vector.Y * matrix.M12() + matrix.OffsetX(), vector.X * matrix.M21() + vector.Y * matrix.M22() + matrix.OffsetY());
		}

		public bool IsParallelTo(Vector2D other, double tolerance = 0.0001)
		{
			return ParallelDeviation(other) < tolerance;
		}

		public double ParallelDeviation(Vector2D other)
		{
			double num = this ^ other;
			// The squared cross product over both squared lengths is sin² of the angle between the
			// vectors: (1, 0) and (1, 1) give 1 / 2 = 0.5. A zero-length operand gives 0 / 0 =
			// NaN, and IsParallelTo then returns false.
			return num * num / (LengthSquared() * other.LengthSquared());
		}

		public bool IsPerpendicularTo(Vector2D other, double tolerance = 0.0001)
		{
			return PerpendicularDeviation(other) < tolerance;
		}

		public double PerpendicularDeviation(Vector2D other)
		{
			double num = this * other;
			// The same ratio built from the dot product is cos² of the angle, which is 0 for
			// perpendicular vectors.
			return num * num / (LengthSquared() * other.LengthSquared());
		}

		public static global::Geometry.AffineTransform CreateRotation(Vector2D center, double sin, double cos)
		{
			global::Geometry.AffineTransform rotation = default(global::Geometry.AffineTransform);
			rotation.SetM11(cos);
			rotation.SetM22(cos);
			rotation.SetM12(0.0 - sin);
			rotation.SetM21(sin);
			rotation.SetOffsetX(center.X);
			rotation.SetOffsetY(center.Y);
			global::Geometry.AffineTransform translation = default(global::Geometry.AffineTransform);
			translation.SetM11(1.0);
			translation.SetM12(0.0);
			translation.SetM21(0.0);
			translation.SetM22(1.0);
			translation.SetOffsetX(0.0 - center.X);
			translation.SetOffsetY(0.0 - center.Y);
			return rotation.Multiply(translation);
		}

		public static global::Geometry.AffineTransform CreateAxisScale(Vector2D axisX, Vector2D axisY, double scaleX, double scaleY)
		{
			global::Geometry.AffineTransform basis = default(global::Geometry.AffineTransform);
			basis.SetM11(axisX.X);
			basis.SetM12(axisY.X);
			basis.SetM21(axisX.Y);
			basis.SetM22(axisY.Y);
			global::Geometry.AffineTransform inverse = basis.Invert();
			global::Geometry.AffineTransform scale = default(global::Geometry.AffineTransform);
			scale.SetM11(scaleX);
			scale.SetM12(0.0);
			scale.SetM21(0.0);
			scale.SetM22(scaleY);
			global::Geometry.AffineTransform result = basis.Multiply(scale);
			return result.Multiply(inverse);
		}
	}
}
