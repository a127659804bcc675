/*
 * Holds image-related style fields (Mode, Image, Repeat, Bounds, Alignment, Opacity) and gives
 * them value equality, a hash and a copy constructor. IsSameImageAs is protected so derived styles
 * can check these fields before adding their own, and it ends by deferring to the base class's
 * YMg4 check.
 */
using System;

namespace fMyE
{
    public class ImageStyle : kMg5.VMgP
    {
        public global::Alignment.AlignmentPair Mode;

        public gAlY.qAlB Image;

        public Quaratia.Platform.ImageRepeat Repeat;

        public Dast.Effects.Shadow Bounds;

        public global::Geometry.Rect Alignment;

        public double Opacity;

        protected bool IsSameImageAs(ImageStyle other)
        {
            if (other.Mode != Mode)
            {
                return false;
            }
            if (other.Repeat != Repeat)
            {
                return false;
            }
            if (other.Image != Image)
            {
                return false;
            }
            if (!Bounds.Equals(other.Bounds))
            {
                return false;
            }
            if (other.Alignment != Alignment)
            {
                return false;
            }
            // Opacity counts as equal within 1E-05, so 0.5 and 0.500005 match while 0.5 and 0.5001
            // do not.
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(other.Opacity, Opacity, 1E-05))
            {
                return false;
            }
            return YMg4(other);
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash * 397 ^ Mode.GetHashCode();
            hash = hash * 397 ^ Repeat.GetHashCode();
            hash = hash * 397 ^ Alignment.GetHashCode();
            hash = hash * 397 ^ Opacity.GetHashCode();
            // Bounds and Image add a term only when present, so a null value leaves the hash as it
            // was.
            if (Bounds != null)
            {
                hash = hash * 397 ^ Bounds.GetHashCode();
            }
            if (Image != null)
            {
                hash = hash * 397 ^ Image.GetHashCode();
            }
            return hash;
        }

        internal ImageStyle()
        {
            dLvA.DLvO.MTTr();
        }

        internal ImageStyle(ImageStyle other) : base(other)
        {
            dLvA.DLvO.MTTr();
            Mode = other.Mode;
            Image = other.Image;
            Repeat = other.Repeat;
            // Bounds is rebuilt through Copy with every optional argument null, while Image is
            // assigned by reference.
            Dast.Effects.Shadow bounds = other.Bounds;
            bool? enabled = null;
            double? first = null;
            double? second = null;
            double? third = null;
            double? fourth = null;
            KABK.fABu? kind = null;
            Bounds = bounds.Copy(enabled, first, second, third, fourth, kind);
        }
    }
}
