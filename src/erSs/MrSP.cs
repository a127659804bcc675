/*
 * Models a gradient paint defined by a centre yciE and two handle points Ccie and Gci1, plus a
 * secondPoint read from XML. ycic builds it from XML attributes and places the handles one mark
 * width right of and below the centre. nciI copies it from a brKQ source, and IFWV writes it back
 * as a centre, a mark width and a matrix derived from the handle axes. pFWS gives an
 * Irba.RadialGradient the three transformed points and the stops normalised by Hcin, and falls
 * back to a solid colour for zero or one stop.
 */
using FrK8;
using GrVi;
using IrSB;
using irxv;
using jrVc;
using kHp;
using Mrn8;
using NU7;
using MathUtilities;
using prK0;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using XrKJ;
using zrxP;

namespace erSs
{
    public class MrSP : arS0
    {
        /// <summary>
        /// Centre point; the handles Ccie and Gci1 hold absolute positions, and IFWV measures them
        /// relative to this point.
        /// </summary>
        internal srxh yciE = srxh.TcjZ;

        internal srxh Ccie = srxh.TcjZ;

        internal srxh Gci1 = srxh.TcjZ;

        private srxh secondPoint = srxh.TcjZ;

        private static MrSP current;

        public override drVX pFWS(Erx4 context)
        {
            LU5 contextTransform = context.qFWI();
            LU5 transform = contextTransform.D2c8();
            // Zero stops give black and one stop gives that stop's colour; otherwise the brush
            // gets the centre and both handles mapped through the context's D2c8 matrix.
            int count = Pci9.Count;
            if (count == 0)
            {
                return new Xrna(WrKo.Black);
            }
            if (count == 1)
            {
                return new Xrna(FHt.jHD.First<SrVL>(Pci9).Color);
            }
            Irba.RadialGradient brush = new Irba.RadialGradient(new srxh[3]
            {
                transform * yciE,
                transform * Ccie,
                transform * Gci1
            });
            brush.GnNm(Hcin(Pci9));
            return brush;
        }

