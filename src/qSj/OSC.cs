/*
 * Editor mode that holds two hot zones, both added hidden: a UKd.SKx.dWw and a wWk that draws a
 * fixed-size box beside a dragged segment's end point. wWk is shown only while base visibility is
 * on and the editor's ShowLocSizeTooltip is set. nypP must store the start point before Nyp3 takes
 * the end point and sets the box rectangle, and Render hands the drawing to UKd.SKx.zykx with JyiL
 * and ryiz.
 */
namespace qSj
{
    using Quaratia.Platform;
    using Ix7j;
    using MS3;
    using PM6;
    using System;
    using vxqL = global::Geometry.Vector2D;
    using Shared.Numerics;
    using cSr;
    using gxqi;

    public class OSC : DiagramMode
    {
        internal UKd.SKx.dWw By4b;
        internal wWk Cy4D;
        public OSC(RMZ context, bool enabled = true)
            : base(context, enabled)
        {
            this.AddHotZone(this.By4b = new UKd.SKx.dWw(this) { Visible = false });
            this.AddHotZone(this.Cy4D = new wWk(this) { Visible = false });
        }

        public class wWk : DrawingHotZone
        {
            private vxqL startPoint;
            private vxqL endPoint;
            public wWk(DiagramMode owner)
                : base(owner)
            {
            }

            public override bool Visible
            {
                get
                {
                    if (!base.Visible)
                    {
                        return false;
                    }

                    return this.Mode.Editor.ShowLocSizeTooltip;
                }
            }

            internal void nypP(vxqL point)
            {
                this.startPoint = point;
            }

            internal void Nyp3(vxqL point)
            {
                this.endPoint = point;
                vxqL offset = new vxqL(15.0, -37.0) / this.Editor.BMAA();
                double top;
                double unused;
                NumberExtensions.Order(this.startPoint.Y, this.endPoint.Y, out top, out unused);
                top = Math.Max(top, this.endPoint.Y + offset.Y);
                double width = this.JyiL.yyjV + this.ryiz.yyjV + 20.0;
                // The box goes to the right of the end point when the drag runs rightward, and
                // fully to its left otherwise: with an end X of -100, a width of 90 and a BMAA()
                // of 1, left is -100 - 90 - 15 = -205.
                double left = this.startPoint.X < this.endPoint.X ? this.endPoint.X + offset.X : this.endPoint.X - width - offset.X;
                this.SetRectangle(new Qxqy(left, top, width, 37.0));
            }

            protected override ScalingMode GetScalingMode()
            {
                return ScalingMode.FixedSize;
            }

            protected override void Render(jx7C renderer, Qxqy bounds)
            {
                UKd.SKx.zykx(renderer, bounds, this.JyiL, this.ryiz);
            }
        }
    }
}
