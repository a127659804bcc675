namespace xrnm
{
    using System;
    using Quaratia.Platform;

    /// <summary>
    /// Build B's size type: a width and a height in doubles. The undefined size (qcIW) has NaN
    /// sides and stands for "no size set".
    /// </summary>
    public struct wrnp : IEquatable<wrnp>
    {
        public double Width { get; set; }
        public double Height { get; set; }

        public wrnp(double width, double height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>The zero size.</summary>
        public static readonly wrnp ncIT = new wrnp(0d, 0d);

        /// <summary>The unit size, the smallest size an interactive rect is given.</summary>
        public static readonly wrnp qcIZ = new wrnp(1d, 1d);

        /// <summary>Ten by ten: the size a new element gets when none is given, and the floor used
        /// where a size must stay visible (build A: Size2D.Ten).</summary>
        public static readonly wrnp HcIP = new wrnp(10d, 10d);

        /// <summary>The undefined size, both sides NaN: no size set.</summary>
        public static readonly wrnp qcIW = new wrnp(double.NaN, double.NaN);

        /// <summary>True for the empty size, and for a size with a zero or negative side.</summary>
        public bool IsEmpty() => Width <= 0d || Height <= 0d;

        /// <summary>True for the empty size.</summary>
        public bool vcIx() => IsEmpty();

        /// <summary>True when either side is NaN, as in the undefined size qcIW.</summary>
        public bool XcIQ() => double.IsNaN(Width) || double.IsNaN(Height);

        /// <summary>Componentwise maximum.</summary>
        public wrnp EcIn(wrnp other) => new wrnp(Math.Max(Width, other.Width), Math.Max(Height, other.Height));

        /// <summary>Componentwise minimum.</summary>
        public wrnp zcIc(wrnp other) => new wrnp(Math.Min(Width, other.Width), Math.Min(Height, other.Height));

        /// <summary>The size as a vector.</summary>
        public irxv.srxh zcIi() => new irxv.srxh(Width, Height);

        /// <summary>
        /// The size with near-zero sides snapped to zero, as build C's SizeD.Abs (the arc radii at
        /// QrVz, where C's elliptical arc takes size.Abs()).
        /// </summary>
        public wrnp zcIF() => new wrnp(global::MathUtilities.MathExtensions.ZeroIfNearZero(Width), global::MathUtilities.MathExtensions.ZeroIfNearZero(Height));

        /// <summary>A rect of this size at the origin.</summary>
        public DrxM.prxs CcIg() => new DrxM.prxs(0d, 0d, Width, Height);

        /// <summary>A rect of this size at location.</summary>
        public DrxM.prxs hcIq(irxv.srxh location) => new DrxM.prxs(location, this);

        /// <summary>A rect of this size centred on center.</summary>
        public DrxM.prxs BcIY(irxv.srxh center) => new DrxM.prxs(center.X - Width / 2d, center.Y - Height / 2d, Width, Height);

        /// <summary>Rounded up to whole units, as its twins at the same sites (A's Size2D GMcI, C's SizeD NWJA,
        /// the readable BitmapLayer: Ceiling) size bitmaps.</summary>
        public wrnp HcIe() => new wrnp(Math.Ceiling(Width), Math.Ceiling(Height));

        /// <summary>Rounded up to whole units.</summary>
        public wrnp CcIu() => new wrnp(Math.Ceiling(Width), Math.Ceiling(Height));

        public wrnp IcIE(int digits, MidpointRounding mode) => new wrnp(Math.Round(Width, digits, mode), Math.Round(Height, digits, mode));

        /// <summary>Each side cut down to a whole multiple of the grid's side (build A: Size2D.Floor(Size2D),
        /// build C: SizeD.Snap).</summary>
        public wrnp BcI1(wrnp grid)
        {
            double w = grid.Width > 0d ? Width - Width % grid.Width : Width;
            double h = grid.Height > 0d ? Height - Height % grid.Height : Height;
            return new wrnp(w, h);
        }

        /// <summary>The larger side.</summary>
        public double mcIh() => Math.Max(Width, Height);

        /// <summary>The area, width times height.</summary>
        public double LcI6() => Width * Height;

        /// <summary>Each side clamped between min's and max's.</summary>
        public wrnp LcII(wrnp min, wrnp max) => new wrnp(Math.Min(Math.Max(Width, min.Width), max.Width), Math.Min(Math.Max(Height, min.Height), max.Height));

        /// <summary>True when either side is larger than limit.</summary>
        public bool CcIl(double limit) => Width > limit || Height > limit;

        /// <summary>
        /// This size scaled to fit target (keeping its aspect ratio) and placed in a target-sized
        /// rect at the origin as position says.
        /// </summary>
        public DrxM.prxs dcIS(wrnp target, Position position)
        {
            double scale = Width > 0d && Height > 0d ? Math.Min(target.Width / Width, target.Height / Height) : 0d;
            wrnp fitted = new wrnp(Width * scale, Height * scale);
            return fitted.PlaceIn(new DrxM.prxs(0d, 0d, target.Width, target.Height), position);
        }

        /// <summary>
        /// This size scaled up or down until it covers bounds (keeping its aspect ratio) and placed
        /// there as position says, so a centred overflow is cut evenly: the image-fill button's
        /// preview (vNz.TNl), as A's Size2D.TargetAspectMovement and C's SizeD.FillTo at the same site.
        /// </summary>
        public DrxM.prxs ocI5(DrxM.prxs bounds, Position position)
        {
            double scale = Math.Max(bounds.Width / Width, bounds.Height / Height);
            return new wrnp(Width * scale, Height * scale).PlaceIn(bounds, position);
        }

        /// <summary>A rect of this size placed in bounds as position says (centred on an axis it
        /// names no side of).</summary>
        private DrxM.prxs PlaceIn(DrxM.prxs bounds, Position position)
        {
            double x = (position & Position.Left) != 0 ? bounds.X : (position & Position.Right) != 0 ? bounds.Right - Width : bounds.X + (bounds.Width - Width) / 2d;
            double y = (position & Position.Top) != 0 ? bounds.Y : (position & Position.Bottom) != 0 ? bounds.Bottom - Height : bounds.Y + (bounds.Height - Height) / 2d;
            return new DrxM.prxs(x, y, Width, Height);
        }

        public System.Drawing.Size ToSize() => new System.Drawing.Size((int)Math.Round(Width), (int)Math.Round(Height));

        public static wrnp operator +(wrnp a, wrnp b) => new wrnp(a.Width + b.Width, a.Height + b.Height);
        /// <summary>Grown by the thickness on both sides of each axis.</summary>
        public static wrnp operator +(wrnp a, NrVy.prKz t) => new wrnp(a.Width + t.Width, a.Height + t.Height);
        public static wrnp operator -(wrnp a, wrnp b) => new wrnp(a.Width - b.Width, a.Height - b.Height);
        public static wrnp operator *(wrnp a, double d) => new wrnp(a.Width * d, a.Height * d);
        public static wrnp operator /(wrnp a, double d) => new wrnp(a.Width / d, a.Height / d);
        /// <summary>Sides within 1E-05 are equal, as build A's Size2D and build C's SizeD compare sizes.</summary>
        public static bool operator ==(wrnp a, wrnp b) => MathUtil.AreClose(a.Width, b.Width, 1E-05) && MathUtil.AreClose(a.Height, b.Height, 1E-05);
        public static bool operator !=(wrnp a, wrnp b) => !(a == b);

        public static explicit operator wrnp(ValueTuple<double, double> t) => new wrnp(t.Item1, t.Item2);

        public bool Equals(wrnp other) => Width.Equals(other.Width) && Height.Equals(other.Height);
        public override bool Equals(object obj) => obj is wrnp s && Equals(s);
        public override int GetHashCode() => Width.GetHashCode() * 397 ^ Height.GetHashCode();
        public override string ToString() => Width.ToString(System.Globalization.CultureInfo.InvariantCulture) + " x " + Height.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
