namespace XxQT
{
    /// <summary>
    /// Build C's options for drawing a background image (exQj.dxQC.rmro): how the image is
    /// aligned in its box, how it repeats, and the size of the anchor tile when it differs from
    /// the image's own size (build B's twin is xrVg.YrVS).
    /// </summary>
    public struct oxQG
    {
        public kxTj.XxTC zm6D;

        public Quaratia.Platform.ImageRepeat sm6o;

        public global::Quaratia.SizeD? ym67;
    }
}
