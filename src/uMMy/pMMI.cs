/*
 * Builds a two-point gradient brush whose stops and endpoints come either from XML elements or
 * from a shape brush. wFct turns the stored data into a rendering brush for a target. It sorts the
 * stops and pads them to cover offsets 0 to 1. When stops lie outside that range, it rescales
 * their offsets and moves the endpoints before applying the target's matrix. EFcd transforms the
 * stored points in place, and sFcm writes them back out as XML coordinate attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AAl4;
using BMMT;
using kVK3 = global::Geometry.Matrix;
using NA5v;
using dAPE = global::Quaratia.Geometry.Vector2D;
using lLQ0;

namespace uMMy {
    public class pMMI : yMMH {
        /// <summary>
        /// NaN marks the point as unset, so wFct falls back to the target's own points: rFN8 for
        /// the start and lFNJ for the end.
        /// </summary>
        private dAPE startPoint = dAPE.NaN;
        private dAPE endPoint = dAPE.NaN;

        public override gAlY.qAlB wFct(GA5f a) {
            // One stop gives a solid brush of its color and no stops give black, so the code below
            // always has at least two stops to index.
            if (EMMw.Count == 1) return new global::QuaratiaRP.QMc4(eVaz.mVap.First<DAl5>(EMMw).Color);
            if (EMMw.Count == 0) return new global::QuaratiaRP.QMc4(KABK.fABu.Black);
            if (a == null || a.mFcV().xA4n()) throw new ArgumentException(AIVB.sIVi.UIVh(ELQe.ULf1(525746)));

            var start = startPoint.HasNaN ? a.rFN8() : startPoint;
            var end = endPoint.HasNaN ? a.lFNJ() : endPoint;
            if (start.HasNaN || end.HasNaN) throw new ArgumentException(AIVB.sIVi.UIVh(ELQe.ULf1(525824)));

            // Stops are ordered by their offset from yAl2, so the first and last entries hold the
            // extreme offsets.
            var stops = eVaz.mVap.lVD1<DAl5>(eVaz.mVap.vV7r<DAl5, double>(EMMw, stop => stop.yAl2()));
            double firstOffset = stops[0].yAl2();
            double lastOffset = eVaz.mVap.Last<DAl5>(stops).yAl2();

            // Padding stops keep the end colors flat up to offsets 0 and 1; at or beyond those
            // bounds, a same-offset copy is added only when the two outermost stops differ.
            if (firstOffset <= 0d) {
                if (stops[0] != stops[1]) stops.Insert(0, new DAl5(firstOffset, stops[0].Color));
            } else {
                stops.Insert(0, new DAl5(0d, stops[0].Color));
            }

            var lastStop = stops[stops.Count - 1];
            var beforeLastStop = stops[stops.Count - 2];
            if (lastOffset >= 1d) {
                if (lastStop != beforeLastStop) stops.Add(new DAl5(lastOffset, lastStop.Color));
            } else {
                stops.Add(new DAl5(1d, lastStop.Color));
            }

            double low = firstOffset < 0d ? firstOffset : 0d;
            double high = lastOffset > 1d ? lastOffset : 1d;
            // Example: offsets from -0.5 to 1 give low -0.5, high 1 and scale 1.5, so offset 0
            // becomes -0.5 and offset 1 stays 1. The end is kept because high is within 1e-05 of
            // one, while the start is recomputed by jAS1 with low.
            if (firstOffset < 0d || lastOffset > 1d) {
                double scale = high - low;
                foreach (var stop in stops)
                    stop.cAlp(stop.yAl2() * scale + low);

                var newEnd = global::Utilities.Numerics.NumericExtensions.IsOne(high, 1e-05) ? end : eAZd.PAZt.jAS1(start, end, high);
                var newStart = global::Utilities.Numerics.NumericExtensions.IsZero(low, 1e-05) ? start : eAZd.PAZt.jAS1(start, end, low);
                start = newStart;
                end = newEnd;
            }

            // The target's matrix is applied only after the endpoint adjustment, so jAS1 works on
            // the untransformed points.
            kVK3 transform = a.VFcL().bVKh();
            var brush = new qAkw.xAkE(new dAPE[] { transform * start, transform * end });
            brush.WAll(stops);
            return brush;
        }

        /// <summary>
        /// Both stored points are multiplied in place, so every later wFct call uses the
        /// transformed positions.
        /// </summary>
        internal override void EFcd(kVK3 a) {
            startPoint = a * startPoint;
            endPoint = a * endPoint;
        }

        internal static pMMI tMM1(List<XElement> a) {
            // The last argument of AMM3 supplies the defaults: a start of (0, 0) and an end of (1,
            // 0).
            var start = new dAPE(AMM3(a, ELQe.ULf1(429334), 0d), AMM3(a, ELQe.ULf1(429342), 0d));
            var end = new dAPE(AMM3(a, ELQe.ULf1(429350), 1d), AMM3(a, ELQe.ULf1(429358), 0d));
            var brush = new pMMI();
            // cMMB fills the shared brush data before the points are assigned.
            cMMB(a, brush);
            brush.startPoint = start;
            brush.endPoint = end;
            ValidatePoints(brush.startPoint, brush.startPoint, a);
            return brush;
        }

        internal static pMMI oMMU(object a) {
            var brush = new pMMI();
            brush.startPoint = ((PAB3.ShapeBrush) a).Center();
            brush.endPoint = ((PAB3.ShapeBrush) a).SecondPoint();
            brush.nMMG = false;
            // The stops are taken from the shape brush's elements.
            brush.EMMw.AddRange(((PAB3.ShapeBrush) a).GetElements());
            return brush;
        }

        internal override Dictionary<string, string> sFcm(bool a, out XElement b) {
            b = new XElement(SvgElements.SvgElement.SvgNamespace + ELQe.ULf1(291496));
            oM1j.fM1T.eM1l(b, ELQe.ULf1(525598), ELQe.ULf1(525644));
            SvgImport.Transforms.SvgTransform.WriteCoordinates(b, startPoint, ELQe.ULf1(429334), ELQe.ULf1(429342));
            SvgImport.Transforms.SvgTransform.WriteCoordinates(b, endPoint, ELQe.ULf1(429350), ELQe.ULf1(429358));
            return YMMY(a, b, ELQe.ULf1(525908));
        }

        /// <summary>
        /// Throws when either point has a NaN component; the message ends with the value of the
        /// attribute HMMj finds, or with an empty string when none is found.
        /// </summary>
        private static void ValidatePoints(dAPE a, dAPE b, List<XElement> c) {
            if (a.HasNaN || b.HasNaN) {
                XAttribute attribute = HMMj(ELQe.ULf1(52506), c);
                string id = attribute != null ? global::Quaratia.Import.QuaratiaXmlHandler.GetAttributeValue(attribute, "") : "";
                throw new ArgumentException(AIVB.sIVi.UIVh(ELQe.ULf1(525940) + id));
            }
        }
    }
}
