/*
 * Plain holder pairing a path and its source curve with a mark flag.
 */
namespace PathSegments
{
    internal class OffsetSegment
    {
        internal QrKw.vrKW Path;
        internal bool IsMarked;
        internal LrK2.ErKC Curve;

        public OffsetSegment()
        {
        }
    }
}
