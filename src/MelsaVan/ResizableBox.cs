/*
 * Lets the user draw a line by dragging and shows a size tooltip near its moving end. uF8c hands
 * the start point AO1T to the tooltip. Each sF89 then reads the current end point into oO1Z,
 * reshapes the line through PlaceLine and passes the end point to the tooltip, which repositions
 * itself. FFjq builds the final line with the same placement, ending at sO1P. DesignCanvas holds
 * both tooltips, which ResizableBox and Cell read through LOSG.hGbX().
 */
using System;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

#pragma warning disable 109
namespace MelsaVan {
    public class ResizableBox : Q0K.K0N {

        public ResizableBox(sQP.HQ4 context) : base(context, global::Quaratia.Platform.Shape.HorizontalLine) {}

        [global::System.Runtime.CompilerServices.SpecialName]
        protected override bool BFj2() {
            return true;
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        protected override x0X.p0f qF8L() {
            return LOSG.hGbX().lineSizeTooltip;
        }
        protected override void sF89(sQP.HQ4 context, lrbk.FrbA args) {
            pO1h(context, args, ref this.oO1Z);
            PlaceLine(IO11(), oO1Z);
            LOSG.hGbX().lineSizeTooltip.SetEndPoint(oO1Z);
        }

        /// <summary>
        /// The line's rectangle comes from start AO1T to endPoint. The shape gets that rectangle's
        /// pFWB() bounds and its rotation, and the tooltip is bounded by the rotated rectangle's
        /// bounding box.
        /// </summary>
        private void PlaceLine(VectorShape line, irxv.srxh endPoint) {
            qrxm.Irxp lineRect = line.LineRectangle(AO1T, endPoint);
            line.Bgj3(lineRect.pFWB(), true);
            line.ggjS(lineRect.Rotation, lineRect.Rotation);
            qF8L().bOFE(lineRect.BoundingRect);
            if(!qF8L().Visible) qF8L().Visible = true;
        }
        protected override FRF.sR1 FFjq(sQP.HQ4 context, DrxM.prxs bounds) {
            VectorShape line = new VectorShape(context.Diagram.TngZ(), global::Quaratia.Platform.Shape.HorizontalLine, "", VectorLegacyType.None, true);
            PlaceLine(line, sO1P);
            line.ForceStrokeVisible(XrKJ.WrKo.fnKx());
            line.Dgjd();
            return((FRF.sR1)line);
        }
        protected override void uF8c() {
            LOSG.hGbX().lineSizeTooltip.SetStartPoint(AO1T);
        }

    }

    public class DesignCanvas : E0G.Q0q {
        internal VBe.pBr.W8W sizeTooltip;
        internal DesignCanvas.VerticalResizingSizeTooltip lineSizeTooltip;

        public class VerticalResizingSizeTooltip : x0X.p0f {
            private irxv.srxh startPoint;
            private irxv.srxh endPoint;

            public VerticalResizingSizeTooltip(E0G.Q0q owner) : base(owner) {}

            [global::System.Runtime.CompilerServices.SpecialName]
            internal void SetStartPoint(irxv.srxh point) {
                this.startPoint = point;
            }
            [global::System.Runtime.CompilerServices.SpecialName]
            internal void SetEndPoint(irxv.srxh point) {
                this.endPoint = point;
                // The fixed offset is divided by Editor.xGCy(), so the tooltip keeps the same
                // distance from the end point at any scale.
                irxv.srxh offset = new irxv.srxh(15d, -37d) / Editor.xGCy();
                double minY;
                double maxY;
                global::MathUtilities.MathExtensions.MinMax(startPoint.Y, endPoint.Y, out minY, out maxY);
                // With scale 1, start Y 100 and end Y 200, minY is 100 and top is max(100, 163) =
                // 163, so the box never rises above the higher point.
                double top = System.Math.Max(minY, endPoint.Y + offset.Y);
                double width = pOF1.VOCU + tOFu.VOCU + 20d;
                double left;
                // The box goes on the far side of the end point from the start, to its right when
                // dragging rightward and otherwise fully to its left.
                if (startPoint.X < endPoint.X) left = endPoint.X + offset.X;
                else left = endPoint.X - width - offset.X;
                LOSZ(new DrxM.prxs(left, top, width, 37d));
            }

            /// <summary>
            /// Fixed-size scaling keeps the 37-unit-high box from zooming with the diagram.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            protected override global::Quaratia.Platform.ScalingMode qFj3() {
                return global::Quaratia.Platform.ScalingMode.FixedSize;
            }
            public override bool Visible { get {
                // Hidden whenever the editor's ShowLocSizeTooltip is off, even if the base says
                // visible.
                if(base.Visible)return nOFO().Editor.ShowLocSizeTooltip; return false; } }

            protected override void Render(lrbk.FrbA context, DrxM.prxs bounds) {
                VBe.pBr.nO5U(context, bounds, pOF1, tOFu);
            }
        }
    }
}
#pragma warning restore 109
