/*
 * Builds the outline of a rectangle whose top-right corner is cut off by a diagonal fold, using
 * coordinates normalized to the shape's bounds. Init sizes the fold from Mcgv(). NFWU then
 * converts absolute insets into fractions of the width and height. It uses jcY8 for the
 * five-corner outline, the optional inner line and the fill, and DcYC for the three-point flap
 * line stored in Tcqe. Init must run before NFWU, because both point builders read the fold size
 * it stores.
 */
using System.Collections.Generic;
using yrx9;
using KU1 = global::MathUtilities.MathExtensions;

namespace crxw
{
    internal class urxW : wrxR
    {
        protected override void Init(OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> a, Quaratia.Platform.Shape b, DrxM.prxs c, double d, Quaratia.Platform.BoxModel e, double f, bool g, lrnn.xrnx i)
        {
            base.Init(a, b, c, d, e, f, g, i);
            foldWidth = wrxR.VcgI(Mcgv(), 0.2);
            foldHeight = wrxR.ucgE(Mcgv(), 0.2);
        }

        public override void NFWU()
        {
            // Absolute offsets are divided by the bounds size so they match the unit-square scale;
            // for example, an inset of 2 on a width of 100 becomes 0.02.
            double outlineInsetX = Ccql / Mcgv().Width;
            double outlineInsetY = Ccql / Mcgv().Height;
            ocqE.Add(Nc2H(jcY8(foldWidth, foldHeight, outlineInsetX, outlineInsetY)));
            rcqc.AddRange(FHt.jHD.Select(ocqE, strokeRun => FHt.jHD.c2ed(FHt.jHD.Select(strokeRun, (vrx0.CrxQ segment) => segment.xFQx()))));

            if (SFWs())
            {
                double innerInsetX = zcqi / Mcgv().Width;
                double innerInsetY = zcqi / Mcgv().Height;
                rcqc.Add(FHt.jHD.c2ed(FHt.jHD.Select(Nc2H(FHt.jHD.c2ed<irxv.srxh>(wrxR.oc2o(jcY8(foldWidth, foldHeight, innerInsetX, innerInsetY)))), (vrx0.CrxQ segment) => segment.xFQx())));
            }

            // Only half the border width is used as the inset here, unlike the full offsets used
            // for the other outlines.
            double borderInsetX = 0.5 * BorderWidth / Mcgv().Width;
            double borderInsetY = 0.5 * BorderWidth / Mcgv().Height;
            Tcqe = FHt.jHD.B2eT<List<vrx0.CrxQ>>(Oc2L(DcYC(foldWidth, foldHeight, borderInsetX, borderInsetY)));

            PcqI = FHt.jHD.c2ed(FHt.jHD.Select(Tcqe, strokeRun => FHt.jHD.c2ed(FHt.jHD.Select(strokeRun, (vrx0.CrxQ segment) => segment.xFQx()))));

            double fillInsetX = fcqR / Mcgv().Width;
            double fillInsetY = fcqR / Mcgv().Height;
            if (PcqS)
            {
                Rc2V(Nc2H(FHt.jHD.c2ed<irxv.srxh>(wrxR.oc2o(jcY8(foldWidth, foldHeight, fillInsetX, fillInsetY)))));
            }
        }

        /// <summary>
        /// With a fold of 0.2 and zero inset, this returns (0.8,0), (0.8,0.2) and (1,0.2): down
        /// from the top edge, then across to the right edge.
        /// </summary>
        internal static List<irxv.srxh> DcYC(double foldWidth, double foldHeight, double insetX, double insetY)
        {
            List<irxv.srxh> points;
            (points = new List<irxv.srxh>()).Add(new irxv.srxh(1.0 - foldWidth - insetX, 0.0));
            points.Add(new irxv.srxh(1.0 - foldWidth - insetX, foldHeight + insetY));
            points.Add(new irxv.srxh(1.0, foldHeight + insetY));
            return points;
        }
        internal static List<irxv.srxh> jcY8(double foldWidth, double foldHeight, double insetX, double insetY)
        {
            // The fold edge runs from (1, foldHeight) on the right side to (1 - foldWidth, 0) on
            // the top side.
            BrxG.Trxq fold = new BrxG.Trxq(new irxv.srxh(1.0, foldHeight), new irxv.srxh(1.0 - foldWidth, 0.0));
            // When insetX is within 1E-05 of zero, the uninset polygon is returned and no
            // offsetting is computed.
            if (KU1.IsZero(insetX, 1E-05))
            {
                List<irxv.srxh> corners;
                (corners = new List<irxv.srxh>()).Add(new irxv.srxh(0.0, 1.0));
                corners.Add(new irxv.srxh(1.0, 1.0));
                corners.Add(fold.ucO7);
                corners.Add(fold.UcOj);
                corners.Add(new irxv.srxh(0.0, 0.0));
                return corners;
            }
            double right = 1.0 - insetX;
            double bottom = 1.0 - insetY;
            // The fold edge is offset by the insets, and dcgG and Jcg7 receive its new endpoints
            // with insetY and right; their results become the x of the top corner and the y of the
            // right corner.
            wrxR.bcgj(fold, insetX, insetY, out var foldStart, out var foldEnd, false);
            double topX = wrxR.dcgG(foldStart, foldEnd, insetY);
            double rightY = wrxR.Jcg7(foldStart, foldEnd, right);
            List<irxv.srxh> points;
            (points = new List<irxv.srxh>()).Add(new irxv.srxh(insetX, bottom));
            points.Add(new irxv.srxh(right, bottom));
            points.Add(new irxv.srxh(right, rightY));
            points.Add(new irxv.srxh(topX, insetY));
            points.Add(new irxv.srxh(insetX, insetY));
            return points;
        }

        /// <summary>
        /// Fold size in normalized units, set in Init and passed to every point-builder call in
        /// NFWU.
        /// </summary>
        private double foldWidth;
        private double foldHeight;
    }
}
