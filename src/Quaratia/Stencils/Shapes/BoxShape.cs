/*
 * Builds a box as unit-square point lists: a five-point outline whose corner near (1, 0) gives way
 * to two points set by depthX and depthY, plus a three-point front edge. Init computes those two
 * sizes once, and TFc3 passes them to the static GetOutline and GetFrontEdges. Before each call,
 * TFc3 turns iAzm, eAzo, EAzh or half of BorderWidth into separate x and y fractions of the size
 * from yAzV(). TFc3 fills aAzE and yAz3, then IAzw and wAzG, and adds a border run only when
 * aFcB() holds and a fill only when XAzv is set.
 */
using System.Collections.Generic;

namespace Quaratia.Stencils.Shapes
{
    internal class BoxShape : CA2X.YA2W
    {
        protected override void Init(SVST.kVS9<gAg0.QAge> geometries, Quaratia.Platform.Shape shapeData, global::Geometry.Rect vectorSize, double strokeMiterLimit, Quaratia.Platform.BoxModel defaultBoxColors, double scale, bool dropShadow, NMgO.IMgU fill)
        {
            base.Init(geometries, shapeData, vectorSize, strokeMiterLimit, defaultBoxColors, scale, dropShadow, fill);
            // Both values are reused as the first two arguments of every GetOutline and
            // GetFrontEdges call in TFc3, so the outline and the front edges share the same corner
            // sizes.
            this.depthX = CA2X.YA2W.EApG(this.yAzV(), 0.2);
            this.depthY = CA2X.YA2W.cApE(this.yAzV(), 0.2);
        }

        public override void TFc3()
        {
            // The x and y fractions differ when the size is not square: iAzm 2 on a 100 by 50 size
            // gives 0.02 and 0.04.
            double num = this.iAzm / this.yAzV().Width;
            double num2 = this.iAzm / this.yAzV().Height;
            this.aAzE.Add(this.VApr(BoxShape.GetOutline(this.depthX, this.depthY, num, num2)));
            // This reads aAzE, so the outline run has to be added first; the segments of each run
            // go through cFNd into yAz3.
            this.yAz3.AddRange(eVaz.mVap.Select<List<iA8Z.nA8X>, List<AAfl.ShapePath.PathSegment>>(this.aAzE, strokeRun => eVaz.mVap.lVD1<AAfl.ShapePath.PathSegment>(eVaz.mVap.Select<iA8Z.nA8X, AAfl.ShapePath.PathSegment>(strokeRun, segment => segment.cFNd()))));
            if (this.aFcB())
            {
                double num3 = this.eAzo / this.yAzV().Width;
                double num4 = this.eAzo / this.yAzV().Height;
                // This is the same outline inset by eAzo instead of iAzm, passed through bA26
                // before it becomes a run.
                List<iA8Z.nA8X> borderRun = this.VApr(eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(CA2X.YA2W.bA26(BoxShape.GetOutline(this.depthX, this.depthY, num3, num4))));
                this.yAz3.Add(eVaz.mVap.lVD1<AAfl.ShapePath.PathSegment>(eVaz.mVap.Select<iA8Z.nA8X, AAfl.ShapePath.PathSegment>(borderRun, segment => segment.cFNd())));
            }
            double num5 = 0.5 * this.BorderWidth / this.yAzV().Width;
            double num6 = 0.5 * this.BorderWidth / this.yAzV().Height;
            this.IAzw = eVaz.mVap.yVDZ<List<iA8Z.nA8X>>(this.QA2C(BoxShape.GetFrontEdges(this.depthX, this.depthY, num5, num6)));
            // This is derived from IAzw, so IAzw has to be assigned first.
            this.wAzG = eVaz.mVap.lVD1<List<AAfl.ShapePath.PathSegment>>(eVaz.mVap.Select<List<iA8Z.nA8X>, List<AAfl.ShapePath.PathSegment>>(this.IAzw, strokeRun => eVaz.mVap.lVD1<AAfl.ShapePath.PathSegment>(eVaz.mVap.Select<iA8Z.nA8X, AAfl.ShapePath.PathSegment>(strokeRun, segment => segment.cFNd()))));
            double num7 = this.EAzh / this.yAzV().Width;
            double num8 = this.EAzh / this.yAzV().Height;
            if (this.XAzv)
            {
                this.dApg(this.VApr(eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(CA2X.YA2W.bA26(BoxShape.GetOutline(this.depthX, this.depthY, num7, num8)))));
            }
        }

        /// <summary>
        /// The three points are (1 - thickness - faceThickness, 0), the same x at y = border +
        /// borderThickness, and x = 1 at that y. For example, thickness 0.2, border 0.2,
        /// faceThickness 0.01 and borderThickness 0.02 give (0.79, 0), (0.79, 0.22) and (1, 0.22).
        /// </summary>
        internal static List<global::Quaratia.Geometry.Vector2D> GetFrontEdges(double thickness, double border, double faceThickness, double borderThickness)
        {
            List<global::Quaratia.Geometry.Vector2D> list = new List<global::Quaratia.Geometry.Vector2D>();
            list.Add(new global::Quaratia.Geometry.Vector2D(1.0 - thickness - faceThickness, 0.0));
            list.Add(new global::Quaratia.Geometry.Vector2D(1.0 - thickness - faceThickness, border + borderThickness));
            list.Add(new global::Quaratia.Geometry.Vector2D(1.0, border + borderThickness));
            return list;
        }

        internal static List<global::Quaratia.Geometry.Vector2D> GetOutline(double thickness, double border, double faceThickness, double borderThickness)
        {
            hAJm.XAJd pair = new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(1.0, border), new global::Quaratia.Geometry.Vector2D(1.0 - thickness, 0.0));
            // When faceThickness is within 1E-05 of zero, the whole unit square is returned, with
            // the pair's two points between (1, 1) and (0, 0) and no (1, 0) point; borderThickness
            // is not used in this branch.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(faceThickness, 1E-05))
            {
                return new List<global::Quaratia.Geometry.Vector2D>
                {
                    new global::Quaratia.Geometry.Vector2D(0.0, 1.0),
                    new global::Quaratia.Geometry.Vector2D(1.0, 1.0),
                    pair.mAJg,
                    pair.SAJr,
                    new global::Quaratia.Geometry.Vector2D(0.0, 0.0)
                };
            }
            // Otherwise the square is inset by faceThickness on x and borderThickness on y, so
            // 0.02 and 0.04 give (0.02, 0.96), (0.98, 0.96) and (0.02, 0.04). num3 and num4 come
            // from the start and end that PAps derives from the pair, and they place the remaining
            // two points.
            double num = 1.0 - faceThickness;
            double num2 = 1.0 - borderThickness;
            global::Quaratia.Geometry.Vector2D start;
            global::Quaratia.Geometry.Vector2D end;
            CA2X.YA2W.PAps(pair, faceThickness, borderThickness, out start, out end, false);
            double num3 = CA2X.YA2W.HApH(start, end, borderThickness);
            double num4 = CA2X.YA2W.mAp9(start, end, num);
            return new List<global::Quaratia.Geometry.Vector2D>
            {
                new global::Quaratia.Geometry.Vector2D(faceThickness, num2),
                new global::Quaratia.Geometry.Vector2D(num, num2),
                new global::Quaratia.Geometry.Vector2D(num, num4),
                new global::Quaratia.Geometry.Vector2D(num3, borderThickness),
                new global::Quaratia.Geometry.Vector2D(faceThickness, borderThickness)
            };
        }

        public BoxShape()
        {
            dLvA.DLvO.MTTr();
        }

        private double depthX;

        private double depthY;
    }
}
