/*
 * Builds a shape from path-adjuster lists held in protected fields, paired with bounds that Init
 * picks from defaultBoxColors and eAzo. Init sets fillBounds, borderBounds and cornerRadius. TFc3
 * reads these together with fillPath, outlinePath, borderPath and strokePaths, and fills dApg,
 * yAz3, aAzE and IAzw.
 */
using System.Collections.Generic;

namespace Quaratia.Stencils.Shapes
{
    internal class PawnShape : CA2X.YA2W
    {
        protected override void Init(SVST.kVS9<gAg0.QAge> geometries, Quaratia.Platform.Shape shapeData, global::Geometry.Rect vectorSize, double strokeMiterLimit, Quaratia.Platform.BoxModel defaultBoxColors, double scale, bool dropShadow, NMgO.IMgU fill)
        {
            base.Init(geometries, shapeData, vectorSize, strokeMiterLimit, defaultBoxColors, scale, dropShadow, fill);
            // flag is true when eAzo is within 1E-05 of zero; in that case borderBounds is yAzV()
            // itself rather than yAzV() reduced by eAzo. Only this first branch assigns
            // borderBounds.
            bool flag = global::Utilities.Numerics.NumericExtensions.IsNear(this.eAzo, 0.0, 1E-05);
            if (global::Quaratia.Platform.PlatformEnumExtensions.y1RF(defaultBoxColors) || flag)
            {
                this.fillBounds = this.yAzV().oFc9(this.EAzh);
                NA5v.GA5f bounds;
                if (!flag)
                {
                    bounds = this.yAzV().oFc9(this.eAzo);
                }
                else
                {
                    bounds = (NA5v.GA5f)this.yAzV();
                }
                this.borderBounds = bounds;
            }
            else if (global::Quaratia.Platform.PlatformEnumExtensions.c1Rs(defaultBoxColors))
            {
                // When c1Rs holds, the fill bounds are the unreduced yAzV(), and EAzI receives
                // yAzV() plus half of BorderWidth.
                this.fillBounds = (NA5v.GA5f)this.yAzV();
                this.EAzI(this.yAzV() + this.BorderWidth * 0.5);
            }
            this.cornerRadius = PawnShape.GetCornerRadius(this.yAzV());
        }

        public override void TFc3()
        {
            if (this.XAzv)
            {
                this.dApg(CA2X.YA2W.HA2D(this.fillPath, this.fillBounds.VFcL(), false));
            }
            this.yAz3.Add(CA2X.YA2W.cA22(this.TAzf, this.outlinePath));
            if (this.aFcB())
            {
                // borderBounds is read only when aFcB() holds.
                this.yAz3.Add(CA2X.YA2W.cA22(this.borderBounds.VFcL(), this.borderPath));
            }
            this.aAzE.Add(eVaz.mVap.lVD1<iA8Z.nA8X>(CA2X.YA2W.HA2D(this.outlinePath, this.TAzf, false)));
            this.IAzw = eVaz.mVap.lVD1<List<iA8Z.nA8X>>(eVaz.mVap.Select<List<zAia.PathAdjuster>, List<iA8Z.nA8X>>(this.strokePaths, path => eVaz.mVap.lVD1<iA8Z.nA8X>(CA2X.YA2W.HA2D(path, this.TAzf, false))));
        }

        internal static double GetCornerRadius(object size)
        {
            // The radius is a tenth of the shorter side, capped at 5: a 30 by 80 size gives 3, and
            // a 100 by 200 size gives 5. The argument must be an NA5v.GA5f, or the cast throws.
            double num = System.Math.Min(((NA5v.GA5f)size).Width, ((NA5v.GA5f)size).Height);
            return System.Math.Min(5.0, num * 0.1);
        }

        public PawnShape()
        {
            dLvA.DLvO.MTTr();
        }

        protected double cornerRadius;

        protected NA5v.GA5f fillBounds;

        protected NA5v.GA5f borderBounds;

        protected List<zAia.PathAdjuster> fillPath;

        protected List<zAia.PathAdjuster> outlinePath;

        protected IEnumerable<zAia.PathAdjuster> borderPath;

        protected IEnumerable<List<zAia.PathAdjuster>> strokePaths;
    }
}
