/*
 * Yields padded rectangles for the connector's path: one bounding box when ConnType.Line() holds,
 * else one per segment when G2e.a2K.hvRc accepts the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Rectangle = gxqi.Qxqy;
using DocPoint = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Connector : RichTextObject
    {
        /// <summary>
        /// Lazy iterator; other connector types yield nothing.
        /// </summary>
        private IEnumerable<Rectangle> NonOrthogonalPaths(double padding)
        {
            if (ConnType.Line())
            {
                yield return GetLineBoundingBox(padding);
            }
            else if (G2e.a2K.hvRc(ConnType))
            {
                foreach (var segment in ryla().Kmnd(0.5))
                {
                    // Each segment gives one rectangle with padding added.
                    yield return segment.VCxa() + padding;
                }
            }
        }
    }
}
