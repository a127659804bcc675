/*
 * Builds an editor panel that sets how an IxTarget navigates: to a page picked from a sitemap
 * tree, to a web URL, to reload, or back. The constructor builds the control tree, links the
 * search box to the tree and applies the reload/back visibility flag through CM7Y. Only then does
 * it assign Target, whose setter loads the sitemap once and selects the option that matches the
 * target's type. Choosing an option runs OnTargetTypeSelected, which turns on that option's
 * sub-controls, writes the type back into Target and refreshes the URL box. Subscribers added
 * through TM7r are told of changes by CM72, which the done link and page opening both call.
 */
using System;

namespace oyo
{
    public class wyY : JbL.sbj
    {
        protected global::MelsaVan.Models.Grid.GridTrackSizeList nM7A;
        private x0G.g08 targetTypeGroup;
        protected global::MelsaVan.Models.Grid.GridTrackSizeList PM7L;
        private Tto.JnPProvider popupPanel;
        protected global::MelsaVan.Models.Grid.GridTrackSizeList wMow;
        private ctw.ltn pageOption;
        private gLg.yLU pageSearchBox;
        private QaQ.maA pageTree;
        private ctw.ltn urlOption;
        private global::MelsaVan.Models.Grid.GridTrackSizeList urlPanel;
        private P0y.H0b urlTextBox;
        private Kfp.bfW expressionButton;
        private ctw.ltn reloadOption;
        private ctw.ltn backOption;
        private readonly uJ0.ILifeCycleItem linkContext;
        private readonly hdw.Xdn client;
        private readonly UJo.BJY data;
        /// <summary>
        /// Holds handlers added by TM7r and removed by GM7p; CM72 raises them all with this panel
        /// as sender.
        /// </summary>
        private readonly rVz.qVm changedHandlers;
        private Quaratia.DocumentModel.Interaction.IxTarget target;

        public hdw.Xdn Client { get { return this.client; } }
        public UJo.BJY Data { get { return this.data; } }

        public wyY(hdw.Xdn a, Quaratia.DocumentModel.Interaction.IxTarget b, bool c, UJo.BJY d, uJ0.ILifeCycleItem e, bool f = false)
        {
            VxDz.txDm.oWct5B();
            this.changedHandlers = new rVz.qVm();
            this.client = a;
            this.data = d;
            this.linkContext = e;
            // Must run before any field use below, because every control field is created there.
            this.InitializeComponent();

            this.pageSearchBox.TreeView = this.pageTree;
            // The group starts inactive; the Target setter turns it on only for a non-null target.
            this.targetTypeGroup.SetActive(false);

            this.CM7Y(c);
            this.Target = b;

            if (f)
                this.popupPanel.Visible = true;
        }

