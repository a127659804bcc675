using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QxQ9;
using Shared.Numerics;
using Wgh;
using vxqL = global::Geometry.Vector2D;

namespace XxaM
{
    /// <summary>
    /// Build C's SVG linear gradient paint, made by SxaK.txaS.rWi0 from a linear gradient brush
    /// (gxAW.VxAD). Ported from build A's twin uMMy.pMMI (build B: OrSp.lrSM); the start and end
    /// points stay unset (NaN) until a brush is made, when unset ones are taken from the context.
    /// Only the members build C's callers use are ported: A's SVG reader side (tMM1 and the point
    /// check) has no caller in build C, whose reader passes gradient definitions over.
    /// The element name (A's 291496) is a stored type name whose build C id is not known, so the
    /// class name stands in. The units attribute, the x1, y1, x2, y2 attributes, the two error
    /// texts and the id prefix (A's 525598, 429334, 429342, 429350, 429358, 525746, 525824,
    /// 525908) are hidden strings whose build C ids are not known, so they are left out.
    /// </summary>
    public class fxai : GradientPaint
    {
        private vxqL startPoint = vxqL.NaN;

        private vxqL endPoint = vxqL.NaN;

        /// <summary>
        /// With fewer than two stops a solid paint is returned before the context is checked, so a
        /// null context is accepted then.
        /// </summary>
        public override GxQJ.NxQk YChF(nxqb.IPointQuad context)
        {
            if (Stops.Count == 1)
            {
                return new hxuX.Dxup(Wgh.zgc.First(Stops).Color);
            }
            if (Stops.Count == 0)
            {
                return new hxuX.Dxup(nxAg.NxAU.Black);
            }
            if (context == null || context.RCh7().LWyC())
            {
                throw new ArgumentException(string.Empty);
            }

            // Unset points fall back to the corresponding corners of the context.
            vxqL start = startPoint.HasNaN() ? context.wChI() : startPoint;
            vxqL end = endPoint.HasNaN() ? context.dCh9() : endPoint;
            if (start.HasNaN() || end.HasNaN())
            {
                throw new ArgumentException(string.Empty);
            }

            // The stops are ordered by offset. The list holds this paint's own stop objects, so the
            // offsets rewritten below stay changed on them (as in builds A and B).
            List<WxQE> stops = Stops.OrderBy(stop => stop.umAQ()).ITqD();
            double firstOffset = stops[0].umAQ();
            double lastOffset = Wgh.zgc.Last(stops).umAQ();

            // A stop pinned at offset 0 is added when the first offset is positive, so the brush
            // covers the start; stops compare by value, as A's stop operators do.
            if (firstOffset <= 0d)
            {
                if (!stops[0].DmA1(stops[1]))
                {
                    stops.Insert(0, new WxQE(firstOffset, stops[0].Color));
                }
            }
            else
            {
                stops.Insert(0, new WxQE(0d, stops[0].Color));
            }

            WxQE lastStop = stops[stops.Count - 1];
            WxQE beforeLastStop = stops[stops.Count - 2];
            // The same at the end, with a stop pinned at offset 1 when the last offset is below 1.
            if (lastOffset >= 1d)
            {
                if (!lastStop.DmA1(beforeLastStop))
                {
                    stops.Add(new WxQE(lastOffset, lastStop.Color));
                }
            }
            else
            {
                stops.Add(new WxQE(1d, lastStop.Color));
            }

            double low = firstOffset < 0d ? firstOffset : 0d;
            double high = lastOffset > 1d ? lastOffset : 1d;
            // Stops outside 0 to 1 widen the range: offsets are rescaled by it and the end points
            // move along the start-end line, each only when its side widened (within 1e-05).
            if (firstOffset < 0d || lastOffset > 1d)
            {
                double scale = high - low;
                foreach (WxQE stop in stops)
                {
                    stop.QmAG(stop.umAQ() * scale + low);
                }

                vxqL newEnd = NumberExtensions.IsOne(high, 1e-05) ? end : exQj.dxQC.hmr4(start, end, high);
                vxqL newStart = NumberExtensions.IsZero(low, 1e-05) ? start : exQj.dxQC.hmr4(start, end, low);
                start = newStart;
                end = newEnd;
            }

            // The points are mapped through the inverted context transform just before the brush
            // is built.
            global::Geometry.AffineTransform transform = context.RChr().Invert();
            Gx7D.LinearGradient brush = new Gx7D.LinearGradient(new vxqL[] { transform * start, transform * end });
            brush.cmAO(stops);
            return brush;
        }

        internal override void TransformPoints(global::Geometry.AffineTransform matrix)
        {
            startPoint = matrix * startPoint;
            endPoint = matrix * endPoint;
        }

        /// <summary>
        /// The paint of a linear gradient brush: its centre and second point become the start and
        /// end, and its stops are taken over as they are (the same stop objects).
        /// </summary>
        internal static fxai RWiw(object source)
        {
            fxai paint = new fxai();
            paint.startPoint = ((CxAe.sxAK)source).Center();
            paint.endPoint = ((CxAe.sxAK)source).mm7P();
            paint.Stops.AddRange(((CxAe.sxAK)source).cm7K());
            return paint;
        }

