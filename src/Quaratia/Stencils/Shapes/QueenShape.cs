/*
 * Builds a face-like shape from the point template CAed.aAet.gA00 and four straight frame lines,
 * all in unit-square coordinates. Init stores faceWidth and chinHeight. TFc3 maps the lines from
 * GetFrameLines through QA2C into IAzw and derives wAzG from them. It then fits the template
 * through GetFaceOutline at three insets: EAzh for the fill, iAzm for the outline and first stroke
 * run, and eAzo for an optional border. In each case the points are transformed by wAzQ.
 */
using System.Collections.Generic;

namespace Quaratia.Stencils.Shapes
{
    internal class QueenShape : CA2X.YA2W
    {
        protected override void Init(SVST.kVS9<gAg0.QAge> geometries, Quaratia.Platform.Shape shapeData, global::Geometry.Rect vectorSize, double strokeMiterLimit, Quaratia.Platform.BoxModel defaultBoxColors, double scale, bool dropShadow, NMgO.IMgU fill)
        {
            base.Init(geometries, shapeData, vectorSize, strokeMiterLimit, defaultBoxColors, scale, dropShadow, fill);
            // These two sizes come from the vectorSize argument, not from yAzV().
            this.faceWidth = CA2X.YA2W.EApG(vectorSize, 0.2);
            this.chinHeight = CA2X.YA2W.cApE(vectorSize, 0.2);
        }

        public override void TFc3()
        {
            // chinHeight is passed as the borderWidth argument of GetFrameLines, so every
            // frame-line offset scales with chinHeight.
            this.IAzw = eVaz.mVap.lVD1<List<iA8Z.nA8X>>(eVaz.mVap.Select<List<global::Quaratia.Geometry.Vector2D>, List<iA8Z.nA8X>>(QueenShape.GetFrameLines(this.faceWidth, this.chinHeight), new LVaf.gVah<List<global::Quaratia.Geometry.Vector2D>, List<iA8Z.nA8X>>(this.QA2C)));
            this.wAzG = CA2X.YA2W.jA2R(this.IAzw, this.BorderWidth);
            if (this.XAzv)
            {
                this.dApg(CA2X.YA2W.UA28(this.wAzQ, this.GetFaceOutline(this.EAzh)));
            }
            List<global::Quaratia.Geometry.Vector2D> innerOutline = this.GetFaceOutline(this.iAzm);
            this.yAz3.Add(CA2X.YA2W.hA2P(this.wAzQ, innerOutline));
            // The border is added only when faceWidth times the width of yAzV() exceeds eAzo. For
            // example, faceWidth 0.2 on width 50 gives 10, so an eAzo of 12 skips the border.
            if (this.aFcB() && this.faceWidth * this.yAzV().Width > this.eAzo)
            {
                this.yAz3.Add(CA2X.YA2W.hA2P(this.wAzQ, CA2X.YA2W.bA26(this.GetFaceOutline(this.eAzo))));
            }
            List<List<CAed.aAet>> strokeRuns = QMVN.oMVg.vMIO(CA2X.YA2W.FApd(innerOutline));
            // Only the first run from vMIO is used, so it must return at least one run; each point
            // in that run is multiplied by wAzQ.
            this.aAzE.Add(eVaz.mVap.lVD1<iA8Z.nA8X>(eVaz.mVap.Select<CAed.aAet, iA8Z.nA8X>(strokeRuns[0], segment => segment.CFNi(p => this.wAzQ * p))));
        }

        private List<global::Quaratia.Geometry.Vector2D> GetFaceOutline(double borderSize)
        {
            // The horizontal span is 0.5 ± faceWidth, and the vertical span runs from topOfHead to
            // chin. A nonzero borderSize adds borderSize/height to topOfHead, takes the same
            // amount off chin, and narrows both sides by borderSize/width. For example, faceWidth
            // 0.2, chinHeight 0.2 and borderSize 2 on a 100 by 50 size give topOfHead 0.04, chin
            // 0.36 and x from 0.32 to 0.68.
            double halfFace = this.faceWidth;
            double chin = this.chinHeight * 2.0;
            double topOfHead = 0.0;
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(borderSize, 1E-05))
            {
                double num = borderSize / this.yAzV().Height;
                double num2 = borderSize / this.yAzV().Width;
                topOfHead = num;
                chin -= num;
                halfFace -= num2;
            }
            return eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(eVaz.mVap.Select<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(CAed.aAet.gA00, x => CA2X.YA2W.BApv(x, topOfHead, chin, 0.5 - halfFace, 0.5 + halfFace)));
        }

        internal static IEnumerable<List<global::Quaratia.Geometry.Vector2D>> GetFrameLines(double faceWidth, double borderWidth)
        {
            // The crown runs across the full width at y = 3 × borderWidth, and farHead runs along
            // x = 0.5 from 2 × borderWidth to num4. The two other lines join y = 1 at x =
            // faceWidth/2 and x = 1 - faceWidth/2 to (0.5, num4).
            double num = borderWidth * 2.0;
            double num2 = borderWidth * 3.0;
            double num3 = faceWidth / 2.0;

            List<global::Quaratia.Geometry.Vector2D> crown = new List<global::Quaratia.Geometry.Vector2D>
            {
                new global::Quaratia.Geometry.Vector2D(0.0, num2),
                new global::Quaratia.Geometry.Vector2D(1.0, num2)
            };

            // num4 is never below 4 × borderWidth: borderWidth 0.1 gives max(0.4, 0.75) = 0.75,
            // and borderWidth 0.2 gives max(0.8, 0.5) = 0.8.
            double num4 = System.Math.Max(borderWidth * 4.0, 1.0 - borderWidth * 2.5);
            List<global::Quaratia.Geometry.Vector2D> farHead = new List<global::Quaratia.Geometry.Vector2D>
            {
                new global::Quaratia.Geometry.Vector2D(0.5, num),
                new global::Quaratia.Geometry.Vector2D(0.5, num4)
            };

            List<global::Quaratia.Geometry.Vector2D> leftHead = new List<global::Quaratia.Geometry.Vector2D>
            {
                new global::Quaratia.Geometry.Vector2D(num3, 1.0),
                new global::Quaratia.Geometry.Vector2D(0.5, num4)
            };

            List<global::Quaratia.Geometry.Vector2D> rightHead = new List<global::Quaratia.Geometry.Vector2D>
            {
                new global::Quaratia.Geometry.Vector2D(0.5, num4),
                new global::Quaratia.Geometry.Vector2D(1.0 - num3, 1.0)
            };

            return new List<List<global::Quaratia.Geometry.Vector2D>>
            {
                crown,
                farHead,
                leftHead,
                rightHead
            };
        }

        public QueenShape()
        {
            dLvA.DLvO.MTTr();
        }

        private double faceWidth;

        private double chinHeight;
    }
}
