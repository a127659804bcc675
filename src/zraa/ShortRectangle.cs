/*
 * A mutable rectangle of 16-bit coordinates stored as four edges, with width and height derived
 * from edge differences rather than stored. Each instance arithmetic method passes the receiver by
 * ref to a matching static method, which rewrites its edges in place. Equality compares all four
 * edges, and the hash mixes them in the same order. Combine builds a new rectangle by applying
 * caller-supplied functions edge by edge.
 */
using System;
using System.Globalization;

namespace zraa {
   public partial struct ShortRectangle : IEquatable<ShortRectangle> {
      /// <summary>
      /// Right and Bottom are absolute coordinates, not extents; the size comes from subtracting
      /// Left and Top.
      /// </summary>
      public short Left;
      public short Top;
      public short Right;
      public short Bottom;

      public ShortRectangle(short left, short top, short right, short bottom) {
         Left = left;
         Top = top;
         Right = right;
         Bottom = bottom;
      }

      public bool Equals(ShortRectangle other) {
         if (Left != other.Left
             || Top != other.Top)
            return false;

         return Right == other.Right && Bottom == other.Bottom;
      }

      public override bool Equals(object obj) {
         if (!(obj is ShortRectangle))
            return false;

         return Equals((ShortRectangle) obj);
      }

      public static bool operator ==(ShortRectangle a, ShortRectangle b) { return a.Equals(b); }

      public static bool operator !=(ShortRectangle a, ShortRectangle b) { return !(a == b); }

      /// <summary>
      /// Shorts promote to int here, so the multiply and xor chain runs in int arithmetic.
      /// </summary>
      public override int GetHashCode() { return ((((Left * 397) ^ Top) * 397) ^ Right) * 397 ^ Bottom; }
      /// <summary>
      /// The setter keeps Left and Top fixed and moves Right and Bottom.
      /// </summary>
      public BxDI.ShortSize2 Size { get => new BxDI.ShortSize2(Width, Height); set { Width = value.Width; Height = value.Height; } }

      /// <summary>
      /// True only when all four edges are zero, so a zero-width rectangle at (5,5) is not empty.
      /// </summary>
      public bool IsEmpty { get => Left == 0 && Top == 0 && Right == 0 && Bottom == 0; }
      /// <summary>
      /// The difference is computed as an int and then cast, so it can wrap: Left -30000 and Right
      /// 30000 give 60000, which becomes -5536.
      /// </summary>
      public short Width { get => (short) (Right - Left); set => Right = (short) (Left + value); }

      public short Height { get => (short) (Bottom - Top); set => Bottom = (short) (Top + value); }
      /// <summary>
      /// Converts position and size to edges: Create(2,3,10,4) gives (2,3)-(12,7).
      /// </summary>
      public static ShortRectangle Create(short x, short y, short width, short height) { return new ShortRectangle(x, y, (short) (width + x), (short) (height + y)); }

      public override string ToString() {
         var culture = CultureInfo.CurrentCulture;

         // Numbers use the current culture, so the output can differ between machines.
         return $"({Left.ToString(culture)},{Top.ToString(culture)})-({Right.ToString(culture)},{Bottom.ToString(culture)}) w={Width.ToString(culture)} h={Height.ToString(culture)}";
      }

      /// <summary>
      /// nearOperation sets Left and Top and farOperation sets Right and Bottom, so passing
      /// Math.Min and Math.Max gives the bounding rectangle of both. Neither argument is written
      /// to.
      /// </summary>
      public static ShortRectangle Combine(ref ShortRectangle first, ref ShortRectangle second, Func<short, short, short> nearOperation, Func<short, short, short> farOperation = null) {
         if (farOperation == null)
            farOperation = nearOperation;
         return new ShortRectangle(nearOperation(first.Left, second.Left), nearOperation(first.Top, second.Top), farOperation(first.Right, second.Right), farOperation(first.Bottom, second.Bottom));
      }

      /// <summary>
      /// Passing this by ref makes each of these wrappers mutate the receiver.
      /// </summary>
      public void Add(ShortRectangle value) { Add(ref this, ref value); }

      public void Subtract(ShortRectangle value) { Subtract(ref this, ref value); }

      public void Multiply(ShortRectangle value) { Multiply(ref this, ref value); }

