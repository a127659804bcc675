/*
 * Size2D is a width-and-height value of doubles. It offers arithmetic with other sizes, scalars
 * and Thickness, tolerant equality, rounding and clamping, and conversion to Rect and Vector2D
 * values. Two routines treat the size as an aspect ratio: one fits it inside a target size, the
 * other scales it to cover a target Rect. Both place the result according to a Position. The
 * Assets namespace at the end holds a fixed list of relative image paths.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Platform;

namespace Geometry
{
    ///<summary>
    ///代表了二维尺寸,有宽度和高度
    ///</summary>
    public struct Size2D
    {
        /// <summary>
        /// Only these two doubles make up the value, and every property, operator and method reads
        /// or writes them through Width and Height.
        /// </summary>
        private double _height;
        private double _width;

        public static readonly Size2D Zero = new Size2D(0, 0);
        public static readonly Size2D One = new Size2D(1, 1);
        public static readonly Size2D Ten = new Size2D(10, 10);
        /// <summary>
        /// Unset has NaN on both sides; IsUnset and the NaN property detect it.
        /// </summary>
        public static readonly Size2D Unset = new Size2D(double.NaN, double.NaN);
        /// <summary>
        /// No width and no height, as readable callers name it; the same value as Zero.
        /// </summary>
        public static Size2D Empty => Zero;
        /// <summary>
        /// One by one, the size of Rect.Unit; the same value as One.
        /// </summary>
        public static Size2D Unit => One;

        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
            }
        }
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
            }
        }
        /// <summary>
        /// The width, as readable callers that name the extents X and Y call it.
        /// </summary>
        public double X
        {
            get { return Width; }
            set { Width = value; }
        }
        /// <summary>
        /// The height, as readable callers that name the extents X and Y call it.
        /// </summary>
        public double Y
        {
            get { return Height; }
            set { Height = value; }
        }
        /// <summary>
        ///尺寸内的区域(矩形面积)
        /// </summary>
        public double Area
        {
            get
            {
                // A negative side gives a negative area, so (-2, 3) yields -6.
                return Width * Height;
            }
        }
        /// <summary>
        /// Only a zero or negative side counts as empty. A NaN side fails both tests because any
        /// comparison with NaN is false, so Unset is not empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (Width <= 0) return true;
            if (Height <= 0) return true;
            return false;
        }

        public bool IsZero
        {
            // This goes through the tolerant Equals, so a size such as (0.000001, 0) also counts
            // as zero.
            get { return this == Zero; }
        }

        public bool NaN
        {
            // True only when both sides are NaN, whereas IsUnset is true when either side is.
            get
            {
                if (Double.IsNaN(Width)) return Double.IsNaN(Height);
                return false;
            }
        }

        public bool IsUnset
        {
            get
            {
                if (Double.IsNaN(Width)) return true;
                return Double.IsNaN(Height);
            }
        }

        ///<summary>
        ///把尺寸转换为原点处的区域
        ///</summary>
        public Rect ToRect()
        {
            return new Rect(global::Quaratia.Geometry.Vector2D.Zero, this);
        }

        public Rect SizeMove(global::Quaratia.Geometry.Vector2D pos)
        {
            return new Rect(pos, this);
        }

        public Rect RepositionTo(global::Quaratia.Geometry.Vector2D pos)
        {
            // Half of the size is subtracted from pos before the Rect is built, so pos becomes the
            // centre of the result and not its corner.
            return new Rect(pos - this / 2d, this);
        }

        public Size2D(double width, double height)
        {
            // A struct constructor must assign every field before it can call members. Clearing
            // the struct first lets the property setters on the next lines be used.
            this = default(Size2D);
            Width = width;
            Height = height;
        }
        /// <summary>
        /// Lets a literal pair stand for a size, as in Size2D s = (3, 4), where the ints widen to
        /// double.
        /// </summary>
        public static implicit operator Size2D((double, double) tuple)
        {
            return new Size2D(tuple.Item1, tuple.Item2);
        }

        public static Size2D operator -(Size2D a)
        {
            return new Size2D(-a.Width, -a.Height);
        }

        public static Size2D operator +(Size2D a, Size2D b)
        {
            return new Size2D(a.Width + b.Width, a.Height + b.Height);
        }

        public static Size2D operator -(Size2D a, Size2D b)
        {
            return new Size2D(a.Width - b.Width, a.Height - b.Height);
        }

        public static Size2D operator +(Size2D a, Thickness b)
        {
            return new Size2D(a.Width + b.Width, a.Height + b.Height);
        }

        public static Size2D operator +(Size2D a, double b)
        {
            return new Size2D(a.Width + b, a.Height + b);
        }

        public static Size2D operator -(Size2D a, double b)
        {
            return new Size2D(a.Width - b, a.Height - b);
        }

        public static Size2D operator *(Size2D a, double b)
        {
            return new Size2D(a.Width * b, a.Height * b);
        }

        public static Size2D operator /(Size2D a, double b)
        {
            return new Size2D(a.Width / b, a.Height / b);
        }

        public static Size2D operator *(Size2D a, Size2D b)
        {
            return new Size2D(a.Width * b.Width, a.Height * b.Height);
        }

        public static Size2D operator /(Size2D a, Size2D b)
        {
            return new Size2D(a.Width / b.Width, a.Height / b.Height);
        }

        public static bool operator <(Size2D a, Size2D b)
        {
            // Both sides must be strictly smaller for true, so (1, 5) and (2, 3) are neither less
            // nor greater than each other. This is a partial order.
            if (!(a.Width < b.Width)) return false;
            return a.Height < b.Height;
        }

        public static bool operator >(Size2D a, Size2D b)
        {
            if (!(a.Width > b.Width)) return false;
            return a.Height > b.Height;
        }

        public Size2D Min(Size2D a)
        {
            // Each side is taken independently, so (1, 5).Min((2, 3)) gives (1, 3).
            return new Size2D(Misc.Min(Width, a.Width), Misc.Min(Height, a.Height));
        }

        public Size2D Max(Size2D a)
        {
            return new Size2D(Misc.Max(Width, a.Width), Misc.Max(Height, a.Height));
        }

        public Size2D Clamp(Size2D bMin, Size2D bMax)
        {
            return new Size2D(Misc.Clamp(Width, bMin.Width, bMax.Width), Misc.Clamp(Height, bMin.Height, bMax.Height));
        }

        public Size2D Round(int a = 0, System.MidpointRounding b = System.MidpointRounding.AwayFromZero)
        {
            return new Size2D(Misc.Round(Width, a, b), Misc.Round(Height, a, b));
        }

        public Size2D Ceiling()
        {
            return new Size2D(Misc.Ceiling(Width), Misc.Ceiling(Height));
        }

        public Size2D Floor(Size2D a)
        {
            return new Size2D(Misc.Floor(Width, a.Width), Misc.Floor(Height, a.Height));
        }

        /// <summary>
        /// Each side rounded down to a whole number (the twin SizeD.Floor()).
        /// </summary>
        public Size2D Floor()
        {
            return new Size2D(Math.Floor(Width), Math.Floor(Height));
        }

        /// <summary>
        /// True when neither side exceeds the value, so the size fits in a square of that side;
        /// a NaN side does not fit.
        /// </summary>
        public bool Fits(double a)
        {
            // Both sides must be within the bound; a NaN side makes the first test fail.
            if (!(Width <= a)) return false;
            return Height <= a;
        }

        public Size2D Abs()
        {
            return new Size2D(Misc.Abs(Width), Misc.Abs(Height));
        }

        public double LongestSide
        {
            get
            {
                // With a NaN width the comparison is false and Height is returned.
                if (Width > Height) return Width;
                return Height;
            }
        }

        public bool MoreThan(double a)
        {
            // True as soon as either side exceeds the value, unlike Fits, which needs both.
            if (Width > a) return true;
            if (Height > a) return true;
            return false;
        }

        public bool LessThan(double a)
        {
            // True when either side is below the value, so (5, 0.5).LessThan(1) is true.
            if (Width < a) return true;
            if (Height < a) return true;
            return false;
        }

        public global::Quaratia.Geometry.Vector2D ToPoint()
        {
            return new global::Quaratia.Geometry.Vector2D(Width, Height);
        }

        public static bool operator ==(Size2D a, Size2D b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Size2D a, Size2D b)
        {
            return !(a == b);
        }

        public override bool Equals(object a)
        {
            if (!(a is Size2D)) return false;
            return Equals((Size2D)a);
        }

        public bool Equals(Size2D a)
        {
            // Each side is compared within a tolerance of 1e-05 through Misc.ApproxEqual, so
            // nearly identical sizes compare equal.
            if (!Misc.ApproxEqual(Width, a.Width, 1e-05)) return false;
            return Misc.ApproxEqual(Height, a.Height, 1e-05);
        }

        public Size2D ToNonInfinity()
        {
            return new Size2D(Misc.ToNonInfinity(Width), Misc.ToNonInfinity(Height));
        }

        public override int GetHashCode()
        {
            double h = Height;
            // The height hash is multiplied by 397 and XORed with the width hash, so swapped sides
            // usually hash differently.
            int num = h.GetHashCode() * 397;
            h = Width;
            return num ^ h.GetHashCode();
        }

        public override string ToString()
        {
            // Produces text such as "Size2D(3, 4)". The numbers follow the current culture's
            // formatting.
            return this.GetType().Name + "(" + Width + ", " + Height + ")";
        }
        ///<summary>
        ///将这个尺寸看作比例(宽:高),在目标尺寸内裁出此比例的最大区域
        ///v是对齐方式
        ///</summary>
        public Rect SourceAspectMovement(Size2D tar, Position v)
        {
            double ratio;
            double width;
            double height;
            if (tar == this)
            {
                // An equal target already has this aspect, so the result is just the target size
                // at the origin.
                return ToRect();
            }
            // First the full target width is tried. For a 16x9 source and a 100x100 target this
            // gives ratio 1.777…, width 100 and height 56.25.
            ratio = Width / Height;
            width = tar.Width;
            height = tar.Width / ratio;
            // If the height from the first try overflows the target, the target height binds
            // instead. For 4x3 inside 100x50, the first try gives height 75, which is more than
            // 50, so the result becomes 66.67x50.
            if (height > tar.Height)
            {
                width = tar.Height * ratio;
                height = tar.Height;
            }
            Rect result = new Rect(0, 0, width, height);
            // Only the side with slack is offset. In the 16x9 example, centring vertically sets Y
            // to (100 - 56.25) / 2 = 21.875, while X stays 0.
            if (width < tar.Width)
            {
                if (v.IsCentreH())
                {
                    result.X = result.X + (tar.Width - width) / 2;
                }
                else if (v.IsRight())
                {
                    result.X = tar.Width - width;
                }
            }
            if (height < tar.Height)
            {
                if (v.IsCentreV())
                {
                    result.Y = result.Y + (tar.Height - height) / 2;
                }
                else if (v.IsLower())
                {
                    result.Y = tar.Height - height;
                }
            }
            return result;
        }
        ///<summary>
        ///按比例放大此尺寸直到铺满目标区域,超出部分按对齐方式定位
        ///v是对齐方式
        ///</summary>
        public Rect TargetAspectMovement(Rect skt, Position v)
        {
            Size2D size = this;
            // The scale factors that would make each side match the target exactly.
            double scaleX = skt.Width / size.Width;
            double scaleY = skt.Height / size.Height;
            double scale = scaleX;
            // The larger factor is kept so the scaled size covers the target on both sides. For
            // 4x3 over a 100x100 Rect, the factors are 25 and 33.33, so 33.33 wins and the result
            // is 133.33x100.
            if (scaleY > scaleX)
            {
                scale = scaleY;
            }
            double skt_新宽 = size.Width * scale;
            double skt_新高 = size.Height * scale;
            double offsetX = 0;
            // Only an overflowing side is shifted. In the example, centring horizontally gives
            // offsetX = (100 - 133.33) / 2 = -16.67, and a right alignment gives -33.33.
            if (skt_新宽 > skt.Width)
            {
                if (v.IsCentreX())
                {
                    offsetX = (skt.Width - skt_新宽) / 2;
                }
                else if (v.IsRight())
                {
                    offsetX = skt.Width - skt_新宽;
                }
            }
            double offsetY = 0;
            if (skt_新高 > skt.Height)
            {
                if (v.IsCentreY())
                {
                    offsetY = (skt.Height - skt_新高) / 2;
                }
                else if (v.IsLower())
                {
                    offsetY = skt.Height - skt_新高;
                }
            }
            // The offsets are relative to the target's own corner, so the covering rect moves with
            // skt.
            return new Rect(skt.Left + offsetX, skt.Top + offsetY, skt_新宽, skt_新高);
        }

        public Size2D SwapXY()
        {
            // Exchanges the sides, so a 1920x1080 size becomes 1080x1920.
            return new Size2D(Height, Width);
        }

        /// <summary>
        /// Enables var (w, h) = size, with w the width and h the height.
        /// </summary>
        public void Deconstruct(out double width, out double height)
        {
            width = Width;
            height = Height;
        }
    }
}

namespace Assets
{
    public abstract class AssetImages
    {
        /// <summary>
        /// Four relative PNG paths under images/, held in one shared static list.
        /// </summary>
        public static readonly List<string> kMcW = new List<string>
        {
            "images/about_box.png", "images/chrome.png", "images/firefox.png", "images/micmac.png"
        };
    }
}
