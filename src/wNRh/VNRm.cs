/*
 * Drop-down widget that pairs a text box with a popup holding a search box, a scrollable tree and
 * an optional footer link, and shows the selected AygU item in the text box. Filters, client,
 * footer state and the tree flag are kept in fields and pushed into the tree by SetFilters and
 * YNRQ once the tree exists, so they can be set before or after the popup content is built. The
 * content is built in the constructor or, with delayInit, on the first CLlL call, which also sizes
 * and shows the popup. Tree events go through xLaT into XN6g, which updates the text box and
 * raises the selection-changed handlers, while popup visibility changes go through iLab.
 */
using Quaratia.Platform;
using BAW8;
using dLvA;
using eI6b;
using fgJB;
using hOM0;
using iygO;
using kcJS;
using LVaf;
using oOIL;
using qsM;
using System;
using System.Collections.Generic;
using System.Linq;
using wORE;
using XOFN;
using YAA2;
using YOL6;

namespace wNRh
{
    /// <summary>
    /// Base class for the drop down widgets that show a tree in their popup.
    /// </summary>
    public class VNRm : FNa7.HNaa<mcJZ>
    {
        #region Properties

        /// <summary>
        /// Filled in the constructor from a resource lookup, so a placeholder exists before any
        /// caller sets one.
        /// </summary>
        private string placeholder;
        /// <summary>
        /// Gets the placeholder text.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public string BNRl() { return placeholder; }

        /// <summary>
        /// Sets the placeholder text, which is also shown as the textbox's tooltip.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void UNRa(string value) { placeholder = value; if (LNa8() != null) { LNa8().ToolTip = placeholder; } }

        /// <summary>
        /// False by default, matching the footer panel, which SNRo builds hidden.
        /// </summary>
        private bool footerVisible;
        [System.Runtime.CompilerServices.SpecialName]
        private bool IsFooterVisible() { return footerVisible; }

        /// <summary>
        /// Sets whether the footer with the link should be visible.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void NNRD(bool value) { footerVisible = value; if (footerPanel != null) { footerPanel.Visible = IsFooterVisible(); } }

        /// <summary>
        /// Gets or sets the client passed to the tree.
        /// </summary>
        public MsA Client { get { return client; } set { client = value; } }

        /// <summary>
        /// Read by SNRo when it creates the footer link, so text set before the build still
        /// appears.
        /// </summary>
        private string linkText;
        [System.Runtime.CompilerServices.SpecialName]
        private string GetLinkText() { return linkText; }

        /// <summary>
        /// Sets the text of the footer link.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void gNR6(string value) { linkText = value; if (footerLink != null) { footerLink.Text = value; } }

        /// <summary>
        /// Read only by CLlL after the content size is fixed.
        /// </summary>
        private bool resizePopup;
        [System.Runtime.CompilerServices.SpecialName]
        private bool ShouldResizePopup() { return resizePopup; }

        /// <summary>
        /// Sets whether the popup is resized by the content's width when it is laid out.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void UNR4(bool value) { resizePopup = value; }

        /// <summary>
        /// Gets the flag passed on to the tree.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool fNRp() { return treeOption; }

        /// <summary>
        /// Stores the flag only; it reaches the tree through Rc2J in YNRQ.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void TNRz(bool value) { treeOption = value; }

        private fgJB.FgJi searchBox;

        private hOM0.wOMe footerPanel;

        private oOIL.zOIq footerLink;

        /// <summary>
        /// Null until an item is chosen; a null selection shows the text chosen in UpdateText
        /// instead.
        /// </summary>
        private iygO.AygU selected;

        /// <summary>
        /// The constructor stores each instance under this key on its own text box, so the widget
        /// can be found from the text box.
        /// </summary>
        public static global::Prototype.Library.PropertyKey<VNRm> mN6j;

        private MsA client;

        private bool treeOption;

        /// <summary>
        /// When set, CLlL uses this as the popup height and skips the content-based height and its
        /// 400 cap.
        /// </summary>
        protected int? bN6B;

        /// <summary>
        /// Raised by iLab on every popup visibility change, both show and hide.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent popupHandlers = new pIyO.SimpleWeakEvent();

        private readonly pIyO.SimpleWeakEvent selectedChangedHandlers = new pIyO.SimpleWeakEvent();
        #endregion

