/*
 * Represents a rectangle whose corners can be rounded by two radii, and turns it either into an
 * outline of points or into an XML element. FmpX and GmpA hold the horizontal and vertical radii;
 * NaN means unset. XCxi reads and may overwrite these fields, so it should run before other code
 * relies on both radii being set. pmpr reduces the two radii to one value for a given size. lmpp
 * writes the shape's geometry, fill and transform into a new element and hands back any extra
 * definitions through its out parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Quaratia.Platform.Drawing;
using gxqi;
using vxqL = global::Geometry.Vector2D;
using UxuM = global::Quaratia.SizeD;
using CxA6;
using FxQy;
using uUy = global::MelsaVan.StringExtensions;

namespace RxQK
{
    public class XxQS : kxQI.VxQ1
    {
        /// <summary>
        /// Horizontal corner radius. It stays 0 when the first constructor is used, and 0 is below
        /// the 1e-5 cutoff, so such a shape draws as a plain rectangle.
        /// </summary>
        public double FmpX;
        public double GmpA;

        /// <summary>
        /// Leaves both radii at their default of 0 and passes the given fill rule to the base
        /// class.
        /// </summary>
        public XxQS(Qxqy bounds, double angle, SxaK.txaS fillStyle, double[] dashes, SxaK.txaS strokeStyle, FillRuleSvg fillRule)
            : base(bounds, angle, fillStyle, dashes, strokeStyle, fillRule)
        {
        }

        /// <summary>
        /// Both radii default to NaN, and the fill rule is always Unspecified.
        /// </summary>
        public XxQS(global::Geometry.Vector2D position, global::Quaratia.SizeD size, double angle = Double.NaN, SxaK.txaS fillStyle = null, double[] dashes = null, SxaK.txaS strokeStyle = null, double radiusX = Double.NaN, double radiusY = Double.NaN)
            : base(position, size, angle, fillStyle, dashes, strokeStyle, FillRuleSvg.Unspecified)
        {
            FmpX = radiusX;
            GmpA = radiusY;
        }

        public override string ToString()
        {
            // The invariant culture keeps number formatting in the geometry text the same on every
            // machine.
            return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(442456), (object)Geometry);
        }

        /// <summary>
        /// Scales each radius by the given size and returns one radius. If only one result is NaN,
        /// the other is returned; if both are NaN, 0 is returned. If the two are within 1e-5 of
        /// each other, the horizontal one is used. Otherwise their geometric mean is returned, so
        /// FmpX 0.1 with width 200 gives 20, GmpA 0.2 with height 50 gives 10, and the result is
        /// sqrt(200), about 14.14.
        /// </summary>
        public double pmpr(double width, double height)
        {
            double horizontal = FmpX * width;
            double vertical = GmpA * height;
            if (global::Shared.Numerics.NumberExtensions.IsNaN(horizontal))
            {
                if (global::Shared.Numerics.NumberExtensions.IsNaN(vertical))
                    return 0;
                return vertical;
            }
            if (global::Shared.Numerics.NumberExtensions.IsNaN(vertical))
                return horizontal;
            if (global::Shared.Numerics.NumberExtensions.IsNear(horizontal, vertical, 1e-05))
                return horizontal;
            if (horizontal < 1e-05)
                return 0;
            return Math.Sqrt(horizontal * vertical);
        }

        protected override IEnumerable<lxAZ> XCxi(Qxqy bounds)
        {
            // A missing radius takes the value of the other one, so setting only FmpX = 8 gives
            // circular 8x8 corners. This changes the fields themselves.
            if (!global::Shared.Numerics.NumberExtensions.IsNaN(FmpX) && global::Shared.Numerics.NumberExtensions.IsNaN(GmpA))
                GmpA = FmpX;
            if (!global::Shared.Numerics.NumberExtensions.IsNaN(GmpA) && global::Shared.Numerics.NumberExtensions.IsNaN(FmpX))
                FmpX = GmpA;
            // When both radii are unset, or either one is below 1e-5, the outline is just the four
            // corners of bounds in clockwise order, starting at the top-left.
            if (global::Shared.Numerics.NumberExtensions.IsNaN(FmpX) || GmpA < 1e-5 || FmpX < 1e-5)
                return new List<lxAZ>()
        {
          new lxAZ(new global::Geometry.Vector2D(bounds.Left, bounds.Top), true),
          new lxAZ(new global::Geometry.Vector2D(bounds.Right, bounds.Top), true),
          new lxAZ(new global::Geometry.Vector2D(bounds.Right, bounds.Bottom), true),
          new lxAZ(new global::Geometry.Vector2D(bounds.Left, bounds.Bottom), true)
        };

            // Each radius is capped at half of its side, so that the arcs on opposite corners
            // cannot overlap. For example, bounds of 100x40 with radii 30 and 30 become radiusX 30
            // and radiusY 20.
            double radiusX = Math.Min(this.FmpX, bounds.Width * 0.5);
            double radiusY = Math.Min(this.GmpA, bounds.Height * 0.5);

            double innerLeft = bounds.Left + radiusX;
            double innerRight = bounds.Right - radiusX;
            // A handle length of 0.56 times the radius is close to the usual factor for drawing a
            // quarter ellipse with a cubic Bezier curve.
            const double handleFactor = 0.56;
            double handleX = radiusX * handleFactor;
            double leftHandle = innerLeft - handleX;
            double rightHandle = innerRight + handleX;
            double innerTop = bounds.Top + radiusY;
            double innerBottom = bounds.Bottom - radiusY;
            double handleY = radiusY * handleFactor;
            double topHandle = innerTop - handleY;
            double bottomHandle = innerBottom + handleY;
            List<global::Geometry.Vector2D> points = new List<global::Geometry.Vector2D>()
      {
        // The list holds 24 points and runs clockwise from the top edge. Each corner takes four
        // slots: the end of one edge, two handle points set in from the corner, and the start of
        // the next edge. Each NaN pair lies between the two ends of a straight edge.
        new global::Geometry.Vector2D(innerLeft, bounds.Top),
        global::Geometry.Vector2D.NaN,
        global::Geometry.Vector2D.NaN,
        new global::Geometry.Vector2D(innerRight, bounds.Top),
        new global::Geometry.Vector2D(rightHandle, bounds.Top),
        new global::Geometry.Vector2D(bounds.Right, topHandle),
        new global::Geometry.Vector2D(bounds.Right, innerTop),
        global::Geometry.Vector2D.NaN,
        global::Geometry.Vector2D.NaN,
        new global::Geometry.Vector2D(bounds.Right, innerBottom),
        new global::Geometry.Vector2D(bounds.Right, bottomHandle),
        new global::Geometry.Vector2D(rightHandle, bounds.Bottom),
        new global::Geometry.Vector2D(innerRight, bounds.Bottom),
        global::Geometry.Vector2D.NaN,
        global::Geometry.Vector2D.NaN,
        new global::Geometry.Vector2D(innerLeft, bounds.Bottom),
        new global::Geometry.Vector2D(leftHandle, bounds.Bottom),
        new global::Geometry.Vector2D(bounds.Left, bottomHandle),
        new global::Geometry.Vector2D(bounds.Left, innerBottom),
        global::Geometry.Vector2D.NaN,
        global::Geometry.Vector2D.NaN,
        new global::Geometry.Vector2D(bounds.Left, innerTop),
        new global::Geometry.Vector2D(bounds.Left, topHandle),
        new global::Geometry.Vector2D(leftHandle, bounds.Top)
      };
            return lxAZ.vmDL(points);
        }

        public XElement lmpp(out XElement definitions)
        {
            // The element name and the attribute names come from an encoded string table.
            var element = new XElement(sxQR.CWidgetBase.PrimaryNamespace + wxDc.FxDB.bJku(271818));

            // A fill rule is written only when one has been set.
            if (this.FillRule != FillRuleSvg.Unspecified)
                CPathDataCommon.WriteFillRule(element, this.FillRule);

            // The fill attributes are collected first. The position, size and transform attributes
            // are then added to the same dictionary, so all of them are written in one call.
            Dictionary<string, string> attributes = this.GetFillAttributes(out definitions);
            attributes[wxDc.FxDB.bJku(80828)] = uUy.ToCultureString(this.Geometry.X);
            attributes[wxDc.FxDB.bJku(80834)] = uUy.ToCultureString(this.Geometry.Y);
            attributes[wxDc.FxDB.bJku(80840)] = uUy.ToCultureString(this.Geometry.Width);
            attributes[wxDc.FxDB.bJku(80854)] = uUy.ToCultureString(this.Geometry.Height);
            this.AddTransformAttribute(attributes);

            CPathDataCommon.WriteAttributes(attributes, element);

            return element;
        }
    }
}
