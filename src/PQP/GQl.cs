using System;
using Quaratia.Platform;

namespace PQP
{
    /// <summary>
    /// Drop-down filter menu of the widget trees (the twin of build A's EvlaRel.WidgetFilterMenu):
    /// holds the kind, visibility, the two check options, the order and the one-shot option, and
    /// tells subscribers when the filter or the sort order changes.
    /// </summary>
    public class GQl : VnM.jni
    {
        private WidgetFilter widget;
        private VisibilityFilter visibility;
        private bool firstOptionChecked;
        private bool secondOptionChecked;
        private OrderSort order;
        private bool altTextOptionSelected;
        private readonly rVz.qVm filterChanged;
        private readonly rVz.qVm sortChanged;

        public GQl(WidgetFilter widget, VisibilityFilter visibility, bool firstOptionChecked, bool secondOptionChecked, OrderSort order)
            : base(true, 0d, true, (System.Collections.Generic.IEnumerable<GnV.JnP>)null)
        {
            VxDz.txDm.oWct5B();
            filterChanged = new rVz.qVm();
            sortChanged = new rVz.qVm();
            this.widget = widget;
            this.visibility = visibility;
            this.firstOptionChecked = firstOptionChecked;
            this.secondOptionChecked = secondOptionChecked;
            this.order = order;
            // Always starts cleared, whatever state the caller holds.
            altTextOptionSelected = false;
        }

        /// <summary>
        /// Shorter form: one check option and no order choice; the order is read from the settings.
        /// </summary>
        public GQl(WidgetFilter widget, VisibilityFilter visibility, bool firstOptionChecked)
            : this(widget, visibility, firstOptionChecked, false, pdN.Yd3.WidgetManagerOrderSort)
        {
        }

        public WidgetFilter Widget
        {
            get { return widget; }
        }

        public VisibilityFilter Visibility
        {
            get { return visibility; }
        }

        public bool SSC()
        {
            return firstOptionChecked;
        }

        public bool wS7()
        {
            return secondOptionChecked;
        }

        public OrderSort tSd()
        {
            return order;
        }

        public bool VSF()
        {
            return altTextOptionSelected;
        }

        public void dSV(bool value)
        {
            altTextOptionSelected = value;
        }

        /// <summary>Subscribers are told after any accepted change of the filter options.</summary>
        public void hSB(EventHandler handler)
        {
            filterChanged.Add(handler, true);
        }

        /// <summary>Subscribers are told after a change of the order or the one-shot option.</summary>
        public void DSf(EventHandler handler)
        {
            sortChanged.Add(handler, true);
        }
    }
}
