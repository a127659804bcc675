using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QxQ9;
using Shared.Numerics;
using Wgh;
using vxqL = global::Geometry.Vector2D;

namespace pxay
{
    /// <summary>
    /// Build C's SVG radial gradient paint, made by SxaK.txaS.rWi0 from a three-point gradient
    /// brush (FxAX.TxAp): a centre and the ends of its two axes, which set the ellipse's size and
    /// tilt. Ported from build A's twin vMAp.tMA2 (build B: erSs.MrSP) on the shared base
    /// XxaM.GradientPaint (A's BMMT.yMMH). Only the members build C's callers use are ported: A's
    /// SVG reader side (EMMx and the focus point it reads) has no caller in build C, whose reader
    /// passes gradient definitions over.
    /// String ids: the radius, A's 277290 -> C's 270830, is pinned (B's MrSP writes 270480 there,
    /// which B's colour writer yRh.DRk.6 writes where C's QJL.uJj.2 writes 270830). The element
    /// name (A's 291572) is a stored type name whose build C id is not known, so the class name
    /// stands in; the centre, units and gradient transform attributes and the id prefix (A's
    /// 278312, 278320, 525598, 525676, 525714) are hidden strings whose build C ids are not
    /// known, so they are left out.
    /// </summary>
    public class gxab : XxaM.GradientPaint
    {
        internal vxqL center;

        internal vxqL firstAxisEnd;

        internal vxqL secondAxisEnd;

        public gxab()
        {
            center = vxqL.NaN;
            firstAxisEnd = vxqL.NaN;
            secondAxisEnd = vxqL.NaN;
        }

        /// <summary>
        /// With no stops this returns solid black, and with one stop a solid paint of that colour.
        /// Two or more stops build a three-point gradient from the centre and the two axis ends,
        /// all mapped through the inverted context transform.
        /// </summary>
        public override GxQJ.NxQk YChF(nxqb.IPointQuad context)
        {
            global::Geometry.AffineTransform transform = context.RChr().Invert();
            int count = Stops.Count;
            if (count == 0)
            {
                return new hxuX.Dxup(nxAg.NxAU.Black);
            }
            if (count == 1)
            {
                return new hxuX.Dxup(Wgh.zgc.First(Stops).Color);
            }

            Jx7p.ThreePointGradient brush = new Jx7p.ThreePointGradient(new vxqL[3]
            {
                transform * center,
                transform * firstAxisEnd,
                transform * secondAxisEnd
            });
            brush.cmAO(NormalizeStops(Stops));
            return brush;
        }

        /// <summary>
        /// Brings the stops into the 0 to 1 range (build A's tMA2.zMAz). Stops below 0 and above 1
        /// are dropped, but the nearest one on each side is blended with the nearest stop inside to
        /// give the colour at that end.
        /// </summary>
        private static List<WxQE> NormalizeStops(IEnumerable<WxQE> stops)
        {
            List<WxQE> beforeStops = new List<WxQE>();
            List<WxQE> afterStops = new List<WxQE>();
            List<WxQE> insideStops = new List<WxQE>();
            foreach (WxQE item in stops)
            {
                if (item.umAQ() < 0.0)
                {
                    beforeStops.Add(item);
                }
                else if (item.umAQ() > 1.0)
                {
                    afterStops.Add(item);
                }
                else
                {
                    insideStops.Add(item);
                }
            }

            // Sorted by offset, so the first and last inside stops are the ones nearest 0 and 1.
            insideStops = insideStops.OrderBy(stop => stop.umAQ()).ITqD();
            WxQE nearestBefore = null;
            WxQE nearestAfter = null;
            if (beforeStops.Any())
            {
                // The largest negative offset is the one closest to 0, matched within 1e-05.
                double closestValue = beforeStops.Max(stop => stop.umAQ());
                nearestBefore = beforeStops.First(stop => NumberExtensions.IsNear(stop.umAQ(), closestValue, 1e-05));
            }
            if (afterStops.Any())
            {
                double closestValue2 = afterStops.Min(stop => stop.umAQ());
                nearestAfter = afterStops.First(stop => NumberExtensions.IsNear(stop.umAQ(), closestValue2, 1e-05));
            }

            WxQE firstInside;
            WxQE lastInside;
            if (insideStops.Any())
            {
                firstInside = Wgh.zgc.First(insideStops);
                lastInside = Wgh.zgc.Last(insideStops);
            }
            else
            {
                // With no stop inside, the end colours come from the outside stops, crossed over
                // (as in builds A and B).
                firstInside = nearestAfter;
                lastInside = nearestBefore;
            }

            nxAg.NxAU color;
            if (nearestBefore == null)
            {
                color = firstInside.Color;
            }
            else if (firstInside == null)
            {
                color = nearestBefore.Color;
            }
            else
            {
                double beforeOffset = nearestBefore.umAQ();
                double insideOffset = firstInside.umAQ();
                // The weight of the before-stop at offset 0: before -0.5 and inside 0.5 give 0.5.
                // Offsets within 1e-05 of each other give 0.5, so the division never hits zero.
                double normalisedOffset = NumberExtensions.IsNear(beforeOffset, insideOffset, 1e-05) ? 0.5 : (insideOffset / (insideOffset - beforeOffset));
                color = firstInside.Color.imoM(nearestBefore.Color, normalisedOffset);
            }

            nxAg.NxAU color2;
            if (lastInside == null)
            {
                color2 = nearestAfter.Color;
            }
            else if (nearestAfter == null)
            {
                color2 = lastInside.Color;
            }
            else
            {
                double insideOffset2 = lastInside.umAQ();
                double afterOffset = nearestAfter.umAQ();
                // Inside 0.5 and after 1.5 give 0.5/1.0 = 0.5, the weight of the inside colour at 1.
                double normalisedOffset2 = NumberExtensions.IsNear(insideOffset2, afterOffset, 1e-05) ? 0.5 : ((afterOffset - 1.0) / (afterOffset - insideOffset2));
                color2 = nearestAfter.Color.imoM(lastInside.Color, normalisedOffset2);
            }

            int count = insideStops.Count;
            // count is the size before the inserts, so an empty inside list gets both end stops
            // twice; otherwise each end stop is doubled only when the colour there differs (as in
            // builds A and B).
            if (count == 0 || Wgh.zgc.First(insideStops).Color != color)
            {
                insideStops.Insert(0, new WxQE(0.0, color));
            }
            insideStops.Insert(0, new WxQE(0.0, color));
            if (count == 0 || Wgh.zgc.Last(insideStops).Color != color2)
            {
                insideStops.Add(new WxQE(1.0, color2));
            }
            insideStops.Add(new WxQE(1.0, color2));
            return insideStops;
        }

