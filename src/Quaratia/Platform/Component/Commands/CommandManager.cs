/*
 * Keeps a registry of irkI commands keyed by Name, plus lists of menus, menu items, toolbars and
 * separators, and raises an event when a command is added or removed. Register and
 * UnRegisterCommand change the dictionary first and then raise the matching event, so handlers
 * already see the updated registry. The lookup methods search the registered collections in
 * registration order, and MenuItemByCommand walks each menu item's tree depth-first. The accessors
 * hand out the live collections, so changes made through them affect the manager directly and
 * raise no events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C5a;
using DrkD;
using WeakEvents;

namespace Quaratia.Platform.Component.Commands
{
	public class CommandManager
	{
		/// <summary>
		/// Subscribers to CommandRegistered are stored in this WeakEvent rather than in a plain
		/// delegate field.
		/// </summary>
		private readonly WeakEvent<j5B<irkI>> OnCommandRegistered;
		private readonly WeakEvent<j5B<irkI>> OnCommandUnregistered;
		private readonly List<zrkd.Separator> _separators;
		/// <summary>
		/// One entry per Name, because Register uses Dictionary.Add.
		/// </summary>
		private readonly Dictionary<string, irkI> _commands;
		private readonly List<Vrk8.mrka> _menus;
		private readonly List<erkJ.MenuItem> _menuItems;
		private readonly List<irkX.erkf> _toolbars;

		public event EventHandler<j5B<irkI>> CommandRegistered
		{
			add
			{
				OnCommandRegistered.Add(value, true);
			}
			remove
			{
				OnCommandRegistered.Remove(value);
			}
		}

		public event EventHandler<j5B<irkI>> CommandUnregistered
		{
			add
			{
				OnCommandUnregistered.Add(value, true);
			}
			remove
			{
				OnCommandUnregistered.Remove(value);
			}
		}

		private void OnOnCommandRegistered(j5B<irkI> a)
		{
			OnCommandRegistered.Raise(this, a);
		}

		private void OnOnCommandUnregistered(j5B<irkI> a)
		{
			OnCommandUnregistered.Raise(this, a);
		}

		public Dictionary<string, irkI> Commands()
		{
			return _commands;
		}

		public List<Vrk8.mrka> Menus()
		{
			return _menus;
		}

		public List<erkJ.MenuItem> MenuItems()
		{
			return _menuItems;
		}

		public List<irkX.erkf> Toolbars()
		{
			return _toolbars;
		}

		public IEnumerable<zrkd.Separator> Separators()
		{
			return _separators;
		}

		public Vrk8.mrka Menu(string name)
		{
			// Returns the first registered menu whose Name matches, or null if none does.
			return Menus().FirstOrDefault((Vrk8.mrka menu) => menu.Name == name);
		}

		public erkJ.MenuItem MenuItem(string name)
		{
			// Text.Equals is called on each item, so every item scanned before a match needs
			// non-null Text, although the MenuItem constructor defaults Text to null.
			return MenuItems().FirstOrDefault((erkJ.MenuItem menu) => menu.Text.Equals(name));
		}

		public urkG.hrkq ToolbarItemByCommand(string commandName)
		{
			// Flattens the WcQz items of all toolbars in order; acQb() is dereferenced without a
			// check, so each item scanned must return non-null.
			return Toolbars()
				.SelectMany((irkX.erkf toolbar) => toolbar.WcQz())
				.FirstOrDefault((urkG.hrkq item) => item.acQb().Name == commandName);
		}

		public urkG.hrkq MenuItemByCommand(string commandName)
		{
			// The top-level registered item is never compared itself, since FindMenuItemByCommand
			// starts from its WcQz items.
			return MenuItems()
				.Select((erkJ.MenuItem menu) => FindMenuItemByCommand(menu, commandName))
				.FirstOrDefault((urkG.hrkq item) => item != null);
		}

		/// <summary>
		/// Depth-first pre-order search: each item is compared before its own items are searched,
		/// and items whose acQb() is null are skipped for matching but still descended into.
		/// Example: children B (no command) and C, with B holding D named "x": searching "x" checks
		/// B, recurses to D and returns it before C is looked at.
		/// </summary>
		private urkG.hrkq FindMenuItemByCommand(urkG.hrkq menu, string commandName)
		{
			urkG.hrkq[] items = menu.WcQz();
			for (int i = 0; i < items.Length; i++)
			{
				urkG.hrkq item = items[i];
				if (item.acQb() != null && item.acQb().Name == commandName)
				{
					return item;
				}
				urkG.hrkq found = FindMenuItemByCommand(item, commandName);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public void Register(irkI a)
		{
			// A duplicate or null Name makes Dictionary.Add throw, and then no event is raised.
			Commands().Add(a.Name, a);
			OnOnCommandRegistered(new j5B<irkI>(a));
		}

		public void UnRegisterCommand(irkI a)
		{
			// The event fires even when no command had that Name.
			Commands().Remove(a.Name);
			OnOnCommandUnregistered(new j5B<irkI>(a));
		}

		public void RegisterCommands(params irkI[] cmds)
		{
			RegisterCommands((IEnumerable<irkI>)cmds);
		}

		public void RegisterCommands(IEnumerable<irkI> cmds)
		{
			// If one Register call throws, the commands before it stay registered.
			foreach (irkI current in cmds)
			{
				Register(current);
			}
		}

		public irkI Command(string name)
		{
			// Throws KeyNotFoundException for an unknown name; HasCommand checks first.
			return Commands()[name];
		}

		public bool HasCommand(string name)
		{
			return Commands().ContainsKey(name);
		}

		public void RegisterMenuItem(erkJ.MenuItem menu)
		{
			// No duplicate check: adding the same item twice lists it twice.
			MenuItems().Add(menu);
		}

		public void RegisterToolbar(irkX.erkf toolbar)
		{
			Toolbars().Add(toolbar);
		}

		public void RegisterMenu(Vrk8.mrka menu)
		{
			Menus().Add(menu);
		}

		public void RegisterSeparator(zrkd.Separator separator)
		{
			_separators.Add(separator);
		}

		public CommandManager()
		{
			OnCommandRegistered = new WeakEvent<j5B<irkI>>();
			OnCommandUnregistered = new WeakEvent<j5B<irkI>>();
			_separators = new List<zrkd.Separator>();
			_commands = new Dictionary<string, irkI>();
			_menus = new List<Vrk8.mrka>();
			_menuItems = new List<erkJ.MenuItem>();
			_toolbars = new List<irkX.erkf>();
		}
	}
}
