using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    // The SVG export's pieces, on build C's output (Ecx.IOutput, cBB.QBo) and renderer
    // (oJ2.U0hL); moved out of VectorShape.15.cs, where they were written on the readable image
    // export (IRendererServices, ImageTile, Rectangle).
    public partial class VectorShape
    {
        /// <summary>
        /// Renders one image for each compound rectangle, and reports each image's rounded bounds
        /// through GeneratedImageRectangles in the same order.
        /// </summary>
        public List<BmV.ImageAsset> RenderToSvgPieces(Ecx.IOutput context, out List<gxqi.Qxqy> GeneratedImageRectangles)
        {
            List<BmV.ImageAsset> obj = new List<BmV.ImageAsset>();
            GeneratedImageRectangles = new List<gxqi.Qxqy>();
            foreach (SxqS.SxqM shapeRect in AllCompoundRectangles)
            {
                AddPathForShapeRectangle(context, GeneratedImageRectangles, shapeRect, obj);
            }
            return obj;
        }

        private void AddPathForShapeRectangle(Ecx.IOutput context, List<gxqi.Qxqy> generatedImageRectangles, SxqS.SxqM r, List<BmV.ImageAsset> paths)
        {
            // The rotation is set only while this one piece renders, and only on Mac. It is reset
            // to zero afterward, so later rendering is not affected.
            gxqi.Qxqy rectangle = r.RCh7() + u0hj(context.h0eV(), false, true);
            if (!r.Size.IsEmpty())
            {
                rectangle = ShadowedComponent(rectangle, r.Rotation);
            }
            rectangle = rectangle.MWMV(0);
            generatedImageRectangles.Add(rectangle);
            lastRotation = AppRuntime.AppHost.OperatingSystem != OS.Mac ? 0.0 : r.Rotation;
            paths.Add(U0hL(new SxqS.SxqM(rectangle, r.Rotation), (cBB.QBo)context, true));
            lastRotation = 0.0;
        }
    }
}