      public void Divide(ShortRectangle value) { Divide(ref this, ref value); }

      public void Deflate(ShortRectangle value) { Deflate(ref this, ref value); }

      public void Inflate(ShortRectangle value) { Inflate(ref this, ref value); }

      public void Offset(short x, short y) { Offset(ref this, x, y); }

      public void MoveTo(short x, short y) { MoveTo(ref this, x, y); }

      public void Scale(short x, short y) { Scale(ref this, x, y); }

      public void ScaleByLocationRatio(short x, short y) { ScaleByLocationRatio(ref this, x, y); }

      /// <summary>
      /// Compound assignment on short casts back silently, so sums wrap in an unchecked context.
      /// </summary>
      public static void Add(ref ShortRectangle lvalue, ref ShortRectangle rvalue) {
         lvalue.Left += rvalue.Left;
         lvalue.Top += rvalue.Top;
         lvalue.Right += rvalue.Right;
         lvalue.Bottom += rvalue.Bottom;
      }

      public static void Subtract(ref ShortRectangle lvalue, ref ShortRectangle rvalue) {
         lvalue.Left -= rvalue.Left;
         lvalue.Top -= rvalue.Top;
         lvalue.Right -= rvalue.Right;
         lvalue.Bottom -= rvalue.Bottom;
      }

      public static void Multiply(ref ShortRectangle lvalue, ref ShortRectangle rvalue) {
         lvalue.Left *= rvalue.Left;
         lvalue.Top *= rvalue.Top;
         lvalue.Right *= rvalue.Right;
         lvalue.Bottom *= rvalue.Bottom;
      }

      /// <summary>
      /// Integer division truncates toward zero, and any zero edge in rvalue throws
      /// DivideByZeroException.
      /// </summary>
      public static void Divide(ref ShortRectangle lvalue, ref ShortRectangle rvalue) {
         lvalue.Left /= rvalue.Left;
         lvalue.Top /= rvalue.Top;
         lvalue.Right /= rvalue.Right;
         lvalue.Bottom /= rvalue.Bottom;
      }

      /// <summary>
      /// Each rvalue edge acts as an inset that moves that edge inward: deflating (0,0,10,10) by
      /// (1,2,3,4) gives (1,2)-(7,6).
      /// </summary>
      public static void Deflate(ref ShortRectangle lvalue, ref ShortRectangle rvalue) {
         lvalue.Left += rvalue.Left;
         lvalue.Top += rvalue.Top;
         lvalue.Right -= rvalue.Right;
         lvalue.Bottom -= rvalue.Bottom;
      }

      /// <summary>
      /// Each edge moves outward by the matching rvalue edge, which reverses Deflate.
      /// </summary>
      public static void Inflate(ref ShortRectangle lvalue, ref ShortRectangle rvalue) {
         lvalue.Left -= rvalue.Left;
         lvalue.Top -= rvalue.Top;
         lvalue.Right += rvalue.Right;
         lvalue.Bottom += rvalue.Bottom;
      }

      public static void Offset(ref ShortRectangle target, short x, short y) {
         target.Left += x;
         target.Top += y;
         target.Right += x;
         target.Bottom += y;
      }

      public static void MoveTo(ref ShortRectangle target, short x, short y) {
         // Width and height are read before Left and Top are overwritten; read afterwards, they
         // would be computed from the new Left and Top.
         short width = target.Width, height = target.Height;

         target.Left = x;
         target.Top = y;
         target.Right = (short) (x + width);
         target.Bottom = (short) (y + height);
      }

      /// <summary>
      /// Coordinates are scaled about the origin, so position and size both change.
      /// </summary>
      public static void Scale(ref ShortRectangle target, short x, short y) {
         target.Left *= x;
         target.Top *= y;
         target.Right *= x;
         target.Bottom *= y;
      }

      public static void ScaleByLocationRatio(ref ShortRectangle target, short x, short y) {
         // The arguments become factors: with Left 20, Top 30 and x = y = 10, the factors are 2
         // and 3, which gives Left 40 and Top 90. A zero argument throws.
         x = (short) (target.Left / x);
         y = (short) (target.Top / y);

         Scale(ref target, x, y);
      }
   }
}