        internal override Dictionary<string, string> TCha(bool alternate, out XElement element)
        {
            element = new XElement(sxQR.CWidgetBase.PrimaryNamespace + nameof(fxai));
            return WriteStops(alternate, element, string.Empty);
        }
    }

    /// <summary>
    /// What build C's two SVG gradient paints (fxai, pxay.gxab) share: build A's gradient base
    /// BMMT.yMMH (build B: IrSB.arS0), which build C's sxQR.CWidgetBase.Recalculate reaches as
    /// rxaD.wxae (sxQR6.cs), kept here under a descriptive name. Only the members the two paints
    /// use are ported: the stop list, the colour, the opacity step, the stop writer and the fitting
    /// to the shape (uChe); A's reader side (attribute lookups, stop reading, the units flag and
    /// gradient transform) has no caller in build C.
    /// String ids (build A id -> build C id), pinned at matched sites: 224698 -> 219402 (the
    /// offset: A's Basic.Common.GradientStop and C's GradientStops.GradientStop write the position
    /// under it); 520380 -> 532578, 277618 -> 271158, 277840 -> 271380 (the two paint keys and the
    /// none value: gMMd.fMMt against Hxap.WxaW); 21124 -> 22070 (the closing bracket:
    /// Menus.MenuItem against mxTP.VxTl).
    /// The stop element's name (A's 519868) is a stored type name whose build C id is not known,
    /// so the stop class's name stands in. The url prefix, the stop colour and opacity attributes
    /// and the stop id prefix (A's 517938, 526026, 526050, 526078) are hidden strings whose build
    /// C ids are not known, so they are left out.
    /// </summary>
    public abstract class GradientPaint : SxaK.txaS, rxaD.wxae
    {
        protected readonly List<WxQE> Stops;

        protected GradientPaint()
        {
            Stops = new List<WxQE>();
        }

        /// <summary>Maps the paint's points through the matrix (A's EFcd, B's DFWx).</summary>
        internal abstract void TransformPoints(global::Geometry.AffineTransform matrix);

        /// <summary>
        /// Fits the paint to the shape (A's KFcQ, B's qFWW): its points, in unit coordinates, are
        /// mapped onto the geometry, then through the shape's transform. Paints are made from
        /// brushes alone, so A's units flag stays unset and there is no gradient transform.
        /// </summary>
        public void uChe(gxqi.Qxqy geometry, Kxaq.nxa7 transform)
        {
            TransformPoints(geometry.RChr());
            global::Geometry.AffineTransform matrix = global::Geometry.AffineTransform.Identity();
            if (transform != null)
            {
                matrix *= transform.QWa7();
            }
            TransformPoints(matrix);
        }

        /// <summary>
        /// The colour of the last stop in the list, or black with no stops.
        /// </summary>
        public override nxAg.NxAU OChY()
        {
            nxAg.NxAU color = nxAg.NxAU.Black;
            if (Stops.Count > 0)
            {
                color = Stops.Last().Color;
            }
            return color;
        }

        /// <summary>
        /// Scales every stop's alpha in place. The stops may be shared with the brush the paint was
        /// made from, which then changes too (as in build A).
        /// </summary>
        internal override void mChi(double opacity)
        {
            foreach (WxQE stop in Stops)
            {
                stop.Color = SxaK.txaS.BWiT(opacity, stop.Color);
            }
        }

        /// <summary>
        /// Gives the gradient element an id, adds its stops (runs of stops with the same offset
        /// within 1e-05 and the same colour are written once, opacity only when it is not 1) and
        /// returns the paint attributes: the url of the element under the key for this side and
        /// the none value under the other.
        /// </summary>
        protected Dictionary<string, string> WriteStops(bool alternate, XElement parent, string idPrefix)
        {
            string reference = sxQR.CWidgetBase.AssignNewId(parent, idPrefix);
            if (Stops.Any())
            {
                WxQE current = Wgh.zgc.First(Stops);
                List<WxQE> merged = new List<WxQE>();
                foreach (WxQE stop in Stops.Skip(1))
                {
                    if (!NumberExtensions.IsNear(stop.umAQ(), current.umAQ(), 1e-05) || stop.Color != current.Color)
                    {
                        merged.Add(current);
                        current = stop;
                    }
                }
                merged.Add(current);
                foreach (WxQE stop in merged)
                {
                    XElement element = new XElement(sxQR.CWidgetBase.PrimaryNamespace + nameof(WxQE));
                    sxQR.CWidgetBase.AssignNewId(element, string.Empty);
                    Nxuv.vxu2.JWRy(element, wxDc.FxDB.bJku(219402), stop.umAQ());
                    parent.Add(element);
                }
            }

            string paintKey;
            string otherKey;
            if (alternate)
            {
                paintKey = wxDc.FxDB.bJku(532578);
                otherKey = wxDc.FxDB.bJku(271158);
            }
            else
            {
                otherKey = wxDc.FxDB.bJku(532578);
                paintKey = wxDc.FxDB.bJku(271158);
            }
            Dictionary<string, string> result = new Dictionary<string, string>();
            result[paintKey] = reference + wxDc.FxDB.bJku(22070);
            result[otherKey] = wxDc.FxDB.bJku(271380);
            return result;
        }
    }
}
