namespace RrbM
{
    /// <summary>
    /// Build B's image source: where an image (BrbP.Jrb4) came from, able to give an image by
    /// name and its hi-DPI variant. Build A's twin is RAki.OAkb.
    /// </summary>
    public interface drbs
    {
        BrbP.Jrb4 this[string name] { get; }

        BrbP.Jrb4 GetHiDpiImage(string name, int scale = 2);
    }
}
