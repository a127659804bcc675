/*
 * Builds two bracket-shaped stroke runs, one on each side, and a fill outline between them, all in
 * unit-square coordinates. Init turns iAzm into left, top, right and bottom fractions and sets
 * four corner points moved inward on x by EApG(vectorSize, 0.1). TFc3 puts the right bracket and
 * then the left bracket into IAzw, derives wAzG from IAzw, and passes the fill to dApg only when
 * XAzv is set.
 */
using System.Collections.Generic;

namespace Quaratia.Stencils.Shapes
{
    internal class RookShape : CA2X.YA2W
    {
        protected override void Init(SVST.kVS9<gAg0.QAge> geometries, Quaratia.Platform.Shape shapeData, global::Geometry.Rect vectorSize, double strokeMiterLimit, Quaratia.Platform.BoxModel defaultBoxColors, double scale, bool dropShadow, NMgO.IMgU fill)
        {
            base.Init(geometries, shapeData, vectorSize, strokeMiterLimit, defaultBoxColors, scale, dropShadow, fill);
            double num = CA2X.YA2W.EApG(vectorSize, 0.1);
            // Dividing by width and height gives separate x and y insets: iAzm 4 on a 200 by 100
            // size gives left 0.02, top 0.04, right 0.98 and bottom 0.96.
            this.left = this.iAzm / vectorSize.Width;
            this.top = this.iAzm / vectorSize.Height;
            this.right = 1.0 - this.left;
            this.bottom = 1.0 - this.top;
            this.topLeft = new global::Quaratia.Geometry.Vector2D(this.left + num, this.top);
            this.bottomLeft = new global::Quaratia.Geometry.Vector2D(this.left + num, this.bottom);
            this.topRight = new global::Quaratia.Geometry.Vector2D(this.right - num, this.top);
            this.bottomRight = new global::Quaratia.Geometry.Vector2D(this.right - num, this.bottom);
        }

        public override void TFc3()
        {
            // The right bracket runs from topRight out to x = right, along that edge from top to
            // bottom, and back in to bottomRight; leftSide mirrors it, starting at bottomLeft.
            List<global::Quaratia.Geometry.Vector2D> rightSide = new List<global::Quaratia.Geometry.Vector2D>
            {
                this.topRight,
                new global::Quaratia.Geometry.Vector2D(this.right, this.top),
                new global::Quaratia.Geometry.Vector2D(this.right, this.bottom),
                this.bottomRight
            };
            List<global::Quaratia.Geometry.Vector2D> leftSide = new List<global::Quaratia.Geometry.Vector2D>
            {
                this.bottomLeft,
                new global::Quaratia.Geometry.Vector2D(this.left, this.bottom),
                new global::Quaratia.Geometry.Vector2D(this.left, this.top),
                this.topLeft
            };
            this.IAzw = eVaz.mVap.yVDZ<List<iA8Z.nA8X>>(this.QA2C(rightSide));
            this.IAzw.Add(this.QA2C(leftSide));
            // wAzG is derived only after both brackets are in IAzw, so the left bracket has to be
            // appended first.
            this.wAzG = CA2X.YA2W.jA2R(this.IAzw, this.BorderWidth);
            double num3 = this.EAzh / this.yAzV().Width;
            double num = this.EAzh / this.yAzV().Height;
            double num4 = 1.0 - num3;
            double num2 = 1.0 - num;
            // The fill starts at topRight, steps out to the EAzh inset on the right, runs along
            // it, and returns to bottomRight. It then crosses to bottomLeft and mirrors the same
            // path on the left, ending at topLeft. Its inner corners use the EAzh insets, while
            // its end points keep the iAzm-based top and bottom.
            List<global::Quaratia.Geometry.Vector2D> fillOutline = new List<global::Quaratia.Geometry.Vector2D>
            {
                this.topRight,
                new global::Quaratia.Geometry.Vector2D(this.topRight.X, num),
                new global::Quaratia.Geometry.Vector2D(num4, num),
                new global::Quaratia.Geometry.Vector2D(num4, num2),
                new global::Quaratia.Geometry.Vector2D(this.bottomRight.X, num2),
                this.bottomRight,
                this.bottomLeft,
                new global::Quaratia.Geometry.Vector2D(this.bottomLeft.X, num2),
                new global::Quaratia.Geometry.Vector2D(num3, num2),
                new global::Quaratia.Geometry.Vector2D(num3, num),
                new global::Quaratia.Geometry.Vector2D(this.topLeft.X, num),
                this.topLeft
            };
            if (this.XAzv)
            {
                this.dApg(this.VApr(fillOutline));
            }
        }

        public RookShape()
        {
            dLvA.DLvO.MTTr();
        }

        private double left;

        private double top;

        private double right;

        private double bottom;

        private global::Quaratia.Geometry.Vector2D topLeft;

        private global::Quaratia.Geometry.Vector2D bottomLeft;

        private global::Quaratia.Geometry.Vector2D topRight;

        private global::Quaratia.Geometry.Vector2D bottomRight;
    }
}
