/*
 * Draws a text object into a new image sized from its bounding rectangle and returns that image. A
 * second helper hands style overriding to the object's own M0TD result.
 */
using System;

using Vx8R = Quaratia.Platform.RichTextServices;

namespace Yxb
{
    internal abstract class hxR
    {
        public static ox7b.IImage GetTextSize(object textObj)
        {
            // Rounds away from zero before adding 1, so for example 10.5 becomes 11 and then 12.
            var size = ((YJv.oJ2)textObj).BoundingRect.Size.Round(0, MidpointRounding.AwayFromZero) + 1d;

            ox7b.IImage provider = AppRuntime.AppHost.DebugConsole.iCx8(size, Vx8R.LineHeightOptions.Browser, out var characterMeasurer, false, true);

            // Shifting by the negative location draws the object at the image origin instead of at
            // its document position.
            characterMeasurer.BCxN(
                    -((YJv.oJ2)textObj).Location.X,
                    -((YJv.oJ2)textObj).Location.Y);

            var paintContext = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(characterMeasurer, false, false, null);


            ((YJv.oJ2)textObj).Render(paintContext);

            // The measurer is disposed after rendering, and the returned image is the provider.
            characterMeasurer.Dispose();

            return provider;
        }

        public static ox7b.IImage OverrideSizeStyle(object textObj, bool windowsOnly)
        {
            return ((YJv.oJ2)textObj).M0TD().a0wW((YJv.oJ2)textObj, windowsOnly);
        }
    }
}
