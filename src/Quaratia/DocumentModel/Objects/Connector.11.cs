using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Rectangle = gxqi.Qxqy;

namespace Quaratia.DocumentModel.Objects
{
    // The redraw regions of a connector: nothing calls GetDirtyRegions, and it waits on a line type
    // with a double kind (LineType.IsDouble), which no build declares; out of the build until then.
    public partial class Connector : RichTextObject
    {
        /// <summary>
        /// Yields the screen rectangles a redraw of this connector must cover: the path with a
        /// margin, the arrowheads when border is true, and the label when it has text. Rectangles
        /// may overlap and are not merged.
        /// </summary>
        public IEnumerable<Rectangle> GetDirtyRegions(bool border)
        {
            if (IsOrthogonal)
            {
                // The margin is half the border width, since the stroke extends that far either
                // side of the path, but never under 3 units, so thin lines still get a small
                // margin. A 10-wide border gives 5, a 2-wide border gives 3.
                var pad = Math.Max(3.0, BorderWidth / 2.0);
                foreach (var box in GetSegmentRectangles(pad))
                {
                    yield return box;
                }
            }
            else
            {
                // Same margin rule as the orthogonal branch; the two must stay in step or bent and
                // straight connectors would leave different stray pixels.
                var pad = Math.Max(3.0, BorderWidth / 2.0);
                foreach (var box in NonOrthogonalPaths(pad))
                {
                    yield return box;
                }
            }
            if (border)
            {
                // A double line is drawn with twice the border width, so its arrowhead area is
                // sized from that doubled width.
                var width = LineType.IsDouble() ? BorderWidth * 2.0 : BorderWidth;
                // Each end is handled on its own, so a connector with an arrow at only one end
                // yields just one arrowhead rectangle.
                if (LineEnds.fWDR != ArrowStyle.None)
                    yield return (Rectangle)VxA4.HxAL.UmDk(StartPoint, width, G2e.a2K.evR9(LineEnds.fWDR));
                if (LineEnds.fWDx != ArrowStyle.None)
                    yield return (Rectangle)VxA4.HxAL.UmDk(EndPoint, width, G2e.a2K.evR9(LineEnds.fWDx));
            }
            if (global::MelsaVan.StringExtensions.IsNotEmpty(RichTextPanel.Text))
            {
                yield return (Rectangle)wylX();
            }
        }

    }
}
