using nxAg;
using System;
using System.Linq;
using VxDz;
using IxqF;
using gxqi;
using xxq6;
using hVv;
using Shared.Numerics;
using wxDc;
using vxqL = global::Geometry.Vector2D;

namespace Uxqk
{
    /// <summary>
    /// 盒子阴影 (box shadow) 的数据模型。
    /// </summary>
    public class uxqN : ICloneable
    {
        /// <summary>
        /// Shadow colour used whenever the constructor is given no colour; set once per instance
        /// and copied along by every clone.
        /// </summary>
        readonly NxAU _defaultColor;

        /// <summary>
        /// 获取一个值，该值指示是否使用阴影; 值为 true 表示使用阴影; 否则为 false。
        /// </summary>
        private bool _on;
        
        /// <summary>
        /// 阴影开关（有则为 true，无则为 false）。
        /// </summary>
        public bool On
        {
            // Public readable
            get { return _on; }

            // Unlike the other properties, On is publicly writable, so a shared instance can be
            // switched off by any holder.
            set
            {
                _on = value;
            }
        }

        /// <summary>
        /// 阴影水平偏移（向右水平阴影为正，向左水平阴影为负）。
        /// </summary>
        private double _offsetX;

        /// <summary>
        /// 阴影水平偏移（向右水平阴影为正，向左水平阴影为负）。
        /// </summary>
        public double OffsetX
        {
            // Public readable
            get { return _offsetX; }

            // Private writable
            private set
            {
                _offsetX = value;
            }
        }

        /// <summary>
        /// 阴影垂直偏移（向下垂直阴影为正，向上垂直阴影为负）。
        /// </summary>
        private double _offsetY;

        /// <summary>
        /// 阴影垂直偏移（向下垂直阴影为正，向上垂直阴影为负）。
        /// </summary>
        public double OffsetY
        {
            // Public readable
            get { return _offsetY; }

            // Private writable
            private set
            {
                _offsetY = value;
            }
        }

        /// <summary>
        /// OffsetX 和 OffsetY 确定水平和垂直阴影距离。
        /// </summary>
        /// <returns> The value of the OffsetXY property. </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public vxqL vW0U()
        {
            return new vxqL(OffsetX, OffsetY);
        }

        /// <summary>
        /// 阴影模糊半径。
        /// </summary>
        private double _blurRadius;

        /// <summary>
        /// 阴影模糊半径。
        /// </summary>
        public double BlurRadius
        {
            // Public readable
            get { return _blurRadius; }

            // Private writable
            private set
            {
                _blurRadius = value;
            }
        }

        /// <summary>
        /// 阴影扩展半径。
        /// </summary>
        private double _spread;

        /// <summary>
        /// 阴影扩展半径。
        /// </summary>
        public double Spread
        {
            // Public readable
            get { return _spread; }

            // Private writable
            private set
            {
                _spread = value;
            }
        }

        /// <summary>
        /// 阴影颜色。
        /// 文档：https://www.w3.org/TR/2016/CR-css-backgrounds-3-20160929/#box-shadow
        /// </summary>
        private NxAU _color;

