using ImageUriLocator = Quaratia.Platform.ImageUri.Locator;

namespace Quaratia.Platform.Commands
{
    /// <summary>
    /// Entry of an image value menu.
    /// </summary>
    public struct Item
    {
        /// <summary>
        /// Value type. Assigning or reading an item gives a copy, so changing that copy does not
        /// change the menu's stored entry.
        /// </summary>
        public ImageUriLocator Icon { get; set; }

        public string Text { get; set; }

        public object Value { get; set; }
    }
}
