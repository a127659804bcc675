using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Quaratia.Platform.Drawing;
using gxqi;
using Vxq4;
using cxuS;
using CxA6;
using FxQy;
using PUi;

namespace RxQK
{
    public class XxQS : kxQI.VxQ1
    {
        public double FmpX;
        public double GmpA;

        public XxQS(Qxqy bounds, double angle, SxaK.txaS fillStyle, double[] dashes, SxaK.txaS strokeStyle, FillRuleSvg fillRule)
            : base(bounds, angle, fillStyle, dashes, strokeStyle, fillRule)
        {
        }

        public XxQS(Vxq4.vxqL position, cxuS.UxuM size, double angle = Double.NaN, SxaK.txaS fillStyle = null, double[] dashes = null, SxaK.txaS strokeStyle = null, double radiusX = Double.NaN, double radiusY = Double.NaN)
            : base(position, size, angle, fillStyle, dashes, strokeStyle, FillRuleSvg.Unspecified)
        {
            FmpX = radiusX;
            GmpA = radiusY;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(442456), (object)rmpw);
        }

        /// <summary>
        /// When only one scaled radius is set, that one is used; when both match within 1e-05 the
        /// common value is returned, otherwise their geometric mean, e.g. 4 and 9 give 6.
        /// </summary>
        public double pmpr(double width, double height)
        {
            double horizontal = FmpX * width;
            double vertical = GmpA * height;
            if (YUv.eU2.YTBk(horizontal))
            {
                if (YUv.eU2.YTBk(vertical))
                    return 0;
                return vertical;
            }
            if (YUv.eU2.YTBk(vertical))
                return horizontal;
            if (YUv.eU2.MTBB(horizontal, vertical, 1e-05))
                return horizontal;
            if (horizontal < 1e-05)
                return 0;
            return Math.Sqrt(horizontal * vertical);
        }

        protected override IEnumerable<lxAZ> XCxi(Qxqy bounds)
        {
            // A single given radius is copied to the other axis, so setting only one gives
            // circular corners.
            if (!YUv.eU2.YTBk(FmpX) && YUv.eU2.YTBk(GmpA))
                GmpA = FmpX;
            if (!YUv.eU2.YTBk(GmpA) && YUv.eU2.YTBk(FmpX))
                FmpX = GmpA;
            // With no radius, or either radius below 1e-5, the outline is the plain four-corner
            // rectangle.
            if (YUv.eU2.YTBk(FmpX) || GmpA < 1e-5 || FmpX < 1e-5)
                return new List<lxAZ>()
        {
          new lxAZ(new Vxq4.vxqL(bounds.Left, bounds.Top), true),
          new lxAZ(new Vxq4.vxqL(bounds.Right, bounds.Top), true),
          new lxAZ(new Vxq4.vxqL(bounds.Right, bounds.Bottom), true),
          new lxAZ(new Vxq4.vxqL(bounds.Left, bounds.Bottom), true)
        };

            // Radii are clamped to half the side, so opposite corners can meet but never overlap.
            double radiusX = Math.Min(this.FmpX, bounds.Width * 0.5);
            double radiusY = Math.Min(this.GmpA, bounds.Height * 0.5);

            double innerLeft = bounds.Left + radiusX;
            double innerRight = bounds.Right - radiusX;
            // Each control handle sits 0.56 of the radius in from the corner's start, bending each
            // corner into a quarter-ellipse-like curve.
            const double handleFactor = 0.56;
            double handleX = radiusX * handleFactor;
            double leftHandle = innerLeft - handleX;
            double rightHandle = innerRight + handleX;
            double innerTop = bounds.Top + radiusY;
            double innerBottom = bounds.Bottom - radiusY;
            double handleY = radiusY * handleFactor;
            double topHandle = innerTop - handleY;
            double bottomHandle = innerBottom + handleY;
            // Points go clockwise from the top edge; each corner uses a start point, two handles
            // and an end point, and the repeated lWM1 entries fill the handle slots of the
            // straight edges.
            List<Vxq4.vxqL> points = new List<Vxq4.vxqL>()
      {
        new Vxq4.vxqL(innerLeft, bounds.Top),
        Vxq4.vxqL.lWM1,
        Vxq4.vxqL.lWM1,
        new Vxq4.vxqL(innerRight, bounds.Top),
        new Vxq4.vxqL(rightHandle, bounds.Top),
        new Vxq4.vxqL(bounds.Right, topHandle),
        new Vxq4.vxqL(bounds.Right, innerTop),
        Vxq4.vxqL.lWM1,
        Vxq4.vxqL.lWM1,
        new Vxq4.vxqL(bounds.Right, innerBottom),
        new Vxq4.vxqL(bounds.Right, bottomHandle),
        new Vxq4.vxqL(rightHandle, bounds.Bottom),
        new Vxq4.vxqL(innerRight, bounds.Bottom),
        Vxq4.vxqL.lWM1,
        Vxq4.vxqL.lWM1,
        new Vxq4.vxqL(innerLeft, bounds.Bottom),
        new Vxq4.vxqL(leftHandle, bounds.Bottom),
        new Vxq4.vxqL(bounds.Left, bottomHandle),
        new Vxq4.vxqL(bounds.Left, innerBottom),
        Vxq4.vxqL.lWM1,
        Vxq4.vxqL.lWM1,
        new Vxq4.vxqL(bounds.Left, innerTop),
        new Vxq4.vxqL(bounds.Left, topHandle),
        new Vxq4.vxqL(leftHandle, bounds.Top)
      };
            return lxAZ.vmDL(points);
        }

        public XElement lmpp(out XElement definitions)
        {
            var element = new XElement(sxQR.fxQ6.Rmpt + wxDc.FxDB.bJku(271818));

            // The fill rule attribute is written only when one was set.
            if (this.bmpi() != FillRuleSvg.Unspecified)
                lxQb.PmpT(element, this.bmpi());

            // Shared style attributes are collected first, so the position and size written after
            // them replace any key of the same name.
            Dictionary<string, string> attributes = this.Nmps(out definitions);
            attributes[wxDc.FxDB.bJku(80828)] = uUy.GTmq(this.rmpw.X);
            attributes[wxDc.FxDB.bJku(80834)] = uUy.GTmq(this.rmpw.Y);
            attributes[wxDc.FxDB.bJku(80840)] = uUy.GTmq(this.rmpw.Width);
            attributes[wxDc.FxDB.bJku(80854)] = uUy.GTmq(this.rmpw.Height);
            this.impm(attributes);

            lxQb.dmpW(attributes, element);

            return element;
        }
    }
}
