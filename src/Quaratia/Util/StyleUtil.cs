using Quaratia.Constants;

namespace Quaratia.Util
{
    /// <summary>
    /// Tests on style stacks that the widgets share.
    /// </summary>
    public static class StyleUtil
    {
        /// <summary>
        /// Whether the page's sketch style draws widgets sketched: a sketch style is given and its
        /// sketch factor is not zero (within 0.00001). A null style is not sketched.
        /// </summary>
        public static bool IsSketched(IxxO.hxx0 sketchStyle)
        {
            if (sketchStyle == null) return false;
            var sketchFactor = sketchStyle[PName.SKETCH_FACTOR] as yxda.Cxdq<double>;
            return sketchFactor != null && !Quaratia.Platform.MathUtil.NearlyZero(sketchFactor.Value, 0.00001);
        }
    }
}