        /// <summary>
        /// Produces a stop list confined to 0..1: stops are split by offset into below, above and
        /// within, the within stops are keyed on gnNW via u2Et, and the colours at 0 and 1 are
        /// blended from the outside stops chosen next.
        /// </summary>
        public static List<SrVL> Hcin(IEnumerable<SrVL> stops)
        {
            List<SrVL> below = new List<SrVL>();
            List<SrVL> above = new List<SrVL>();
            List<SrVL> within = new List<SrVL>();
            foreach (SrVL stop in stops)
            {
                if (stop.gnNW() < 0.0)
                {
                    below.Add(stop);
                }
                else if (stop.gnNW() > 1.0)
                {
                    above.Add(stop);
                }
                else
                {
                    within.Add(stop);
                }
            }
            within = FHt.jHD.c2ed<SrVL>(FHt.jHD.u2Et<SrVL, double>(within, item => item.gnNW()));
            SrVL closestBelow = null;
            SrVL closestAbove = null;
            SrVL first;
            SrVL last;
            // closestBelow is the first below stop whose offset is within 1e-5 of the value z21u
            // returns over the below offsets; closestAbove is picked the same way using A21n.
            if (FHt.jHD.F2en<SrVL>(below))
            {
                double closestValue = FHt.jHD.z21u<SrVL, double>(below, item => item.gnNW());
                closestBelow = FHt.jHD.First<SrVL>(below, new VHP<SrVL, bool>(item => MathExtensions.IsClose(item.gnNW(), closestValue, 1E-05)));
            }
            if (FHt.jHD.F2en<SrVL>(above))
            {
                double closestValue = FHt.jHD.A21n<SrVL, double>(above, item => item.gnNW());
                closestAbove = FHt.jHD.First<SrVL>(above, new VHP<SrVL, bool>(item => MathExtensions.IsClose(item.gnNW(), closestValue, 1E-05)));
            }
            // With no inside stops, the above stop stands in for first and the below stop for
            // last, so both end colours still come from a blend of the two sides.
            if (FHt.jHD.F2en<SrVL>(within))
            {
                first = FHt.jHD.First<SrVL>(within);
                last = FHt.jHD.Last<SrVL>(within);
            }
            else
            {
                first = closestAbove;
                last = closestBelow;
            }
            // Without a below stop the start colour is the first colour; without a first stop it
            // is the below colour; otherwise unQJ blends using firstOffset / (firstOffset -
            // belowOffset), so below -0.5 and first 0.5 give 0.5, and offsets within 1e-5 of each
            // other use 0.5 to avoid dividing by zero.
            WrKo startColor;
            if (closestBelow == null)
            {
                startColor = first.Color;
            }
            else if (first == null)
            {
                startColor = closestBelow.Color;
            }
            else
            {
                double belowOffset = closestBelow.gnNW();
                double firstOffset = first.gnNW();
                double startRatio;
                if (!MathExtensions.IsClose(belowOffset, firstOffset, 1E-05))
                {
                    startRatio = firstOffset / (firstOffset - belowOffset);
                }
                else
                {
                    startRatio = 0.5;
                }
                startColor = first.Color.unQJ(closestBelow.Color, startRatio);
            }
            // Mirrors the start case with ratio (aboveOffset - 1) / (aboveOffset - lastOffset), so
            // last 0.8 and above 1.2 give 0.2 / 0.4 = 0.5.
            WrKo endColor;
            if (last == null)
            {
                endColor = closestAbove.Color;
            }
            else if (closestAbove == null)
            {
                endColor = last.Color;
            }
            else
            {
                double lastOffset = last.gnNW();
                double aboveOffset = closestAbove.gnNW();
                double endRatio;
                if (!MathExtensions.IsClose(lastOffset, aboveOffset, 1E-05))
                {
                    endRatio = (aboveOffset - 1.0) / (aboveOffset - lastOffset);
                }
                else
                {
                    endRatio = 0.5;
                }
                endColor = closestAbove.Color.unQJ(last.Color, endRatio);
            }
            // count is the inside count taken before any insertion; offset 0 always gets one
            // start-colour stop, plus a second one when there were no inside stops or the first
            // inside colour differs, and offset 1 gets end-colour stops by the same rule.
            int count = within.Count;
            if (count == 0 || FHt.jHD.First<SrVL>(within).Color != startColor)
            {
                within.Insert(0, new SrVL(0.0, startColor));
            }
            within.Insert(0, new SrVL(0.0, startColor));
            if (count == 0 || FHt.jHD.Last<SrVL>(within).Color != endColor)
            {
                within.Add(new SrVL(1.0, endColor));
            }
            within.Add(new SrVL(1.0, endColor));
            return within;
        }

        internal override void DFWx(LU5 transform)
        {
            // Moves the centre, secondPoint and both handles by the same transform.
            yciE = transform * yciE;
            secondPoint = transform * secondPoint;
            Ccie = transform * Ccie;
            Gci1 = transform * Gci1;
        }

        internal static MrSP ycic(List<XElement> elements)
        {
            // The centre defaults to (0.5, 0.5), secondPoint defaults to the centre and the mark
            // width to 0.5; vcik runs before the handles are placed one mark width along X and
            // along Y from the centre.
            double markWidth = Cci6(elements, fraD.xraI.qESJ(270480), 0.5);
            XAttribute attribute = rciJ(fraD.xraI.qESJ(537718), elements);
            double x = Cci6(elements, fraD.xraI.qESJ(271502), 0.5);
            double y = Cci6(elements, fraD.xraI.qESJ(271510), 0.5);
            double x2 = Cci6(elements, fraD.xraI.qESJ(537748), x);
            double y2 = Cci6(elements, fraD.xraI.qESJ(537756), y);
            MrSP result = new MrSP
            {
                secondPoint = new srxh(x2, y2),
                yciE = new srxh(x, y)
            };
            vcik(elements, result);
            result.Ccie = new srxh(result.yciE.X + markWidth, result.yciE.Y);
            result.Gci1 = new srxh(result.yciE.X, result.yciE.Y + markWidth);
            // lcis is set only when the attribute exists, and it is true exactly when the value
            // equals the fixed text IFWV writes; otherwise whatever vcik left stays.
            if (attribute != null)
            {
                result.lcis = erSr.BrSy.bcRq(attribute, "").Equals(fraD.xraI.qESJ(537764));
            }
            return result;
        }

