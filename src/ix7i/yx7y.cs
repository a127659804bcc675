namespace ix7i
{
    /// <summary>
    /// A source of named images (build C), such as an icon library; an image knows the source it came
    /// from, so a sharper copy can be asked for on high-DPI screens.
    /// </summary>
    public interface yx7y
    {
        ox7b.IImage this[string name] { get; }

        /// <summary>
        /// The named image at the given scale factor (2 by default).
        /// </summary>
        ox7b.IImage GetHiDpiImage(string name, int hdpi = 2);
    }
}
