using lxqe;

namespace rx7U
{
    internal static class QmVJ
    {
        /// <summary>
        /// True when the segment is there and shorter than the radius.
        /// </summary>
        internal static bool mmVN(mxqK segment, double radius)
        {
            return segment != null && segment.Length() < radius;
        }
    }
}
