using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DrkD;
using BrbP;

namespace urkG
{
    /// <summary>
    /// Build B's menu model: an item with a command, text, icon and child items. The same class
    /// as build A's Menus.MenuItem.
    /// </summary>
    public class hrkq
    {
        private WeakEvents.WeakEvent<Trku.MenuItemClickedEventArgs> itemAddedHandlers;
        private WeakEvents.WeakEvent<Trku.MenuItemClickedEventArgs> itemRemovedHandlers;
        private EventHelpers.WeakEvent mOnVisibleChanged;
        private EventHelpers.WeakEvent mOnTextChanged;

        private static readonly hrkq[] EmptyItems = new hrkq[0];

        /// <summary>
        /// The one shared separator item; anything set on it affects every menu that uses it.
        /// </summary>
        public static readonly hrkq ycLs = new hrkq(null, fraD.xraI.qESJ(19750), null);

        private string mCaption;
        private string mHint;
        private List<hrkq> mItems;
        private string mText;
        private bool mVisible = true;
        private bool mShownInMainMenu = true;
        private bool mEnabled = true;
        private irkI mCommand;
        private hrkq mParent;
        private Jrb4 mIcon;

        /// <summary>
        /// Adds an ItemAdded handler. Handlers are stored lazily, so an item nobody listens to
        /// allocates no handler list.
        /// </summary>
        public void zcLe(EventHandler<Trku.MenuItemClickedEventArgs> value)
        {
            if (itemAddedHandlers == null)
                itemAddedHandlers = new WeakEvents.WeakEvent<Trku.MenuItemClickedEventArgs>();
            itemAddedHandlers.Add(value, true);
        }

        public void FcL1(EventHandler<Trku.MenuItemClickedEventArgs> value)
        {
            itemAddedHandlers?.Remove(value);
        }

        /// <summary>
        /// Adds an ItemRemoved handler.
        /// </summary>
        public void YcLl(EventHandler<Trku.MenuItemClickedEventArgs> value)
        {
            if (itemRemovedHandlers == null)
                itemRemovedHandlers = new WeakEvents.WeakEvent<Trku.MenuItemClickedEventArgs>();
            itemRemovedHandlers.Add(value, true);
        }

        public void QcLR(EventHandler<Trku.MenuItemClickedEventArgs> value)
        {
            itemRemovedHandlers?.Remove(value);
        }

        /// <summary>
        /// Adds a VisibleChanged handler.
        /// </summary>
        public void mcL3(EventHandler value)
        {
            if (mOnVisibleChanged == null)
                mOnVisibleChanged = new EventHelpers.WeakEvent();
            mOnVisibleChanged.Add(value, true);
        }

        public void fcLF(EventHandler value)
        {
            mOnVisibleChanged?.Remove(value);
        }

        /// <summary>
        /// Adds a TextChanged handler.
        /// </summary>
        public void kcL5(EventHandler value)
        {
            if (mOnTextChanged == null)
                mOnTextChanged = new EventHelpers.WeakEvent();
            mOnTextChanged.Add(value, true);
        }

        public void acLy(EventHandler value)
        {
            mOnTextChanged?.Remove(value);
        }

        private void OnItemAdded(Trku.MenuItemClickedEventArgs eventArgs)
        {
            itemAddedHandlers?.Raise(this, eventArgs);
        }

        private void OnItemRemoved(Trku.MenuItemClickedEventArgs eventArgs)
        {
            itemRemovedHandlers?.Raise(this, eventArgs);
        }

        protected void OnVisibleChanged(EventArgs e)
        {
            mOnVisibleChanged?.Raise(this, e);
        }

        protected void OnTextChanged(EventArgs e)
        {
            mOnTextChanged?.Raise(this, e);
        }

        public hrkq(irkI command = null, string text = null, Jrb4 icon = null)
        {
            mCommand = command;
            Text = text;
            // Runs after Text is set, so the command receives the final text, which may be null.
            if (mCommand != null)
                mCommand.jchQ(Text);
            mIcon = icon;
        }

        /// <summary>
        /// TextChanged fires on every assignment, even when the value is unchanged.
        /// </summary>
        public string Text
        {
            get
            {
                return mText;
            }
            set
            {
                mText = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// An item is shown only when both its own flag and its command, if any, allow it.
        /// VisibleChanged fires only on a real change of the local flag.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (!mVisible)
                    return false;
                if (mCommand == null)
                    return true;
                return mCommand.Visible;
            }
            set
            {
                if (mVisible != value)
                {
                    mVisible = value;
                    OnVisibleChanged(EventArgs.Empty);
                }
            }
        }

