/*
 * Builds a context menu of checkable items for choosing a widget filter, a visibility filter, two
 * show flags, an order sort and a navigation-items option, and keeps each choice in a property
 * that callers read back. Each constructor adds CheckBoxMenuItem entries group by group, with
 * MenuSeparator items between groups, and records every item in a dictionary keyed by the item, so
 * a click can be traced to its group and value. Clicks are handled in OnItemClick, which swaps the
 * radio selection or toggles a check box and then calls CloseMenu. Item_RadioChanged is registered
 * only on items made by AddOrderMenuItem; it updates the order or navigation choice and raises
 * Refresh. The properties are set before the dictionaries are built because each item's initial
 * check state is read from them.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Properties;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;
using WindowlessMenus;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;

namespace WidgetManager
{
    /// <summary>
    /// Adds filtering and sorting controls to the widget manager context menu.
    /// </summary>
    public partial class WidgetManagerContextMenu : ContextMenu
    {
        /// <summary>
        /// Maps each widget-filter radio item to the filter it stands for; OnItemClick uses the key
        /// to recognise the group and the value to update Widget.
        /// </summary>
        private readonly Dictionary<CheckBoxMenuItem, WidgetFilter> _widgets;
        private readonly Dictionary<CheckBoxMenuItem, VisibilityFilter> _visibilities;
        /// <summary>
        /// Holds one entry and only ContainsKey is ever read, so the true value is a placeholder
        /// and the dictionary just recognises the 'Initial State' check box.
        /// </summary>
        private readonly Dictionary<CheckBoxMenuItem, bool> _showInitialSet;
        private readonly Dictionary<CheckBoxMenuItem, bool> _showIgnoreMakeDefaults;
        /// <summary>
        /// Its items are created by AddOrderMenuItem, so both OnItemClick and Item_RadioChanged
        /// consult this map.
        /// </summary>
        private readonly Dictionary<CheckBoxMenuItem, OrderSort> _orderSorts;
        /// <summary>
        /// Like the show-flag maps, only ContainsKey is read, so it serves to recognise the
        /// navigation-items entry.
        /// </summary>
        private readonly Dictionary<CheckBoxMenuItem, bool> _navigableItemFilters;

        private WidgetFilter _widget;

        /// <summary>
        /// Gets the current widget filter.
        /// </summary>
        public WidgetFilter Widget
        {
            get { return _widget; }
            private set
            {
                _widget = value;
            }
        }

        private VisibilityFilter _visibility;

        /// <summary>
        /// Gets the current visibility filter.
        /// </summary>
        public VisibilityFilter Visibility
        {
            get { return _visibility; }
            private set
            {
                _visibility = value;
            }
        }

        private bool _sortByCreation;

        /// <summary>
        /// Gets whether to include the "Initial State" set.
        /// </summary>
        public bool ShowInitialSet
        {
            get { return _sortByCreation; }
            private set
            {
                _sortByCreation = value;
            }
        }

        private bool _indentChildren;

        /// <summary>
        /// Gets whether to show the "Ignore Make Default" events.
        /// </summary>
        public bool ShowIgnoreMakeDefaults
        {
            get { return _indentChildren; }
            private set
            {
                _indentChildren = value;
            }
        }

        private OrderSort _orderSort;

        /// <summary>
        /// Gets the custom sort order.
        /// </summary>
        public OrderSort OrderSort
        {
            get { return _orderSort; }
            private set
            {
                _orderSort = value;
            }
        }

        private bool _sortByName;

        /// <summary>
        /// Gets or sets whether the "Current Diagram Navigation Items" option is selected.
        /// </summary>
        public bool SortByName
        {
            get { return _sortByName; }
            set
            {
                _sortByName = value;
            }
        }

        /// <summary>
        /// Holds the Refresh subscribers; being readonly, it must be created in each constructor
        /// before any handler can be added.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent _events;

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetManagerContextMenu"/> class.
        /// </summary>
        /// <param name="widget">Widget to filter on.</param>
        /// <param name="visibility">Visibilities to filter on.</param>
        /// <param name="root">Defines whether to show the "Initial State" set.</param>
        /// <param name="eventType">Defines whether to show the "Ignore Make Default" events.</param>
        /// <param name="orderSorts">Defines how to order items.</param>
        public WidgetManagerContextMenu(
            WidgetFilter widget,
            VisibilityFilter visibility,
            bool root,
            bool eventType,
            OrderSort orderSorts)
        {
            this._events = new global::pIyO.SimpleWeakEvent();

            // The properties are assigned before any item is built, because each item's initial
            // Selected flag below is computed from them.
            Widget = widget;
            Visibility = visibility;
            ShowInitialSet = root;
            ShowIgnoreMakeDefaults = eventType;
            OrderSort = orderSorts;
            SortByName = false;

            // Each Widget == comparison picks the starting radio; with widget = Masters only the
            // 'Masters' item starts selected. The initializer runs the AddMenuItem calls in source
            // order, before the separator added next.
            _widgets = new Dictionary<CheckBoxMenuItem, WidgetFilter>
            {
                {AddMenuItem(
                Localizer.Get("All"),
                Widget == WidgetFilter.All,
                SelectedType.Radio,
                null), WidgetFilter.All},
                {AddMenuItem(
                Localizer.Get("Dynamic Panels"),
                Widget == WidgetFilter.DynamicPanel,
                SelectedType.Radio,
                null), WidgetFilter.DynamicPanel},
                {AddMenuItem(
                Localizer.Get("Masters"),
                Widget == WidgetFilter.Masters,
                SelectedType.Radio,
                null), WidgetFilter.Masters},
                {AddMenuItem(
                Localizer.Get("Dynamic Panels and Masters"),
                Widget == WidgetFilter.DynamicPanelOrMaster,
                SelectedType.Radio,
                null), WidgetFilter.DynamicPanelOrMaster}
            };

            AddItem(new MenuSeparator());

            // The start state comes from ShowInitialSet; the dictionary value true is not read
            // anywhere.
            _showInitialSet = new Dictionary<CheckBoxMenuItem, bool>
            {
                {AddMenuItem(
                Localizer.Get("Show 'Inital State'"),
                ShowInitialSet,
                SelectedType.CheckBox,
                null), true}
            };
            _showIgnoreMakeDefaults = new Dictionary<CheckBoxMenuItem, bool>
            {
                {AddMenuItem(
                Localizer.Get("Show 'Ignore Make Default' Events"),
                ShowIgnoreMakeDefaults,
                SelectedType.CheckBox,
                null), true}
            };

            AddItem(new MenuSeparator());

            _visibilities = new Dictionary<CheckBoxMenuItem, VisibilityFilter>
            {
                {AddMenuItem(
                Localizer.Get("Visible and Hidden"),
                Visibility == VisibilityFilter.Both,
                SelectedType.Radio,
                null), VisibilityFilter.Both},
                {AddMenuItem(
                Localizer.Get("Only Visible"),
                Visibility == VisibilityFilter.Visible,
                SelectedType.Radio,
                null), VisibilityFilter.Visible},
                {AddMenuItem(
                Localizer.Get("Only Hidden"),
                Visibility == VisibilityFilter.Hidden,
                SelectedType.Radio,
                null), VisibilityFilter.Hidden}
            };

            AddItem(new MenuSeparator());

            // These items come from AddOrderMenuItem, so besides OnItemClick their clicks also run
            // Item_RadioChanged, which raises Refresh.
            _orderSorts = new Dictionary<CheckBoxMenuItem, OrderSort>
            {
                {AddOrderMenuItem(
                Localizer.Get("Sort by Top to Bottom"),
                OrderSort == OrderSort.FrontToBack,
                SelectedType.Radio,
                null), OrderSort.FrontToBack},
                {AddOrderMenuItem(
                Localizer.Get("Sort by Bottom to Top"),
                OrderSort == OrderSort.BackToFront,
                SelectedType.Radio,
                null), OrderSort.BackToFront}
            };

            AddItem(new MenuSeparator());

            // With SelectedType.AltText a selected item draws no check mark or dot, it only swaps
            // its label for the alt text; both are the same localized string here, so the text
            // stays the same. SortByName was just set to false, so the item starts unselected.
            _navigableItemFilters = new Dictionary<CheckBoxMenuItem, bool>
            {
                {AddOrderMenuItem(
                Localizer.Get("Current Diagram Navigation Items"),
                SortByName,
                SelectedType.AltText,
                Localizer.Get("Current Diagram Navigation Items")),
                true}
            };
            AddCheckBoxes();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetManagerContextMenu"/> class
        /// with the stored sort order.
        /// </summary>
        /// <param name="widget">Widget to filter on.</param>
        /// <param name="visibility">Visibilities to filter on.</param>
        /// <param name="root">Defines whether to show the "Initial State" set.</param>
        public WidgetManagerContextMenu(
            WidgetFilter widget,
            VisibilityFilter visibility,
            bool root)
        {
            this._events = new global::pIyO.SimpleWeakEvent();

            Widget = widget;
            Visibility = visibility;
            ShowInitialSet = root;
            ShowIgnoreMakeDefaults = false;
            // Here the order comes from the stored setting and ShowIgnoreMakeDefaults starts
            // false; this overload builds only the widget group (with two choices), the 'Initial
            // State' box and the visibility group.
            OrderSort = Settings.Default.WidgetManagerOrderSort;

            _widgets = new Dictionary<CheckBoxMenuItem, WidgetFilter>
            {
                {AddMenuItem(
                Localizer.Get("All"),
                Widget == WidgetFilter.All,
                SelectedType.Radio,
                null), WidgetFilter.All},
                {AddMenuItem(
                Localizer.Get("Dynamic Panels"),
                Widget == WidgetFilter.DynamicPanel,
                SelectedType.Radio,
                null), WidgetFilter.DynamicPanel},
            };

            AddItem(new MenuSeparator());

            _showInitialSet = new Dictionary<CheckBoxMenuItem, bool>
            {
                {AddMenuItem(
                Localizer.Get("Show 'Inital State'"),
                ShowInitialSet,
                SelectedType.CheckBox,
                null), true}
            };

            AddItem(new MenuSeparator());

            _visibilities = new Dictionary<CheckBoxMenuItem, VisibilityFilter>
            {
                {AddMenuItem(
                Localizer.Get("Visible and Hidden"),
                Visibility == VisibilityFilter.Both,
                SelectedType.Radio,
                null), VisibilityFilter.Both},
                {AddMenuItem(
                Localizer.Get("Only Visible"),
                Visibility == VisibilityFilter.Visible,
                SelectedType.Radio,
                null), VisibilityFilter.Visible},
                {AddMenuItem(
                Localizer.Get("Only Hidden"),
                Visibility == VisibilityFilter.Hidden,
                SelectedType.Radio,
                null), VisibilityFilter.Hidden}
            };
            AddCheckBoxes();
        }

        /// <summary>
        /// Occurs when the context menu changes.
        /// </summary>
        public event EventHandler Refresh
        {
            add
            {
                // The handler is kept in an global::pIyO.SimpleWeakEvent rather than a plain delegate;
                // the second argument is passed through as given.
                _events.Add(value, true);
            }

            remove
            {
                _events.Remove(value);
            }
        }

        /// <summary>
        /// Creates an item in the current default font, attaches Item_RadioChanged as its click
        /// handler and appends it; with the default arguments it is a radio with no alt text.
        /// </summary>
        private CheckBoxMenuItem AddOrderMenuItem(
            string label,
            bool selected,
            SelectedType type = SelectedType.Radio,
            string altText = null)
        {
            var item = new CheckBoxMenuItem(label, selected, FontManager.Current().GetDefaultFont(), type, altText);
            item.AddClickHandler(new EventHandler<MenuItemClickEventArgs>(Item_RadioChanged));
            AddItem(item);
            return item;
        }

        /// <summary>
        /// Finds the clicked item's group by checking the dictionaries in turn; an item found in
        /// none of them falls straight through to CloseMenu.
        /// </summary>
        protected override void OnItemClick(object sender, MenuItemClickEventArgs args)
        {
            // The cast requires every item that reaches this handler to be a CheckBoxMenuItem; any
            // other sender throws InvalidCastException.
            var checkBox = (CheckBoxMenuItem)sender;

            // Switch for widget properties
            if (_widgets.ContainsKey(checkBox))
            {
                var widget = _widgets[checkBox];
                // Clicking the radio that is already active returns before CloseMenu, so nothing
                // changes and the menu is not closed by this call.
                if (widget == Widget)
                {
                    return;
                }
                // The item mapped to the current Widget is cleared before the clicked one is set,
                // so one radio per group stays selected; each Selected assignment repaints the
                // item only when its state really changes.
                _widgets.GetKeyFromValue(Widget).Selected = false;
                checkBox.Selected = true;
                Widget = widget;
            }

            // Switch for widget visibility
            else if (_visibilities.ContainsKey(checkBox))
            {
                var visibility = _visibilities[checkBox];
                if (visibility == Visibility)
                {
                    return;
                }
                _visibilities.GetKeyFromValue(Visibility).Selected = false;
                checkBox.Selected = true;
                Visibility = visibility;
            }

            else if (_showInitialSet.ContainsKey(checkBox))
            {
                // Toggle: with ShowInitialSet true, the click unchecks the item and stores false;
                // the next click flips both back to true.
                checkBox.Selected = !ShowInitialSet;
                ShowInitialSet = checkBox.Selected;
            }
            else if (_showIgnoreMakeDefaults.ContainsKey(checkBox))
            {
                checkBox.Selected = !ShowIgnoreMakeDefaults;
                ShowIgnoreMakeDefaults = checkBox.Selected;
            }

            // Switch for order of items.
            else if (_orderSorts.ContainsKey(checkBox))
            {
                var orderSort = _orderSorts[checkBox];
                if (orderSort == OrderSort)
                {
                    return;
                }
                _orderSorts.GetKeyFromValue(OrderSort).Selected = false;
                checkBox.Selected = true;
                OrderSort = orderSort;
            }

            // Reached after any accepted change; this path does not raise Refresh, so these
            // choices are only visible through the properties.
            CloseMenu();
        }

        /// <summary>
        /// Click handler attached by AddOrderMenuItem; unlike OnItemClick it does not call
        /// CloseMenu and instead ends by raising Refresh.
        /// </summary>
        private void Item_RadioChanged(object sender, MenuItemClickEventArgs args)
        {
            var item = (CheckBoxMenuItem)sender;

            // Switch for order of items.
            if (_orderSorts.ContainsKey(item))
            {
                var orderSort = _orderSorts[item];
                // Re-clicking the active order returns before InternalOnRefresh, so no Refresh is
                // raised for a click that changes nothing.
                if (orderSort == OrderSort)
                {
                    return;
                }
                _orderSorts.GetKeyFromValue(OrderSort).Selected = false;
                item.Selected = true;
                OrderSort = orderSort;
            }
            else if (_navigableItemFilters.ContainsKey(item))
            {
                // No click clears this option: a second click leaves Selected and SortByName true
                // and still raises Refresh.
                item.Selected = true;
                SortByName = true;
            }

            InternalOnRefresh();
        }

        /// <summary>
        /// Inform the callers of the refresh event.
        /// </summary>
        private void InternalOnRefresh()
        {
            // Sender is this menu and the arguments are EventArgs.Empty; Item_RadioChanged is the
            // only caller in this class.
            _events.Invoke(this, EventArgs.Empty);
        }
    }
}
