/*
 * Models a two-point gradient paint made of a start point, an end point and the inherited stop
 * list Pci9. acil reads the points from XML elements, MciR copies them from a brKQ source, and
 * IFWV writes them back under the same four coordinate attribute names. pFWS turns the paint into
 * something drawable: no stops give black, one stop gives that colour, and two or more give a
 * UrbB.lrb0 brush whose points go through the context's transform. DFWx moves the stored points,
 * so it changes the results of later pFWS and IFWV calls.
 */
using GrVi;
using IrSB;
using irxv;
using jrVc;
using Mrn8;
using NU7;
using MathUtilities;
using prK0;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using XrKJ;
using zrxP;

namespace OrSp
{
    public class lrSM : arS0
    {
        /// <summary>
        /// Starts as srxh.TcjZ; while jcjQ reports true for it, pFWS takes the start from the
        /// context's OFWM instead.
        /// </summary>
        private srxh startPoint = srxh.TcjZ;

        /// <summary>
        /// Starts as srxh.TcjZ; while jcjQ reports true for it, pFWS takes the end from the
        /// context's lFWF instead.
        /// </summary>
        private srxh endPoint = srxh.TcjZ;

        internal static lrSM JiYZ;

        /// <summary>
        /// The solid-colour returns for zero or one stop come before any context check, so a null
        /// context or failing bounds only throws once there are two or more stops.
        /// </summary>
        public override drVX pFWS(Erx4 context)
        {
            if (Pci9.Count == 1)
            {
                return new Xrna(FHt.jHD.First<SrVL>(Pci9).Color);
            }
            if (Pci9.Count == 0)
            {
                return new Xrna(WrKo.Black);
            }
            if (context == null)
            {
                throw new ArgumentException(DfF.nf1.i2JE(fraD.xraI.qESJ(537866)));
            }
            DrxM.prxs bounds = context.pFWB();
            if (bounds.Sc7D())
            {
                throw new ArgumentException(DfF.nf1.i2JE(fraD.xraI.qESJ(537866)));
            }
            // Unset points fall back to the context; if either one is still unset after that, an
            // ArgumentException is thrown.
            srxh start = startPoint.jcjQ() ? context.OFWM() : startPoint;
            srxh end = endPoint.jcjQ() ? context.lFWF() : endPoint;
            if (start.jcjQ() || end.jcjQ())
            {
                throw new ArgumentException(DfF.nf1.i2JE(fraD.xraI.qESJ(537944)));
            }
            // The stops pass through u2Et keyed on gnNW into a new list, so the padding below
            // changes this list and not Pci9.
            List<SrVL> stops = FHt.jHD.c2ed<SrVL>(FHt.jHD.u2Et<SrVL, double>(Pci9, item => item.gnNW()));
            double firstOffset = stops[0].gnNW();
            double lastOffset = FHt.jHD.Last<SrVL>(stops).gnNW();
            // When the first offset is above 0, a stop at offset 0 with the first colour is added;
            // when it is at or below 0 and the first two entries differ, a copy of the first stop
            // at the same offset is inserted instead.
            if (firstOffset <= 0.0)
            {
                if (stops[0] != stops[1])
                {
                    stops.Insert(0, new SrVL(firstOffset, stops[0].Color));
                }
            }
            else
            {
                stops.Insert(0, new SrVL(0.0, stops[0].Color));
            }
            // Count is at least two here, so both indexes are valid.
            SrVL lastStop = stops[stops.Count - 1];
            SrVL previousStop = stops[stops.Count - 2];
            if (lastOffset >= 1.0)
            {
                if (lastStop != previousStop)
                {
                    stops.Add(new SrVL(lastOffset, lastStop.Color));
                }
            }
            else
            {
                stops.Add(new SrVL(1.0, lastStop.Color));
            }
            // Offsets outside 0..1 trigger a rescale in which fromStart is always 0 and fromEnd
            // always 1, so each offset o becomes o * (toEnd - toStart) + toStart; for a first
            // offset of -0.5 and a last offset of 1.5 the scale is 2, and an offset of 1 becomes
            // 1.5.
            bool remap = false;
            double fromStart;
            double toStart;
            if (firstOffset < 0.0)
            {
                toStart = firstOffset;
                fromStart = 0.0;
                remap = true;
            }
            else
            {
                fromStart = 0.0;
                toStart = 0.0;
            }
            double fromEnd;
            double toEnd;
            if (lastOffset > 1.0)
            {
                toEnd = lastOffset;
                fromEnd = 1.0;
                remap = true;
            }
            else
            {
                fromEnd = 1.0;
                toEnd = 1.0;
            }
            if (remap)
            {
                double scale = (toEnd - toStart) / (fromEnd - fromStart);
                foreach (SrVL stop in stops)
                {
                    stop.qnNw((stop.gnNW() - fromStart) * scale + toStart);
                }
                // Both HnX9 calls use the unchanged start and end, and start and end are assigned
                // only afterwards so the second call never sees the first result; each point moves
                // only when its target differs from 1 or 0 by more than 1e-5.
                srxh newEnd = end;
                if (!MathExtensions.IsOne(toEnd, 1E-05))
                {
                    newEnd = lrVk.hrVA.HnX9(start, end, toEnd);
                }
                srxh newStart = start;
                if (!MathExtensions.IsZero(toStart, 1E-05))
                {
                    newStart = lrVk.hrVA.HnX9(start, end, toStart);
                }
                start = newStart;
                end = newEnd;
            }
            // The context's qFWI matrix goes through D2c8 before both points are mapped into the
            // brush.
            LU5 contextTransform = context.qFWI();
            LU5 transform = contextTransform.D2c8();
            UrbB.lrb0 brush = new UrbB.lrb0(new srxh[2]
            {
                transform * start,
                transform * end
            });
            brush.GnNm(stops);
            return brush;
        }

