/*
 * Builds a filter menu with groups for the widget kind, visibility, two checkbox options, stacking
 * order and an alt-text option, and keeps the current choice of each group in a field exposed
 * through a property. Each group pairs its items with their values in a two-way map. On a click,
 * the handler looks up the clicked item's value, and uses the current value to find the item that
 * must be cleared. Each constructor sets the state first, builds items whose checked flags come
 * from it, and calls LayoutItems last. Clicks reach OnItemClicked or OnOptionItemClicked, which
 * update the items and state and then notify listeners.
 */
using System;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;
using V6f;

namespace EvlaRel
{
    public class WidgetFilterMenu : FilterMenus.FilterMenuBase
    {
        /// <summary>
        /// Maps each widget radio item to its filter value both ways. The current Widget must be
        /// one of its values so that the matching item can be found and cleared when another item
        /// is clicked.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, WidgetFilter> widgetItems;

        private readonly global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, VisibilityFilter> visibilityItems;

        /// <summary>
        /// Holds one entry, whose value is always true; only membership matters, since the checked
        /// state lives in firstOptionChecked.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool> firstOptionItems;

        private readonly global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool> secondOptionItems;

        /// <summary>
        /// Built only by the five-argument constructor. Because a value finds its item, two items
        /// must never share an OrderSort value.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, OrderSort> orderItems;

        /// <summary>
        /// Holds the single alt-text item with a placeholder value of true; only the five-argument
        /// constructor fills it.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool> altTextItems;

        /// <summary>
        /// State fields back the properties below, and the click handlers compare against them to
        /// detect a real change.
        /// </summary>
        private WidgetFilter widget;

        private VisibilityFilter visibility;

        private bool firstOptionChecked;

        private bool secondOptionChecked;

        private OrderSort order;

        /// <summary>
        /// Once set to true by a click, no handler here sets it back; only the public setter can
        /// clear it.
        /// </summary>
        private bool altTextOptionSelected;

        /// <summary>
        /// Holds FilterChanged subscribers; OnFilterChanged invokes them with this menu as the
        /// sender.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent filterChangedHandlers;

