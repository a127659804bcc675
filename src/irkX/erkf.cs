using System.Collections.Generic;
using System.Linq;
using DrkD;
using urkG;

namespace irkX
{
    /// <summary>
    /// A sub menu or toolbar: a named item holding child items (build A: SubMenuItems.SubMenuItem).
    /// It is placed in the application by default.
    /// </summary>
    public class erkf : hrkq
    {
        private int columns;
        private int rows;

        public erkf(string text, hrkq[] items = null)
            : base(null, null, null)
        {
            Lraj.eraw.uYtZJ6();
            Location = Quaratia.Platform.Component.Menus.MenuItemLocation.Application;
            Text = text;
            if (items != null)
                dcLr(items);
        }

        public Quaratia.Platform.Component.Menus.MenuItemLocation Location { get; set; }

        /// <summary>The items are built from the texts with the command table, the keys and the icons; images is not used.</summary>
        public static erkf lcLH(object text, object items, Dictionary<string, irkI> commands, object keys, object icons, object images = null)
        {
            return new erkf((string)text, EcQK(items, commands, keys, icons));
        }

        /// <summary>One item for each command, in order. Zero columns or rows is stored as given.</summary>
        public static erkf tcLV(object text, List<irkI> commands, int columnCount = 0, int rowCount = 0)
        {
            erkf menu = new erkf((string)text, dcQf(commands).ToArray());
            menu.columns = columnCount;
            menu.rows = rowCount;
            return menu;
        }
    }
}
