/*
 * Models a gradient by a center cMMg, two axis end points GMMN and IMMc, and a focus point, all
 * NaN until EMMx reads them from XML attributes or FMMr copies them from a shape brush. wFct turns
 * the stops in EMMw into a brush. Zero or one stop gives a solid QMc4; otherwise it builds an lAkW
 * over the three points mapped through the context matrix, with stops normalised by zMAz so that
 * offsets outside 0–1 fold into the colors at 0 and 1. EFcd moves the points by a matrix, and sFcm
 * writes them back as an element whose radius and transform encode the two axes.
 */
using kMAn;
using gAlY;
using dAPE = global::Quaratia.Geometry.Vector2D;
using iAkX;
using kVK3 = global::Geometry.Matrix;
using KMPHD;
using oMPPO;
using oMPPS;
using SvgImport.Transforms;
using yMP3T;
using lLQ0;
using Quaratia.Import;
using KABK;
using AAl4;
using oMPPB;
using System.Xml.Linq;
using System.Collections.Generic;
using SvgElements;
using oM1j;
using System;
using QMc4 = global::QuaratiaRP.QMc4;
using iMNNK;
using iMNNn;
using iMNNu;
using AVnL;
using BMMT;
using vMAp;
using lMAz;
using XAl4;
using VAlB;
using wAlq;
using RMP0E;
using EMPkx;
using VMPo4;
using PMP38;
using JMPKm;
using KMPKc;
using aWanS;
using YWada;
using eVaz;
using LVaf;
using Utilities.Numerics;
using FMNQ5;
using SMNX1;
using dLvA;

namespace vMAp
{
    public class tMA2 : yMMH
    {
        /// <summary>
        /// Center point; sFcm measures both axes from it and writes it as the element's center
        /// coordinates.
        /// </summary>
        internal dAPE cMMg;
        /// <summary>
        /// End of the first axis; EMMx places it one radius along X from the center.
        /// </summary>
        internal dAPE GMMN;

        /// <summary>
        /// End of the second axis; EMMx places it one radius along Y from the center.
        /// </summary>
        internal dAPE IMMc;
        /// <summary>
        /// Set in EMMx, with the center as its default, and kept in step by EFcd, but not read by
        /// wFct or sFcm.
        /// </summary>
        private dAPE focusPoint;

        public override qAlB wFct(NA5v.GA5f context)
        {
            // The context matrix is applied only to copies of the three points for the brush, so
            // the stored points stay untransformed.
            kVK3 mat = context.VFcL().bVKh();
            int count = EMMw.Count;
            if (count == 0)
            {
                // With no stops the brush is solid black; with one stop it is solid in that stop's
                // color and zMAz is skipped.
                return new QMc4(fABu.Black);
            }

            if (count == 1)
            {
                return new QMc4(mVap.First((IEnumerable<DAl5>)EMMw).Color);
            }

            lAkW brush = new lAkW(new dAPE[3]
            {
                mat * cMMg,
                mat * GMMN,
                mat * IMMc
            });
            brush.WAll(zMAz(EMMw));
            return brush;
        }

