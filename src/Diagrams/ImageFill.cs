/*
 * Holds image alignment, an optional size that is null in a default instance, and a repeat mode.
 */
namespace Diagrams {
    public struct ImageFill
    {
        public global::Alignment.AlignmentPair Image;
        public global::Geometry.Size2D? Size;
        public Quaratia.Platform.ImageRepeat Repeat;
    }
}
