namespace GxsV
{
    /// <summary>
    /// A stored sitemap item (read back by MF2.NF9.PCFi): either a folder, held as the folder
    /// object itself, or a page, held as its stored value (the page id).
    /// </summary>
    public class hxsP : QxsL.kxsj
    {
        public enum ItemType
        {
            Page,
            Folder
        }

        private readonly ItemType type;

        private readonly object value;

        public hxsP(ItemType type, object value)
        {
            this.type = type;
            this.value = value;
        }

        public ItemType Type
        {
            get { return type; }
        }

        /// <summary>
        /// The stored value: the folder object of a folder item, the page id of a page item.
        /// </summary>
        public object Rmmk()
        {
            return value;
        }

        /// <summary>
        /// A folder item gives its folder object; any other item throws InvalidCastException.
        /// </summary>
        public static explicit operator pxsC.gxsT(hxsP item)
        {
            return (pxsC.gxsT)item.value;
        }
    }
}
