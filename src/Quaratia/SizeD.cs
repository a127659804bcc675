/*
 * Holds a width and height as doubles, with arithmetic, comparison and rounding that work on each
 * component separately, plus conversions to gxqi.Qxqy and Geometry.Vector2D. Every operator and
 * helper returns a new SizeD and leaves its operands unchanged. Equality allows a 1E-05 difference
 * per component, and IsZero and FitTo depend on that. FitTo and FillTo scale this size into a
 * target while keeping its width-to-height ratio, then pass a Platform.Position to G2e.a2K checks
 * to decide where the leftover space or overflow goes.
 */
using System;

namespace Quaratia {
    public struct SizeD {
        public static readonly SizeD Zero  = new SizeD(0, 0);
        public static readonly SizeD One  = new SizeD(1, 1);
        public static readonly SizeD Ten = new SizeD(10, 10);
        /// <summary>
        /// Both components are NaN; IsUndefined is true only when both are NaN, while HasUndefined
        /// is true when either one is.
        /// </summary>
        public static readonly SizeD Undefined = new SizeD(double.NaN, double.NaN);

        private double height;
        private double width;

        public double Height { get => height; set { height = value; } }
        public double Width { get => width; set { width = value; } }
        public double Area => Width*Height;
        /// <summary>
        /// A zero or negative value in either component makes the size empty, so a size of 5 by 0
        /// is empty even though its Width is positive.
        /// </summary>
        public bool IsEmpty() => Width <= 0 || Height <= 0;
        public bool IsZero => this == Zero;
        public bool IsUndefined => double.IsNaN(Width) && double.IsNaN(Height);
        public bool HasUndefined => double.IsNaN(Width) || double.IsNaN(Height);

        public gxqi.Qxqy ToRect() => new gxqi.Qxqy(global::Geometry.Vector2D.Zero, this);

        public gxqi.Qxqy ToRect(global::Geometry.Vector2D a) => new gxqi.Qxqy(a, this);
        /// <summary>
        /// Moves the origin back by half the size so that the point a ends up at the middle of the
        /// result.
        /// </summary>
        public gxqi.Qxqy CenteredAt(global::Geometry.Vector2D a) => new gxqi.Qxqy(a - this/2, this);
        public SizeD(double a , 
          double b) {
            // Assigns the whole struct first so its fields are definitely assigned before the
            // property setters run.
            this = default;
            Width = a;
            Height = b;
        }

        public static implicit operator SizeD((double a, double b) a) => 
          new SizeD(a.a, 
            a.b);

        public static SizeD operator -(SizeD a) => new SizeD(-a.Width, -a.Height);
        public static SizeD operator +(SizeD a, SizeD b) => new SizeD(a.Width + b.Width, a.Height + b.Height);
        public static SizeD operator -(SizeD a, SizeD b) => new SizeD(a.Width - b.Width, a.Height - b.Height);

        public static SizeD operator +(SizeD a, global::Quaratia.RectD b) => new SizeD(a.Width + b.Width, a.Height + b.Height);

        public static SizeD operator +(SizeD a, double b) => 
          new SizeD(a.Width + b,
            a.Height + b);

        public static SizeD operator -(SizeD a, double b) => 
          new SizeD(a.Width - b,
            a.Height - b);

        public static SizeD operator *(SizeD a, double b) => 
          new SizeD(a.Width*b,
            a.Height*b);

        public static SizeD operator /(SizeD a, double b) => 
          new SizeD(a.Width/b,
            a.Height/b);

        public static SizeD operator *(SizeD a, SizeD b) => 
          new SizeD(a.Width*b.Width,
            a.Height*b.Height);

        public static SizeD operator /(SizeD a, SizeD b) => 
          new SizeD(a.Width/b.Width,
            a.Height/b.Height);

        /// <summary>
        /// True only when both components are smaller, so for 2x5 against 3x4 neither a &lt; b nor
        /// a &gt; b holds.
        /// </summary>
        public static bool operator <(SizeD a, SizeD b) => 
          a.Width < b.Width && 
          a.Height < b.Height;

        public static bool operator >(SizeD a, SizeD b) => 
          a.Width > b.Width && 
          a.Height > b.Height;

        public SizeD Min(SizeD a) => new SizeD(global::Shared.Numerics.NumberExtensions.Min(Width, a.Width), global::Shared.Numerics.NumberExtensions.Min(Height, a.Height));
        public SizeD Max(SizeD a) => new SizeD(global::Shared.Numerics.NumberExtensions.Max(Width, a.Width), global::Shared.Numerics.NumberExtensions.Max(Height, a.Height));
        public SizeD Clamp(SizeD a, SizeD b) => new SizeD(global::Shared.Numerics.NumberExtensions.Clamp(Width, a.Width, b.Width), global::Shared.Numerics.NumberExtensions.Clamp(Height, a.Height, b.Height));
        /// <summary>
        /// With the defaults this rounds to whole numbers with halves going away from zero, so 2.5
        /// by 3.5 becomes 3 by 4.
        /// </summary>
        public SizeD Round(int a = 0, MidpointRounding b = MidpointRounding.AwayFromZero) => new SizeD(global::Shared.Numerics.NumberExtensions.Round(Width, a, b), global::Shared.Numerics.NumberExtensions.Round(Height, a, b));
        public SizeD Floor() => new SizeD(global::Shared.Numerics.NumberExtensions.Floor(Width), global::Shared.Numerics.NumberExtensions.Floor(Height));
        /// <summary>
        /// Floors each component to a multiple of the matching component of a, which acts as the
        /// grid step.
        /// </summary>
        public SizeD Snap(SizeD a) => new SizeD(global::Shared.Numerics.NumberExtensions.FloorToMultiple(Width, a.Width), global::Shared.Numerics.NumberExtensions.FloorToMultiple(Height, a.Height));
        public SizeD Ceiling() => new SizeD(global::Shared.Numerics.NumberExtensions.Ceiling(Width), global::Shared.Numerics.NumberExtensions.Ceiling(Height));

