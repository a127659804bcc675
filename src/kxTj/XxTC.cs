/*
 * Holds a horizontal and vertical layout alignment as an immutable pair, compared field by field
 * through Equals and the == and != operators, with a shared Near/Near Default built in the static
 * constructor.
 */
using System;
using Quaratia.Platform;

namespace kxTj {
    public struct XxTC
    {
        public readonly LayoutAlignment Horizontal;

        public readonly LayoutAlignment Vertical;

        public static XxTC Default;

        internal static object Marker;

        public XxTC(LayoutAlignment horizontal, LayoutAlignment vertical)
        {
            VxDz.txDm.oWct5B();
            this.Horizontal = horizontal;
            this.Vertical = vertical;
        }

        public static bool operator ==(XxTC left, XxTC right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(XxTC left, XxTC right)
        {
            return !(left == right);
        }

        public bool Equals(XxTC other)
        {
            // Horizontal is checked first, and a mismatch returns false without reading Vertical.
            if (other.Horizontal != this.Horizontal)
            {
                return false;
            }
            return other.Vertical == this.Vertical;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an XxTC, including null, is unequal; a match is unboxed and
            // compared field by field.
            if (!(obj is XxTC))
            {
                return false;
            }
            return this.Equals((XxTC)obj);
        }

        public bool IsPositional()
        {
            // Relies on enum order: both axes must sit at or below Far, so any value ordered after
            // Far gives false.
            if (this.Horizontal <= LayoutAlignment.Far)
            {
                return this.Vertical <= LayoutAlignment.Far;
            }
            return false;
        }

        static XxTC()
        {
            VxDz.txDm.oWct5B();
            XxTC.Default = new XxTC(LayoutAlignment.Near, LayoutAlignment.Near);
        }

        internal static bool IsMarkerUnset()
        {
            // True while Marker is null, as it is until assigned.
            return XxTC.Marker == null;
        }

        internal static object GetMarker()
        {
            return XxTC.Marker;
        }
    }
}