        /// <summary>
        /// Stops are split by offset into before 0, after 1 and inside. The inside ones are passed
        /// through mVap.vV7r keyed on offset. The closest outside stop on each side is then blended
        /// with the adjacent inside stop to give the colors at 0 and 1. Example: 0.2 red and 0.8
        /// blue with none outside yield 0 red, 0.2 red, 0.8 blue, 1 blue.
        /// </summary>
        public static List<DAl5> zMAz(IEnumerable<DAl5> stops)
        {
            List<DAl5> beforeStops = new List<DAl5>();
            List<DAl5> afterStops = new List<DAl5>();
            List<DAl5> insideStops = new List<DAl5>();
            foreach (DAl5 item in stops)
            {
                if (item.yAl2() < 0.0)
                {
                    beforeStops.Add(item);
                }
                else if (item.yAl2() > 1.0)
                {
                    afterStops.Add(item);
                }
                else
                {
                    insideStops.Add(item);
                }
            }

            insideStops = mVap.lVD1(mVap.vV7r(insideStops, (DAl5 stop) => stop.yAl2()));
            DAl5 nearestBefore = null;
            DAl5 nearestAfter = null;
            if (mVap.yV7Q(beforeStops))
            {
                double closestValue = mVap.IVC2(beforeStops, (DAl5 stop) => stop.yAl2());
                // Takes the first before-stop within 1e-05 of the offset picked by mVap.IVC2, so
                // stops sharing that offset resolve to the earliest in input order.
                nearestBefore = mVap.First((IEnumerable<DAl5>)beforeStops, (DAl5 stop) => NumericExtensions.IsNear(stop.yAl2(), closestValue, 1e-05));
            }

            if (mVap.yV7Q(afterStops))
            {
                double closestValue2 = mVap.NVCk(afterStops, (DAl5 stop) => stop.yAl2());
                nearestAfter = mVap.First((IEnumerable<DAl5>)afterStops, (DAl5 stop) => NumericExtensions.IsNear(stop.yAl2(), closestValue2, 1e-05));
            }

            DAl5 firstInside;
            DAl5 lastInside;
            if (mVap.yV7Q(insideStops))
            {
                firstInside = mVap.First((IEnumerable<DAl5>)insideStops);
                lastInside = mVap.Last((IList<DAl5>)insideStops);
            }
            else
            {
                firstInside = nearestAfter;
                lastInside = nearestBefore;
            }

            fABu color;
            if (DAl5.op_Equality(nearestBefore, null))
            {
                color = firstInside.Color;
            }
            else if (DAl5.op_Equality(firstInside, null))
            {
                color = nearestBefore.Color;
            }
            else
            {
                double beforeOffset = nearestBefore.yAl2();
                double insideOffset = firstInside.yAl2();
                // The factor is insideOffset / (insideOffset − beforeOffset), so before −0.5 and
                // inside 0.5 give 0.5. With no inside stops, before −1 and after 2 give 2/3.
                // Offsets within 1e-05 use 0.5 to avoid dividing by zero.
                double normalisedOffset = NumericExtensions.IsNear(beforeOffset, insideOffset, 1e-05) ? 0.5 : (insideOffset / (insideOffset - beforeOffset));
                color = firstInside.Color;
                color = color.hAYq(nearestBefore.Color, normalisedOffset);
            }

            fABu color2;
            if (DAl5.op_Equality(lastInside, null))
            {
                color2 = nearestAfter.Color;
            }
            else if (DAl5.op_Equality(nearestAfter, null))
            {
                color2 = lastInside.Color;
            }
            else
            {
                double insideOffset2 = lastInside.yAl2();
                double afterOffset = nearestAfter.yAl2();
                // The factor is (afterOffset − 1) / (afterOffset − insideOffset2), so inside 0.5
                // and after 1.5 give 0.5. Near-equal offsets use 0.5.
                double normalisedOffset2 = NumericExtensions.IsNear(insideOffset2, afterOffset, 1e-05) ? 0.5 : ((afterOffset - 1.0) / (afterOffset - insideOffset2));
                color2 = nearestAfter.Color;
                color2 = color2.hAYq(lastInside.Color, normalisedOffset2);
            }

            // count is taken before any insertion. A stop at 0 in color is prepended once more
            // whatever the check decides, and a stop at 1 in color2 is appended likewise, so the
            // result always starts at offset 0 and ends at 1.
            int count = insideStops.Count;
            if (count == 0 || mVap.First((IEnumerable<DAl5>)insideStops).Color != color)
            {
                insideStops.Insert(0, new DAl5(0.0, color));
            }

            insideStops.Insert(0, new DAl5(0.0, color));
            if (count == 0 || mVap.Last((IList<DAl5>)insideStops).Color != color2)
            {
                insideStops.Add(new DAl5(1.0, color2));
            }

            insideStops.Add(new DAl5(1.0, color2));
            return insideStops;
        }

        internal override void EFcd(kVK3 transform)
        {
            // Each point, the focus included, is left-multiplied by the matrix, the same order
            // wFct uses with the context matrix.
            cMMg = transform * cMMg;
            focusPoint = transform * focusPoint;
            GMMN = transform * GMMN;
            IMMc = transform * IMMc;
        }

