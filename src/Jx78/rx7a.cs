using System.Runtime.CompilerServices;
using Quaratia.Platform.RichTextServices;

namespace Jx78
{
    /// <summary>
    /// Build C's off-screen drawing: xmjJ gives the graphics of a new image of the image services,
    /// and Xmju ends the drawing and gives back the image that graphics drew on. Build A's twin is
    /// RAkg.TAkr (fAkN and GAkc).
    /// </summary>
    public static class rx7a
    {
        private static readonly ConditionalWeakTable<Ix7j.jx7C, ox7b.IImage> images = new ConditionalWeakTable<Ix7j.jx7C, ox7b.IImage>();

        /// <summary>The graphics of a new image of the given size; the flag goes to the image services.</summary>
        public static Ix7j.jx7C xmjJ(bx7T.vx7G services, LineHeightOptions options, global::Quaratia.SizeD size, bool flag)
        {
            ox7b.IImage image = services.iCx8(size, options, out Ix7j.jx7C graphics, flag, true);
            images.Add(graphics, image);
            return graphics;
        }

        /// <summary>
        /// Disposes the graphics, which ends its drawing, and returns the image it drew on. A
        /// graphics that xmjJ did not make throws.
        /// </summary>
        public static ox7b.IImage Xmju(bx7T.vx7G services, Ix7j.jx7C graphics)
        {
            ox7b.IImage image;
            if (!images.TryGetValue(graphics, out image))
            {
                throw new System.ArgumentException(nameof(graphics));
            }
            images.Remove(graphics);
            graphics.Dispose();
            return image;
        }
    }
}
