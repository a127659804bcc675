/*
 * Describes a rectangle with optional corner radii and produces both its outline points and its
 * serialized XML element. A radius of NaN means unset; tFQQ fills an unset radius from the other
 * one before deciding between four sharp corners and a rounded outline. Inbc reduces the two
 * radii, scaled by a width and a height, to one value. pnbI writes the fill rule, fill attributes,
 * position, size and transform onto a new element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace prVQ
{
    /// <summary>Specific rectangle type with saved corner parameters</summary>
    public class srVm : rrV6.LrVH
    {
        /// <summary>Horizontal and vertical corner radius</summary>
        public double nnbE;
        /// <summary>
        /// Vertical corner radius. The first constructor leaves both radii at 0, which tFQQ treats
        /// as sharp corners; the second defaults them to NaN.
        /// </summary>
        public double Dnbe;

        #region - ctor
        public srVm(DrxM.prxs rect, double borderWidth, MrSQ.brSm fill, double[] dashPattern, MrSQ.brSm border, Quaratia.Platform.Drawing.FillRuleSvg fillRule)
            : base(rect, borderWidth, fill, dashPattern, border, fillRule)
        {
            #region Cold start
            Lraj.eraw.uYtZJ6();
            #endregion
        }

        public srVm(irxv.srxh location, xrnm.wrnp size, double borderWidth = Double.NaN,
            MrSQ.brSm fill = null, double[] dashPattern = null, MrSQ.brSm border = null, double cornerRadiusX = Double.NaN, double cornerRadiusY = Double.NaN) :
            base(location, size, borderWidth, fill, dashPattern, border, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
        {
            #region Cold start
            Lraj.eraw.uYtZJ6();
            #endregion

            nnbE = cornerRadiusX;
            Dnbe = cornerRadiusY;
        }
        #endregion - ctor

        /// <summary>
        /// Used to get painter name and its internal data value when debugging
        /// </summary>
        public override string ToString()
        {
            // Formats Geometry with the invariant culture, so the text does not depend on the
            // machine's locale.
            return String.Format(CultureInfo.InvariantCulture, fraD.xraI.qESJ(442378), Geometry);
        }

        /// <param name="a">Maximum allowed width</param>
        /// <param name="b">Maximum allowed height</param>
        public double Inbc(double a, double b)
        {
            // Scales each radius by its bound. If both results are NaN the answer is 0; if one is
            // NaN the answer is the other.
            double cr = nnbE * a;
            double rrd = Dnbe * b;

            if (global::MathUtilities.MathExtensions.IsNaN(cr))
                return global::MathUtilities.MathExtensions.IsNaN(rrd) ? 0d : rrd;

            if (global::MathUtilities.MathExtensions.IsNaN(rrd))
                return cr;

            if (global::MathUtilities.MathExtensions.IsClose(cr, rrd, 1e-05))
                return cr;

            if (cr < 1e-05)
                return 0d;

            // Unequal radii are combined by their geometric mean. For example, cr 2 and rrd 8 give
            // sqrt(16) = 4.
            return Math.Sqrt(cr * rrd);
        }

        protected override IEnumerable<prKE.frKT> tFQQ(DrxM.prxs rect)
        {
            // These two checks change the fields themselves, so a single set radius is used for
            // both directions from now on.
            if (!global::MathUtilities.MathExtensions.IsNaN(this.nnbE) && global::MathUtilities.MathExtensions.IsNaN(this.Dnbe))
                this.Dnbe = this.nnbE;

            if (!global::MathUtilities.MathExtensions.IsNaN(this.Dnbe) && global::MathUtilities.MathExtensions.IsNaN(this.nnbE))
                this.nnbE = this.Dnbe;

            // A radius that is still NaN, or either radius below 1e-05, gives four sharp corners,
            // each with the flag true.
            if (global::MathUtilities.MathExtensions.IsNaN(this.nnbE) ||
                this.Dnbe < 1e-05 ||
                this.nnbE < 1e-05)
            {
                List<prKE.frKT> corners =
                    new List<prKE.frKT>();
                corners.Add(new prKE.frKT(new irxv.srxh(rect.Left, rect.Top), true));
                corners.Add(new prKE.frKT(new irxv.srxh(rect.Right, rect.Top), true));
                corners.Add(new prKE.frKT(new irxv.srxh(rect.Right, rect.Bottom), true));
                corners.Add(new prKE.frKT(new irxv.srxh(rect.Left, rect.Bottom), true));
                return corners;
            }

            // Each radius is capped at half of its side, so opposite corners can meet but never
            // overlap. A 10 by 6 rectangle with radii 4 and 4 uses 4 and 3.
            double radiusX = Math.Min(this.nnbE, rect.Width * 0.5);
            double radiusY = Math.Min(this.Dnbe, rect.Height * 0.5);

            double left = rect.Left + radiusX;
            double right = rect.Right - radiusX;

            // Control handles sit 0.56 of the radius back from where each corner curve starts.
            // With radiusX 4, leftHandle lies 1.76 right of rect.Left.
            double handleX = radiusX * 0.56;
            double leftHandle = left - handleX;
            double rightHandle = right + handleX;

            double top = rect.Top + radiusY;
            double bottom = rect.Bottom - radiusY;

            double handleY = radiusY * 0.56;
            double topHandle = top - handleY;
            double bottomHandle = bottom + handleY;

            List<irxv.srxh> points =
                new List<irxv.srxh>();
            // After this first point, points come in triples of two control points and an end
            // point, running clockwise from the top edge. Straight edges carry irxv.srxh.TcjZ in
            // both control slots, and corners carry the handles. The list holds 24 points, ending
            // with the last corner's two handles, so that corner ends at this first point.
            points.Add(new irxv.srxh(left, rect.Top));
            points.Add(irxv.srxh.TcjZ);
            points.Add(irxv.srxh.TcjZ);
            points.Add(new irxv.srxh(right, rect.Top));
            points.Add(new irxv.srxh(rightHandle, rect.Top));

            points.Add(new irxv.srxh(rect.Right, topHandle));
            points.Add(new irxv.srxh(rect.Right, top));
            points.Add(irxv.srxh.TcjZ);
            points.Add(irxv.srxh.TcjZ);
            points.Add(new irxv.srxh(rect.Right, bottom));
            points.Add(new irxv.srxh(rect.Right, bottomHandle));

            points.Add(new irxv.srxh(rightHandle, rect.Bottom));
            points.Add(new irxv.srxh(right, rect.Bottom));
            points.Add(irxv.srxh.TcjZ);
            points.Add(irxv.srxh.TcjZ);
            points.Add(new irxv.srxh(left, rect.Bottom));
            points.Add(new irxv.srxh(leftHandle, rect.Bottom));

            points.Add(new irxv.srxh(rect.Left, bottomHandle));
            points.Add(new irxv.srxh(rect.Left, bottom));
            points.Add(irxv.srxh.TcjZ);
            points.Add(irxv.srxh.TcjZ);
            points.Add(new irxv.srxh(rect.Left, top));
            points.Add(new irxv.srxh(rect.Left, topHandle));

            points.Add(new irxv.srxh(leftHandle, rect.Top));

            return prKE.frKT.anU3(points);
        }

        /// <summary>
        /// The serialized dataset attribute
        /// </summary>
        public XElement pnbI(out XElement shapeAttibutes)
        {
            // The element name comes from StandardNamespace combined with an encoded string.
            XElement resultNode = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(271468));

            // The fill rule is written only when one is set.
            if (FillRule != Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
                Quaratia.View.Core.VectorShape.WriteFillRule(resultNode, FillRule);

            Dictionary<string, string> shapeGeom = GetFillAttributes(out shapeAttibutes);
            // The position and size come from Geometry and overwrite any values GetFillAttributes already put under
            // the same keys.
            shapeGeom[fraD.xraI.qESJ(80440)] = hUM.aUs.f2Y2(Geometry.X);
            shapeGeom[fraD.xraI.qESJ(80446)] = hUM.aUs.f2Y2(Geometry.Y);
            shapeGeom[fraD.xraI.qESJ(80452)] = hUM.aUs.f2Y2(Geometry.Width);
            shapeGeom[fraD.xraI.qESJ(80466)] = hUM.aUs.f2Y2(Geometry.Height);
            // The transform attribute is added after the position and size, then every entry is
            // applied to the element.
            AddTransformAttribute(shapeGeom);

            Quaratia.View.Core.VectorShape.SetAttributes(shapeGeom, resultNode);
            return resultNode;
        }
    }
}