        /// <summary>
        /// When Width equals Height this returns Height, which is the same value.
        /// </summary>
        public double Largest => Width > Height ? Width : Height;

        public bool AnyAbove(double a) => Width > a || 
          Height > a;

        public bool AnyBelow(double a) => Width < a || 
          Height < a;

        public global::Geometry.Vector2D ToPoint() => new global::Geometry.Vector2D(Width, Height);
        public static bool operator ==(SizeD a, SizeD b) => a.Equals(b);
        public static bool operator !=(SizeD a, SizeD b) => !(a == b);

        public override bool Equals(object a) => 
          (a is SizeD) && 
          Equals((SizeD) a);

        /// <summary>
        /// Compares each component with IsNear and a tolerance of 1E-05, so sizes that differ by
        /// less than that are treated as equal.
        /// </summary>
        public bool Equals(SizeD a) => 
          global::Shared.Numerics.NumberExtensions.IsNear(Width, a.Width, 1E-05) && 
          global::Shared.Numerics.NumberExtensions.IsNear(Height, a.Height, 1E-05);

        /// <summary>
        /// Runs each component through ZeroIfNear and makes no other change.
        /// </summary>
        public SizeD Abs() => new SizeD(global::Shared.Numerics.NumberExtensions.ZeroIfNear(Width), global::Shared.Numerics.NumberExtensions.ZeroIfNear(Height));
        public override int GetHashCode() => Height.GetHashCode()*397 ^ Width.GetHashCode();

        public override string ToString() {
            return GetType().Name + wxDc.FxDB.bJku(218654)  + Width + wxDc.FxDB.bJku(13712)  + Height + wxDc.FxDB.bJku(22070) ;
        }
         
        public gxqi.Qxqy FitTo(SizeD a , 
          global::Quaratia.Platform.Position b) {
            // Uses the approximate equality, so a target within 1E-05 of this size returns it
            // unscaled at the zero origin.
            if (a == this)
                return ToRect();

            // Tries the full target width first and falls back to the full target height when the
            // scaled height would not fit. For example, 200x100 into 100x100 gives a ratio of 2,
            // so the result is 100 wide and 50 tall.
            var ratio = Width / Height;
            var fitWidth = a.Width;
            var fitHeight = a.Width / ratio;
            if (fitHeight > a.Height) {
                fitWidth = a.Height * ratio;
                fitHeight = a.Height;
            }

            // Always starts at 0,0 and ignores any origin of the target, so the offsets below are
            // relative to the target's own corner.
            var result = new gxqi.Qxqy(0, 0, fitWidth, fitHeight);
            if (fitWidth < a.Width) {
                if (G2e.a2K.Ivat(b))
                    result.X = result.X + (a.Width - fitWidth) / 2;
                else if (G2e.a2K.ivxp(b))
                    result.X = a.Width - fitWidth;
            }

            // Continuing the 200x100 example, 50 of the 100 height is unused, so Y becomes 25 when
            // jvah holds, or 50 when HvxA holds.
            if (fitHeight < a.Height) {
                if (G2e.a2K.jvah(b))
                    result.Y = result.Y + (a.Height - fitHeight) / 2;
                else if (G2e.a2K.HvxA(b))
                    result.Y = a.Height - fitHeight;
            }

            return result;
        }

        public gxqi.Qxqy FillTo(gxqi.Qxqy a, 
          global::Quaratia.Platform.Position b) {
            var size = this;
            var scaleX = a.Width / size.Width;
            var scaleY = a.Height / size.Height;
            // Takes the larger of the two scale factors so the result covers the whole target and
            // overflows along the other axis.
            var scale = scaleX;
            if (scaleY > scaleX)
                scale = scaleY;

            var fillWidth = size.Width * scale;
            var fillHeight = size.Height * scale;

            var offsetX = 0d;
            // Offsets are zero or negative and shift the overflow outside the target. For example,
            // 100x50 filling a 100x100 target scales by 2 to 200x100, and X becomes Left minus 50
            // when OvxL holds, or Left minus 100 when ivxp holds.
            if (fillWidth > a.Width) {
                if (G2e.a2K.OvxL(b))
                    offsetX = (a.Width - fillWidth) / 2;
                else if (G2e.a2K.ivxp(b))
                    offsetX = a.Width - fillWidth;
            }

            var offsetY = 0d;
            if (fillHeight > a.Height) {
                if (G2e.a2K.Kvxz(b))
                    offsetY = (a.Height - fillHeight) / 2;
                else if (G2e.a2K.HvxA(b))
                    offsetY = a.Height - fillHeight;
            }
            
            // Unlike FitTo, the result is placed relative to the target's Left and Top.
            return new gxqi.Qxqy(a.Left + offsetX, 
              a.Top + offsetY, 
              fillWidth, 
              fillHeight);
        }

        public SizeD Swapped() => new SizeD(Height, Width);
        /// <summary>
        /// Allows tuple-style unpacking into width first and then height, matching the order of the
        /// tuple conversion.
        /// </summary>
        public void Deconstruct(out double a, out double b) {
            a = Width;
            b = Height;
        }
    }
}
