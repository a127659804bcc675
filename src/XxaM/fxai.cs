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
    /// Only the members build C's callers use are ported: A's SVG reader side (tMM1, the point
    /// check and the transform step EFcd) has no caller in build C, whose reader passes gradient
    /// definitions over.
    /// String ids (build A id -> build C id), pinned at matched sites:
    /// 291496 -> 285654 (the element name: B's lrSM writes 285304 where A writes 291496, and B's
    /// reader erSr.BrSy tests 285304 at the paint-reference site where uxaH.pxad tests 285654);
    /// 429334, 429342, 429350, 429358 -> 442812, 442820, 442828, 442836 (the line element's x1, y1,
    /// x2, y2 in A's Quaratia.Import.QuaratiaXmlHandler and C's uxaH.pxad);
    /// 525644 -> 537842 (the units value: A's filter xMMo.uMMh and C's SvgFilters.SvgFilter write
    /// it at the same site).
    /// Placed by distance: 525598 -> 537796 (the units attribute), 525746 -> 537944 and 525824 ->
    /// 538022 (the two error texts), 525908 -> 538106 (the id prefix). Every pinned pair from
    /// 525478 to 526326 is A + 12198 (B + 78): the colour-parse errors 525478, 525512, 525554 ->
    /// 537676, 537710, 537752 (NMAR.hMAC against uxaH.pxad), 525644 -> 537842, and the filter's
    /// 526090 ... 526326 -> 538288 ... 538524 (xMMo.uMMh against SvgFilters.SvgFilter).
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
            if (context == null || context.RCh7().jWyl())
            {
                throw new ArgumentException(hVv.VV2.DT1g(wxDc.FxDB.bJku(537944)));
            }

            // Unset points fall back to the corresponding corners of the context.
            vxqL start = startPoint.HasNaN() ? context.wChI() : startPoint;
            vxqL end = endPoint.HasNaN() ? context.dCh9() : endPoint;
            if (start.HasNaN() || end.HasNaN())
            {
                throw new ArgumentException(hVv.VV2.DT1g(wxDc.FxDB.bJku(538022)));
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
            element = new XElement(sxQR.CWidgetBase.PrimaryNamespace + wxDc.FxDB.bJku(285654));
            Nxuv.vxu2.DWRv(element, wxDc.FxDB.bJku(537796), wxDc.FxDB.bJku(537842));
            Kxaq.nxa7.hWaC(element, startPoint, wxDc.FxDB.bJku(442812), wxDc.FxDB.bJku(442820));
            Kxaq.nxa7.hWaC(element, endPoint, wxDc.FxDB.bJku(442828), wxDc.FxDB.bJku(442836));
            return WriteStops(alternate, element, wxDc.FxDB.bJku(538106));
        }
    }

    /// <summary>
    /// What build C's two SVG gradient paints (fxai, pxay.gxab) share: build A's gradient base
    /// BMMT.yMMH (build B: IrSB.arS0), which no build C file names, so it is kept here under a
    /// descriptive name. Only the members the two paints use are ported: the stop list, the colour,
    /// the opacity step and the stop writer; A's reader side (attribute lookups, stop reading, the
    /// units flag and gradient transform, the transform step) has no caller in build C.
    /// String ids (build A id -> build C id), pinned at matched sites:
    /// 519868 -> 532066 (the stop element: the same place in the ignored-name lists of
    /// QuaratiaXmlHandler and uxaH.pxad); 224698 -> 219402 (the offset: A's Basic.Common.GradientStop
    /// and C's GradientStops.GradientStop write the position under it); 520380 -> 532578, 277618 ->
    /// 271158, 277840 -> 271380 (the two paint keys and the none value: gMMd.fMMt against
    /// Hxap.WxaW); 21124 -> 22070 (the closing bracket: Menus.MenuItem against mxTP.VxTl).
    /// Placed by distance: 517938 -> 530136 (the url prefix; B's MrnF.Trn1 builds its url from
    /// 530058, and the pinned pairs 517522 -> 529720 (SvgImport.NamespaceContext against
    /// dxaQ.uxaA), 518022 -> 530220, 518272 -> 530470 and 518324 -> 530522 (the readers' name
    /// lists and definition names) are all A + 12198, B + 78); 526026 -> 538224, 526050 -> 538248
    /// and 526078 -> 538276 (stop colour, stop opacity, stop id prefix; see fxai for the pinned
    /// pairs from 525478 to 526326, all A + 12198).
    /// </summary>
    public abstract class GradientPaint : SxaK.txaS
    {
        protected readonly List<WxQE> Stops;

        protected GradientPaint()
        {
            Stops = new List<WxQE>();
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
                    XElement element = new XElement(sxQR.CWidgetBase.PrimaryNamespace + wxDc.FxDB.bJku(532066));
                    sxQR.CWidgetBase.AssignNewId(element, wxDc.FxDB.bJku(538276));
                    Nxuv.vxu2.DWRv(element, wxDc.FxDB.bJku(538224), stop.Color.smow());
                    if (!NumberExtensions.IsOne(stop.Color.cmok(), 1e-05))
                    {
                        Nxuv.vxu2.JWRy(element, wxDc.FxDB.bJku(538248), stop.Color.cmok());
                    }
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
            result[paintKey] = wxDc.FxDB.bJku(530136) + reference + wxDc.FxDB.bJku(22070);
            result[otherKey] = wxDc.FxDB.bJku(271380);
            return result;
        }
    }
}
