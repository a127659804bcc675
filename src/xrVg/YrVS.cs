namespace xrVg
{
    /// <summary>
    /// Build B's options for drawing a background image (lrVk.hrVA.YnXB): how the image is
    /// aligned in its box, how it repeats, and the size of the anchor tile when it differs from
    /// the image's own size.
    /// </summary>
    public struct YrVS
    {
        public Orkk.AlignmentPair Ynvv;

        public Quaratia.Platform.ImageRepeat AnvB;

        public xrnm.wrnp? nnvX;
    }
}
