namespace Diagrams {
    /// <summary>
    /// Image fill; a null Size uses the image's own size.
    /// </summary>
    public struct ImageFill
    {
        public pMd1.TMdy Image;
        public global::Geometry.Size2D? Size;
        public Quaratia.Platform.ImageRepeat Repeat;
    }
}
