using System.Collections.Generic;
using System.Linq;
using DrkD;
using urkG;

namespace SrkZ
{
    /// <summary>
    /// Registry of commands and the menus, named context menus, toolbars and loose items built from
    /// them (build B's twin of build C's oxTW.exTD). Commands are keyed by name, so each name can be
    /// registered once.
    /// </summary>
    public class prkB
    {
        private readonly List<hrkq> items = new List<hrkq>();
        private readonly Dictionary<string, irkI> commands = new Dictionary<string, irkI>();
        private readonly List<Vrk8.mrka> namedMenus = new List<Vrk8.mrka>();
        private readonly List<erkJ.MenuItem> menus = new List<erkJ.MenuItem>();
        private readonly List<irkX.erkf> toolbars = new List<irkX.erkf>();

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, irkI> jcUw()
        {
            return commands;
        }

        public List<erkJ.MenuItem> UcUV()
        {
            return menus;
        }

        /// <summary>Finds the named menu with the given name.</summary>
        public Vrk8.mrka WcUs(string name)
        {
            return namedMenus.FirstOrDefault(menu => menu.Name == name);
        }

        /// <summary>Finds the menu with the given text.</summary>
        public erkJ.MenuItem IcUx(string text)
        {
            // Throws if a menu's Text is null, since Equals is called on each menu's text.
            return menus.FirstOrDefault(menu => menu.Text.Equals(text));
        }

        /// <summary>Finds the toolbar item bound to the command with the given name.</summary>
        public hrkq McU9(string commandName)
        {
            // Every toolbar child must have a command; one whose command is null makes this throw.
            return toolbars.SelectMany(toolbar => toolbar.WcQz()).FirstOrDefault(item => item.acQb().Name == commandName);
        }

        /// <summary>
        /// Searches the top-level menus in order and returns the first item bound to the command,
        /// or null when no menu holds it.
        /// </summary>
        public hrkq GcUm(string commandName)
        {
            return menus.Select(menu => FindCommandItem(menu, commandName)).FirstOrDefault(item => item != null);
        }

        /// <summary>
        /// Depth-first search. Only children with no command are descended into; a child with a
        /// command is compared by name and never searched further.
        /// </summary>
        private hrkq FindCommandItem(hrkq parent, string commandName)
        {
            foreach (hrkq child in parent.WcQz())
            {
                if (child.acQb() == null)
                {
                    hrkq found = FindCommandItem(child, commandName);
                    if (found != null)
                        return found;
                }
                else if (child.acQb().Name == commandName)
                    return child;
            }
            return null;
        }

        public void mcUQ(irkI command)
        {
            // Dictionary.Add throws on a duplicate name.
            commands.Add(command.Name, command);
        }

        public void tcUh(params irkI[] cmds)
        {
            kcUo(cmds);
        }

        public void kcUo(IEnumerable<irkI> commandList)
        {
            // Commands are added one at a time, so a duplicate stops the loop and leaves the
            // earlier ones registered.
            foreach (irkI command in commandList)
                mcUQ(command);
        }

        /// <summary>Throws KeyNotFoundException for an unknown name.</summary>
        public irkI bcUK(string name)
        {
            return commands[name];
        }

        public void VcUT(erkJ.MenuItem menu)
        {
            menus.Add(menu);
        }

        public void ncUZ(irkX.erkf toolbar)
        {
            toolbars.Add(toolbar);
        }

        public void scUP(Vrk8.mrka menu)
        {
            namedMenus.Add(menu);
        }

        public void gcUW(hrkq item)
        {
            items.Add(item);
        }
    }
}
