/*
 * Builds a menu of selectable items for widget filtering, visibility, an icon-bar toggle, a
 * duplicate toggle and ordering, and keeps the chosen values in properties. Each group is held in
 * a two-way dictionary that maps an item to its value and back. A click can then find its value,
 * and the previously chosen item can be found from the current value. OFmV applies clicks and then
 * calls AV8. Order items made by AddOrderMenuItem also report through OnOrderMenuItemSelected,
 * which raises OrderFilterSelected. The shorter constructor builds a reduced menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ContextMenuItems;
using ContextMenuSeparators;

namespace ContextMenuActions
{
    public class WidgetManagerContextMenuAction : dVH.OVU
    {
        /// <summary>
        /// Radio group for the widget filter, with four filters in the full constructor and two
        /// (All and DynamicPanel) in the shorter one.
        /// </summary>
        private readonly TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.WidgetFilter> _widgetMenuItems;
        private readonly TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.VisibilityFilter> _visibilityMenuItems;
        /// <summary>
        /// For the icon and duplicate toggles the stored bool is only a membership marker: OFmV
        /// checks ContainsKey and never reads the value.
        /// </summary>
        private readonly TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, bool> _iconMenuItems;
        private readonly TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, bool> _duplicateMenuItems;
        /// <summary>
        /// Holds the order radio items, and the next line holds the order-action item; both fields,
        /// like _duplicateMenuItems, are assigned only by the full constructor and stay null with
        /// the shorter one.
        /// </summary>
        private readonly TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.OrderSort> _orderMenuItems;
        private readonly TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, bool> _orderActionMenuItems;

        private Quaratia.Platform.WidgetFilter _widget;
        private Quaratia.Platform.VisibilityFilter _visibility;
        private bool _showicons;
        private bool _showduplicate;
        private Quaratia.Platform.OrderSort _orderSort;
        private bool _orderActionSelected;

        /// <summary>
        /// Listeners of OrderFilterSelected are kept here through the weak-event helper and are
        /// raised only by OnOrderFilterSelected.
        /// </summary>
        private readonly EventHelpers.WeakEvent _orderFilterSelected = new EventHelpers.WeakEvent();

        /// <summary>
        /// Properties are set before any item is built because each item's initial check state is
        /// read from them; for example, with widget = Masters only the Masters radio starts
        /// selected.
        /// </summary>
        public WidgetManagerContextMenuAction(Quaratia.Platform.WidgetFilter widget, Quaratia.Platform.VisibilityFilter visibility, bool showIcons, bool showDuplicateMenuItem, Quaratia.Platform.OrderSort orderSort)
        {
            Widget = widget;

            Visibility = visibility;

            ShowIcons = showIcons;

            ShowDuplicateMenuItem = showDuplicateMenuItem;

            CurrentOrderSort = orderSort;

            // The order-action item starts unselected because its initial state is read from this
            // property further down.
            OrderActionSelected = false;

            // Create widget menuitems and assign to commands
            _widgetMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.WidgetFilter>
            {
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33562)), Widget == Quaratia.Platform.WidgetFilter.All, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.WidgetFilter.All,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33588)), Widget == Quaratia.Platform.WidgetFilter.DynamicPanel, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.WidgetFilter.DynamicPanel,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33620)), Widget == Quaratia.Platform.WidgetFilter.Masters, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.WidgetFilter.Masters,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33644)), Widget == Quaratia.Platform.WidgetFilter.DynamicPanelOrMaster, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.WidgetFilter.DynamicPanelOrMaster
            };
            XVN(new SeparatorMenuItem());

            // Icon bar checkbox
            _iconMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, bool>
            {
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33704)), ShowIcons, Quaratia.Client.WindowlessControls.SelectedType.CheckBox, null)] = true
            };

            _duplicateMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, bool>
            {
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33724)), ShowDuplicateMenuItem, Quaratia.Client.WindowlessControls.SelectedType.CheckBox, null)] = true
            };
            XVN(new SeparatorMenuItem());

            // Visibility Menu Items
            _visibilityMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.VisibilityFilter>
            {
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33752)), visibility == Quaratia.Platform.VisibilityFilter.Both, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.VisibilityFilter.Both,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33792)), visibility == Quaratia.Platform.VisibilityFilter.Visible, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.VisibilityFilter.Visible,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33808)), visibility == Quaratia.Platform.VisibilityFilter.Hidden, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.VisibilityFilter.Hidden
            };
            XVN(new SeparatorMenuItem());

            // Order menu items
            _orderMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.OrderSort>
            {
                [AddOrderMenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33828)), orderSort == Quaratia.Platform.OrderSort.FrontToBack, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.OrderSort.FrontToBack,
                [AddOrderMenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33868)), orderSort == Quaratia.Platform.OrderSort.BackToFront, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.OrderSort.BackToFront
            };
            XVN(new SeparatorMenuItem());

            // Text and alternate text use the same lookup, so when selected, the AltText drawing
            // in CheckBoxMenuItem shows the same label instead of a check mark or dot.
            _orderActionMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, bool>
            {
                [AddOrderMenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(33908)), OrderActionSelected, Quaratia.Client.WindowlessControls.SelectedType.AltText, DfF.nf1.i2JE(fraD.xraI.qESJ(33908)))] = true
            };

            // Called once, after every item and separator of this constructor has been created.
            cV0();
        }

        /// <summary>
        /// Reduced menu with only the All and DynamicPanel widget radios, the icon checkbox and the
        /// visibility radios; ShowDuplicateMenuItem is fixed to false and no order or order-action
        /// items are created.
        /// </summary>
        public WidgetManagerContextMenuAction(Quaratia.Platform.WidgetFilter widget, Quaratia.Platform.VisibilityFilter visibility, bool showIcons)
        {
            Widget = widget;

            Visibility = visibility;

            ShowIcons = showIcons;

            ShowDuplicateMenuItem = false;

            CurrentOrderSort = Gei.deX.WidgetManagerOrderSort; // don't change the current order sort

            // Create widget menuitems and assign to commands
            _widgetMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.WidgetFilter>
            {
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33562)), Widget == Quaratia.Platform.WidgetFilter.All, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.WidgetFilter.All,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33588)), Widget == Quaratia.Platform.WidgetFilter.DynamicPanel, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.WidgetFilter.DynamicPanel
            };
            XVN(new SeparatorMenuItem());

            // Icon bar checkbox
            _iconMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, bool>
            {
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33704)), ShowIcons, Quaratia.Client.WindowlessControls.SelectedType.CheckBox, null)] = true
            };
            XVN(new SeparatorMenuItem());

            // Visibility Menu Items
            _visibilityMenuItems = new TwoWayCollections.TwoWayDictionary<CheckBoxMenuItem, Quaratia.Platform.VisibilityFilter>
            {
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33752)), visibility == Quaratia.Platform.VisibilityFilter.Both, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.VisibilityFilter.Both,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33792)), visibility == Quaratia.Platform.VisibilityFilter.Visible, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.VisibilityFilter.Visible,
                [CVC(DfF.nf1.i2JE(fraD.xraI.qESJ(33808)), visibility == Quaratia.Platform.VisibilityFilter.Hidden, Quaratia.Client.WindowlessControls.SelectedType.Radio, null)] = Quaratia.Platform.VisibilityFilter.Hidden
            };

            cV0();
        }

        public Quaratia.Platform.WidgetFilter Widget
        {
            get => _widget;
            private set
            {
                _widget = value;
            }
        }

        public Quaratia.Platform.VisibilityFilter Visibility
        {
            get => _visibility;
            private set
            {
                _visibility = value;
            }
        }

        public bool ShowIcons
        {
            get => _showicons;
            private set
            {
                _showicons = value;
            }
        }

        public bool ShowDuplicateMenuItem
        {
            get => _showduplicate;
            private set
            {
                _showduplicate = value;
            }
        }

        public Quaratia.Platform.OrderSort CurrentOrderSort
        {
            get => _orderSort;
            private set
            {
                _orderSort = value;
            }
        }

        public bool OrderActionSelected
        {
            get => _orderActionSelected;
            set
            {
                _orderActionSelected = value;
            }
        }

        /// <summary>
        /// Factory method to create and configure order sort menu items.
        /// </summary>
        /// <param name="text">Menu item text</param>
        /// <param name="selected">Whether the menu item is initially selected</param>
        /// <param name="type">Selection indicator type (default: Radio)</param>
        /// <param name="alterText">Display text when using AltText type</param>
        /// <returns>The created and configured menu item</returns>
        private CheckBoxMenuItem AddOrderMenuItem(string text,
            bool selected,
            Quaratia.Client.WindowlessControls.SelectedType type = Quaratia.Client.WindowlessControls.SelectedType.Radio,
            string alterText = null)
        {
            // The item's font comes from B7o.O78.cq50().uqHr(); type defaults to Radio, and
            // alterText is only drawn for the AltText type.
            var mi = new CheckBoxMenuItem(text, selected, B7o.O78.cq50().uqHr(), type, alterText);
            // Hooks this item to OnOrderMenuItemSelected, which is how order choices reach
            // OrderFilterSelected listeners.
            mi.eYmH(new System.EventHandler<P57.H55>(OnOrderMenuItemSelected));
            XVN(mi);
            // Returned so the constructor can use the item as its dictionary key.
            return mi;
        }

        protected override void OFmV(object sender, P57.H55 e)
        {
            // The sender is cast without a check, so only CheckBoxMenuItem senders may reach this
            // handler.
            CheckBoxMenuItem item = (CheckBoxMenuItem)sender;

            // Groups are tested in order and at most one branch runs; each branch looks up the
            // clicked item as a key.
            if (_widgetMenuItems.ContainsKey(item))
            {
                Quaratia.Platform.WidgetFilter wd = _widgetMenuItems[item];
                // Clicking the already chosen radio returns early and skips AV8, so reselecting a
                // choice has no effect.
                if (wd == Widget)
                    return;
                // Worked case: Widget is All and the DynamicPanel item is clicked;
                // GetKeyFromValue(All) finds the All item, which is cleared, then the clicked item
                // is checked and Widget becomes DynamicPanel. This relies on the current Widget
                // having an item in the group.
                _widgetMenuItems.GetKeyFromValue(Widget).Selected = false;
                item.Selected = true;
                Widget = wd;
            }
            else if (_visibilityMenuItems.ContainsKey(item))
            {
                Quaratia.Platform.VisibilityFilter vf = _visibilityMenuItems[item];
                if (vf == Visibility)
                    return;
                _visibilityMenuItems.GetKeyFromValue(Visibility).Selected = false;
                item.Selected = true;
                Visibility = vf;
            }
            else if (_iconMenuItems.ContainsKey(item))
            {
                // Show/Hide the icon bar
                bool show = !ShowIcons;
                // Toggles flip the stored flag rather than reading the item, and then write the
                // same value to both, so item and property agree after every click.
                item.Selected = show;
                ShowIcons = show;
            }
            else if (_duplicateMenuItems.ContainsKey(item))
            {
                bool show = !ShowDuplicateMenuItem;
                item.Selected = show;
                ShowDuplicateMenuItem = show;
            }
            else if (_orderMenuItems.ContainsKey(item))
            {
                // Same clear-then-select radio pattern as the widget group, applied to the order
                // choice.
                Quaratia.Platform.OrderSort os = _orderMenuItems[item];
                if (os == CurrentOrderSort)
                    return;
                _orderMenuItems.GetKeyFromValue(CurrentOrderSort).Selected = false;
                item.Selected = true;
                CurrentOrderSort = os;
            }

            // Reached after every change made above; only the three radio early returns skip it.
            AV8();
        }

        /// <summary>
        /// Handles items built by AddOrderMenuItem: an order radio switches CurrentOrderSort with
        /// the same clear-then-select steps as OFmV, and the action item is marked selected.
        /// </summary>
        private void OnOrderMenuItemSelected(object sender, P57.H55 e)
        {
            CheckBoxMenuItem item = (CheckBoxMenuItem)sender;

            if (_orderMenuItems.ContainsKey(item))
            {
                Quaratia.Platform.OrderSort os = _orderMenuItems[item];
                // Choosing the current order returns before OrderFilterSelected is raised, so
                // listeners are told only of real order changes.
                if (os == CurrentOrderSort)
                    return;
                _orderMenuItems.GetKeyFromValue(CurrentOrderSort).Selected = false;
                item.Selected = true;
                CurrentOrderSort = os;
            }
            else if (_orderActionMenuItems.ContainsKey(item))
            {
                // The action item is set, not toggled: repeated clicks keep it and
                // OrderActionSelected true, yet each click raises the event again.
                item.Selected = true;
                OrderActionSelected = true;
            }

            OnOrderFilterSelected();
        }

        /// <summary>
        /// Add and remove are forwarded to the weak-event helper held in _orderFilterSelected.
        /// </summary>
        public event System.EventHandler OrderFilterSelected
        {
            add
            {
                _orderFilterSelected.Add(value, true);
            }
            remove
            {
                _orderFilterSelected.Remove(value);
            }
        }

        private void OnOrderFilterSelected()
        {
            // Passes this instance as sender with EventArgs.Empty, so listeners read the new state
            // from the properties.
            _orderFilterSelected.Raise(this, System.EventArgs.Empty);
        }
    }
}
