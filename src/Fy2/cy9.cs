using System;
using Quaratia.Platform;
using IxTargetType = Quaratia.DocumentModel.Interaction.IxTargetType;

namespace Fy2
{
    /// <summary>
    /// Drop-down button plus popup for choosing a link target, build C's port of build A's
    /// ENJm.tNJd, whose body the tree holds as the A-typed Quaratia.Viewer.Components.LinkTargetPicker
    /// (Viewer/Components/QuickSearch.Editor.cs): A's LinkEditing.LinkTargetPanel and C's AyE.Myh
    /// make and use it at the same sites (A uNJS/bNJa/HNJk/mNJ5/sNJ4/DNJJ/ENJz/CNJh/PNJD/uNJ6 =
    /// C sM8h/XM80/lM8v/qM8q/SM84/oM8R/BM8i/kMoY/RM8m/fM8J = GetPageTree, GetTargetType,
    /// SetTargetType, GetShowPageActions, SetShowPageActions, AddTargetChanged, DropDownButton,
    /// UpdateButtonText, GetSelectedPage, GetSelectedPageId). A change of target raises the
    /// handlers added through oM8R.
    /// Texts: A's 185768 (button default), 185794, 185838, 185880, 185926 (the WebUrl, ReloadPage,
    /// BackUrl and Page labels) and the scroll panel's name (A's 212860) are hidden strings whose
    /// build C ids are not known, so they are left empty or out.
    /// </summary>
    public class cy9
    {
        public Eff.wfO BM8i;

        public TargetPopup Popup;

        private readonly hdw.Xdn client;

        private readonly string defaultText = string.Empty;

        private IxTargetType targetType = IxTargetType.Page;

        private bool isUpdating;

        private bool showPageActions = true;

        private readonly rVz.qVm targetChangedHandlers = new rVz.qVm();

        public QaQ.maA sM8h() => Popup.PageTree;

        private hdw.Xdn GetClient() => client;

        public IxTargetType XM80() => targetType;

