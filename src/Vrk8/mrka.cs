using System.Collections.Generic;
using System.Linq;
using DrkD;
using urkG;

namespace Vrk8
{
    /// <summary>
    /// A named menu shown as a context menu or a menu strip (build A: lMoT.MMoH). It starts
    /// hidden; callers set Visible to show it.
    /// </summary>
    public class mrka : hrkq
    {
        private string name;

        public mrka(string name = null)
            : base(null, null, null)
        {
            Lraj.eraw.uYtZJ6();
            Visible = false;
            Name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>A menu whose items are built from the texts with the command table, the keys and the icons.</summary>
        public static mrka jcQg(object name, object items, Dictionary<string, irkI> commands, object keys, object icons)
        {
            mrka menu = new mrka((string)name);
            menu.dcLr(EcQK(items, commands, keys, icons));
            return menu;
        }

        /// <summary>A menu with one item for each command, in order; the order argument is not used.</summary>
        public static mrka BcQY(object name, List<irkI> commands, int order = 0)
        {
            mrka menu = new mrka((string)name);
            menu.dcLr(dcQf(commands).ToArray());
            return menu;
        }

        /// <summary>The direct item for the command, or null.</summary>
        public hrkq zcQ9(irkI command)
        {
            return WcQz().FirstOrDefault(item => item.acQb() == command);
        }
    }
}
