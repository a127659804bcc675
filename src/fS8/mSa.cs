/*
 * Places paragraph vector shapes. wCUH makes one at a point with its text stretched to width 300,
 * and hCUd makes one that fills the given bounds, with its text fitted to height and auto-fit
 * height turned on. During a drag, wCUz measures the sample lines to get oneLineHeight, and each
 * NCU3 pass divides the preview's size by that value to choose how many repeated lines to show.
 */
namespace fS8
{
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using Ix7j;
    using PM6;
    using System;
    using vxqL = global::Geometry.Vector2D;
    using XSA;
    using YJv;
    using Shared.Numerics;
    using gxqi;

    public class mSa : tSH
    {
        private double oneLineHeight;
        public mSa(RMZ context)
            : base(context, Shape.Paragraph)
        {
        }

        public override bool QCUx()
        {
            return true;
        }

        protected override void wCUz()
        {
            this.oneLineHeight = this.vyqL().MeasureSampleLines().Size.Area;
            this.ey4G.r00O().VerticalAlignment = AxStringAlignment.Near;
        }

        protected override void NCU3(RMZ context, jx7C renderer)
        {
            base.NCU3(context, renderer);
            var size = this.ey4G.Size;
            // Rounds up, so a size Area of 45 over a oneLineHeight of 10 gives 5 lines; this
            // relies on wCUz or hCUd having set oneLineHeight first, since the field starts at
            // zero.
            var lineCount = (int)Math.Ceiling(size.Area / this.oneLineHeight);
            this.vyqL().FillWithRepeatedLines(lineCount);
        }

        protected override oJ2 hCUd(RMZ context, Qxqy bounds)
        {
            var vectorShape = new VectorShape(context.Diagram.Vmsi(), Shape.Paragraph, string.Empty, VectorLegacyType.None, true);
            vectorShape.j0hZ(bounds, true);
            vectorShape.AttributedString = vectorShape.FitTextToHeight();
            this.oneLineHeight = 10000;
            vectorShape.AutoFitHeight = true;
            vectorShape.GetAndClearInvalidArea();
            return vectorShape;
        }

        protected override oJ2 wCUH(RMZ context, vxqL location)
        {
            var vectorShape = new VectorShape(context.Diagram.Vmsi(), Shape.Paragraph, string.Empty, VectorLegacyType.None, true);
            vectorShape.AdjustStretchTextToWidth(300.0);
            vectorShape.q0h3(location, true, true);
            vectorShape.GetAndClearInvalidArea();
            return vectorShape;
        }

        protected override bool dCSJ()
        {
            return true;
        }
    }
}