        /// <summary>
        /// An unchanged value returns early, so a repeated set neither redraws the button nor
        /// notifies. While isUpdating is set, the text is refreshed but no notification goes out;
        /// the caller raises one itself.
        /// </summary>
        public void lM8v(IxTargetType value)
        {
            if (targetType == value)
            {
                return;
            }
            targetType = value;
            kMoY();
            if (isUpdating)
            {
                return;
            }
            // isUpdating is set for the duration of the notification, so a handler that sets the
            // target type again does not notify a second time.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), isUpdating))
            {
                OnTargetChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// When withTargetButtons is false, the web address, reload and back buttons stay null, so
        /// their handlers are only wired in the true case.
        /// </summary>
        public cy9(hdw.Xdn client, bool withTargetButtons = false)
        {
            this.client = client;
            Eff.wfO button = new Eff.wfO(defaultText, ControlSize.Regular, false, true, ControlContext.Panel);
            button.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown);
            button.NsGz(true);
            BM8i = button;
            BM8i.osDP(new EventHandler<C20.a2t>(OnDropDownClick));
            Popup = new TargetPopup(BM8i, withTargetButtons);
            sM8h().TVP(new EventHandler<tvx.evs>(OnPageSelected));
            if (withTargetButtons)
            {
                Popup.WebUrlButton.osDP(new EventHandler<C20.a2t>(OnTargetButtonClick));
                Popup.ReloadPageButton.osDP(new EventHandler<C20.a2t>(OnTargetButtonClick));
                Popup.BackButton.osDP(new EventHandler<C20.a2t>(OnTargetButtonClick));
            }
        }

        /// <summary>
        /// For a Page target with no page selected in the tree, the button shows the generic page
        /// label instead of a page name.
        /// </summary>
        public void kMoY()
        {
            if (XM80() == IxTargetType.Page)
            {
                if (sM8h().GetSelectedItem() == null)
                {
                    BM8i.Text = GetTargetTypeText(IxTargetType.Page);
                }
                else
                {
                    BM8i.Text = RM8m().Text;
                }
                return;
            }
            BM8i.Text = GetTargetTypeText(targetType);
        }

        /// <summary>
        /// Any type not listed yields an empty string, leaving the button blank.
        /// </summary>
        public static string GetTargetTypeText(IxTargetType type)
        {
            switch (type)
            {
                case IxTargetType.WebUrl:
                    return string.Empty;
                case IxTargetType.ReloadPage:
                    return string.Empty;
                case IxTargetType.BackUrl:
                    return string.Empty;
                case IxTargetType.Page:
                    return string.Empty;
            }
            return "";
        }

        private void OnDropDownClick(object sender, C20.a2t e)
        {
            Popup.ShowPopup(GetClient());
        }

        /// <summary>
        /// Ignored while another update is in progress, so a click cannot re-enter this handler
        /// through a notification.
        /// </summary>
        private void OnTargetButtonClick(object sender, C20.a2t e)
        {
            if (isUpdating)
            {
                return;
            }
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetHandlingClick), isUpdating))
            {
                // Resetting to Page first makes the following set a real change even when the same
                // button is clicked twice; with isUpdating set, neither set notifies on its own.
                lM8v(IxTargetType.Page);
                if (sender == Popup.WebUrlButton)
                {
                    lM8v(IxTargetType.WebUrl);
                }
                else if (sender == Popup.ReloadPageButton)
                {
                    lM8v(IxTargetType.ReloadPage);
                }
                else if (sender == Popup.BackButton)
                {
                    lM8v(IxTargetType.BackUrl);
                }
                // One notification covers the whole click, raised after the final type is known.
                OnTargetChanged(EventArgs.Empty);
                // Choosing a non-page target clears the page selection, so the tree does not keep
                // showing a stale page.
                Popup.ClosePopup(XM80() != IxTargetType.Page);
            }
        }

        private void OnPageSelected(object sender, tvx.evs e)
        {
            lM8v(IxTargetType.Page);
            kMoY();
            OnTargetChanged(EventArgs.Empty);
            Popup.ClosePopup(false);
        }

        public tQX.ElementBase RM8m() => sM8h().GetSelectedItem();

        public Guid fM8J() => sM8h().Ut8y();

        public bool qM8q() => showPageActions;

        /// <summary>
        /// Hides or shows the reload and back entries together; the web address entry is not
        /// affected. Assumes the popup was built with target buttons; otherwise they are null.
        /// </summary>
        public void SM84(bool value)
        {
            if (showPageActions == value)
            {
                return;
            }
            showPageActions = value;
            Popup.ReloadPageButton.Parent.Visible = Popup.BackButton.Parent.Visible = value;
        }

        public void oM8R(EventHandler handler)
        {
            targetChangedHandlers.Add(handler, true);
        }

        public void OnTargetChanged(EventArgs e)
        {
            targetChangedHandlers.Raise(this, e);
        }

        private void SetUpdating(bool value)
        {
            isUpdating = value;
        }

        private void SetHandlingClick(bool value)
        {
            isUpdating = value;
        }

        /// <summary>
        /// The popup: search box over the page tree, then (with target buttons) the web address,
        /// reload and back links. A's popup also sets its row spacing to the theme's line width,
        /// makes itself a focus scope and draws separators between its rows, and its tree's
        /// multi-select flag is set off; those parts have no C members pinned yet and are left out.
        /// </summary>
        public class TargetPopup : global::MelsaVan.Models.Grid.GridTrackSizeList
        {
            public readonly nfA.afH PopupHost;

            public readonly KLX.nLp SearchBox;

            public readonly QaQ.maA PageTree;

            public Eff.wfO WebUrlButton;

            public Eff.wfO ReloadPageButton;

            public Eff.wfO BackButton;

            public TargetPopup(GnV.JnP anchor, bool withTargetButtons)
            {
                KLX.nLp searchBox = new KLX.nLp(new EventHandler<S2p.ValueEventArgs<bool>>(OnSearchTextChanged), true, true, false, ControlSize.RegularTall, true);
                searchBox.handleKeysInPanel = true;
                SearchBox = searchBox;
                SearchBox.filterTextField.hs7F(BorderStyle.None);
                QaQ.maA pageTree = new QaQ.maA();
                pageTree.SetActive(false);
                pageTree.XF0(false);
                PageTree = pageTree;
                SearchBox.TreeView = PageTree;
                wfu.Ofq treePanel = new wfu.Ofq();
                treePanel.psgq(false);
                treePanel.hs7F(BorderStyle.None);
                treePanel.Content = PageTree;
                treePanel.Size = new global::Quaratia.SizeD(260d, 260d);
                Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
                Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                if (withTargetButtons)
                {
                    nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                    GnV.JnP webUrlItem = CreateLinkButton(GetTargetTypeText(IxTargetType.WebUrl), out WebUrlButton);
                    GnV.JnP reloadPageItem = CreateLinkButton(GetTargetTypeText(IxTargetType.ReloadPage), out ReloadPageButton);
                    GnV.JnP backItem = CreateLinkButton(GetTargetTypeText(IxTargetType.BackUrl), out BackButton);
                    AddControls(new GnV.JnP[] { SearchBox, treePanel, webUrlItem, reloadPageItem, backItem });
                }
                else
                {
                    nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                    AddControls(new GnV.JnP[] { SearchBox, treePanel });
                }

                nfA.afH host = new nfA.afH(true);
                host.WsxL(true);
                host.ssxQ(new global::Geometry.Vector2D(0d, anchor.Height));
                host.qsxc(anchor);
                host.fsxn(this);
                PopupHost = host;
                PopupHost.QsaZ(new EventHandler(OnPopupVisibleChanged));
            }

            public GnV.JnP CreateLinkButton(string text, out Eff.wfO button)
            {
                Eff.wfO linkButton = new Eff.wfO(text, ControlSize.Small, false, true, ControlContext.Panel);
                linkButton.msQ7(ControlContext.PanelExt);
                linkButton.Link = true;
                linkButton.NsGz(true);
                linkButton.xsGP(AxStringAlignment.Center);
                button = linkButton;
                nth.VtB<Eff.wfO> container = new nth.VtB<Eff.wfO>(LayoutAlignment.Stretch, LayoutAlignment.Center, default(global::Quaratia.RectD));
                container.Content = button;
                container.Padding = new global::Quaratia.RectD(15d, 0d);
                return container;
            }

            /// <summary>
            /// Fills the tree from the client's document each time the popup opens and reapplies the
            /// current search text.
            /// </summary>
            public void LoadPages(hdw.Xdn client)
            {
                PageTree.Rt8B(client.rCA5());
                PageTree.QCDk(client.rCA5().Sitemap);
                ApplySearch(false);
            }

            private void OnSearchTextChanged(object sender, EventArgs e)
            {
                ApplySearch(true);
            }

            private void ApplySearch(bool value)
            {
                PageTree.Search(SearchBox.CreateSearchFilter(null), "", value);
            }

            private bool IsWebUrlVisible() => WebUrlButton?.Visible ?? false;

            private bool IsReloadPageVisible() => ReloadPageButton?.Visible ?? false;

            private bool IsBackVisible() => BackButton?.Visible ?? false;

            /// <summary>
            /// Pages are loaded before the host check, so they are loaded even when the popup does
            /// not open.
            /// </summary>
            public void ShowPopup(hdw.Xdn client)
            {
                LoadPages(client);
                if (!PopupHost.Isx0())
                {
                    return;
                }
                // Height is the tree content plus 40 for the search box, plus 26 per visible target
                // button, capped at 400. Width is at least 210.
                int extraHeight = 40;
                if (IsWebUrlVisible())
                {
                    extraHeight += 26;
                }
                if (IsReloadPageVisible())
                {
                    extraHeight += 26;
                }
                if (IsBackVisible())
                {
                    extraHeight += 26;
                }
                Size = new global::Quaratia.SizeD(Math.Max(PopupHost.gsxe().Width, 210d), Math.Min(PageTree.zF9() + extraHeight, 400));
                PopupHost.Show();
                SearchBox.Focus();
            }

            /// <summary>
            /// Passing true clears the tree selection before hiding.
            /// </summary>
            public void ClosePopup(bool clearSelection = false)
            {
                if (clearSelection)
                {
                    PageTree.NFg(null);
                }
                PopupHost.Hide();
            }

            /// <summary>
            /// While visible, Enter activates whichever visible target button has the focus, and is
            /// left unhandled if none does; Escape always hides the popup. Other keys pass to the
            /// base handler.
            /// </summary>
            protected internal override void OnKeyStroke(Cvq.gv7 e)
            {
                if (PopupHost.Visible)
                {
                    Quaratia.Constants.AxKeys key = e.ivPu();
                    if (key == Quaratia.Constants.AxKeys.Enter)
                    {
                        bool handled = true;
                        if (IsWebUrlVisible() && WebUrlButton.gs8e())
                        {
                            WebUrlButton.PerformClick();
                        }
                        else if (IsReloadPageVisible() && ReloadPageButton.gs8e())
                        {
                            ReloadPageButton.PerformClick();
                        }
                        else if (IsBackVisible() && BackButton.gs8e())
                        {
                            BackButton.PerformClick();
                        }
                        else
                        {
                            handled = false;
                        }
                        e.RvPa(handled);
                    }
                    else if (key == Quaratia.Constants.AxKeys.Escape)
                    {
                        PopupHost.Hide();
                        e.RvPa(true);
                    }
                }
                base.OnKeyStroke(e);
            }

            /// <summary>
            /// On hide, the tree data is cleared; the next ShowPopup loads it again.
            /// </summary>
            private void OnPopupVisibleChanged(object sender, EventArgs e)
            {
                if (!PopupHost.Visible)
                {
                    PageTree.Rt8B(null);
                    PageTree.QCDk(null);
                }
            }
        }
    }
}