        #region Filtering/Searching

        private Predicate<NAAJ> filter;
        /// <summary>
        /// Gets or sets the filter delegate for the set of widgets displayed by this list/menu.
        /// </summary>
        /// <value>The filter.</value>
        private Predicate<NAAJ> Filter
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value;
                // Before the tree is built the predicate is only stored, and SetFilters passes it
                // on later.
                if (uNa6() != null)
                    uNa6().mc2Z(filter);
            }
        }

        /// <summary>
        /// Sets all the filters.
        /// </summary>
        /// <param name="SpecialWidgets">Special widgets to include.</param>
        /// <param name="widgets">Widgets to include.</param>
        /// <param name="containers">Containers to include.</param>
        /// <param name="widgetFilter">a predicate filter.</param>
        public void UNRZ(SpecialWidgets SpecialWidgets, Quaratia.Platform.Containers widgets, Quaratia.Platform.Containers containers, Predicate<NAAJ> widgetFilter)
        {
            Filter = widgetFilter;
            specialWidgets = SpecialWidgets;
            includeWidgets = widgets;
            includeContainers = containers;
            // Without a tree the values wait in fields until YNRQ calls SetFilters after the
            // build.
            if (uNa6() != null)
                SetFilters();
        }
        private void SetFilters()
        {
            // The jLaM() mode is sent along with the filters, so the tree and UpdateText go by the
            // same flag.
            uNa6().zuV(jLaM());
            uNa6().Qc2z(specialWidgets);
            uNa6().Vc2s(includeWidgets);
            uNa6().Lc2T(includeContainers);
            uNa6().mc2Z(Filter);
        }

        private SpecialWidgets specialWidgets;

        private Quaratia.Platform.Containers includeWidgets;

        private Quaratia.Platform.Containers includeContainers;

        #endregion
        #region Constructors

        protected VNRm(TOLR textBox, bool delayInit = false) : base(textBox)
        {
            DLvO.MTTr();
            // The lookup key is kept as it stands.
            placeholder = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184456));

            global::Prototype.Library.Core.ControlExtensions.SetValue<VNRm>(LNa8(), mN6j, this);

            // Every show or hide of the popup goes through iLab.
            FNa2().VisibleChanged += iLab;

            // With delayInit set, the content is first built by CLlL once the popup is settled.
            if (!delayInit)
                SNRo();
        }
        #endregion

        [System.Runtime.CompilerServices.SpecialName]
        public void gN6I(EventHandler handler) { popupHandlers.Add(handler, true); }

        [System.Runtime.CompilerServices.SpecialName]
        public void XN6y(EventHandler handler) { popupHandlers.Remove(handler); }

        /// <summary>
        /// Fires when the Selected property has changed.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void xN6U(EventHandler handler) { selectedChangedHandlers.Add(handler, true); }

        [System.Runtime.CompilerServices.SpecialName]
        public void MN6O(EventHandler handler) { selectedChangedHandlers.Remove(handler); }

        /// <summary>
        /// The frame that has been selected.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public AygU hN6r()
        {
            return selected;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void XN6g(AygU value)
        {
            // Setting the current value again changes no text and raises no event.
            if (selected != value)
            {
                selected = value;
                UpdateText(hN6r());
                selectedChangedHandlers.Raise(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set the selected value; mostly a convenience method.
        /// </summary>
        /// <param name="frame"></param>
        public void mNRe(AygU frame)
        {
            // Moves the tree's selection too, but unlike XN6g it raises no selection-changed event
            // and does not compare with the old value.
            if (uNa6() != null) { uNa6().Cu9(frame == null ? null : uNa6().FindNode(frame)); }
            selected = frame;
            UpdateText(frame);
        }

        public void KNR0()
        {
            UpdateText(hN6r());
        }

        private void UpdateText(AygU item)
        {
            // While jLaM() is true, the text box keeps whatever text it has.
            if (jLaM())
                return;
            TOLR textBox = LNa8();
            if (item != null && !item.vygB())
            {
                // The pygT() text passes through StringExtensions.First with a limit of 25.
                textBox.Text = EVXj.StringExtensions.First(item.pygT(), 25);
            }
            else
            {
                // With no item, or one for which vygB() is true, the text box shows GNkx() when
                // CO95() allows it and is empty otherwise.
                textBox.Text = textBox.CO95() ? GNkx() : "";
            }
        }

        /// <summary>
        /// Needs the tree to exist already and a non-null page, since neither is checked.
        /// </summary>
        public void XNRu(FI6j item, SIDp.xID2 page)
        {
            IN6E = item;

            uNa6().Ac2V(page.FORD());

            uNa6().DiagramObjects = page.OICb();

            // The tree gets the stored item only if it passes GetFilteredItem, and null otherwise.
            uNa6().This = GetFilteredItem();

            uNa6().aLXb();
        }

        private FI6j GetFilteredItem()
        {
            if (AygU.myg2() != null)
                return null;
            FI6j item = IN6E;
            if (item == null)
                return null;
            // Calls the predicate directly, so a filter must have been set through UNRZ before an
            // item reaches this point.
            if (!Filter((NAAJ)item))
                return null;
            return item;
        }

        protected FI6j IN6E;
        #region Actions

        #region Menu methods
        /// <summary>
        /// Clears the selection and hides the popup when the footer link is clicked.
        /// </summary>
        private void OnFooterLinkClick(object sender, b14t.c14w e) { XN6g(null); FNa2().Hide(); }

        /// <summary>
        /// Runs for each tree event subscribed in NLaq.
        /// </summary>
        protected virtual void xLaT(object sender, B148.r144 e)
        {
            if (e.J14C())
                return;
            if (!QLaj())
                return;
            // In jLaM() mode a tree event flips the item's BCb() state through YCi and leaves the
            // popup open and the selection unchanged.
            if (jLaM())
            {
                if (QLaj())
                {
                    l7E.i7G item = e.o147() as l7E.i7G;
                    if (item != null)
                        item.h7t().YCi(!item.h7t().BCb());
                }
                return;
            }
            // The popup is hidden before the selection is applied, so the visibility handlers in
            // iLab run around the selection change.
            FNa2().Hide();
            if (QLaj() || (IsFooterVisible() && uNa6().Sus() == null))
            {
                // A chosen node that is not a kc87 clears the selection.
                Jc8D.kc87 node = uNa6().Sus() as Jc8D.kc87;
                XN6g(node == null ? null : node.OcJ9());
            }
        }

        /// <summary>
        /// Default test for whether a tree event may change anything; subclasses can override it.
        /// </summary>
        protected virtual bool QLaj()
        {
            return uNa6().bcpQ();
        }

        protected virtual void iLab(object sender, System.EventArgs e)
        {
            // Subscribers are told before the search box and tree react to the change.
            popupHandlers.Raise(sender, e);
            if (FNa2().Visible)
            {
                // On show, the tree is synced to the current selection so the chosen item is
                // marked.
                searchBox.FgJo();
                SelectInTree();
            }
            else
            {
                // On hide, LLXf is reset and focus goes back to the text box.
                uNa6().LLXf(null);
                LNa8().Focus();
            }
        }

        #endregion
        #endregion

        #region Render preparation
        /// <summary>
        /// Pushes the current settings to the footer and the tree.
        /// </summary>
        protected void YNRQ()
        {
            // Must run after SNRo, since it uses the footer panel and the tree that SNRo creates.
            footerPanel.Visible = IsFooterVisible();
            linkText = GetLinkText();
            SetFilters();
            uNa6().Client = Client;
            uNa6().Rc2J(fNRp());
            SelectInTree();
        }
        #endregion

        #region Tree Widget
        /// <summary>
        /// Builds the popup content: the search box, the tree and the footer link.
        /// </summary>
        protected void SNRo()
        {
            WUWq.GridDefinition layout = new WUWq.GridDefinition();

            // One column with four rows, filled in order at the WOFX call below: search box,
            // divider, tree scroller, footer.
            layout.iUWR(new iU02.GridSize[] {
                iU02.GridSize.PUWI });

            layout.bUWD(new iU02.GridSize[] {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy });

            searchBox = new FgJi(null, true, true, false, ControlSize.RegularTall, true) { sg2I = true };
            searchBox.ygJ7(new gVah<fD0.rDe, string>(mcJZ.FcJu));
            searchBox.TgJp.eOsH(BorderStyle.None);

            // Each search event runs OnSearch, which passes the search box text to the tree.
            searchBox.sgJP(new EventHandler<V15o.N15m<bool>>(OnSearch));

            YUp2.JUpJ scroller = new YUp2.JUpJ();
            scroller.NUzB(false);
            scroller.eOsH(BorderStyle.None);

            // Must come before the scroller's Content is set, because uNa6() returns the tree that
            // NLaq registers.
            NLaq();

            scroller.Content = uNa6();

            footerLink = new zOIq(linkText, ControlSize.Small, false, true, ControlContext.Panel);
            footerLink.Link = true;

            footerLink.TOIt(ControlContext.PanelExt);
            footerLink.KO99(new BoundingBox(0d, 5d, 0d, 6d));

            footerLink.GOLJ(new EventHandler<b14t.c14w>(OnFooterLinkClick));

            // Hidden at first; YNRQ then applies footerVisible.
            footerPanel = new wOMe(true, 0d, true, (IEnumerable<YOFg>)null) { Visible = false };

            YOFg separator = new YOFg();
            separator.EO9n(1d);
            separator.Height = 1d;
            // The separator and the divider below use the same looked-up value.
            separator.DLlo(lLQ0.ELQe.ULf1(87578));

            footerPanel.WOFX(new YOFg[] {
                separator,
                new vUEa.oUEl(LayoutAlignment.Center, LayoutAlignment.Stretch, default(BoundingBox)) { Content = footerLink } });

            MUnC.gUnD divider = new MUnC.gUnD(false);
            divider.KO99(new BoundingBox(0d, 0d, 0d, 5d));
            divider.VUn6(lLQ0.ELQe.ULf1(87578));

            layout.WOFX(new YOFg[] {

                searchBox,

                divider,

                scroller,

                footerPanel });

            rNkU.Content = layout;

            // Links the search box to the newly built tree.
            searchBox.DgJl(uNa6());
        }

        protected override void NLaq()
        {
            // The tree is registered with eNaP, after which uNa6() returns it, and its events are
            // routed to xLaT.
            mcJZ tree = new mcJZ();
            tree.wKr(true);
            eNaP(tree);
            uNa6().nKM(new EventHandler<B148.r144>(xLaT));
        }

        private void SelectInTree()
        {
            // A null selection clears the tree's selected node.
            uNa6().Cu9(hN6r() == null ? null : uNa6().FindNode(hN6r()));
        }

        private void OnSearch(object sender, V15o.N15m<bool> e)
        {
            // e.Value is passed on to the tree's search unchanged.
            uNa6().Search(searchBox.GgJe(null), "", e.Value);
        }

        #endregion

        #region Resizing

        public override void CLlL()
        {
            // Nothing is laid out or shown unless FNa2().IsSettled is true.
            if (!FNa2().IsSettled)
                return;

            // Builds the content on the first call when the constructor deferred it, then pushes
            // the stored settings.
            if (uNa6() == null)
            {
                SNRo();
                YNRQ();
            }

            // Example: with the footer shown and a Cuv() of 200, the height is 200 + 130 = 330; a
            // Cuv() of 350 gives 480, which is capped to 400.
            int extra = 100;
            if (footerPanel != null && footerPanel.Visible)
                extra += 30;

            int? fixedHeight = bN6B;
            int height = fixedHeight.HasValue ? fixedHeight.GetValueOrDefault() : Math.Min(uNa6().Cuv() + extra, 400);

            WUWq.GridDefinition content = rNkU.Content;
            double? width = aNkg();
            // Without an explicit width the content is at least 210 wide, or wider to match
            // FNa2().Host.Width.
            content.Size = new global::Geometry.Size2D(width.HasValue ? width.GetValueOrDefault() : Math.Max(FNa2().Host.Width, 210d), height);

            // The difference between FNa2().Host.Width and the content width is used as the
            // first coordinate passed to XUJh.
            if (ShouldResizePopup())
            {
                // The second coordinate is the host's own height.
                FNa2().XUJh(new global::Quaratia.Geometry.Vector2D(
                    FNa2().Host.Width - rNkU.Content.Size.Width,
                    FNa2().Host.Height));
            }

            FNa2().Show();
            // Called after Show, once the popup is on screen.
            searchBox.rLSC();
        }
        #endregion
    }
}