        internal override void DFWx(LU5 transform)
        {
            // Rewrites the stored points in place, so later pFWS and IFWV calls see the moved
            // positions.
            startPoint = transform * startPoint;
            endPoint = transform * endPoint;
        }

        internal static lrSM acil(List<XElement> elements)
        {
            lrSM lrSM = new lrSM();
            // Missing attributes default to a start of (0, 0) and an end of (1, 0); vcik runs on
            // the new object before the points are assigned.
            srxh start = new srxh(Cci6(elements, fraD.xraI.qESJ(442734), 0.0), Cci6(elements, fraD.xraI.qESJ(442742), 0.0));
            srxh end = new srxh(Cci6(elements, fraD.xraI.qESJ(442750), 1.0), Cci6(elements, fraD.xraI.qESJ(442758), 0.0));
            vcik(elements, lrSM);
            lrSM.startPoint = start;
            lrSM.endPoint = end;
            ValidatePoints(lrSM.startPoint, lrSM.startPoint, elements);
            return lrSM;
        }

        internal static lrSM MciR(object source)
        {
            lrSM lrSM = new lrSM();
            // Casts source to brKQ, so a source of any other type throws InvalidCastException;
            // lcis is cleared and the source's OnUa stops are appended to Pci9.
            lrSM.startPoint = ((brKQ)source).Center();
            lrSM.endPoint = ((brKQ)source).fnUP();
            lrSM.lcis = false;
            lrSM.Pci9.AddRange(((brKQ)source).OnUa());
            return lrSM;
        }

        internal override Dictionary<string, string> IFWV(bool flag, out XElement element)
        {
            // Sets a fixed attribute through LcuJ and writes both points under the attribute names
            // acil reads, so acil can restore them; kciA produces the result.
            element = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(285304));
            MrnF.Trn1.LcuJ(element, fraD.xraI.qESJ(537718), fraD.xraI.qESJ(537764));
            SvgImport.Transforms.Transform.AssignCoordinates(element, startPoint, fraD.xraI.qESJ(442734), fraD.xraI.qESJ(442742));
            SvgImport.Transforms.Transform.AssignCoordinates(element, endPoint, fraD.xraI.qESJ(442750), fraD.xraI.qESJ(442758));
            return kciA(flag, element, fraD.xraI.qESJ(538028));
        }

        private static void ValidatePoints(srxh first, srxh second, List<XElement> elements)
        {
            // The exception message is a fixed text plus the value of a named attribute found by
            // rciJ, or an empty string when that attribute is absent.
            if (first.jcjQ() || second.jcjQ())
            {
                XAttribute attribute = rciJ(fraD.xraI.qESJ(53298), elements);
                string text = attribute != null ? erSr.BrSy.bcRq(attribute, "") : "";
                throw new ArgumentException(DfF.nf1.i2JE(fraD.xraI.qESJ(538060) + text));
            }
        }

        /// <summary>
        /// JiYZ is a shared static slot; tiYX reports whether it is null and FiYI returns it as it
        /// is.
        /// </summary>
        internal static bool tiYX()
        {
            return JiYZ == null;
        }

        internal static lrSM FiYI()
        {
            return JiYZ;
        }
    }
}
