/*
 * Holds rendering settings (two rectangles, a color style, a scale, a border fill, a line pattern
 * and an image filter) with value equality on top of kMg5.VMgP. The getters are private, so
 * outside code can only set these values, while equality, hashing and copying read them.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace HMNi
{
    public class RenderStyle : kMg5.VMgP
    {
		private global::Geometry.Rect firstOption;
		private global::Geometry.Rect secondOption;
		private ColorStyle colorStyle;
		private double scale;
		private gAlY.qAlB borderFill;
		private LineStyle linePattern;
		private yAZN.mAZg imageFilter;

        public global::Geometry.Rect FirstOption
        {
            private get { return firstOption; }
			set { firstOption = value; }
        }

        public global::Geometry.Rect SecondOption
        {
            private get { return secondOption; }
			set { secondOption = value; }
        }

        public ColorStyle ColorStyle
        {
            private get { return colorStyle; }
			set { colorStyle = value; }
        }

        public double Scale
        {
            private get { return scale; }
			set { scale = value; }
        }

        public gAlY.qAlB BorderFill
        {
            private get { return borderFill; }
			set { borderFill = value; }
        }

        public LineStyle LinePattern
        {
            private get { return linePattern; }
			set { linePattern = value; }
        }

        public yAZN.mAZg ImageFilter
        {
            private get { return imageFilter; }
			set { imageFilter = value; }
        }

        /// <summary>
        /// Returns false on null or on any differing field. Scale is compared through IsNear with a
        /// tolerance of 1e-05 instead of exactly, and ImageFilter goes through static
        /// object.Equals, so two null filters match. YMg4 decides only when every field agrees.
        /// </summary>
        protected bool EqualsCore(RenderStyle l)
        {
            if (l == null || l.FirstOption != FirstOption || l.SecondOption != SecondOption || 
                 l.LinePattern != LinePattern || 
                 l.BorderFill != BorderFill || 
                 ! global::Utilities.Numerics.NumericExtensions.IsNear(l.Scale, Scale, 1e-05) || 
                 l.ColorStyle != ColorStyle || 
                 ! object.Equals(l.ImageFilter, ImageFilter))
            {
                return false;
            }
            return YMg4(l);
        }

		public override bool Equals(Object obj)
        {
            // The as cast turns an argument that is not a RenderStyle into null, and EqualsCore
            // answers null with false.
            return EqualsCore(obj as RenderStyle);
        }

        public override int GetHashCode()
        {
            var hashCode = default(int);
			hashCode = base.GetHashCode();
			// Each field is folded in as hash*397 ^ fieldHash. For example, a running hash of 2
			// and a field hash of 5 give 794 ^ 5 = 799.
			hashCode = hashCode*397 ^ FirstOption.GetHashCode();
			hashCode = hashCode*397 ^ SecondOption.GetHashCode();
			hashCode = hashCode*397 ^ ColorStyle.GetHashCode();
			hashCode = hashCode*397 ^ Scale.GetHashCode();
			// A null BorderFill or ImageFilter is skipped rather than dereferenced.
			if (BorderFill != null)
			{
				hashCode = hashCode*397 ^ BorderFill.GetHashCode();
			}
			hashCode = hashCode*397 ^ LinePattern.GetHashCode();
			if (ImageFilter != null)
			{
				hashCode = hashCode*397 ^ ImageFilter.GetHashCode();
			}
			return hashCode;
        }

        #region Copy
        /// <summary>
        /// After the base copy, every field is assigned from other. Both constructors call
        /// dLvA.DLvO.MTTr() before anything else.
        /// </summary>
        internal RenderStyle(RenderStyle other)
           : base(other)
        {
			dLvA.DLvO.MTTr();
			FirstOption = other.FirstOption;
			SecondOption = other.SecondOption;
			ColorStyle = other.ColorStyle;
			Scale = other.Scale;
			BorderFill = other.BorderFill;
			LinePattern = other.LinePattern;
			ImageFilter = other.ImageFilter;
        }
        #endregion Copy

        #region Constructors
        public RenderStyle() : base()
        {
			dLvA.DLvO.MTTr();
        }
        #endregion
    }
}
