namespace Quaratia.Platform.ImageUri
{
    /// <summary>
    /// Locates the image of a menu entry (Commands.Item.Icon). The entries only carry it; nothing
    /// in the tree reads it yet.
    /// </summary>
    public class Locator
    {
    }
}