        internal override void TransformPoints(global::Geometry.AffineTransform matrix)
        {
            center = matrix * center;
            firstAxisEnd = matrix * firstAxisEnd;
            secondAxisEnd = matrix * secondAxisEnd;
        }

        /// <summary>
        /// The paint of a three-point gradient brush: its centre, second point and third point
        /// become the centre and the two axis ends, and its stops are taken over as they are (the
        /// same stop objects).
        /// </summary>
        internal static gxab oWap(object source)
        {
            CxAe.sxAK shape = (CxAe.sxAK)source;
            gxab paint = new gxab
            {
                center = shape.Center(),
                firstAxisEnd = shape.mm7P(),
                secondAxisEnd = ((FxAX.TxAp)source).vm7b()
            };
            paint.Stops.AddRange(shape.cm7K());
            return paint;
        }

        /// <summary>
        /// Writes the ellipse as a circle of the longer axis around the centre, with a gradient
        /// transform that scales the shorter axis and rotates along the first axis. The centre and
        /// transform attributes are left out (their names are not known, see above), so only the
        /// radius is written.
        /// </summary>
        internal override Dictionary<string, string> TCha(bool alternate, out XElement element)
        {
            element = new XElement(sxQR.CWidgetBase.PrimaryNamespace + nameof(gxab));
            vxqL firstAxis = firstAxisEnd - center;
            vxqL secondAxis = secondAxisEnd - center;
            vxqL xAxis;
            vxqL yAxis;
            FxAX.TxAp.jm7C(firstAxis, secondAxis, out xAxis, out yAxis);
            double xLength = xAxis.Length();
            double yLength = yAxis.Length();
            double radius;
            double scaleX;
            double scaleY;
            if (xLength < yLength)
            {
                // Lengths 2 and 4 give scaleX 0.5, scaleY 1 and radius 4.
                scaleX = xLength / yLength;
                scaleY = 1.0;
                radius = yLength;
            }
            else
            {
                scaleY = yLength / xLength;
                scaleX = 1.0;
                radius = xLength;
            }

            // The scale is applied about the centre: to the origin, scaled, then back.
            global::Geometry.AffineTransform scale = default(global::Geometry.AffineTransform);
            scale.SetM11(scaleX);
            scale.SetM12(0.0);
            scale.SetM21(0.0);
            scale.SetM22(scaleY);
            scale.SetOffsetX(center.X);
            scale.SetOffsetY(center.Y);
            global::Geometry.AffineTransform scaleAroundCenter = scale * global::Geometry.AffineTransform.Translation(-center.X, -center.Y);
            double length = xAxis.Length();
            // The rotation follows the direction of the x axis; a zero-length x axis divides by
            // zero here (as in builds A and B).
            global::Geometry.AffineTransform rotation = vxqL.CreateRotation(center, xAxis.Y / length, xAxis.X / length);
            Nxuv.vxu2.JWRy(element, wxDc.FxDB.bJku(270830), radius);
            return WriteStops(alternate, element, string.Empty);
        }
    }
}
