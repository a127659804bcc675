/*
 * Builds an outline for one of four shape types from a list of points normalized to the shape's
 * bounds, then passes that list to base-class path helpers. NFWU picks a point provider from the
 * shape type. Each provider calls bcqp with the bounds from Mcgv, and three of them also map every
 * point through a base-class function. BuildOutline calls the chosen provider twice: once for the
 * path appended to Tcqe and used for PcqI, and once with every point multiplied by the matrix, for
 * Rc2V. Sine, cosine and tangent of one fixed angle are computed in the static constructor and
 * shared by every bcqp call.
 */
using System;
using System.Collections.Generic;

namespace UrxL
{
    internal class Srxt : yrx9.wrxR
    {
        public Srxt()
        {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>
        /// Only shape type values 6 through 9 reach a case; any other value, including those below
        /// 6 that give a negative difference, matches nothing and builds no outline.
        /// </summary>
        public override void NFWU()
        {
            Quaratia.Platform.Shape shapeType = Type;
            switch ((int)shapeType - 6)
            {
            case 0:
                BuildOutline(bcq3, new Func<double, IEnumerable<irxv.srxh>>(GetDefaultPoints));
                break;
            case 1:
                BuildOutline(bcq3, new Func<double, IEnumerable<irxv.srxh>>(GetSecondVariantPoints));
                break;
            case 2:
                BuildOutline(bcq3, new Func<double, IEnumerable<irxv.srxh>>(GetThirdVariantPoints));
                break;
            case 3:
                BuildOutline(bcq3, new Func<double, IEnumerable<irxv.srxh>>(GetFourthVariantPoints));
                break;
            }
        }

        private void BuildOutline(NU7.LU5 matrix, Func<double, IEnumerable<irxv.srxh>> pointsProvider)
        {
            var transform = new PointTransform { Matrix = matrix };
            // When the check on fcq4 passes and the bounds width is within 1E-05 of zcqi, hcqJ is
            // set and passed to kc2v, and the method returns before any points are generated or
            // added.
            if (l50.i5Q.Cql5(fcq4))
            {
                DrxM.prxs bounds = Mcgv();
                if (global::MathUtilities.MathExtensions.IsClose(bounds.Width, zcqi, 1E-05))
                {
                    hcqJ = true;
                    kc2v(hcqJ, false);
                    return;
                }
            }
            // The provider is called with Ccql, and its points go through cc2a and fc2U before
            // being appended to Tcqe. Tcqe is added to rather than replaced, and PcqI is then
            // recomputed from all of Tcqe together with BorderWidth.
            List<prKE.frKT> list = cc2a(pointsProvider(Ccql));
            Tcqe.Add(FHt.jHD.c2ed<vrx0.CrxQ>(yrx9.wrxR.fc2U(list, false)));
            PcqI = yrx9.wrxR.wc2h(Tcqe, BorderWidth);
            // The provider is called a second time instead of reusing the first result, and each
            // point is multiplied by matrix through PointTransform.Apply.
            List<irxv.srxh> list2 = FHt.jHD.c2ed<irxv.srxh>(
                    FHt.jHD.Select<irxv.srxh, irxv.srxh>(pointsProvider(Ccql), new kHp.VHP<irxv.srxh, irxv.srxh>(transform.Apply)));
            list2.Add(irxv.srxh.TcjZ);
            list2.Add(irxv.srxh.TcjZ);
            List<vrx0.CrxQ> list3 = FHt.jHD.c2ed<vrx0.CrxQ>(
                yrx9.wrxR.fc2U(FHt.jHD.c2ed<prKE.frKT>(prKE.frKT.anU3(list2)), false));
            // The transformed list reaches Rc2V only when PcqS is true.
            if (PcqS)
            {
                Rc2V(list3);
            }
        }

        /// <summary>
        /// Returns points as fractions of the bounds, with x divided by width and y by height,
        /// always starting at (startX, 1) and ending at (right, 1). A zero width or height gives
        /// infinite or NaN ratios rather than an exception, because the arithmetic is on doubles.
        /// </summary>
        internal static IEnumerable<irxv.srxh> bcqp(object bounds, double inset, double offset = 0.0)
        {
            // Tail and arc sizes scale with height only. For example, height 50 and width 100 give
            // tailSize 5, tailWidthRatio 0.05, tailHeightRatio 0.1, arcSize 15 and arcWidthRatio
            // 0.15.
            double tailSize = (((zrxP.Erx4)bounds).Height * 0.1);
            double tailWidthRatio = (tailSize / ((zrxP.Erx4)bounds).Width);
            double tailHeightRatio = (tailSize / ((zrxP.Erx4)bounds).Height);
            // Inset is normalized per axis, so an inset of 2 on width 100 gives insetX 0.02 and
            // right 0.98.
            double insetX = (inset / ((zrxP.Erx4)bounds).Width);
            double insetY = (inset / ((zrxP.Erx4)bounds).Height);
            double right = (1.0 - insetX);
            double arcSize = (((zrxP.Erx4)bounds).Height * 0.3);
            double arcWidthRatio = (arcSize / ((zrxP.Erx4)bounds).Width);
            double baseX = (Math.Abs(((zrxP.Erx4)bounds).Height) / TanAngle);
            // The tip is in absolute units: the height divided by TanAngle, pulled back along the
            // arc by arcSize and shifted by inset. tipX and tipY are its normalized absolute
            // values.
            var tip = new irxv.srxh(baseX - arcSize * SinAngle - inset, arcSize * (1.0 - CosAngle) + inset);
            double tipX = Math.Abs(tip.X / ((zrxP.Erx4)bounds).Width);
            double tipY = Math.Abs(tip.Y / ((zrxP.Erx4)bounds).Height);
            double startX = 0.0;
            // This branch runs when the tip plus twice the inset fits inside the width; otherwise
            // the three-point list built from the right edge below is used.
            if (tip.X + inset * 2.0 < Math.Abs(((zrxP.Erx4)bounds).Width))
            {
                // A nonzero offset shifts the line from (0, 1) to the tip by offsetX and offsetY.
                // startX is read from that shifted line at y 1.0, and the tip moves to the shifted
                // end. arcWidthRatio grows by the distance tipX moved, the insets grow and the
                // tail ratios shrink by the offset.
                if (!global::MathUtilities.MathExtensions.IsZero(offset, 1E-05))
                {
                    double offsetX = (offset / ((zrxP.Erx4)bounds).Width);
                    double offsetY = (offset / ((zrxP.Erx4)bounds).Height);
                    yrx9.wrxR.bcgj(
                        new BrxG.Trxq(
                            new irxv.srxh(0.0, 1.0),
                            new irxv.srxh(tipX, tipY)),
                        offsetX,
                        offsetY,
                        out irxv.srxh lineStart,
                        out irxv.srxh lineEnd,
                        true);
                    startX = yrx9.wrxR.dcgG(lineStart, lineEnd, 1.0);
                    arcWidthRatio = (arcWidthRatio + (tipX - lineEnd.X));
                    tipX = lineEnd.X;
                    tipY = lineEnd.Y;
                    insetX = (insetX + offsetX);
                    insetY = (insetY + offsetY);
                    tailWidthRatio = (tailWidthRatio - offsetX);
                    tailHeightRatio = (tailHeightRatio - offsetY);
                    right = (1.0 - insetX);
                }
                // If the tip, arc, tail and inset all fit within the width, the longer list with
                // arc and tail points is returned. Otherwise the tip is joined straight across to
                // (right, tipY).
                if (tip.X + arcSize + tailSize + inset < Math.Abs(((zrxP.Erx4)bounds).Width))
                {
                    return new List<irxv.srxh>
                    {
                        new irxv.srxh(startX, 1.0),
                        irxv.srxh.TcjZ,
                        irxv.srxh.TcjZ,
                        new irxv.srxh(tipX, tipY),
                        new irxv.srxh(tipX * 1.1, tipY * 1.1 - 0.1),
                        new irxv.srxh((tipX + arcWidthRatio) * 0.8, insetY),
                        new irxv.srxh(tipX + arcWidthRatio, insetY),
                        irxv.srxh.TcjZ,
                        irxv.srxh.TcjZ,
                        new irxv.srxh(1.0 - tailWidthRatio - insetX, insetY),
                        new irxv.srxh(1.0 - tailWidthRatio * 0.56 - insetX, insetY),
                        new irxv.srxh(right, tailHeightRatio * 0.56 + insetY),
                        new irxv.srxh(right, tailHeightRatio + insetY),
                        irxv.srxh.TcjZ,
                        irxv.srxh.TcjZ,
                        new irxv.srxh(right, 1.0)
                    };
                }
                return new List<irxv.srxh>
                {
                    new irxv.srxh(startX, 1.0),
                    irxv.srxh.TcjZ,
                    irxv.srxh.TcjZ,
                    new irxv.srxh(tipX, tipY),
                    irxv.srxh.TcjZ,
                    irxv.srxh.TcjZ,
                    new irxv.srxh(right, tipY),
                    irxv.srxh.TcjZ,
                    irxv.srxh.TcjZ,
                    new irxv.srxh(right, 1.0)
                };
            }
            // rightHeightRatio is the rise across the full width at slope TanAngle, as a fraction
            // of height.
            double rightHeightRatio = (((zrxP.Erx4)bounds).Width * TanAngle / ((zrxP.Erx4)bounds).Height);
            if (!global::MathUtilities.MathExtensions.IsZero(offset, 1E-05))
            {
                double offsetX = (offset / ((zrxP.Erx4)bounds).Width);
                double offsetY = (offset / ((zrxP.Erx4)bounds).Height);
                yrx9.wrxR.bcgj(
                    new BrxG.Trxq(
                        new irxv.srxh(0.0, 1.0),
                        new irxv.srxh(right, 1.0 - rightHeightRatio)),
                    offsetX,
                    offsetY,
                    out irxv.srxh lineStart,
                    out irxv.srxh lineEnd,
                    true);
                startX = yrx9.wrxR.dcgG(lineStart, lineEnd, 1.0);
                right = (right - offsetX);
                // With an offset, the right edge moves in by offsetX and its y is read from the
                // shifted line at that x, so the corner stays on the shifted line.
                double rightY = yrx9.wrxR.Jcg7(lineStart, lineEnd, right);
                rightHeightRatio = (1.0 - rightY);
            }
            return new List<irxv.srxh>
            {
                new irxv.srxh(startX, 1.0),
                irxv.srxh.TcjZ,
                irxv.srxh.TcjZ,
                new irxv.srxh(right, 1.0 - rightHeightRatio),
                irxv.srxh.TcjZ,
                irxv.srxh.TcjZ,
                new irxv.srxh(right, 1.0)
            };
        }

        /// <summary>
        /// All four providers call bcqp with offset 0 and differ only in the per-point mapping:
        /// none here, then ocgR, Scgl and Rcgi.
        /// </summary>
        private IEnumerable<irxv.srxh> GetDefaultPoints(double inset)
        {
            return bcqp(Mcgv(), inset, 0.0);
        }

        private IEnumerable<irxv.srxh> GetSecondVariantPoints(double inset)
        {
            return FHt.jHD.Select<irxv.srxh, irxv.srxh>(
                bcqp(Mcgv(), inset, 0.0),
                new kHp.VHP<irxv.srxh, irxv.srxh>(yrx9.wrxR.ocgR));
        }

        private IEnumerable<irxv.srxh> GetThirdVariantPoints(double inset)
        {
            return FHt.jHD.Select<irxv.srxh, irxv.srxh>(
                bcqp(Mcgv(), inset, 0.0),
                new kHp.VHP<irxv.srxh, irxv.srxh>(yrx9.wrxR.Scgl));
        }

        private IEnumerable<irxv.srxh> GetFourthVariantPoints(double inset)
        {
            return FHt.jHD.Select<irxv.srxh, irxv.srxh>(
                bcqp(Mcgv(), inset, 0.0),
                new kHp.VHP<irxv.srxh, irxv.srxh>(yrx9.wrxR.Rcgi));
        }

        /// <summary>
        /// CifE reports whether the static instance is null, and Difm returns it as it is, null
        /// included.
        /// </summary>
        internal static bool CifE()
        {
            return instance == null;
        }

        internal static Srxt Difm()
        {
            return instance;
        }

        /// <summary>
        /// The trigonometric values of the fixed angle are computed once here and reused by every
        /// bcqp call.
        /// </summary>
        static Srxt()
        {
            Lraj.eraw.uYtZJ6();
            SinAngle = Math.Sin(0.8726646259971648);
            CosAngle = Math.Cos(0.8726646259971648);
            TanAngle = Math.Tan(0.8726646259971648);
        }

        private static readonly double SinAngle;
        private static readonly double CosAngle;
        private static readonly double TanAngle;
        private static Srxt instance;

        /// <summary>
        /// Holds the matrix captured in BuildOutline so that the delegate passed to Select
        /// multiplies every point by that same matrix.
        /// </summary>
        private sealed class PointTransform
        {
            public PointTransform()
            {
                Lraj.eraw.uYtZJ6();
            }

            internal irxv.srxh Apply(irxv.srxh point)
            {
                return Matrix * point;
            }

            public NU7.LU5 Matrix;
        }
    }
}
