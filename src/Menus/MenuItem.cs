/*
 * Models a tree of menu entries: each item holds display text, an optional command, icons and a
 * child list, and reports added or removed children and visibility and text changes through event
 * holders created on first use. Children enter through AddItem or InsertItem, which set the
 * child's Parent and raise ItemAdded; RemoveItem clears Parent and raises ItemRemoved. Whether an
 * item is visible depends on both its own flag and its command's Visible. Static factories build
 * items from parallel arrays or a command list, and Clone copies a subtree while recording each
 * original-to-copy pair in a dictionary the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CommandModel.Shortcuts;

namespace Menus
{
[DebuggerDisplay("{ToString()}")]
public class MenuItem
{
    /// <summary>
    /// Each event holder stays null until its first subscription, so an item with no listeners
    /// allocates none; every raise and remove uses ?. because of this.
    /// </summary>
    lIy9.WeakEvent<rMoX.EMoW> itemAddedHandlers;
    lIy9.WeakEvent<rMoX.EMoW> itemRemovedHandlers;
    pIyO.SimpleWeakEvent mOnVisibleChanged;
    pIyO.SimpleWeakEvent mOnTextChanged;

    public override string ToString()
    {
        // Fills the format with Text, Enabled, the command's text and the child count, with a
        // fallback string when Command or the child list is null.
        return string.Format(lLQ0.ELQe.ULf1(533906),
            Text,
            Enabled,
            Command?.ToString() ?? lLQ0.ELQe.ULf1(533996),
            mItems?.Count.ToString() ?? lLQ0.ELQe.ULf1(534020));
    }

    public event EventHandler<rMoX.EMoW> ItemAdded
    {
        add
        {
            if (itemAddedHandlers == null)
                itemAddedHandlers = new lIy9.WeakEvent<rMoX.EMoW>();
            itemAddedHandlers.Add(value, true);
        }
        remove
        {
          // Removing a handler before any has been added does nothing, because the holder is still
          // null.
          itemAddedHandlers?.Remove(value);
        }
    }

    public event EventHandler<rMoX.EMoW> ItemRemoved
    {
        add
        {
            if (itemRemovedHandlers == null)
                itemRemovedHandlers = new lIy9.WeakEvent<rMoX.EMoW>();
            itemRemovedHandlers.Add(value, true);
        }
        remove
        {
          itemRemovedHandlers?.Remove(value);
        }
    }

    #region Menu Item Events
    public event EventHandler VisibleChanged
    {
        add
        {
            if (mOnVisibleChanged == null)
                mOnVisibleChanged = new pIyO.SimpleWeakEvent();
            mOnVisibleChanged.Add(value, true);
        }
        remove
        {
          mOnVisibleChanged?.Remove(value);
        }
    }

    public event EventHandler TextChanged
    {
        add
        {
            if (mOnTextChanged == null)
                mOnTextChanged = new pIyO.SimpleWeakEvent();
            mOnTextChanged.Add(value, true);
        }
        remove
        {
          mOnTextChanged?.Remove(value);
        }
    }
    #endregion

    #region ItemAdded Event
    private void OnItemAdded(rMoX.EMoW eventArgs)
    {
        // Raising with no subscribers does nothing, since the holder was never created.
        itemAddedHandlers?.Raise(this, eventArgs);
    }
    #endregion

    #region ItemRemoved Event
    private void OnItemRemoved(rMoX.EMoW eventArgs)
    {
        itemRemovedHandlers?.Raise(this, eventArgs);
    }
    #endregion

    protected void OnVisibleChanged(EventArgs e)
    {
        mOnVisibleChanged?.Raise(this, e);
    }

    protected void OnTextChanged(EventArgs e)
    {
        mOnTextChanged?.Raise(this, e);
    }

    #region Constructors
    public MenuItem(HMfC.RMfD command = null, string text = null, EAkj.xAkT icon = null)
    {
        // Command is assigned before Text so that oMf4 receives the text just set; the Text setter
        // also raises TextChanged here, before anyone can have subscribed.
        Command = command;
        Text = text;
        if (Command != null)
            Command.oMf4(Text);
        Icon = icon;
        // The field defaults to false, so every constructed item is enabled only because of this
        // line.
        Enabled = true;
    }
    #endregion

    #region Enabled
    public bool Enabled
    {
        get
        {
            return mEnabled;
        }
        set
        {
            mEnabled = value;
        }
    }
    #endregion

    #region Fields
    public string Text
    {
        get
        {
            return mText;
        }
        set
        {
            mText = value;
            // TextChanged is raised on every assignment, even when the new value equals the old
            // one.
            OnTextChanged(EventArgs.Empty);
        }
    }

    public bool Visible
    {
        get
        {
            // An item shows only if its own flag is true and, when it has a command, that command
            // is visible too; the setter changes only the item's own flag.
            if (!mVisible)
            {
                return false;
            }

            if (Command == null)
            {
                return true;
            }

            return Command.Visible;
        }
        set
        {
            // VisibleChanged fires only when the item's own flag actually changes, not when the
            // command's visibility changes.
            if (mVisible != value)
            {
                mVisible = value;
                OnVisibleChanged(EventArgs.Empty);
            }
        }
    }
    public string ToolTipText
    {
        get
        {
            // Uses the hint, or Text when no hint is set, and appends the command's shortcut while
            // keeping any mnemonic marker.
            string text = mHint ?? Text;

            return AppendShortcut(text,
                          Command.Info.Shortcut, false);
        }
    }
    public static string RemoveMnemonic(object text)
    {
        // A null text gives an empty string rather than null.
        return ((string)text)?.Replace(lLQ0.ELQe.ULf1(31118), "") ?? "";
    }
    public static string AppendShortcut(object text, object shortcut,
      bool removeMnemonic = false)
    {
        // Arguments are typed object, so a text that is not a string or a shortcut that is not a
        // CommandShortcut throws InvalidCastException.
        if (removeMnemonic)
        {
            text = RemoveMnemonic(text);
        }
        var shortcutText =
          B12G.C123.D1pg().eLJj((CommandShortcut)shortcut);
        // When the shortcut has no text, the text is returned unchanged; with removeMnemonic false
        // this means a null text comes back as null.
        if (!string.IsNullOrEmpty(shortcutText))
        {
            text = ((string)text) + lLQ0.ELQe.ULf1(21116) + shortcutText + lLQ0.ELQe.ULf1(21124);
        }
        return (string)text;
    }
    public string Hint
    {
        get
        {
            string hint = mHint;
            if (hint == null) { hint = Text; }
            return hint;
        }
        set
        {
            mHint = value;
        }
    }

    public string Caption
    {
        get
        {
            string caption = mCaption;
            if (caption == null) { caption = Text; }
            return caption;
        }
        set
        {
            mCaption = value;
        }
    }

    public HMfC.RMfD Command
    {
        get
        {
            return mCommand;
        }
        set
        {
            mCommand = value;
        }
    }

    public MenuItem Parent
    {
        get
        {
            return mParent;
        }
        set
        {
            mParent = value;
        }
    }

    public MenuItem[] Items
    {
        get
        {
            // Returns a fresh copy of the child list, so changes to the array do not affect the
            // item; with no list, the shared empty array is returned instead of null.
            MenuItem[] items = mItems?.ToArray() ?? EmptyItems;
            return items;
        }
        set
        {
            // Assigning appends the given items to any existing children rather than replacing
            // them, raising ItemAdded for each one.
            if (mItems == null)
                mItems = new List<MenuItem>();
            for (var i = 0; i < value.Length; i++)
            {
                var control = value[i];
                AddItem(control);
            }
        }
    }
    #region Image Properties
    public EAkj.xAkT Icon
    {
        get
        {
            return mIcon;
        }
        set
        {
            mIcon = value;
        }
    }

    public EAkj.xAkT CheckedImage
    {
        get
        {
            return mCheckedImage;
        }
        set
        {
            mCheckedImage = value;
        }
    }

    public bool HasIcon
    {
        get
        {
            return Icon != null;
        }
    }

    public bool HasCheckedImage
    {
        get
        {
            return CheckedImage != null;
        }
    }
    #endregion

    #region Utility Properties
    public bool HasItems
    {
        get
        {
            // This is true once the list exists, even if it is empty, for example after RemoveItem
            // has created it.
            return mItems != null;
        }
    }
    #endregion
    #endregion

    #region Methods
    #region Cloning Methods
    public MenuItem Clone(Dictionary<MenuItem, MenuItem> oldToShadowedMenuItems)
    {
        var control = new MenuItem();
        control.Parent = null;
        control.Text = Text;
        control.Command = Command;
        control.Icon = Icon;
        control.CheckedImage = CheckedImage;
        control.Hint = Hint;
        control.Caption = Caption;
        // Visible, Hint and Caption are copied from their computed values; if mHint is null and
        // Text is "Open", the copy stores "Open" as its own hint, which no longer follows later
        // changes to Text.
        control.Visible = Visible;
        control.Enabled = Enabled;
        if (HasItems)
            control.mItems = Items.Select(item => item.Clone(oldToShadowedMenuItems)).ToList();

        // The pair is added after the children are cloned, so descendants appear in the dictionary
        // before their parent; Add throws if the same item is cloned twice into one dictionary, as
        // happens when the shared Separator occurs twice.
        oldToShadowedMenuItems.Add(this, control);
        return control;
    }
    #endregion

    #region FindItem and FindItemByName Methods
    public MenuItem FindItem(HMfC.RMfD command)
    {
        // Only direct children are searched, and the first match wins.
        return mItems.FirstOrDefault(menuItem => menuItem.Command == command);
    }

    public MenuItem FindItemByName(string name)
    {
        return mItems.FirstOrDefault(menuItem => menuItem.Command != null && menuItem.Command.Name == name);
    }
    #endregion

    #region Add Methods
    public void AddCommand(HMfC.RMfD command = null, string text = null, EAkj.xAkT icon = null)
    {
        AddItem(new MenuItem(command, text, icon));
    }

    public void AddItem(MenuItem control)
    {
        if (mItems == null)
            mItems = new List<MenuItem>();

        control.Parent = this;
        mItems.Add(control);
        // The child's previous Parent is overwritten without detaching the child from its old
        // list.
        OnItemAdded(new rMoX.EMoW(control));
    }

    public void AddItems(IEnumerable<MenuItem> items)
    {
        if (mItems == null)
            mItems = new List<MenuItem>();

        foreach (var item in items)
            AddItem(item);
    }
    #endregion

    #region Insert Methods
    public void InsertItem(int index, MenuItem item)
    {
        if (mItems == null)
            mItems = new List<MenuItem>();

        item.Parent = this;
        // The index must be between 0 and the current count, as required by List.Insert.
        mItems.Insert(index, item);

        OnItemAdded(new rMoX.EMoW(item));
    }
    #endregion

    #region Remove Methods
    public void RemoveItem(MenuItem item)
    {
        if (mItems == null)
            mItems = new List<MenuItem>();

        item.Parent = null;
        // Parent is cleared and ItemRemoved is raised whether or not the item was in the list.
        mItems.Remove(item);

        OnItemRemoved(new rMoX.EMoW(item));
    }
    #endregion

    #region Factory Methods
    public static MenuItem[] CreateItems(object menuItems,
        Dictionary<string, HMfC.RMfD> commandNameMap,
        object commands, object icons)
    {
        int i;
        // The three arrays are parallel: entry i of menuItems, commands and icons describe one
        // item, and the length comes from menuItems alone.
        var controls = new MenuItem[(((Array)menuItems)).Length];

        for (i = 0; i < (((Array)menuItems)).Length; i++)
        {
            if (((object[])icons)[i] != null)
            {
                // When an icon is present, the command name is looked up with the indexer, so it
                // must be in the map; without an icon, an unknown name gives a null command.
                var item = new MenuItem(commandNameMap[(string)((object[])commands)[i]],
                    (string)((object[])menuItems)[i]);
                item.Icon = (EAkj.xAkT)((object[])icons)[i];
                controls[i] = item;
            }
            else
            {
                controls[i] = new MenuItem(
                    (commandNameMap.TryGetValue(
                        (string)((object[])commands)[i], out var found486) ? found486 : default),
                    (string)((object[])menuItems)[i]);
            }
        }
        return controls;
    }


    public static List<MenuItem> CreateItems(List<HMfC.RMfD> commands)
    {
        var items = new List<MenuItem>(commands.Count);
        foreach (var command in commands)
        {
            // Entries equal to NMlv all become the one shared Separator instance, not separate
            // copies.
            if (command == OMn7.VMnk.NMlv)
                items.Add(Separator);
            else
            {
                var item = new MenuItem(command, command.fMvx());
                item.Icon = command.DMvg();
                items.Add(item);
            }
        }
        return items;
    }

    public static MenuItem[] CreateItems(object menuItems,
        Dictionary<string, HMfC.RMfD> commandNameMap,
        object commands, object icons, object checkedImages)
    {
        var items = CreateItems(menuItems, commandNameMap, commands, icons);
        // The checkedImages array is optional; when given, each non-null entry i sets the
        // CheckedImage of item i, so the array must not be longer than menuItems.
        if (checkedImages != null)
            for (var i = 0; i < (((Array)checkedImages)).Length; i++)
                if (((object[])checkedImages)[i] != null)
                    items[i].CheckedImage = (EAkj.xAkT)((object[])checkedImages)[i];

        return items;
    }

    #endregion
    #endregion

    #region Build A names
    // The names below are the ones build A's callers use (they knew this class as global::Menus.MenuItem);
    // each is the member of the same meaning in this class.

    public static MenuItem YMQR
    {
        // Returns the same shared instance as Separator.
        get { return Separator; }
    }

    public HMfC.RMfD IMQF()
    {
        return Command;
    }

    public void sMQs(HMfC.RMfD value)
    {
        Command = value;
    }

    public MenuItem[] OMQb()
    {
        return Items;
    }

    /// <summary>
    /// Forwards to the List-based CreateItems, so separators and icons are handled the same way.
    /// </summary>
    public static List<MenuItem> vMQx(List<HMfC.RMfD> commands)
    {
        return CreateItems(commands);
    }

    public static MenuItem[] mMoz(object menuItems, Dictionary<string, HMfC.RMfD> commandNameMap, object commands, object icons)
    {
        return CreateItems(menuItems, commandNameMap, commands, icons);
    }

    public static string MMoR(object text, object shortcut, bool removeMnemonic = false)
    {
        return AppendShortcut(text, shortcut, removeMnemonic);
    }
    #endregion

    /// <summary>
    /// A single shared empty array, so that Items never returns null.
    /// </summary>
    private static readonly MenuItem[] EmptyItems = new MenuItem[0];
    /// <summary>
    /// One instance shared by every list that uses it, so its Parent is whichever AddItem or
    /// InsertItem set it last.
    /// </summary>
    public static readonly MenuItem Separator = new MenuItem(text: lLQ0.ELQe.ULf1(18804));
    private string mCaption;
    private string mHint;
    private List<MenuItem> mItems;
    private string mText;
    /// <summary>
    /// Starts true, so a new item is shown unless its command is hidden.
    /// </summary>
    private bool mVisible = true;
    private bool mEnabled;
    private HMfC.RMfD mCommand;
    private MenuItem mParent;
    private EAkj.xAkT mIcon;
    private EAkj.xAkT mCheckedImage;
}
}