        internal static MrSP nciI(object source)
        {
            MrSP mrSP = new MrSP();
            // source is cast to brKQ for the centre, first handle and stops and to RadialGradient
            // for the third handle, so it must be both; secondPoint stays TcjZ.
            mrSP.yciE = ((brKQ)source).Center();
            mrSP.Ccie = ((brKQ)source).fnUP();
            mrSP.Gci1 = ((RadialGradient)source).GetThirdHandle();
            mrSP.lcis = false;
            mrSP.Pci9.AddRange(((brKQ)source).OnUa());
            return mrSP;
        }

        internal override Dictionary<string, string> IFWV(bool flag, out XElement element)
        {
            element = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(285380));
            // GetPrincipalAxes reduces the handle vectors, taken relative to the centre, to two
            // axes; the shorter length is divided by the longer, and the longer becomes the mark
            // width, so lengths 2 and 4 give scaleX 0.5, scaleY 1 and a mark width of 4.
            srxh horizontal = Ccie - yciE;
            srxh vertical = Gci1 - yciE;
            srxh axisX;
            srxh axisY;
            RadialGradient.GetPrincipalAxes(horizontal, vertical, out axisX, out axisY);
            double lengthX = axisX.VcjF();
            double lengthY = axisY.VcjF();
            double scaleX;
            double scaleY;
            double markWidth;
            if (lengthX < lengthY)
            {
                scaleX = lengthX / lengthY;
                scaleY = 1.0;
                markWidth = lengthY;
            }
            else
            {
                scaleY = lengthY / lengthX;
                scaleX = 1.0;
                markWidth = lengthX;
            }
            // The scale matrix holds the centre in its A2Ie and q2Il entries and is multiplied by
            // b2c0 of the negated centre, so the scaling is taken about yciE.
            LU5 scale = default(LU5);
            scale.L2Ij(scaleX);
            scale.U2IO(0.0);
            scale.e2Iq(0.0);
            scale.W2Ic(scaleY);
            scale.A2Ie(yciE.X);
            scale.q2Il(yciE.Y);
            LU5 scaleAroundCenter = scale * LU5.b2c0(-yciE.X, -yciE.Y);
            double length = axisX.VcjF();
            // Gcj4 receives the centre and the unit Y and X components of axisX.
            LU5 rotation = srxh.Gcj4(yciE, axisX.Y / length, axisX.X / length);
            SvgImport.Transforms.Transform.AssignCoordinates(element, yciE, fraD.xraI.qESJ(271502), fraD.xraI.qESJ(271510));
            MrnF.Trn1.CcuS(element, fraD.xraI.qESJ(270480), markWidth);
            // The written matrix is the rotation times the centred scale, stored through
            // FormatMatrix next to the centre and mark width that ycic reads back.
            MrnF.Trn1.LcuJ(element, fraD.xraI.qESJ(537796), SvgImport.MatrixTransforms.MatrixTransform.FormatMatrix(rotation * scaleAroundCenter));
            MrnF.Trn1.LcuJ(element, fraD.xraI.qESJ(537718), fraD.xraI.qESJ(537764));
            return kciA(flag, element, fraD.xraI.qESJ(537834));
        }

        /// <summary>
        /// current is a static slot; EiY0 reports whether it is null and TiY5 returns it unchanged.
        /// </summary>
        internal static bool EiY0()
        {
            return current == null;
        }

        internal static MrSP TiY5()
        {
            return current;
        }
    }
}
