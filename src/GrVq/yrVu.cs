/*
 * A LrVH subclass whose constructors pass their arguments to the base: stroke settings with a
 * geometry, a center and size with optional angle and fill, a center with a radius, or a radius
 * alone. Its tFQQ override starts from the ErKC.snD3 point set and maps each point through the
 * matrix taken from the given geometry.
 */
using Quaratia.Platform.Drawing;
using DrxM;
using FHt;
using fraD;
using irxv;
using LrK2;
using MrSQ;
using NU7;
using prKE;
using rrV6;
using System.Collections.Generic;
using System.Globalization;
using xrnm;

namespace GrVq
{
    public class yrVu : LrVH
    {
        public yrVu(prxs geometry, double lineWidth, brSm lineColor, double[] lineDashPattern, brSm lineDashColor, FillRuleSvg fillRule) : base(geometry, lineWidth, lineColor, lineDashPattern, lineDashColor, fillRule)
        {
        }

        /// <summary>
        /// The angle defaults to NaN, and the fill rule is always passed as Unspecified.
        /// </summary>
        public yrVu(srxh center, wrnp size, double angle = double.NaN, brSm fillColor = null, double[] outlineDashPattern = null, brSm outlineDashColor = null) : base(center, size, angle, fillColor, outlineDashPattern, outlineDashColor, FillRuleSvg.Unspecified)
        {
        }

        public yrVu(srxh center, double radius) : base(center, radius)
        {
        }

        public yrVu(double radius) : base(radius)
        {
        }

        public override string ToString()
        {
            // Formats with the invariant culture, so the text does not vary with the current
            // locale.
            return string.Format(CultureInfo.InvariantCulture, xraI.qESJ(442692), this.Geometry);
        }

        protected override IEnumerable<frKT> tFQQ(prxs geometry)
        {
            // The matrix is computed once and captured by the lambda, so every point reuses the
            // same transform.
            LU5 matrix = geometry.qFWI();
            return jHD.Select<frKT, frKT>(frKT.anU3(ErKC.snD3), (frKT axBezierPoint) => axBezierPoint.hnUu((srxh point) => matrix * point));
        }
    }
}
