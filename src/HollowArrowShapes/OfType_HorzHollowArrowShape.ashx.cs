/*
 * Builds a horizontal hollow arrow from two bracket polylines that open toward each other, plus a
 * notched hit polygon. Init turns XWsz into the fractions leftX and topY, mirrors them to rightX
 * and bottomY, and moves the four bracket end points inward horizontally by an inset from bWvp.
 * XChs reads these fields to build both strokes and the hit area.
 */
using lxqe;
using NxqP;
using rxAc;
using System.Collections.Generic;
using vxqL = global::Geometry.Vector2D;

namespace HollowArrowShapes
{
    internal class HorizontalHollowArrowShape : jxqo.yxqY
    {
        private double leftX;
        private double topY;
        private double rightX;
        private double bottomY;
        private vxqL leftTop;
        private vxqL leftBottom;
        private vxqL rightTop;
        private vxqL rightBottom;


        protected override void Init(global::Overrides.OverridableValue<Sxxh.ixxc> glyph, Quaratia.Platform.Shape shape, gxqi.Qxqy parentInfo, double parentObjectScale, Quaratia.Platform.BoxModel boxModel, double drawingOffset, bool isInteractive, qxu8.vxua identGenerator)
        {
            base.Init(glyph, shape, parentInfo, parentObjectScale, boxModel, drawingOffset, isInteractive, identGenerator);

            double inset = jxqo.yxqY.bWvp(parentInfo, 0.1);

            // XWsz 2 on a 200 by 50 parent gives leftX 0.01 and topY 0.04, so rightX is 0.99 and
            // bottomY 0.96; an inset of 0.1 puts leftTop at (0.11, 0.04).
            this.leftX = this.XWsz / parentInfo.Width;
            this.topY = this.XWsz / parentInfo.Height;
            this.rightX = 1.0 - this.leftX;
            this.bottomY = 1.0 - this.topY;
            this.leftTop = new vxqL(this.leftX + inset, this.topY);
            this.leftBottom = new vxqL(this.leftX + inset, this.bottomY);
            this.rightTop = new vxqL(this.rightX - inset, this.topY);
            this.rightBottom = new vxqL(this.rightX - inset, this.bottomY);
        }

        public override void XChs()
        {
            // The right bracket runs from its top end out to the right edge, down, then back in to
            // its bottom end; the left bracket mirrors it.
            List<vxqL> rightBracket = new List<vxqL>();
            rightBracket.Add(this.rightTop);
            rightBracket.Add(new vxqL(this.rightX, this.topY));
            rightBracket.Add(new vxqL(this.rightX, this.bottomY));
            rightBracket.Add(this.rightBottom);

            List<vxqL> leftBracket = new List<vxqL>();
            leftBracket.Add(this.leftBottom);
            leftBracket.Add(new vxqL(this.leftX, this.bottomY));
            leftBracket.Add(new vxqL(this.leftX, this.topY));
            leftBracket.Add(this.leftTop);

            // Create strokes
            this.iWsA = Wgh.zgc.WTqS<List<mxqK>>(this.BWva(rightBracket));
            // The right bracket is the first run and the left is appended, and gWsp is derived
            // from both runs with the border width.
            this.iWsA.Add(this.BWva(leftBracket));
            this.gWsp = jxqo.yxqY.PWvi(this.iWsA, this.BorderWidth);

            double hitX = this.HWmw / this.UWsD().Width;
            double hitY = this.HWmw / this.UWsD().Height;
            double hitRight = 1.0 - hitX;
            double hitBottom = 1.0 - hitY;
            // The polygon covers both brackets out to the hit margin, but between the bracket ends
            // it stops at topY and bottomY, leaving notches; the closing edge runs from leftTop
            // back to rightTop.
            List<vxqL> hitArea = new List<vxqL>();
            hitArea.Add(this.rightTop);
            hitArea.Add(new vxqL(this.rightTop.X, hitY));
            hitArea.Add(new vxqL(hitRight, hitY));
            hitArea.Add(new vxqL(hitRight, hitBottom));
            hitArea.Add(new vxqL(this.rightBottom.X, hitBottom));
            hitArea.Add(this.rightBottom);
            hitArea.Add(this.leftBottom);
            hitArea.Add(new vxqL(this.leftBottom.X, hitBottom));
            hitArea.Add(new vxqL(hitX, hitBottom));
            hitArea.Add(new vxqL(hitX, hitY));
            hitArea.Add(new vxqL(this.leftTop.X, hitY));
            hitArea.Add(this.leftTop);
            // The polygon is always built but reaches BWvZ only when wWmy is true.
            if (!this.wWmy)
            {
                return;
            }
            this.BWvZ(this.XWvl(hitArea));
        }
    }
}