        /// <summary>
        /// 阴影颜色。
        /// 文档：https://www.w3.org/TR/2016/CR-css-backgrounds-3-20160929/#box-shadow
        /// </summary>
        public NxAU Color
        {
            // Public readable
            get { return _color; }

            // Private writable
            private set
            {
                _color = value;
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="uxqN" /> class.
        /// </summary>
        /// <param name="on">是否使用阴影。</param>
        /// <param name="offsetX">The offset x.</param>
        /// <param name="offsetY">The offset y.</param>
        /// <param name="blurRadius">The blur radius.</param>
        /// <param name="spread">The spread.</param>
        /// <param name="color">The color.</param>
        public uxqN(bool on = true, double offsetX = 0, double offsetY = 0, double blurRadius = 10, double spread = 0, NxAU? color = null)
        {
            txDm.oWct5B();
            // Built before the assignments below so that Color can fall back to it when color is
            // null.
            _defaultColor = NxAU.zm78(0x50, 0x00, 0x00, 0x00);

            On = on;
            OffsetX = offsetX;
            OffsetY = offsetY;
            // Blur is clamped to the range 0 to 200, so -3 becomes 0 and 250 becomes 200. Only
            // values that pass through this constructor are clamped.
            BlurRadius = Math.Min(Math.Max(blurRadius, 0), 200);
            Spread = spread;
            // A caller-supplied colour always wins; the default applies only when color is null.
            Color = color ?? _defaultColor;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Shallow copy is enough because every field is a double, a bool or the NxAU value
            // type (it supports HasValue as a nullable).
            return MemberwiseClone();
        }

        /// <summary>
        /// 拷贝当前对象
        /// </summary>
        /// <returns></returns>
        public uxqN uW0H()
        {
            return (uxqN)this.MemberwiseClone();
        }

        /// <summary>
        /// 放大比例
        /// </summary>
        /// <param name="scaleX">The scale x.</param>
        /// <param name="scaleY">The scale y.</param>
        /// <returns></returns>
        public uxqN OW0F(double scaleX, double scaleY)
        {
            // Both factors are tested with tolerance 1e-5, and the non-short-circuit & evaluates
            // both. On a match, the same instance is returned rather than a copy.
            if (NumberExtensions.IsOne(scaleX, 1e-5) & NumberExtensions.IsOne(scaleY, 1e-5))
                return this;

            double offsetX, offsetY, scale;

            // Absolute values keep a mirrored element (negative scale) from flipping the shadow to
            // the other side.
            offsetX = OffsetX * Math.Abs(scaleX);
            offsetY = OffsetY * Math.Abs(scaleY);
            // Blur grows by the length of the scale vector. For example, scaleX 3 and scaleY 4
            // give 5, so blur 10 becomes 50 before the constructor clamps it to 200.
            scale = Math.Sqrt(scaleX * scaleX + scaleY * scaleY);

            // The result is always switched on, even if this shadow was off. Spread is not scaled.
            return new uxqN(true, offsetX, offsetY, BlurRadius * scale, Spread, Color);
        }

        /// <summary>
        /// 按给定系数等比缩放
        /// </summary>
        /// <param name="scale">The scale.</param>
        /// <returns></returns>
        public uxqN IW0V(double scale)
        {
            // On a match, this returns the same instance and does not allocate.
            if (NumberExtensions.IsOne(scale, 1e-5))
                return this;

            // A negative scale is not made absolute here, so offsets flip sign and blur becomes
            // negative and is clamped to 0. The result is always On.
            return new uxqN(true, OffsetX * scale, OffsetY * scale, BlurRadius * scale, Spread, Color);
        }

        // Shortcuts for quick copying
        /// <summary>
        /// 克隆当前 uxqN 的实例对象
        /// </summary>
        /// <param name="on">是否使用阴影。</param>
        /// <param name="offsetX">The offset x.</param>
        /// <param name="offsetY">The offset y.</param>
        /// <param name="blurRadius">The blur radius.</param>
        /// <param name="spread">The spread.</param>
        /// <param name="color">The color.</param>
        /// <returns>
        /// uxqN 实例
        /// </returns>
        public uxqN Copy(bool? on = null, double? offsetX = null, double? offsetY = null, double? blurRadius = null,
            double? spread = null, NxAU? color = null)
        {
            // Every field starts as this shadow's value. Only the arguments that have values
            // overwrite it, and they are stored exactly as given, with no blur clamp.
            var that = (uxqN)MemberwiseClone();
            if (on.HasValue) that.On = on.Value;
            if (offsetX.HasValue) that.OffsetX = offsetX.Value;
            if (offsetY.HasValue) that.OffsetY = offsetY.Value;
            if (blurRadius.HasValue) that.BlurRadius = blurRadius.Value;
            if (spread.HasValue) that.Spread = spread.Value;
            if (color.HasValue) that.Color = color.Value;
            return that;
        }

        /// <summary>
        /// 返回阴影所占用的矩形区域（不考虑旋转）
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public Qxqy eW02(Qxqy size)
        {
            // A disabled shadow takes up no area, whatever the size passed in.
            if (!On)
                return Qxqy.rWyH;

            // The area is the size grown by the blur radius and shifted by the offset vector.
            // Spread and rotation are not included.
            return size + BlurRadius + vW0U();
        }

        /// <summary>
        /// 依据矢量图标旋转角旋转阴影角度
        /// </summary>
        /// <param name="rotation">The rotation.</param>
        /// <returns></returns>
        public uxqN Rotate(double rotation)
        {
            // With tolerance 1e-5, this returns the same instance and leaves the offsets
            // untouched.
            if (NumberExtensions.IsZero(rotation, 1e-5))
                return this;

            // 计算阴影方向
            var o = vW0U();

            // 计算阴影角度
            var angle = o.ToPolar();
            // The offset vector's angle is reduced by the converted rotation, so the shadow keeps
            // its place relative to the rotated element.
            angle.JWMI(angle.AWME() - NumberExtensions.ToRadians(rotation));
            var xy = angle.iWMQ();

            // Only the offsets change; On, blur, spread and colour carry over through Copy.
            return Copy(null, xy.X, xy.Y);
        }


        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a uxqN, including null, compares unequal.
            var o = obj as uxqN;
            if (o == null)
                return false;

            if (On != o.On)
                return false;

            // Numeric fields count as equal within 1e-5, so tiny rounding differences after
            // scaling do not break equality. On and Color must match exactly.
            if (!NumberExtensions.IsNear(OffsetX, o.OffsetX, 1e-5))
                return false;
            if (!NumberExtensions.IsNear(OffsetY, o.OffsetY, 1e-5))
                return false;

            if (!NumberExtensions.IsNear(BlurRadius, o.BlurRadius, 1e-5))
                return false;
            if (!NumberExtensions.IsNear(Spread, o.Spread, 1e-5))
                return false;

            return Color == o.Color;
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="object" />.
        /// </returns>
        public override int GetHashCode()
        {
            var x = OffsetX;
            // Only OffsetX feeds the hash, so shadows differing in other fields share a hash code.
            return x.GetHashCode();
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public static bool op_Equality(object left, object right)
        {
            // Both sides are typed as object, and dispatch goes through the virtual Equals. Two
            // nulls are equal, and a single null is unequal.
            if (left != null)
                return left.Equals(right);
            else
                return right == null;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public static bool op_Inequality(object left, object right)
        {
            return !op_Equality(left, right);
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("[uxqN05] on:{0}, OffsetX:{1:0.000},  OffsetY:{2:0.000}, blur:{3:0.000}, spread:{4:0.000}, color:{5}", On, OffsetX, OffsetY, BlurRadius, Spread, Color);
        }
        
        /// <summary>
        /// 返回阴影值的字符串形式。 阴影值采用 CSS 样式（box-shadow 属性）。
        /// </summary>
        /// <returns> The <see cref="string" /> value. </returns>
        public string TW0f()
        {
            // Returns the CSS keyword for no shadow instead of zero lengths.
            if (!On)
                return VV2.DT1g("none");

            // The output follows CSS box-shadow order, x y blur spread colour, for example "2px
            // 3px 10px 0px rgba(...)". Each length gets a px suffix, and the colour text from Am7z
            // goes inside rgba().
            return string.Format("{0}px {1}px {2}px {3}px rgba({4})"
                            , OffsetX
                            , OffsetY
                            , BlurRadius
                            , Spread
                            , Color.Am7z()
                            );
        }
    }
}