        public string Hint
        {
            get
            {
                return mHint ?? Text;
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
                return mCaption ?? Text;
            }
            set
            {
                mCaption = value;
            }
        }

        public irkI acQb()
        {
            return mCommand;
        }

        public void ScQN(irkI value)
        {
            mCommand = value;
        }

        public hrkq ycQC()
        {
            return mParent;
        }

        /// <summary>
        /// A copy of the child items, so changing the array does not change the menu.
        /// </summary>
        public hrkq[] WcQz()
        {
            return mItems?.ToArray() ?? EmptyItems;
        }

        /// <summary>
        /// Appends rather than replaces; a null value throws.
        /// </summary>
        public void dcLr(hrkq[] value)
        {
            if (mItems == null)
                mItems = new List<hrkq>();
            for (int i = 0; i < value.Length; i++)
                lcQQ(value[i]);
        }

        public Jrb4 Icon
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

        /// <summary>
        /// True once the list exists, even after every child has been removed.
        /// </summary>
        public bool BcLI()
        {
            return mItems != null;
        }

        /// <summary>
        /// Whether the menu is put on the main menu bar of its own; true by default. Menus that
        /// are only merged into others turn it off.
        /// </summary>
        public bool UcQ1()
        {
            return mShownInMainMenu;
        }

        public void pcQu(bool value)
        {
            mShownInMainMenu = value;
        }

        /// <summary>
        /// Sets whether the item is enabled; it starts enabled (build A: Enabled, build C: HWoI).
        /// Neither twin's menu rendering reads the flag, which only travels with the item.
        /// </summary>
        public void LcQP(bool value)
        {
            mEnabled = value;
        }

        /// <summary>
        /// Searches direct children only, for the first whose command has the name; throws on an
        /// item that never had children.
        /// </summary>
        public hrkq DcQm(string name)
        {
            return mItems.FirstOrDefault(menuItem => menuItem.mCommand != null && menuItem.mCommand.Name == name);
        }

        public void ucQU(irkI command = null, string text = null, Jrb4 icon = null)
        {
            lcQQ(new hrkq(command, text, icon));
        }

        /// <summary>
        /// Nothing checks for an existing parent or a duplicate, so adding one item twice lists it
        /// twice and makes the last owner its Parent.
        /// </summary>
        public void lcQQ(hrkq control)
        {
            if (mItems == null)
                mItems = new List<hrkq>();
            control.mParent = this;
            mItems.Add(control);
            OnItemAdded(new Trku.MenuItemClickedEventArgs(control));
        }

        public void ecQL(IEnumerable<hrkq> items)
        {
            if (mItems == null)
                mItems = new List<hrkq>();
            foreach (hrkq item in items)
                lcQQ(item);
        }

        /// <summary>
        /// index must be in 0..Count, or List.Insert throws.
        /// </summary>
        public void wcQh(int index, hrkq item)
        {
            if (mItems == null)
                mItems = new List<hrkq>();
            item.mParent = this;
            mItems.Insert(index, item);
            OnItemAdded(new Trku.MenuItemClickedEventArgs(item));
        }

        /// <summary>
        /// The script arrays are parallel: commands and icons must be at least as long as
        /// menuItems. With an icon the command name must be in the map, or the indexer throws;
        /// without one, an unknown name gives an item with no command.
        /// </summary>
        public static hrkq[] EcQK(object menuItems, Dictionary<string, irkI> commandNameMap, object commands, object icons)
        {
            hrkq[] controls = new hrkq[((Array)menuItems).Length];
            for (int i = 0; i < ((Array)menuItems).Length; i++)
            {
                if (((object[])icons)[i] != null)
                {
                    hrkq item = new hrkq(commandNameMap[(string)((object[])commands)[i]], (string)((object[])menuItems)[i]);
                    item.Icon = (Jrb4)((object[])icons)[i];
                    controls[i] = item;
                }
                else
                {
                    controls[i] = new hrkq(
                        commandNameMap.TryGetValue((string)((object[])commands)[i], out irkI found) ? found : null,
                        (string)((object[])menuItems)[i]);
                }
            }
            return controls;
        }

        /// <summary>
        /// One item a command, with the command's current text and image.
        /// </summary>
        public static List<hrkq> dcQf(List<irkI> commands)
        {
            List<hrkq> items = new List<hrkq>(commands.Count);
            foreach (irkI command in commands)
            {
                hrkq item = new hrkq(command, command.echU());
                item.Icon = command.Jchh();
                items.Add(item);
            }
            return items;
        }
    }
}
