using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Component.Commands;
using ImageUriLocator = Quaratia.Platform.ImageUri.Locator;

namespace Quaratia.Platform.Commands
{
    /// <summary>
    /// Menu listing values shown with an icon and a text.
    /// </summary>
    public class ImageValueMenu : BasicCommand
    {
        #region Fields

        private readonly List<Item> items;
        private readonly int width;
        private object value;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageValueMenu"/> class.
        /// </summary>
        public ImageValueMenu() : base(CommandType.ImageValueList)
        {
            // Items keep the order in which they were added. Duplicates and null icons, texts or
            // values are accepted without checks.
            items = new List<Item>();
            // The width is fixed at 200 for every instance and cannot be changed after
            // construction.
            width = 200;
        }

        public void Add(ImageUriLocator icon, string text, object value)
        {
            var item = new Item();
            item.Icon = icon;
            item.Text = text;
            item.Value = value;

            items.Add(item);
        }

        #endregion

        /// <summary>
        /// Gets the width.
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public IEnumerable<Item> Items
        {
            // This returns the backing list itself, not a copy.
            get { return items; }
        }

        /// <summary>
        /// This hides the base Value rather than overriding it and keeps its own field. Code
        /// holding a BasicCommand reference reads and writes the base property instead. The value is
        /// not checked against the items.
        /// </summary>
        public new object Value { get { return value; } set { this.value = value; } }
    }
}
