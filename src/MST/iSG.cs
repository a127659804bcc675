/*
 * Lets the user drag out a horizontal-line vector shape from the start point sy41 to an end point,
 * with a size tooltip hot zone following along. wCUz gives that start point to the editor's Cy4D
 * hot zone. Each NCU3 pass then updates the end point, repositions the preview shape through
 * PlaceLine and moves the tooltip to the new end. hCUd builds a separate shape along the same
 * path, ending at Xy4Q.
 */
namespace MST
{
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using Ix7j;
    using MS3;
    using PM6;
    using qSj;
    using SxqS;
    using vxqL = global::Geometry.Vector2D;
    using XSA;
    using YJv;
    using Shared.Numerics;
    using gxqi;
    using nxAg;

    public class iSG : tSH
    {
        public iSG(RMZ context)
            : base(context, Shape.HorizontalLine)
        {
        }

        protected override bool dCUy()
        {
            return true;
        }

        protected override DrawingHotZone pCU8()
        {
            return editor.aMpK().Cy4D;
        }

        protected override void NCU3(RMZ context, jx7C renderer)
        {
            // Cy4K is passed by reference, so whatever ty4g leaves in it is the end point used by
            // both of the following steps.
            this.ty4g(context, renderer, ref this.Cy4K);
            this.PlaceLine(this.vyqL(), this.Cy4K);
            editor.aMpK().Cy4D.Nyp3(this.Cy4K);
        }

        private void PlaceLine(VectorShape shape, vxqL endPoint)
        {
            SxqM lineRectangle = shape.LineRectangle(this.sy41, endPoint);
            shape.j0hZ(lineRectangle.RCh7(), true);
            shape.SetRotation(lineRectangle.Rotation, lineRectangle.Rotation);
            this.pCU8().DisplayedBounds = lineRectangle.BoundingRect;
            if (!this.pCU8().Visible)
            {
                this.pCU8().Visible = true;
            }
        }

        protected override oJ2 hCUd(RMZ context, Qxqy bounds)
        {
            var vectorShape = new VectorShape(context.Diagram.Vmsi(), Shape.HorizontalLine, string.Empty, VectorLegacyType.None, true);
            this.PlaceLine(vectorShape, this.Xy4Q);
            vectorShape.ForceStrokeVisible(NxAU.zmHW());
            vectorShape.GetAndClearInvalidArea();
            return vectorShape;
        }

        protected override void wCUz()
        {
            editor.aMpK().Cy4D.nypP(this.sy41);
        }
    }
}
