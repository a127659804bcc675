/*
 * Renders a source object into new inline text whose width is derived from its bounding size, or
 * passes the source to its containing design.
 */
using System;
using Quaratia.Platform.RichTextServices;

namespace TextRendering
{
    internal abstract class InlineTextRenderer
    {
        public static BrbP.Jrb4 RenderToInlineText(object source)
        {
            var width = ((FRF.sR1) source).BoundingRect.Size.IcIE(0, MidpointRounding.AwayFromZero) + 1.0;
            BrbP.Jrb4 inlineText = B7o.O78.oqyr().dFWL(width, LineHeightOptions.Browser, out lrbk.FrbA renderContext, false, true);
            renderContext.jFQu(-((FRF.sR1) source).Location.X, -((FRF.sR1) source).Location.Y);
            var renderTarget = new p9P.e94(renderContext, false, false, null);
            ((FRF.sR1) source).Render(renderTarget);
            // The render context is disposed after rendering and before the text is returned,
            // while the inline text itself is left open.
            renderContext.Dispose();
            return inlineText;
        }

        public static BrbP.Jrb4 GetInlineText(object source, bool flag) => ((FRF.sR1) source).GetContainingDesign().K2t8((FRF.sR1) source, flag);
    }
}
