namespace pAZ3
{
    /// <summary>
    /// How PAZt.OASh lays an image into a box: its alignment, its repeat mode, and its own size
    /// (without one, the image's size is used).
    /// </summary>
    public class PAZY
    {
        public global::Alignment.AlignmentPair qAZG;

        public Quaratia.Platform.ImageRepeat UAZw;

        public global::Geometry.Size2D? XAZE;
    }
}