        /// <summary>
        /// Builds the full menu. The properties must be assigned before any item is created,
        /// because each item's initial checked flag is computed from them. For example, with widget
        /// = Masters, only mastersItem starts checked.
        /// </summary>
        public WidgetFilterMenu(WidgetFilter widget, VisibilityFilter visibility, bool firstOptionChecked, bool secondOptionChecked, OrderSort order)
            : base()
        {
            dLvA.DLvO.MTTr();
            this.filterChangedHandlers = new pIyO.SimpleWeakEvent();
            // The filterChangedHandlers field is created first, so the event is usable before any
            // item exists.
            this.Widget = widget;
            this.Visibility = visibility;
            this.FirstOptionChecked = firstOptionChecked;
            this.SecondOptionChecked = secondOptionChecked;
            this.Order = order;
            this.AltTextOptionSelected = false;

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, WidgetFilter> widgets = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, WidgetFilter>();
            // The kind and visibility items come from CreateItem, not CreateOptionItem, so they are not
            // wired to OnOptionItemClicked. Their clicks reach the menu through the RLZR override
            // instead.
            FilterMenuItem allItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32700)), this.Widget == WidgetFilter.All, SelectedType.Radio, null);
            widgets[allItem] = WidgetFilter.All;
            FilterMenuItem dynamicPanelItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32726)), this.Widget == WidgetFilter.DynamicPanel, SelectedType.Radio, null);
            widgets[dynamicPanelItem] = WidgetFilter.DynamicPanel;
            FilterMenuItem mastersItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32758)), this.Widget == WidgetFilter.Masters, SelectedType.Radio, null);
            widgets[mastersItem] = WidgetFilter.Masters;
            FilterMenuItem dynamicPanelOrMasterItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32782)), this.Widget == WidgetFilter.DynamicPanelOrMaster, SelectedType.Radio, null);
            widgets[dynamicPanelOrMasterItem] = WidgetFilter.DynamicPanelOrMaster;
            this.widgetItems = widgets;
            // The c67.n6k instances added between groups mark where one group ends and the next
            // begins, in creation order.
            this.AddItem(new c67.n6k());

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool> firstOptions = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool>();
            FilterMenuItem firstOptionItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32842)), this.FirstOptionChecked, SelectedType.CheckBox, null);
            // The value true is only a placeholder; the click handler tests for the key and
            // toggles the stored flag instead.
            firstOptions[firstOptionItem] = true;
            this.firstOptionItems = firstOptions;

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool> secondOptions = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool>();
            FilterMenuItem secondOptionItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32862)), this.SecondOptionChecked, SelectedType.CheckBox, null);
            secondOptions[secondOptionItem] = true;
            this.secondOptionItems = secondOptions;
            this.AddItem(new c67.n6k());

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, VisibilityFilter> visibilities = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, VisibilityFilter>();
            FilterMenuItem bothItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32890)), visibility == VisibilityFilter.Both, SelectedType.Radio, null);
            visibilities[bothItem] = VisibilityFilter.Both;
            FilterMenuItem visibleItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32930)), visibility == VisibilityFilter.Visible, SelectedType.Radio, null);
            visibilities[visibleItem] = VisibilityFilter.Visible;
            FilterMenuItem hiddenItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32946)), visibility == VisibilityFilter.Hidden, SelectedType.Radio, null);
            visibilities[hiddenItem] = VisibilityFilter.Hidden;
            this.visibilityItems = visibilities;
            this.AddItem(new c67.n6k());

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, OrderSort> orders = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, OrderSort>();
            // Order items go through CreateOptionItem, so they are wired to OnOptionItemClicked
            // and also appear in orderItems for OnItemClicked. If one click reaches both handlers,
            // the second sees the order already applied and returns without a second notification.
            FilterMenuItem frontToBackItem = this.CreateOptionItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32966)), order == OrderSort.FrontToBack, SelectedType.Radio, null);
            orders[frontToBackItem] = OrderSort.FrontToBack;
            FilterMenuItem backToFrontItem = this.CreateOptionItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33006)), order == OrderSort.BackToFront, SelectedType.Radio, null);
            orders[backToFrontItem] = OrderSort.BackToFront;
            this.orderItems = orders;
            this.AddItem(new c67.n6k());

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool> altTexts = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool>();
            // The same looked-up string serves as both the item's text and its alt text. The item
            // starts checked only if AltTextOptionSelected is true, and the line above always sets
            // it to false.
            FilterMenuItem altTextItem = this.CreateOptionItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33046)), this.AltTextOptionSelected, SelectedType.AltText, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(33046)));
            altTexts[altTextItem] = true;
            this.altTextItems = altTexts;
            // Called once, after every item and group has been added, so the layout covers the
            // full menu.
            this.LayoutItems();
        }

        /// <summary>
        /// Builds a reduced menu with only the All and DynamicPanel widget items, the first
        /// checkbox and the visibility group. secondOptionItems, orderItems and altTextItems stay
        /// unassigned, and SecondOptionChecked is forced to false.
        /// </summary>
        public WidgetFilterMenu(WidgetFilter widget, VisibilityFilter visibility, bool firstOptionChecked)
            : base()
        {
            dLvA.DLvO.MTTr();
            this.filterChangedHandlers = new pIyO.SimpleWeakEvent();
            this.Widget = widget;
            this.Visibility = visibility;
            this.FirstOptionChecked = firstOptionChecked;
            this.SecondOptionChecked = false;
            // Order is taken from the client settings rather than a parameter, and no order items
            // exist here to change it.
            this.Order = Quaratia.Client.ClientSettings.WidgetManagerOrderSort;

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, WidgetFilter> widgets = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, WidgetFilter>();
            FilterMenuItem allItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32700)), this.Widget == WidgetFilter.All, SelectedType.Radio, null);
            widgets[allItem] = WidgetFilter.All;
            FilterMenuItem dynamicPanelItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32726)), this.Widget == WidgetFilter.DynamicPanel, SelectedType.Radio, null);
            widgets[dynamicPanelItem] = WidgetFilter.DynamicPanel;
            this.widgetItems = widgets;
            this.AddItem(new c67.n6k());

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool> firstOptions = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, bool>();
            FilterMenuItem firstOptionItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32842)), this.FirstOptionChecked, SelectedType.CheckBox, null);
            firstOptions[firstOptionItem] = true;
            this.firstOptionItems = firstOptions;
            this.AddItem(new c67.n6k());

            global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, VisibilityFilter> visibilities = new global::TwoWayCollections.TwoWayDictionary<FilterMenuItem, VisibilityFilter>();
            FilterMenuItem bothItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32890)), visibility == VisibilityFilter.Both, SelectedType.Radio, null);
            visibilities[bothItem] = VisibilityFilter.Both;
            FilterMenuItem visibleItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32930)), visibility == VisibilityFilter.Visible, SelectedType.Radio, null);
            visibilities[visibleItem] = VisibilityFilter.Visible;
            FilterMenuItem hiddenItem = this.CreateItem(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32946)), visibility == VisibilityFilter.Hidden, SelectedType.Radio, null);
            visibilities[hiddenItem] = VisibilityFilter.Hidden;
            this.visibilityItems = visibilities;
            this.LayoutItems();
        }

        public WidgetFilter Widget
        {
            get
            {
                return this.widget;
            }
            private set
            {
                this.widget = value;
            }
        }

        public VisibilityFilter Visibility
        {
            get
            {
                return this.visibility;
            }
            private set
            {
                this.visibility = value;
            }
        }

        public bool FirstOptionChecked
        {
            get
            {
                return this.firstOptionChecked;
            }
            private set
            {
                this.firstOptionChecked = value;
            }
        }

        public bool SecondOptionChecked
        {
            get
            {
                return this.secondOptionChecked;
            }
            private set
            {
                this.secondOptionChecked = value;
            }
        }

        public OrderSort Order
        {
            get
            {
                return this.order;
            }
            private set
            {
                this.order = value;
            }
        }

        /// <summary>
        /// This is the only property with a public setter, so outside code can reset the alt-text
        /// choice that clicks only ever turn on.
        /// </summary>
        public bool AltTextOptionSelected
        {
            get
            {
                return this.altTextOptionSelected;
            }
            set
            {
                this.altTextOptionSelected = value;
            }
        }

        public event EventHandler FilterChanged
        {
            add
            {
                // The second argument to Add is always true here; removal passes only the handler.
                this.filterChangedHandlers.Add(value, true);
            }
            remove
            {
                this.filterChangedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// Creates an item, hands OnOptionItemClicked to it through GOLJ, and adds it to the menu
        /// at once, so items appear in the order this is called. The defaults give a radio item
        /// with no alt text.
        /// </summary>
        private FilterMenuItem CreateOptionItem(string text, bool selected, SelectedType type = SelectedType.Radio, string altText = null)
        {
            FilterMenuItem item = new FilterMenuItem(text, selected, B12G.C123.v128().iUY9(), type, altText);
            item.GOLJ(new EventHandler<b14t.c14w>(this.OnOptionItemClicked));
            this.AddItem(item);
            return item;
        }

        /// <summary>
        /// Handles clicks on items built by CreateItem and applies them to the state. Radio groups return
        /// early when the choice does not change, so no notification is sent. A click on an item in
        /// none of the maps still reaches RaiseFilterChanged.
        /// </summary>
        protected override void OnItemClicked(object sender, b14t.c14w e)
        {
            // The cast throws InvalidCastException if the sender is not a FilterMenuItem.
            FilterMenuItem item = (FilterMenuItem)sender;
            if (this.widgetItems.ContainsKey(item))
            {
                WidgetFilter newWidget = this.widgetItems[item];
                if (newWidget == this.Widget)
                {
                    return;
                }
                // Clears the previously checked item, found from the current value, before
                // checking the new one, so exactly one widget item stays checked. For example,
                // moving from All to Masters unchecks allItem and checks mastersItem.
                this.widgetItems.GetKeyFromValue(this.Widget).Selected = false;
                item.Selected = true;
                this.Widget = newWidget;
            }
            else if (this.visibilityItems.ContainsKey(item))
            {
                VisibilityFilter newVisibility = this.visibilityItems[item];
                if (newVisibility == this.Visibility)
                {
                    return;
                }
                this.visibilityItems.GetKeyFromValue(this.Visibility).Selected = false;
                item.Selected = true;
                this.Visibility = newVisibility;
            }
            else if (this.firstOptionItems.ContainsKey(item))
            {
                // Toggles from the stored flag rather than the item's own state. If
                // FirstOptionChecked is false, a click makes both the item and the flag true; the
                // next click makes both false again.
                bool isChecked = !this.FirstOptionChecked;
                item.Selected = isChecked;
                this.FirstOptionChecked = isChecked;
            }
            else if (this.secondOptionItems.ContainsKey(item))
            {
                bool isChecked = !this.SecondOptionChecked;
                item.Selected = isChecked;
                this.SecondOptionChecked = isChecked;
            }
            else if (this.orderItems.ContainsKey(item))
            {
                OrderSort newOrder = this.orderItems[item];
                if (newOrder == this.Order)
                {
                    return;
                }
                this.orderItems.GetKeyFromValue(this.Order).Selected = false;
                item.Selected = true;
                this.Order = newOrder;
            }
            this.RaiseFilterChanged();
        }

        /// <summary>
        /// Handles clicks on items built by CreateOptionItem. Order changes follow the same rule as
        /// OnItemClicked: a repeat of the current order returns early with no notification.
        /// </summary>
        private void OnOptionItemClicked(object sender, b14t.c14w e)
        {
            FilterMenuItem item = (FilterMenuItem)sender;
            if (this.orderItems.ContainsKey(item))
            {
                OrderSort newOrder = this.orderItems[item];
                if (newOrder == this.Order)
                {
                    return;
                }
                // Unchecks the item of the old order before checking the new one; the new order is
                // stored only after both items are updated.
                this.orderItems.GetKeyFromValue(this.Order).Selected = false;
                item.Selected = true;
                this.Order = newOrder;
            }
            else if (this.altTextItems.ContainsKey(item))
            {
                // Alt text is only ever turned on here. A repeat click still notifies listeners,
                // because no early return guards this branch.
                item.Selected = true;
                this.AltTextOptionSelected = true;
            }
            // This is reached for alt-text clicks, order changes and items found in neither map;
            // only an unchanged order returns early.
            this.OnFilterChanged();
        }

        /// <summary>
        /// Sends EventArgs.Empty, so listeners must read the menu's properties to learn the new
        /// filter state.
        /// </summary>
        private void OnFilterChanged()
        {
            this.filterChangedHandlers.Raise(this, EventArgs.Empty);
        }
    }
}
