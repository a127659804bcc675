namespace RAki
{
    /// <summary>
    /// Build A's image source: where an image (EAkj.xAkT) came from, able to give an image by name
    /// and its hi-DPI variant. Build B's twin is RrbM.drbs.
    /// </summary>
    public interface OAkb
    {
        EAkj.xAkT this[string name] { get; }

        EAkj.xAkT GetHiDpiImage(string name, int scale = 2);
    }
}