        internal static tMA2 EMMx(List<XElement> elements)
        {
            // Radius and center coordinates default to 0.5 when absent, and each focus coordinate
            // defaults to the matching center coordinate.
            double radius = yMMH.AMM3(elements, ELQe.ULf1(277290), 0.5);
            XAttribute attribute = yMMH.HMMj(ELQe.ULf1(525598), elements);
            double centerX = yMMH.AMM3(elements, ELQe.ULf1(278312), 0.5);
            double centerY = yMMH.AMM3(elements, ELQe.ULf1(278320), 0.5);
            tMA2 gradient = new tMA2
            {
                focusPoint = new dAPE(yMMH.AMM3(elements, ELQe.ULf1(525628), centerX), yMMH.AMM3(elements, ELQe.ULf1(525636), centerY)),
                cMMg = new dAPE(centerX, centerY)
            };
            // yMMH.cMMB runs before the axis points are derived from cMMg as it then stands. With
            // the defaults, center (0.5, 0.5) and radius 0.5 give GMMN (1.0, 0.5) and IMMc (0.5,
            // 1.0).
            yMMH.cMMB(elements, gradient);
            gradient.GMMN = new dAPE(gradient.cMMg.X + radius, gradient.cMMg.Y);
            gradient.IMMc = new dAPE(gradient.cMMg.X, gradient.cMMg.Y + radius);
            if (attribute != null)
            {
                // nMMG becomes true only when the attribute text equals one specific string; any
                // other text sets false, and an absent attribute leaves it unchanged.
                gradient.nMMG = global::Quaratia.Import.QuaratiaXmlHandler.GetAttributeValue(attribute, "").Equals(ELQe.ULf1(525644));
            }

            return gradient;
        }

        internal static tMA2 FMMr(object source)
        {
            // source must work both as PAB3.ShapeBrush and as jABW.vAB0, or a cast throws
            // InvalidCastException; nMMG is always false here.
            PAB3.ShapeBrush shape = (PAB3.ShapeBrush)source;
            tMA2 gradient = new tMA2
            {
                cMMg = shape.Center(),
                GMMN = shape.SecondPoint(),
                IMMc = ((jABW.vAB0)source).SABZ(),
                nMMG = false
            };
            gradient.EMMw.AddRange(shape.GetElements());
            return gradient;
        }

        internal override Dictionary<string, string> sFcm(bool flag, out XElement element)
        {
            element = new XElement(SvgElement.SvgNamespace + ELQe.ULf1(291572));
            dAPE firstAxis = GMMN - cMMg;
            dAPE secondAxis = IMMc - cMMg;
            dAPE xAxis;
            dAPE yAxis;
            // jABW.vAB0.rABX derives the xAxis and yAxis used below from the two axes as stored.
            jABW.vAB0.rABX(firstAxis, secondAxis, out xAxis, out yAxis);
            double xLength = xAxis.Length();
            double yLength = yAxis.Length();
            double radius;
            double scaleX;
            double scaleY;
            // The longer axis becomes the radius and the shorter is expressed as a ratio: xLength
            // 4 and yLength 2 give radius 4, scaleX 1 and scaleY 0.5.
            if (xLength < yLength)
            {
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

            kVK3 scale = default(kVK3);
            scale.lVKv(scaleX);
            scale.OVK0(0.0);
            scale.jVKZ(0.0);
            scale.XVKK(scaleY);
            scale.vVKk(cMMg.X);
            scale.HVKC(cMMg.Y);
            // The scale matrix is filled with the two ratios, two zeros and the center
            // coordinates, then composed with kVK3.eVKd of the negated center.
            kVK3 item = scale * kVK3.eVKd(-cMMg.X, -cMMg.Y);
            double length = xAxis.Length();
            // The rotation is built about the center from xAxis divided by its length; a
            // zero-length xAxis makes both values NaN.
            kVK3 rotation = dAPE.CreateRotation(cMMg, xAxis.Y / length, xAxis.X / length);
            SvgTransform.WriteCoordinates(element, cMMg, ELQe.ULf1(278312), ELQe.ULf1(278320));
            fM1T.FM1S(element, ELQe.ULf1(277290), radius);
            fM1T.eM1l(element, ELQe.ULf1(525676), SvgImport.Transforms.MatrixTransform.FormatMatrix(rotation * item));
            // The attribute that EMMx turns into nMMG is always written with the value that makes
            // nMMG true, whatever nMMG holds here.
            fM1T.eM1l(element, ELQe.ULf1(525598), ELQe.ULf1(525644));
            return YMMY(flag, element, ELQe.ULf1(525714));
        }

        /// <summary>
        /// Every point starts as NaN, so geometry is usable only after EMMx, FMMr or a caller sets
        /// the fields.
        /// </summary>
        public tMA2()
        {
            DLvO.MTTr();
            cMMg = dAPE.NaN;
            GMMN = dAPE.NaN;
            IMMc = dAPE.NaN;
            focusPoint = dAPE.NaN;
        }
    }
}
