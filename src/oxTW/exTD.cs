/*
 * Keeps a registry of commands keyed by name, together with lists of named menus, menus, toolbars
 * and other items. Adding or removing a command through RW7P or dW7k raises the matching event.
 * The lookup methods search these collections by menu name, by menu text, across toolbar children,
 * or recursively through menu trees. The accessors return the live collections rather than copies,
 * so edits made through them skip the events.
 */
#pragma warning disable CS1591 // To disable missing xml comment warnings.

namespace oxTW
{
  using ox7b;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using VxDz;
  using jxTc;
  using global::Events;
  using mxTP;
  using nxTk;
  using PxT3;
  using S2p;
  using SxTg;
  using yxTX;
  public class exTD
  {
    /// <summary>
    /// Handler stores behind the CommandAdded and CommandRemoved accessors, raised with this
    /// instance as the sender.
    /// </summary>
    private readonly global::Events.WeakEvent<ValueEventArgs<fxTB>> commandAddedHandlers;
    private readonly global::Events.WeakEvent<ValueEventArgs<fxTB>> commandRemovedHandlers;
    private readonly List<AxTV> items;
    /// <summary>
    /// Keyed by each command's Name; RW7P and dW7k keep this key in step with the events.
    /// </summary>
    private readonly Dictionary<string, fxTB> commands;
    private readonly List<GxTp> namedMenus;
    private readonly List<ExTU> menus;
    private readonly List<KxTN> toolbars;

    public event EventHandler<ValueEventArgs<fxTB>> CommandAdded
    {
      add
      {
        this.commandAddedHandlers.Add(value, true);
      }
      remove
      {
        this.commandAddedHandlers.Remove(value);
      }
    }

    public event EventHandler<ValueEventArgs<fxTB>> CommandRemoved
    {
      add
      {
        this.commandRemovedHandlers.Add(value, true);
      }
      remove
      {
        this.commandRemovedHandlers.Remove(value);
      }
    }

    private void OnCommandAdded(ValueEventArgs<fxTB> args)
    {
      this.commandAddedHandlers.Raise(this, args);
    }

    private void OnCommandRemoved(ValueEventArgs<fxTB> args)
    {
      this.commandRemovedHandlers.Raise(this, args);
    }

    public Dictionary<string, fxTB> pW7Z()
    {
      return this.commands;
    }

    public List<GxTp> hW7b()
    {
      return this.namedMenus;
    }

    public List<ExTU> uW77()
    {
      return this.menus;
    }

    public List<KxTN> LW78()
    {
      return this.toolbars;
    }

    public IEnumerable<AxTV> nW79()
    {
      return this.items;
    }

    /// <summary>Finds the named menu with the given name.</summary>
    /// <param name="name">The name of the menu.</param>
    public GxTp IW7R(string name)
    {
      // Compares with string ==, which is ordinal and case-sensitive, and returns null when no
      // named menu matches.
      return System.Linq.Enumerable.FirstOrDefault<GxTp>(this.hW7b(), delegate (GxTp menu) {
        return menu.Name == name;
      });
    }

    /// <summary>Finds the menu with the given text.</summary>
    /// <param name="text">The text of the menu.</param>
    public ExTU lW7x(string text)
    {
      return System.Linq.Enumerable.FirstOrDefault<ExTU>(this.uW77(), menu => menu.Text.Equals(text));
    }

    /// <summary>Finds the toolbar item bound to the command with the given name.</summary>
    /// <param name="commandName">The name of the command.</param>
    public VxTl wW7a(string commandName)
    {
      // Searches only the direct children of each toolbar, in toolbar order, and does not recurse.
      return System.Linq.Enumerable.FirstOrDefault<VxTl>(System.Linq.Enumerable.SelectMany<KxTN, VxTl>(this.LW78(), toolbar => toolbar.UWoc()), item => item.SWoF().Name == commandName);
    }

    public VxTl RW7i(string commandName)
    {
      // Runs FindCommandItem on each top-level menu in list order and returns the first non-null
      // hit, or null if none of them match.
      return System.Linq.Enumerable.FirstOrDefault<VxTl>(System.Linq.Enumerable.Select<ExTU, VxTl>(this.uW77(), menu => this.FindCommandItem(menu, commandName)), item => item != null);
    }

    /// <summary>
    /// Depth-first search. A child without a command counts as a container and is searched
    /// recursively, while a child with a command is a leaf compared by name, and its own children
    /// are never visited. For example, menu &gt; submenu (no command) &gt; item "Save" returns the
    /// item through the recursive call.
    /// </summary>
    private VxTl FindCommandItem(VxTl parent, string commandName)
    {
      foreach (VxTl child in parent.UWoc())
      {
        if (child.SWoF() == null)
        {
          VxTl found = this.FindCommandItem(child, commandName);
          if (found != null)
            return found;
        }
        else if (child.SWoF().Name == commandName)
          return child;
      }
      return null;
    }

    public void RW7P(fxTB command)
    {
      // Dictionary.Add throws ArgumentException on a duplicate name, so in that case no event is
      // raised.
      this.pW7Z().Add(command.Name, command);
      this.OnCommandAdded(new ValueEventArgs<fxTB>(command));
    }

    public void dW7k(fxTB command)
    {
      // Remove does nothing when the name is absent, but the CommandRemoved event is still raised.
      this.pW7Z().Remove(command.Name);
      this.OnCommandRemoved(new ValueEventArgs<fxTB>(command));
    }

    public void rW73(params fxTB[] cmds)
    {
      this.yW71(cmds);
    }

    public void yW71(IEnumerable<fxTB> commandList)
    {
      // Registers commands one at a time, so a duplicate stops the loop and leaves every earlier
      // command already added.
      foreach (fxTB command in commandList)
        this.RW7P(command);
    }

    public fxTB YW7K(string name)
    {
      // The indexer throws KeyNotFoundException for an unknown name; call VW7Q first when the name
      // may be missing.
      return this.pW7Z()[name];
    }

    public bool VW7Q(string name)
    {
      return this.pW7Z().ContainsKey(name);
    }

    public void AW7G(ExTU menu)
    {
      this.uW77().Add(menu);
    }

    public void oW7E(KxTN toolbar)
    {
      this.LW78().Add(toolbar);
    }

    public void AW7I(GxTp menu)
    {
      this.hW7b().Add(menu);
    }

    public void qW7l(AxTV item)
    {
      this.items.Add(item);
    }

    public exTD()
    {
      txDm.oWct5B();
      this.commandAddedHandlers = new global::Events.WeakEvent<ValueEventArgs<fxTB>>();
      this.commandRemovedHandlers = new global::Events.WeakEvent<ValueEventArgs<fxTB>>();
      this.items = new List<AxTV>();
      this.commands = new Dictionary<string, fxTB>();
      this.namedMenus = new List<GxTp>();
      this.menus = new List<ExTU>();
      this.toolbars = new List<KxTN>();
    }
  }
}
