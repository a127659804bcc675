namespace zrxP
{
    using irxv;
    using xrnm;
    using DrxM;

    /// <summary>
    /// Build B's four-corner shape: the plain rect (DrxM.prxs) and the rotated rect (qrxm.Irxp)
    /// both implement it. The rect is the shape turned by Rotation degrees; dFWr and nFWv are the
    /// cosine and sine of that turn, and qFWI maps the unit square onto the shape.
    /// </summary>
    public interface Erx4
    {
        double Width { get; }
        double Height { get; }
        srxh Location { get; }
        wrnp Size { get; }
        srxh Center { get; }

        /// <summary>Top-left corner (after the turn).</summary>
        srxh OFWM();
        /// <summary>Top-right corner (after the turn).</summary>
        srxh lFWF();
        /// <summary>Bottom-left corner (after the turn).</summary>
        srxh GFWh();
        /// <summary>Bottom-right corner (after the turn).</summary>
        srxh YFWe();
        /// <summary>Middle of the top edge.</summary>
        srxh TFW0();
        /// <summary>Middle of the bottom edge.</summary>
        srxh YFWT();
        /// <summary>Middle of the left edge.</summary>
        srxh vFWO();
        /// <summary>Middle of the right edge.</summary>
        srxh mFWP();

        /// <summary>The unturned rect the shape is built from.</summary>
        prxs pFWB();
        /// <summary>The smallest axis-aligned rect holding all four corners.</summary>
        prxs BoundingRect { get; }

        /// <summary>The turn in degrees.</summary>
        double Rotation { get; }
        /// <summary>Cosine of the turn.</summary>
        double dFWr();
        /// <summary>Sine of the turn.</summary>
        double nFWv();
        /// <summary>True when the turn is a whole number of quarter turns.</summary>
        bool HFWd();

        /// <summary>The transform that maps the unit square onto the shape.</summary>
        NU7.LU5 qFWI();
        /// <summary>A vector in page units expressed in the shape's own axes, as fractions of its
        /// width and height.</summary>
        srxh NFWY(srxh vector);

        /// <summary>The shape moved by delta.</summary>
        Erx4 Translate(srxh delta);
        /// <summary>The shape as a rotated rect, turned further by angle degrees about its
        /// centre.</summary>
        qrxm.Irxp oFWm(double angle);
    }
}
