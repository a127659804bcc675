/*
 * A drop-down picker: the control from pGAI() shows the chosen widget's text, and the popup from
 * zGAe() holds a search box, a scrollable OZk.tZA list and an optional footer link. BuildContent
 * lays out that content and calls hFj1 to create the list, and RefreshContent and ApplyListSources
 * then push sources, filter, client and selection into it. IFEc builds the content on first show
 * when construction deferred it, sizes the popup and shows it. Activating a list item or clicking
 * the link ends in SetSelectedWidget, which updates the button text and raises the
 * selection-changed handlers.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace hpe
{
    public class Kpr : dMM.GMP<OZk.tZA>
    {
        /// <summary>
        /// Key under which the constructor stores this instance on the control from pGAI().
        /// </summary>
        public static QwD.Pair<Kpr> AttachedOwner = new QwD.Pair<Kpr>(fraD.xraI.qESJ(180028), null);

        private string toolTipText;
        private bool footerVisible;
        private string linkText;
        private bool alignRight;
        private yTJ.GTo searchBox;
        private cwp.AwM footerPanel;
        private sWC.MWO linkButton;
        private J9E.k9T selectedWidget;
        private iej.eew client;
        private bool showAll;
        /// <summary>
        /// When set, IFEc uses this as the popup height instead of the list-based height capped at
        /// 400.
        /// </summary>
        protected int? dropDownHeight;
        /// <summary>
        /// Raised by OnPopupVisibleChanged and SetSelectedWidget; subscribers use the Add and
        /// Remove methods below.
        /// </summary>
        private readonly EventHelpers.WeakEvent popupVisibleChangedHandlers;
        private readonly EventHelpers.WeakEvent selectionChangedHandlers;
        private Predicate<Nrec.ereL> filter;
        protected FRF.sR1 currentWidget;
        private SpecialWidgets specialWidgets;
        private Quaratia.Platform.Containers supportedContainers;
        private Quaratia.Platform.Containers masters;

        public string GetToolTipText()
        {
            return this.toolTipText;
        }

        public void SetToolTipText(string value)
        {
            this.toolTipText = value;
            // The value stays in the field even when pGAI() returns null at this point.
            if (this.pGAI() != null)
                this.pGAI().ToolTip = this.toolTipText;
        }

        private bool GetFooterVisible()
        {
            return this.footerVisible;
        }

        public void SetFooterVisible(bool value)
        {
            this.footerVisible = value;
            // footerPanel is null until BuildContent runs; RefreshContent applies the stored flag
            // again later.
            if (this.footerPanel != null)
                this.footerPanel.Visible = this.GetFooterVisible();
        }

        private string GetLinkText()
        {
            return this.linkText;
        }

        public void SetLinkText(string value)
        {
            this.linkText = value;
            // Before the button exists, BuildContent picks up the stored linkText when it creates
            // the button.
            if (this.linkButton != null)
                this.linkButton.Text = value;
        }

        private bool GetAlignRight()
        {
            return this.alignRight;
        }

        public void SetAlignRight(bool value)
        {
            // Only read in IFEc, so a change takes effect the next time the popup is shown.
            this.alignRight = value;
        }

        protected Kpr(Ywq.Gwu control, bool deferContent = false)
            : base(control)
        {
            this.toolTipText = DfF.nf1.i2JE(fraD.xraI.qESJ(179998));
            this.popupVisibleChangedHandlers = new EventHelpers.WeakEvent();
            this.selectionChangedHandlers = new EventHelpers.WeakEvent();
            Quaratia.Platform.Controls.ControlExtensions.SetProperty<Kpr>(this.pGAI(), Kpr.AttachedOwner, this);
            this.zGAe().bYi1(new EventHandler(this.OnPopupVisibleChanged));
            // With deferContent true, nGAY() stays null until IFEc builds and refreshes the
            // content on first show.
            if (!deferContent)
                this.BuildContent();
        }

        public iej.eew Client
        {
            get
            {
                return this.client;
            }
            set
            {
                this.client = value;
            }
        }

        public bool GetShowAll()
        {
            return this.showAll;
        }

        public void SetShowAll(bool value)
        {
            this.showAll = value;
        }

        /// <summary>
        /// Builds one column with four rows sized Fit, Fit, Star, Fit, so the scroller holding the
        /// list takes whatever height the search box, spacer and footer leave.
        /// </summary>
        protected void BuildContent()
        {
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
            grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });

            yTJ.GTo search = new yTJ.GTo(null, true, true, false, ControlSize.RegularTall, true);
            search.V7Wz = true;
            search.y7WZ(new kHp.VHP<jVJ.OVo, string>(OZk.tZA.OOs0));
            this.searchBox = search;
            this.searchBox.I7WX.iYQg(BorderStyle.None);
            this.searchBox.F7Wa(new EventHandler<C5a.j5B<bool>>(this.OnSearchChanged));

            kWb.uWV scroller = new kWb.uWV();
            scroller.YY3C(false);
            scroller.iYQg(BorderStyle.None);
            // Must run before nGAY() is read for the scroller content and at the end of this
            // method.
            this.hFj1();
            scroller.Content = this.nGAY();

            sWC.MWO link = new sWC.MWO(this.linkText, ControlSize.Small, false, true, ControlContext.Panel);
            link.Link = true;
            link.vYdR(ControlContext.PanelExt);
            link.PYL2(new NrVy.prKz(0d, 5d, 0d, 6d));
            this.linkButton = link;
            this.linkButton.eYmH(new EventHandler<P57.H55>(this.OnLinkClicked));

            cwp.AwM footer = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            // Starts hidden; RefreshContent and SetFooterVisible set it from footerVisible.
            footer.Visible = false;
            this.footerPanel = footer;

            Qw3.kwG separator = new Qw3.kwG();
            separator.uYL4(1d);
            separator.Height = 1d;
            separator.xFEv(fraD.xraI.qESJ(88106));
            sO9.UIBase linkHolder = new sO9.UIBase(LayoutAlignment.Left, LayoutAlignment.Center, default(NrVy.prKz));
            linkHolder.Content = this.linkButton;
            this.footerPanel.LYU6(new Qw3.kwG[] { separator, linkHolder });

            GCp.tCM spacer = new GCp.tCM(false);
            spacer.PYL2(new NrVy.prKz(0d, 0d, 0d, 5d));
            spacer.mqtD(fraD.xraI.qESJ(88106));
            // The order matches the four row sizes above, so the scroller lands in the Star row.
            grid.LYU6(new Qw3.kwG[] { this.searchBox, spacer, scroller, this.footerPanel });

            this.rGA4.Content = grid;
            this.searchBox.u7WK(this.nGAY());
        }

        /// <summary>
        /// Each call creates a new list, passes it to CGAn and subscribes OnListItemActivated on
        /// it.
        /// </summary>
        protected override void hFj1()
        {
            OZk.tZA list = new OZk.tZA();
            list.MZB(true);
            this.CGAn(list);
            this.nGAY().QPG(new EventHandler<B5z.g5l>(this.OnListItemActivated));
        }

        /// <summary>
        /// Reads footerPanel and nGAY() directly, so BuildContent must have run first.
        /// </summary>
        protected void RefreshContent()
        {
            this.footerPanel.Visible = this.GetFooterVisible();
            this.ApplyListSources();
            this.nGAY().Client = this.Client;
            this.nGAY().QO9n(this.GetShowAll());
            this.SyncListSelection();
        }

        /// <summary>
        /// Maps selectedWidget to its node through SOxE and passes null to jZY when nothing is
        /// selected.
        /// </summary>
        private void SyncListSelection()
        {
            OZk.tZA list = this.nGAY();
            AZb.TargetNode item;
            if (this.GetSelectedWidget() != null)
                item = this.nGAY().SOxE(this.GetSelectedWidget());
            else
                item = null;
            list.jZY(item);
        }

        /// <summary>
        /// Clears the selection, which raises selection changed only if something was selected,
        /// then hides the popup.
        /// </summary>
        private void OnLinkClicked(object sender, P57.H55 e)
        {
            this.SetSelectedWidget(null);
            this.zGAe().Hide();
        }

        protected virtual void OnListItemActivated(object sender, B5z.g5l e)
        {
            if (e.QqFS())
                return;
            if (!this.CanSelect())
                return;
            // In this mode an activated node toggles its check state instead of becoming the
            // selection, and the popup stays open.
            if (this.AFjL())
            {
                if (!this.CanSelect())
                    return;
                // Only bV0.OwnedItem nodes are toggled; any other activated item is ignored in
                // this mode.
                bV0.OwnedItem node = e.GqF3() as bV0.OwnedItem;
                if (node != null)
                    node.JM0().SetSelected(!node.JM0().IsSelected());
                return;
            }
            // The popup is hidden before the selection is set, so selection handlers run with it
            // already hidden.
            this.zGAe().Hide();
            if (!this.CanSelect())
            {
                if (!this.GetFooterVisible())
                    return;
                if (this.nGAY().fZq() != null)
                    return;
            }
            // If fZq() gives no item or one that is not an AZb.TargetNode, the selection becomes
            // null.
            AZb.TargetNode item = this.nGAY().fZq() as AZb.TargetNode;
            this.SetSelectedWidget(item != null ? item.GetTargetInfo() : null);
        }

        /// <summary>
        /// By default, selection is allowed when the list's YO9a() returns true.
        /// </summary>
        protected virtual bool CanSelect()
        {
            return this.nGAY().YO9a();
        }

        public override void IFEc()
        {
            // Nothing happens unless zGAe().jYlD() returns true.
            if (!this.zGAe().jYlD())
                return;
            if (this.nGAY() == null)
            {
                this.BuildContent();
                this.RefreshContent();
            }
            // Example: cZk() of 150 with the footer visible gives 150 + 130 = 280; a cZk() of 350
            // gives 480, capped to 400.
            int extra = 100;
            if (this.footerPanel != null && this.footerPanel.Visible)
                extra = extra + 30;
            int height;
            if (this.dropDownHeight.HasValue)
                height = this.dropDownHeight.GetValueOrDefault();
            else
                height = Math.Min(this.nGAY().cZk() + extra, 400);
            GridDefinitions.GridDefinition content = this.rGA4.Content;
            double? preferredWidth = this.FGAi();
            // Without a value from FGAi(), the owner's width is used with a floor of 210, so an
            // owner 180 wide gets a 210-wide popup.
            double width = preferredWidth.HasValue ? preferredWidth.GetValueOrDefault() : Math.Max(this.zGAe().zYR6().Width, 210d);
            content.Size = new xrnm.wrnp(width, height);
            // The x offset is owner width minus content width, e.g. 120 - 210 = -90, so the right
            // edges line up; the y offset is the owner height.
            if (this.GetAlignRight())
            {
                nWe.TWr popup = this.zGAe();
                double ownerWidth = this.zGAe().zYR6().Width;
                xrnm.wrnp contentSize = this.rGA4.Content.Size;
                popup.RYRn(new irxv.srxh(ownerWidth - contentSize.Width, this.zGAe().zYR6().Height));
            }
            this.zGAe().Show();
            // Focus goes to the search box only after Show, once the popup is visible.
            this.searchBox.TakeFocus();
        }

        private void OnSearchChanged(object sender, C5a.j5B<bool> e)
        {
            // Passes the current search text, an empty second string and the event's flag to the
            // list's Search.
            this.nGAY().Search(this.searchBox.M7Wx(null), string.Empty, e.Value);
        }

        protected virtual void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            // Subscribers are raised before the list is synced or cleared below.
            this.popupVisibleChangedHandlers.Raise(sender, e);
            if (this.zGAe().Visible)
            {
                this.searchBox.E7Wd();
                // Re-syncing on show makes the highlighted node match selectedWidget even if the
                // list changed while hidden.
                this.SyncListSelection();
            }
            else
            {
                this.nGAY().WFdN(null);
                // On hide, WFdN gets null on the list and focus returns to the control from
                // pGAI().
                this.pGAI().Focus();
            }
        }

        public void AddPopupVisibleChanged(EventHandler value)
        {
            this.popupVisibleChangedHandlers.Add(value, true);
        }

        public void RemovePopupVisibleChanged(EventHandler value)
        {
            this.popupVisibleChangedHandlers.Remove(value);
        }

        public void AddSelectionChanged(EventHandler value)
        {
            this.selectionChangedHandlers.Add(value, true);
        }

        public void RemoveSelectionChanged(EventHandler value)
        {
            this.selectionChangedHandlers.Remove(value);
        }

        public J9E.k9T GetSelectedWidget()
        {
            return this.selectedWidget;
        }

        /// <summary>
        /// Handlers are raised only when the value differs by !=, so setting the current value
        /// again does nothing.
        /// </summary>
        public void SetSelectedWidget(J9E.k9T value)
        {
            if (this.selectedWidget != value)
            {
                this.selectedWidget = value;
                this.UpdateButtonText(this.GetSelectedWidget());
                this.selectionChangedHandlers.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unlike SetSelectedWidget, this sets the field and text without comparing and without
        /// raising selection changed, and syncs the list only if it exists.
        /// </summary>
        public void LoadSelectedWidget(J9E.k9T widget)
        {
            if (this.nGAY() != null)
            {
                OZk.tZA list = this.nGAY();
                AZb.TargetNode item;
                if (widget == null)
                    item = null;
                else
                    item = this.nGAY().SOxE(widget);
                list.jZY(item);
            }
            this.selectedWidget = widget;
            this.UpdateButtonText(widget);
        }

        public void RefreshButtonText()
        {
            this.UpdateButtonText(this.GetSelectedWidget());
        }

        private void UpdateButtonText(J9E.k9T widget)
        {
            // In the AFjL() mode the button text is left as it is.
            if (this.AFjL())
                return;
            if (widget != null && !widget.jgcz())
            {
                // Passes Jgc0() and 25 to hUM.aUs.First for the text of a non-null widget whose
                // jgcz() is false.
                this.pGAI().Text = hUM.aUs.First(widget.Jgc0(), 25);
                return;
            }
            Ywq.Gwu button = this.pGAI();
            string text;
            // Otherwise the text comes from kGAl() when yYLP() is true, and is empty when it is
            // not.
            if (this.pGAI().yYLP())
                text = this.kGAl();
            else
                text = "";
            button.Text = text;
        }

        private static sWC.MWO CreateDropDownButton(object text, ControlSize size = ControlSize.Regular)
        {
            // The cast throws InvalidCastException if text is a non-null object that is not a
            // string.
            sWC.MWO button = new sWC.MWO((string)text, size, false, true, ControlContext.Panel);
            button.OYdK(CustomDrawType.WidgetDropDown);
            button.ToolTip = "";
            button.BYkK(true);
            return button;
        }

        private Predicate<Nrec.ereL> Filter
        {
            get
            {
                return this.filter;
            }
            set
            {
                this.filter = value;
                // ApplyListSources pushes the stored filter into the list again, so a filter set
                // before the list exists is not lost.
                if (this.nGAY() != null)
                    this.nGAY().KOxb(this.filter);
            }
        }

        /// <summary>
        /// Values are stored so that RefreshContent can apply them later; if the list already
        /// exists they are applied at once.
        /// </summary>
        public void SetWidgetSources(SpecialWidgets specialWidgetsDictionary, Quaratia.Platform.Containers supportedContainers, Quaratia.Platform.Containers masters, Predicate<Nrec.ereL> validSelection)
        {
            this.Filter = validSelection;
            this.specialWidgets = specialWidgetsDictionary;
            this.supportedContainers = supportedContainers;
            this.masters = masters;
            if (this.nGAY() != null)
                this.ApplyListSources();
        }

        private void ApplyListSources()
        {
            // Besides the AFjL() flag, the special widgets, containers, masters and filter go to
            // the list, in the same order on every call.
            this.nGAY().uTC(this.AFjL());
            this.nGAY().MO9E(this.specialWidgets);
            this.nGAY().yOx6(this.supportedContainers);
            this.nGAY().zOx9(this.masters);
            this.nGAY().KOxb(this.Filter);
        }

        /// <summary>
        /// Needs the list from nGAY(); currentWidget is stored first because GetThisWidget reads
        /// it, and dFdO runs after every value is assigned.
        /// </summary>
        public void SetDiagram(FRF.sR1 diagramObjects, mRL.NRt solution)
        {
            this.currentWidget = diagramObjects;
            this.nGAY().DOxi(solution.TngZ());
            this.nGAY().DiagramObjects = solution.u2tX();
            this.nGAY().This = this.GetThisWidget();
            this.nGAY().dFdO();
        }

        private FRF.sR1 GetThisWidget()
        {
            // Returns null whenever J9E.k9T.RgIQ() is non-null, whatever the current widget is.
            if (J9E.k9T.RgIQ() != null)
                return null;
            FRF.sR1 widget = this.currentWidget;
            if (widget == null)
                return null;
            // The filter is called directly, so SetWidgetSources must have supplied one before a
            // non-null current widget reaches here.
            if (!this.Filter(widget))
                return null;
            return widget;
        }
    }
}
