/*
 * Defines a mutable rectangle of four 16-bit edges, with Width, Height and Size derived from those
 * edges rather than stored. Every operation mutates the edges in place through static methods
 * taking the rectangle by ref, and the instance methods forward `this` to them. Edge arithmetic
 * uses short compound assignments, so results outside the short range wrap in an unchecked context
 * instead of failing.
 */
using System;
using System.Globalization;

namespace nxDp;

public struct ShortRectangle : IEquatable<ShortRectangle>
{
	public short Left;

	public short Top;

	public short Right;

	public short Bottom;

	/// <summary>
	/// Each edge defaults to zero, so `new ShortRectangle()` with no arguments satisfies IsEmpty.
	/// </summary>
	public ShortRectangle(short left = 0, short top = 0, short right = 0, short bottom = 0)
	{
		VxDz.txDm.oWct5B();
		Left = left;
		Top = top;
		Right = right;
		Bottom = bottom;
	}

	public bool Equals(ShortRectangle other)
	{
		if (Left != other.Left)
		{
			return false;
		}
		if (Top != other.Top)
		{
			return false;
		}
		if (Right != other.Right)
		{
			return false;
		}
		return Bottom == other.Bottom;
	}

	/// <summary>
	/// A null or any non-ShortRectangle argument yields false.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (!(obj is ShortRectangle))
		{
			return false;
		}
		return Equals((ShortRectangle)obj);
	}

	public static bool operator ==(ShortRectangle left, ShortRectangle right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(ShortRectangle left, ShortRectangle right)
	{
		return !(left == right);
	}

	public override int GetHashCode()
	{
		// The shorts are promoted to int. For example, edges (1,2,3,4) hash to 62884804.
		return (((Left * 397) ^ Top) * 397 ^ Right) * 397 ^ Bottom;
	}

	public BxDI.ShortSize2 Size
	{
		get
		{
			return new BxDI.ShortSize2(Width, Height);
		}
		set
		{
			// Width is set before Height, and each setter moves only Right or Bottom, so Left and
			// Top stay put.
			Width = value.Width;
			Height = value.Height;
		}
	}

	public bool IsEmpty
	{
		get
		{
			// Only the all-zero rectangle counts as empty. A zero-area rectangle such as (5,5,5,5)
			// is not empty.
			if (Left == 0 && Top == 0 && Right == 0)
			{
				return Bottom == 0;
			}
			return false;
		}
	}

	public short Width
	{
		get
		{
			return (short)(Right - Left);
		}
		set
		{
			// Left is the anchor. The value becomes the distance to Right, and a negative value
			// places Right before Left.
			Right = (short)(Left + value);
		}
	}

	public short Height
	{
		get
		{
			return (short)(Bottom - Top);
		}
		set
		{
			Bottom = (short)(Top + value);
		}
	}

	public static ShortRectangle Create(short x, short y, short width, short height)
	{
		// Converts a size to a far edge. For example, x=10 with width=5 gives Right=15.
		return new ShortRectangle(x, y, (short)(width + x), (short)(height + y));
	}

	public override string ToString()
	{
		CultureInfo currentCulture = CultureInfo.CurrentCulture;
		return string.Concat("{X=", Left.ToString(currentCulture), ",Y=", Top.ToString(currentCulture), ",Right=", Right.ToString(currentCulture), ",Bottom=", Bottom.ToString(currentCulture), ",Width=", Width.ToString(currentCulture), ",Height=", Height.ToString(currentCulture), "}");
	}

	/// <summary>
	/// originSelector picks Left and Top, and extentSelector picks Right and Bottom. Passing
	/// Math.Min and Math.Max gives the bounding box of both rectangles.
	/// </summary>
	public static ShortRectangle Combine(ref ShortRectangle first, ref ShortRectangle second, Func<short, short, short> originSelector, Func<short, short, short> extentSelector = null)
	{
		if ((object)extentSelector == null)
		{
			extentSelector = originSelector;
		}
		return new ShortRectangle(originSelector(first.Left, second.Left), originSelector(first.Top, second.Top), extentSelector(first.Right, second.Right), extentSelector(first.Bottom, second.Bottom));
	}

	public void Add(ShortRectangle value)
	{
		// Passing `this` by ref changes the variable the method is called on, so calling it on a
		// copy changes only the copy.
		Add(ref this, ref value);
	}

	public void Subtract(ShortRectangle value)
	{
		Subtract(ref this, ref value);
	}

	public void Multiply(ShortRectangle value)
	{
		Multiply(ref this, ref value);
	}

	public void Divide(ShortRectangle value)
	{
		Divide(ref this, ref value);
	}

	public void Deflate(ShortRectangle value)
	{
		Deflate(ref this, ref value);
	}

	public void Inflate(ShortRectangle value)
	{
		Inflate(ref this, ref value);
	}

	public void Offset(short x, short y)
	{
		Offset(ref this, x, y);
	}

	public void MoveTo(short x, short y)
	{
		MoveTo(ref this, x, y);
	}

	public void Scale(short x, short y)
	{
		Scale(ref this, x, y);
	}

	public void ScaleRelative(short x, short y)
	{
		ScaleRelative(ref this, x, y);
	}

	public static void Add(ref ShortRectangle lvalue, ref ShortRectangle rvalue)
	{
		lvalue.Left += rvalue.Left;
		lvalue.Top += rvalue.Top;
		lvalue.Right += rvalue.Right;
		lvalue.Bottom += rvalue.Bottom;
	}

	public static void Subtract(ref ShortRectangle lvalue, ref ShortRectangle rvalue)
	{
		lvalue.Left -= rvalue.Left;
		lvalue.Top -= rvalue.Top;
		lvalue.Right -= rvalue.Right;
		lvalue.Bottom -= rvalue.Bottom;
	}

	public static void Multiply(ref ShortRectangle target, ref ShortRectangle value)
	{
		target.Left *= value.Left;
		target.Top *= value.Top;
		target.Right *= value.Right;
		target.Bottom *= value.Bottom;
	}

	public static void Divide(ref ShortRectangle target, ref ShortRectangle value)
	{
		// Any zero edge in value throws DivideByZeroException, possibly after earlier edges were
		// already divided.
		target.Left /= value.Left;
		target.Top /= value.Top;
		target.Right /= value.Right;
		target.Bottom /= value.Bottom;
	}

	public static void Deflate(ref ShortRectangle target, ref ShortRectangle value)
	{
		// Positive values move every edge inward. For example, (0,0,10,10) deflated by (1,2,3,4)
		// becomes (1,2,7,6).
		target.Left += value.Left;
		target.Top += value.Top;
		target.Right -= value.Right;
		target.Bottom -= value.Bottom;
	}

	public static void Inflate(ref ShortRectangle target, ref ShortRectangle value)
	{
		target.Left -= value.Left;
		target.Top -= value.Top;
		target.Right += value.Right;
		target.Bottom += value.Bottom;
	}

	public static void Offset(ref ShortRectangle target, short x, short y)
	{
		target.Left += x;
		target.Top += y;
		target.Right += x;
		target.Bottom += y;
	}

	public static void MoveTo(ref ShortRectangle target, short x, short y)
	{
		// Width and Height are read first because they derive from Left and Top, which are
		// overwritten next.
		short width = target.Width;
		short height = target.Height;
		target.Left = x;
		target.Top = y;
		target.Right = (short)(x + width);
		target.Bottom = (short)(y + height);
	}

	public static void Scale(ref ShortRectangle target, short x, short y)
	{
		target.Left *= x;
		target.Top *= y;
		target.Right *= x;
		target.Bottom *= y;
	}

	public static void ScaleRelative(ref ShortRectangle target, short x, short y)
	{
		// The factors become Left/x and Top/y before scaling. For example, Left=10, Top=20, x=2,
		// y=5 give factors 5 and 4, so Left=50 and Top=80. A zero argument throws.
		x = (short)(target.Left / x);
		y = (short)(target.Top / y);
		Scale(ref target, x, y);
	}
}