        /// <summary>
        /// Creates each control and then nests them from the inside out. PM7L stacks the popup, the
        /// title row, the four options and their sub-controls against ten track sizes. The group
        /// holds PM7L, nM7A holds the group, and nM7A becomes Content.
        /// </summary>
        private void InitializeComponent()
        {
            Eff.wfO doneLink;
            V0H.TextLabel titleLabel;
            wfu.Ofq pageTreeBorder;

            {
                this.nM7A = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                this.nM7A.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                this.nM7A.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                this.nM7A.eshP(5);
            }
            {
                this.targetTypeGroup = new x0G.g08();
                fnN.xn3.TsF3<int>(this.targetTypeGroup, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 1);
                this.targetTypeGroup.cvXz(new System.EventHandler<tvx.evs>(this.OnTargetTypeSelected));
            }
            {
                this.PM7L = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                this.PM7L.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                this.PM7L.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                this.PM7L.eshP(2);
            }
            {
                this.popupPanel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
                this.popupPanel.Visible = false;
                this.popupPanel.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
                this.popupPanel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            }
            {
                doneLink = new Eff.wfO();
                doneLink.Qs8T(true);
                doneLink.Link = true;
                doneLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(181212));
                doneLink.Margin = new global::Quaratia.RectD(0, 5, 0, 5);
                doneLink.osDP(new System.EventHandler<C20.a2t>(this.OnDonePressed));
            }
            {
                this.wMow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                this.wMow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                this.wMow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                this.wMow.eshP(5);
                this.wMow.Margin = new global::Quaratia.RectD(0, 0, 0, 5);
            }
            {
                titleLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                titleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(181146));
            }
            {
                this.pageOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                this.pageOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(181248));
            }
            {
                this.pageSearchBox = new gLg.yLU(null, false, false, true, Quaratia.Platform.ControlSize.Small, true);
                this.pageSearchBox.Margin = new global::Quaratia.RectD(20, 5, 0, 0);
                this.pageSearchBox.FilterTextChanged += new System.EventHandler<S2p.ValueEventArgs<bool>>(this.OnSearchTextChanged);
            }
            {
                pageTreeBorder = new wfu.Ofq();
                pageTreeBorder.psgq(false);
                pageTreeBorder.hs7F(Quaratia.Platform.BorderStyle.FixedSingle);
                pageTreeBorder.Margin = new global::Quaratia.RectD(20, 5, 0, 0);
                pageTreeBorder.tCsB(wxDc.FxDB.bJku(31478));
            }
            {
                this.pageTree = new QaQ.maA();
                this.pageTree.SetActive(false);
                this.pageTree.XF0(false);
                this.pageTree.nVv(new System.EventHandler(this.OnSelectedPageChanged));
                this.pageTree.TVP(new System.EventHandler<tvx.evs>(this.OnPageOpenPressed));
            }
            {
                this.urlOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                this.urlOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(181310));
                this.urlOption.Margin = new global::Quaratia.RectD(0, 10, 0, 0);
            }
            {
                this.urlPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                this.urlPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                this.urlPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                this.urlPanel.eshP(5);
                this.urlPanel.Margin = new global::Quaratia.RectD(20, 5, 0, 0);
                this.urlPanel.MouseUp += new System.EventHandler<QvZ.Sv4>(this.OnUrlPanelActivated);
            }
            {
                this.urlTextBox = new P0y.H0b();
                this.urlTextBox.qvzJ(new System.EventHandler(this.OnUrlTextChanged));
                this.urlTextBox.LostFocus += new System.EventHandler(this.OnUrlEditFinished);
            }
            {
                this.expressionButton = new Kfp.bfW();
                this.expressionButton.FsKY(true);
                this.expressionButton.osDP(new System.EventHandler<C20.a2t>(this.OnEditExpression));
            }
            {
                this.reloadOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                this.reloadOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(181376));
                this.reloadOption.Margin = new global::Quaratia.RectD(0, 10, 0, 0);
            }
            {
                this.backOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                this.backOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(181480));
                this.backOption.Margin = new global::Quaratia.RectD(0, 10, 0, 0);
            }
            {
                pageTreeBorder.Content = this.pageTree;
            }
            {
                this.urlPanel.AddControls(new GnV.JnP[] { this.urlTextBox, this.expressionButton });
            }
            {
                this.wMow.AddControl(titleLabel, true);
            }
            {
                this.popupPanel.AddControl(doneLink, true);
            }
            {
                this.PM7L.AddControls(new GnV.JnP[] { this.popupPanel, this.wMow, this.pageOption, this.pageSearchBox, pageTreeBorder, this.urlOption, this.urlPanel, this.reloadOption, this.backOption });
            }
            {
                this.targetTypeGroup.AddControl(this.PM7L, true);
            }
            {
                this.nM7A.AddControl(this.targetTypeGroup, true);
            }
            {
                this.Content = this.nM7A;
            }
        }

        /// <summary>
        /// Read through Target on each access, so it always follows the target that is currently
        /// assigned.
        /// </summary>
        private Quaratia.DocumentModel.Expressions.StringLiteral Literal { get { return this.Target.LinkLiteral; } }

        /// <summary>
        /// Moves focus to the input for the target's type. For WebUrl, an empty box is first given
        /// the fixed string that NormalizeUrl later clears if left untouched, then all of it is
        /// selected so typing replaces it. For Page, the search box gets focus; other types leave
        /// focus alone.
        /// </summary>
        public void UM7C()
        {
            Quaratia.DocumentModel.Interaction.IxTargetType a = this.Target.TargetType;
            if (a == Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl)
            {
                if (global::MelsaVan.StringExtensions.IsEmpty(this.urlTextBox.Text))
                    this.urlTextBox.Text = wxDc.FxDB.bJku(74764);
                this.urlTextBox.Focus();
                this.urlTextBox.SelectAll();
            }
            else if (a == Quaratia.DocumentModel.Interaction.IxTargetType.Page)
            {
                this.pageSearchBox.Focus();
            }
        }

        /// <summary>
        /// Unless the page option is selected, shows the target's HyperlinkDisplay. With a page
        /// chosen in the tree (a non-empty Guid), shows that item's text plus the same suffix
        /// ApplySelectedPage writes. Otherwise it clears the box.
        /// </summary>
        private void UpdateLinkText()
        {
            if (!this.pageOption.Selected)
                this.urlTextBox.Text = this.Target.HyperlinkDisplay;
            else if (this.pageTree.Ut8y() != System.Guid.Empty)
                this.urlTextBox.Text = ((xuz.Rum)this.pageTree.GetSelectedItem()).AC6u().rmhH() + wxDc.FxDB.bJku(72180);
            else
                this.urlTextBox.Text = "";
        }

        /// <summary>
        /// Turns off every sub-control and clears the tree selection first, so no input from the
        /// previous option stays active. Returns before touching Target when none is assigned, and
        /// leaves the type unchanged for a sender that is not one of the four options.
        /// </summary>
        private void OnTargetTypeSelected(object a, tvx.evs b)
        {
            GnV.JnP c = b.nvgd();
            this.pageSearchBox.SetActive(false);
            this.pageTree.SetActive(false);
            this.urlPanel.SetActive(false);
            this.pageTree.NFg(null);

            if (this.Target == null)
                return;

            Quaratia.DocumentModel.Interaction.IxTargetType e;
            if (c == this.pageOption)
            {
                e = Quaratia.DocumentModel.Interaction.IxTargetType.Page;
                this.pageSearchBox.SetActive(true);
                this.pageTree.SetActive(true);
                this.pageTree.kt8T(this.Target.TargetPagePackageId);
                this.pageTree.zHT();
            }
            else if (c == this.urlOption)
            {
                e = Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl;
                this.urlPanel.SetActive(true);
            }
            else if (c == this.reloadOption)
                e = Quaratia.DocumentModel.Interaction.IxTargetType.ReloadPage;
            else if (c == this.backOption)
                e = Quaratia.DocumentModel.Interaction.IxTargetType.BackUrl;
            else
                return;

            // The type must be written before UM7C runs, because UM7C branches on
            // Target.TargetType.
            this.Target.TargetType = e;
            this.UpdateLinkText();
            this.UM7C();
        }

        /// <summary>
        /// Selecting in the tree updates the target's page without raising the change event; only
        /// opening a page passes true and notifies subscribers.
        /// </summary>
        private void OnSelectedPageChanged(object a, System.EventArgs b)
        {
            if (this.pageTree.GetSelectedItem() != null)
                this.ApplySelectedPage(false);
        }

        private void OnPageOpenPressed(object a, tvx.evs b)
        {
            if (this.pageTree.GetSelectedItem() == null)
                return;
            this.ApplySelectedPage(true);
        }

        /// <summary>
        /// A selection that is not a Rum resets the page id to Guid.Empty and returns early, so no
        /// change event is raised even when a is true.
        /// </summary>
        private void ApplySelectedPage(bool a)
        {
            xuz.Rum b = this.pageTree.GetSelectedItem() as xuz.Rum;
            if (b != null)
            {
                this.urlTextBox.Text = b.AC6u().rmhH() + wxDc.FxDB.bJku(72180);
                this.Target.TargetPagePackageId = this.pageTree.Ut8y();
            }
            else
            {
                this.urlTextBox.Text = "";
                this.Target.TargetPagePackageId = System.Guid.Empty;
                return;
            }

            if (a) this.CM72(System.EventArgs.Empty);
        }

        private void OnUrlTextChanged(object a, System.EventArgs b) { }

        /// <summary>
        /// Commits only in URL mode, so leaving the box while the page option is selected never
        /// overwrites Hyperlink with page text.
        /// </summary>
        private void OnUrlEditFinished(object a, System.EventArgs b)
        {
            if (!this.urlOption.Selected)
                return;
            this.NormalizeUrl();
            this.Target.Hyperlink = this.urlTextBox.Text;
        }

        /// <summary>
        /// Text equal to the string UM7C seeds, ignoring surrounding whitespace, is cleared. Text
        /// that starts with a second fixed prefix and has its last '.' after index 4 gets the
        /// seeded string put in front. For example, a last '.' at index 7 qualifies and one at
        /// index 3 does not; any other text stays as it is.
        /// </summary>
        private void NormalizeUrl()
        {
            string b = this.urlTextBox.Text;
            if (b.Trim() == wxDc.FxDB.bJku(74764))
                this.urlTextBox.Text = "";
            else if (b.StartsWith(wxDc.FxDB.bJku(181596)) && b.LastIndexOf('.') > 4)
                this.urlTextBox.Text = wxDc.FxDB.bJku(74764) + b;
        }

        private void OnSearchTextChanged(object a, System.EventArgs b)
        {
            this.pageTree.Search(this.pageSearchBox.CreateSearchFilter(null), "", false);
        }

        private void OnDonePressed(object a, C20.a2t b)
        { this.CM72(System.EventArgs.Empty); }

        [System.Runtime.CompilerServices.SpecialName] public void TM7r(System.EventHandler a) { this.changedHandlers.Add(a, true); }
        [System.Runtime.CompilerServices.SpecialName] public void GM7p(System.EventHandler a) { this.changedHandlers.Remove(a); }
        /// <summary>
        /// Notifies every handler added through TM7r, in the order kept by changedHandlers.
        /// </summary>
        public void CM72(System.EventArgs a) { this.changedHandlers.Raise(this, a); }

        /// <summary>
        /// Edits the URL text as an expression against the target's diagram and the literal's
        /// scope. On OK it copies the scopes and the resulting text back, normalizes the text and
        /// stores it as Hyperlink. d.Whpf() runs whether or not OK was chosen.
        /// </summary>
        private void OnEditExpression(object a, C20.a2t b)
        {
            h49.O4E f = new h49.O4E { Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(85064)) };
            // The cast throws InvalidCastException if qCEh returns something other than an SFf.
            yFn.SFf e = (yFn.SFf)this.Target.qCEh();
            w8h.B8c d = new w8h.B8c(f, this.Client, e.Diagram, this.Literal.Scope, this.urlTextBox.Text, this.linkContext, null);
            d.KtnH((VJc.ProjectDocument)e.uCEn());

            // The dialog is told not to own its content; d is finished separately by Whpf once the
            // dialog closes.
            f.OwnsContent = false;

            if (f.ShowDialog() == Quaratia.Platform.AxDialogResult.OK)
            {
                this.Literal.Scope = d.wtn5();
                this.Literal.RepeaterScope = d.Data;
                this.Literal.TargetRepeaterScope = d.ctnD();
                this.urlTextBox.Text = d.TtnV();
                this.NormalizeUrl();
                this.Target.Hyperlink = this.urlTextBox.Text;
            }
            d.Whpf();
        }

        protected Quaratia.DocumentModel.Interaction.IxTarget Target
        {
            get { return this.target; }
            set
            {
                this.target = value;

                // A null target turns off the group, passes null to rvXX and returns without
                // touching the tree.
                if (this.Target == null)
                {
                    this.targetTypeGroup.SetActive(false);
                    this.targetTypeGroup.rvXX(null);
                    return;
                }

                this.pageTree.NFg(null);
                this.targetTypeGroup.SetActive(true);

                // The sitemap loads only for the first non-null target; later targets keep that
                // first document's tree.
                if (this.pageTree.yt8W() == null)
                {
                    this.pageTree.Rt8B((VJc.ProjectDocument)this.Target.uCEn());
                    this.pageTree.QCDk(((VJc.ProjectDocument)this.Target.uCEn()).Sitemap);
                }

                Quaratia.DocumentModel.Interaction.IxTargetType target_type = this.Target.TargetType;

                if (target_type == Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl)
                {
                    // An empty Hyperlink shows the page option even though the stored type is
                    // WebUrl.
                    if (this.Target.Hyperlink.Length > 0)
                        this.urlOption.Selected = true;
                    else
                        this.pageOption.Selected = true;
                }
                else if (target_type == Quaratia.DocumentModel.Interaction.IxTargetType.Page)
                {
                    this.pageOption.Selected = true;
                    this.pageTree.kt8T(this.Target.TargetPagePackageId);
                }
                else if (target_type == Quaratia.DocumentModel.Interaction.IxTargetType.ReloadPage)
                    this.reloadOption.Selected = true;
                else if (target_type == Quaratia.DocumentModel.Interaction.IxTargetType.BackUrl)
                    this.backOption.Selected = true;

                this.UpdateLinkText();
            }
        }

        /// <summary>
        /// True only when both the reload and back options are visible.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] protected bool bM7U()
        { return this.reloadOption.Visible && this.backOption.Visible; }

        /// <summary>
        /// Shows or hides both options together, and does nothing when a already equals bM7U().
        /// When hiding while either option is selected, the page option is selected first so the
        /// selection never stays on a hidden option.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] protected void CM7Y(bool a)
        {
            if (a == this.bM7U()) return;
            if (!a && (this.reloadOption.Selected || this.backOption.Selected))
                this.pageOption.Selected = true;
            this.reloadOption.Visible = a;
            this.backOption.Visible = a;
        }

        /// <summary>
        /// Clicking the URL panel selects the URL option, but only when that option's content is
        /// effectively active.
        /// </summary>
        private void OnUrlPanelActivated(object a, QvZ.Sv4 b)
        {
            if (this.urlOption.Content.IsEffectivelyActive())
                this.urlOption.Selected = true;
        }
    }
}
