/*
 * Edits an IxTarget's destination in a dialog whose radio buttons choose among a sitemap page, a
 * typed or expression-built URL, reloading the page, or going back. Assigning Target selects the
 * radio button that matches the target's TargetType. The button group's SelectionChanged handler
 * then writes the chosen type back, enables only that mode's inputs and refreshes the link text
 * box. Explorer selections, URL commits and the expression dialog write TargetPagePackageId,
 * Hyperlink or the link literal directly onto the same target, so it is edited in place.
 * LinkUpdate subscribers are notified when a page item is activated or the link label is clicked.
 */
namespace QuaratiaRp {
    using System;
    using Quaratia;
    using Quaratia.DocumentModel;
    using Quaratia.DocumentModel.Expressions;
    using Quaratia.DocumentModel.Export;
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.DocumentModel.Sitemap;
    using Quaratia.Event_System;
    using Quaratia.Platform;
    using QuaratiaQs=Quaratia.Qs;
    using Quaratia.Localization;
    using TextUtil = global::MelsaVan.StringExtensions;
    using AxControl = global::Qw3.kwG;
    using AxMouseEventArgs = global::K7T.C7v;
    using AxThickness = global::NrVy.prKz;
    using AxLabel = global::Quaratia.Platform.UI.Controls.Label;


    public class TargetEditDialog : AxDialog
    {
        protected AxPanel m_pMainPanel;
        private AxButtonGroup m_pRadioButtonGroup;
        protected AxPanel m_pButtonPanel;
        private AxAlignmentLayout m_pLinkLayout;
        protected AxPanel m_pHeaderPanel;
        private AxRadioButton m_pPageRadioButton;
        private AxSearchTextBox m_pPageSearchControl;
        private AxFolderExplorer m_pHyperlinkFolderExplorer;
        private AxRadioButton m_pUrlRadioButton;
        private AxPanel m_pUrlPanel;
        private AxTextBox m_pHyperlinkText;
        private AxButton m_pExpressionButton;
        private AxRadioButton m_pReloadPageCheck_;
        private AxRadioButton m_pUseBackCheck_;
        private readonly IStateVariableManager m_pStateManager;
        private readonly QuaratiaQs.ClientProxy m_pClient;
        private readonly IDataCache m_pDataCache;
        /// <summary>
        /// Holds the LinkUpdate subscribers; the add and remove accessors of LinkUpdate go through
        /// it instead of a delegate field.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent m_pEventListeners;
        /// <summary>
        /// The target edited in place; while it is null the radio button group stays disabled and
        /// no handler writes anything.
        /// </summary>
        private IxTarget m_pTarget;

        /// <summary>
        /// The order of steps matters: InitializeComponent must run first because SetSearchTarget,
        /// ShowReloadAndBack and the Target setter all use the controls it creates. The group is
        /// disabled here and only re-enabled by the Target setter for a non-null target. The
        /// inline-frame flag only reveals the link label layout, which starts hidden.
        /// </summary>
        public TargetEditDialog(QuaratiaQs.ClientProxy client, IxTarget target, bool showReloadAndBack, IDataCache dataCache, IStateVariableManager stateManager, bool isInlineFrameEnabled = false)
        {
            EventTable.AddListener();
            this.m_pEventListeners = new global::pIyO.SimpleWeakEvent();
            this.m_pClient = client;
            this.m_pDataCache = dataCache;
            this.m_pStateManager = stateManager;
            this.InitializeComponent();
            this.m_pPageSearchControl.SetSearchTarget(this.m_pHyperlinkFolderExplorer);
            this.m_pRadioButtonGroup.IsEnabled = false;
            this.ShowReloadAndBack = showReloadAndBack;
            this.Target = target;
            if (isInlineFrameEnabled)
            {
                this.m_pLinkLayout.Visible = true;
            }
        }

        /// <summary>
        /// The button panel gets ten rows, of which only the fifth, where the explorer border sits
        /// in the child order, is sized Star. The whole button panel is nested inside
        /// m_pRadioButtonGroup, whose SelectionChanged handler compares the reported item with the
        /// four radio buttons.
        /// </summary>
        private void InitializeComponent()
        {
            AxLinkLabel linkLabel;
            AxLabel headerLabel;
            AxBorder explorerBorder;

            this.m_pMainPanel = new AxPanel();
            this.m_pMainPanel.SetColumns(new AxGridUnit[] { AxGridUnit.Star });
            this.m_pMainPanel.SetRows(new AxGridUnit[] { AxGridUnit.Auto, AxGridUnit.Star });
            this.m_pMainPanel.Spacing = 5d;

            this.m_pRadioButtonGroup = new AxButtonGroup();
            AttachedProperties.SetValue<int>(this.m_pRadioButtonGroup, AxPanel.RowProperty, 1);
            this.m_pRadioButtonGroup.SelectionChanged += this.m_pRadioButtonGroup_SelectionChanged;

            this.m_pButtonPanel = new AxPanel();
            this.m_pButtonPanel.SetColumns(new AxGridUnit[] { AxGridUnit.Star });
            this.m_pButtonPanel.SetRows(new AxGridUnit[]
            {
                AxGridUnit.Auto, AxGridUnit.Auto, AxGridUnit.Auto, AxGridUnit.Auto, AxGridUnit.Star,
                AxGridUnit.Auto, AxGridUnit.Auto, AxGridUnit.Auto, AxGridUnit.Auto, AxGridUnit.Auto
            });
            this.m_pButtonPanel.Spacing = 2d;

            this.m_pLinkLayout = new AxAlignmentLayout(LayoutAlignment.Fit, LayoutAlignment.Fit, default(AxThickness));
            this.m_pLinkLayout.Visible = false;
            this.m_pLinkLayout.HorizontalAlignment = LayoutAlignment.Far;
            this.m_pLinkLayout.VerticalAlignment = LayoutAlignment.Fit;

            linkLabel = new AxLinkLabel();
            linkLabel.AutoSize = true;
            linkLabel.Link = true;
            linkLabel.Text = Localizer.Translate(StringPool.Get(185320));
            linkLabel.Margin = new AxThickness(0d, 5d, 0d, 5d);
            linkLabel.Click += this.LinkLabel_Click;

            this.m_pHeaderPanel = new AxPanel();
            this.m_pHeaderPanel.SetColumns(new AxGridUnit[] { AxGridUnit.Auto, AxGridUnit.Star });
            this.m_pHeaderPanel.SetRows(new AxGridUnit[] { AxGridUnit.Auto });
            this.m_pHeaderPanel.Spacing = 5d;
            this.m_pHeaderPanel.Margin = new AxThickness(0d, 0d, 0d, 5d);

            headerLabel = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            headerLabel.Text = Localizer.Translate(StringPool.Get(185254));

            this.m_pPageRadioButton = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            this.m_pPageRadioButton.Text = Localizer.Translate(StringPool.Get(185356));

            this.m_pPageSearchControl = new AxSearchTextBox(null, false, false, true, ControlSize.Small, true);
            this.m_pPageSearchControl.Margin = new AxThickness(20d, 5d, 0d, 0d);
            this.m_pPageSearchControl.SearchTextChanged += this.SearchTextBox_SearchTextChanged;

            explorerBorder = new AxBorder();
            explorerBorder.HasPadding = false;
            explorerBorder.BorderStyle = BorderStyle.FixedSingle;
            explorerBorder.Margin = new AxThickness(20d, 5d, 0d, 0d);
            explorerBorder.StyleName = StringPool.Get(30244);

            this.m_pHyperlinkFolderExplorer = new AxFolderExplorer();
            this.m_pHyperlinkFolderExplorer.IsEnabled = false;
            this.m_pHyperlinkFolderExplorer.ShowToolbar = false;
            this.m_pHyperlinkFolderExplorer.SelectionChanged += this.m_pHyperlinkFolderExplorer_SelectionChanged;
            this.m_pHyperlinkFolderExplorer.ItemActivated += this.m_pHyperlinkFolderExplorer_ItemActivated;

            this.m_pUrlRadioButton = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            this.m_pUrlRadioButton.Text = Localizer.Translate(StringPool.Get(185418));
            this.m_pUrlRadioButton.Margin = new AxThickness(0d, 10d, 0d, 0d);

            this.m_pUrlPanel = new AxPanel();
            this.m_pUrlPanel.SetColumns(new AxGridUnit[] { AxGridUnit.Star, AxGridUnit.Auto });
            this.m_pUrlPanel.SetRows(new AxGridUnit[] { AxGridUnit.Auto });
            this.m_pUrlPanel.Spacing = 5d;
            this.m_pUrlPanel.Margin = new AxThickness(20d, 5d, 0d, 0d);
            this.m_pUrlPanel.MouseDown += this.m_pUrlPanel_MouseDown;

            this.m_pHyperlinkText = new AxTextBox();
            this.m_pHyperlinkText.TextChanged += this.m_pHyperlinkText_TextChanged;
            this.m_pHyperlinkText.Committed += this.m_pHyperlinkText_Committed;

            this.m_pExpressionButton = new AxButton();
            this.m_pExpressionButton.IsFunctionButton = true;
            this.m_pExpressionButton.Click += this.m_pExpressionButton_Click;

            this.m_pReloadPageCheck_ = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            this.m_pReloadPageCheck_.Text = Localizer.Translate(StringPool.Get(185484));
            this.m_pReloadPageCheck_.Margin = new AxThickness(0d, 10d, 0d, 0d);

            this.m_pUseBackCheck_ = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            this.m_pUseBackCheck_.Text = Localizer.Translate(StringPool.Get(185588));
            this.m_pUseBackCheck_.Margin = new AxThickness(0d, 10d, 0d, 0d);

            explorerBorder.Content = this.m_pHyperlinkFolderExplorer;
            this.m_pUrlPanel.AddChildren(new AxControl[] { this.m_pHyperlinkText, this.m_pExpressionButton });
            this.m_pHeaderPanel.AddChild(headerLabel, true);
            this.m_pLinkLayout.AddChild(linkLabel, true);
            this.m_pButtonPanel.AddChildren(new AxControl[]
            {
                this.m_pLinkLayout,
                this.m_pHeaderPanel,
                this.m_pPageRadioButton,
                this.m_pPageSearchControl,
                explorerBorder,
                this.m_pUrlRadioButton,
                this.m_pUrlPanel,
                this.m_pReloadPageCheck_,
                this.m_pUseBackCheck_
            });
            this.m_pRadioButtonGroup.AddChild(this.m_pButtonPanel, true);
            this.m_pMainPanel.AddChild(this.m_pRadioButtonGroup, true);
            this.Content = this.m_pMainPanel;
        }

        public QuaratiaQs.ClientProxy Client
        {
            get
            {
                return this.m_pClient;
            }
        }

        public IDataCache Data
        {
            get
            {
                return this.m_pDataCache;
            }
        }

        /// <summary>
        /// Reads Target on every access, so it always refers to the link literal of the current
        /// target.
        /// </summary>
        private StringLiteral Literal
        {
            get
            {
                return this.Target.LinkLiteral;
            }
        }

        /// <summary>
        /// For the default value of IxTargetType, an empty or blank URL box is seeded with the same
        /// pooled string that ProcessKeyWords clears or prepends, and all text is selected so
        /// typing replaces it. For Page the search box gets focus; any other type leaves focus
        /// unchanged.
        /// </summary>
        public void Focus()
        {
            IxTargetType type = this.Target.TargetType;
            if (type == default(IxTargetType))
            {
                if (TextUtil.IsNullOrBlank(this.m_pHyperlinkText.Text))
                {
                    this.m_pHyperlinkText.Text = StringPool.Get(73848);
                }
                this.m_pHyperlinkText.Focus();
                this.m_pHyperlinkText.SelectAll();
            }
            else if (type == IxTargetType.Page)
            {
                this.m_pPageSearchControl.Focus();
            }
        }

        /// <summary>
        /// In page mode the box shows the selected node's page name plus a pooled suffix, or is
        /// empty when SelectedFileId is Guid.Empty. In the other modes it mirrors the target's
        /// HyperlinkDisplay.
        /// </summary>
        private void FormatLinkToTextBox()
        {
            if (this.m_pPageRadioButton.Selected)
            {
                if (this.m_pHyperlinkFolderExplorer.SelectedFileId != Guid.Empty)
                {
                    this.m_pHyperlinkText.Text = ((SitemapTreeItem) this.m_pHyperlinkFolderExplorer.SelectedItem).SitemapNode.PageName + StringPool.Get(71096);
                }
                else
                {
                    this.m_pHyperlinkText.Text = string.Empty;
                }
            }
            else
            {
                this.m_pHyperlinkText.Text = this.Target.HyperlinkDisplay;
            }
        }

        /// <summary>
        /// Every input is first disabled and the explorer selection cleared, so switching modes
        /// never leaves a stale page selected. With no target the handler stops there, leaving
        /// everything disabled. An item that is none of the four buttons returns without touching
        /// the target's type.
        /// </summary>
        private void m_pRadioButtonGroup_SelectionChanged(object sender, AxItemEventArgs e)
        {
            AxControl selected = e.Item;
            IxTargetType targetType;
            this.m_pPageSearchControl.IsEnabled = false;
            this.m_pHyperlinkFolderExplorer.IsEnabled = false;
            this.m_pUrlPanel.IsEnabled = false;
            this.m_pHyperlinkFolderExplorer.SetSelectedItem(null);
            if (this.Target == null)
            {
                return;
            }
            if (object.ReferenceEquals(selected, this.m_pPageRadioButton))
            {
                targetType = IxTargetType.Page;
                this.m_pPageSearchControl.IsEnabled = true;
                this.m_pHyperlinkFolderExplorer.IsEnabled = true;
                // Restores the page stored on the target, since SetSelectedItem(null) above has
                // just cleared the explorer.
                this.m_pHyperlinkFolderExplorer.SetSelectedFileID(this.Target.TargetPagePackageId);
                this.m_pHyperlinkFolderExplorer.ScrollToSelection();
            }
            else if (object.ReferenceEquals(selected, this.m_pUrlRadioButton))
            {
                targetType = IxTargetType.WebUrl;
                this.m_pUrlPanel.IsEnabled = true;
            }
            else if (object.ReferenceEquals(selected, this.m_pReloadPageCheck_))
            {
                targetType = IxTargetType.ReloadPage;
            }
            else if (object.ReferenceEquals(selected, this.m_pUseBackCheck_))
            {
                targetType = IxTargetType.BackUrl;
            }
            else
            {
                return;
            }
            // The type is written before FormatLinkToTextBox and Focus because both read
            // Target.TargetType. For example, choosing the URL button sets WebUrl, enables only
            // the URL panel and shows HyperlinkDisplay.
            this.Target.TargetType = targetType;
            this.FormatLinkToTextBox();
            this.Focus();
        }

        private void m_pHyperlinkFolderExplorer_SelectionChanged(object sender, EventArgs e)
        {
            if (this.m_pHyperlinkFolderExplorer.SelectedItem == null)
            {
                return;
            }
            this.UpdateSelectedPage(false);
        }

        /// <summary>
        /// Unlike a plain selection change, activating an item also raises LinkUpdate through
        /// UpdateSelectedPage(true).
        /// </summary>
        private void m_pHyperlinkFolderExplorer_ItemActivated(object sender, AxItemEventArgs e)
        {
            if (this.m_pHyperlinkFolderExplorer.SelectedItem == null)
            {
                return;
            }
            this.UpdateSelectedPage(true);
        }

        /// <summary>
        /// If the selected item is not a SitemapTreeItem, the text is cleared, TargetPagePackageId
        /// is reset to Guid.Empty and no event is raised. Otherwise the shown name and stored id
        /// both come from the current explorer selection.
        /// </summary>
        private void UpdateSelectedPage(bool raiseLinkUpdate)
        {
            SitemapTreeItem item = this.m_pHyperlinkFolderExplorer.SelectedItem as SitemapTreeItem;
            if (item == null)
            {
                this.m_pHyperlinkText.Text = string.Empty;
                this.Target.TargetPagePackageId = Guid.Empty;
                return;
            }
            this.m_pHyperlinkText.Text = item.SitemapNode.PageName + StringPool.Get(71096);
            this.Target.TargetPagePackageId = this.m_pHyperlinkFolderExplorer.SelectedFileId;
            if (raiseLinkUpdate)
            {
                this.RaiseLinkUpdateEvent(EventArgs.Empty);
            }
        }

        private void m_pHyperlinkText_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Commits count only in URL mode, so a page name shown in the box is never stored as a
        /// hyperlink.
        /// </summary>
        private void m_pHyperlinkText_Committed(object sender, EventArgs e)
        {
            if (this.m_pUrlRadioButton.Selected)
            {
                this.ProcessKeyWords();
                this.Target.Hyperlink = this.m_pHyperlinkText.Text;
            }
        }

        /// <summary>
        /// Applies two rules. Text equal to the placeholder string, ignoring surrounding
        /// whitespace, is emptied. Text that starts with another pooled string and whose last '.'
        /// lies past index 4 gets the placeholder prepended. For example, a last dot at index 5
        /// passes the length check, while one at index 3 does not.
        /// </summary>
        private void ProcessKeyWords()
        {
            string text = this.m_pHyperlinkText.Text;
            if (text.Trim() == StringPool.Get(73848))
            {
                this.m_pHyperlinkText.Text = string.Empty;
            }
            else if (text.StartsWith(StringPool.Get(185704)) && (text.LastIndexOf('.') > 4))
            {
                this.m_pHyperlinkText.Text = StringPool.Get(73848) + text;
            }
        }

        private void SearchTextBox_SearchTextChanged(object sender, EventArgs e)
        {
            // Each change of the search text re-filters the explorer with the current search text.
            this.m_pHyperlinkFolderExplorer.Search(this.m_pPageSearchControl.GetSearchText(null), string.Empty, false);
        }

        private void LinkLabel_Click(object sender, AxClickEventArgs e)
        {
            this.RaiseLinkUpdateEvent(EventArgs.Empty);
        }

        public event EventHandler LinkUpdate
        {
            add
            {
                this.m_pEventListeners.Add(value, true);
            }
            remove
            {
                this.m_pEventListeners.Remove(value);
            }
        }

        /// <summary>
        /// Invokes every subscriber registered through LinkUpdate, with this dialog as sender.
        /// </summary>
        public void RaiseLinkUpdateEvent(EventArgs e)
        {
            this.m_pEventListeners.Invoke(this, e);
        }

        /// <summary>
        /// Seeds LinkToScopeDialog with the literal's current scope and the box text. Only on OK
        /// are the scope, repeater scopes and expression copied back, normalized by ProcessKeyWords
        /// and stored as Hyperlink; any other result leaves the target unchanged. The dialog is
        /// disposed after either outcome.
        /// </summary>
        private void m_pExpressionButton_Click(object sender, AxClickEventArgs e)
        {
            AxModalDialog host = new AxModalDialog();
            host.Title = Localizer.Translate(StringPool.Get(84148));
            IDiagramItem owner = (IDiagramItem) this.Target.Vmsi();
            LinkToScopeDialog dialog = new LinkToScopeDialog(host, this.Client, owner.Diagram, this.Literal.Scope, this.m_pHyperlinkText.Text, this.m_pStateManager, null);
            dialog.SetDocument((IProjectDocument) owner.GetDocument());
            host.ShowHelpButton = false;
            if (host.ShowModal() == AxDialogResult.OK)
            {
                this.Literal.Scope = dialog.Scope;
                this.Literal.RepeaterScope = dialog.Data;
                this.Literal.TargetRepeaterScope = dialog.TargetRepeaterScope;
                this.m_pHyperlinkText.Text = dialog.Expression;
                this.ProcessKeyWords();
                this.Target.Hyperlink = this.m_pHyperlinkText.Text;
            }
            dialog.Dispose();
        }

        protected IxTarget Target
        {
            get
            {
                return this.m_pTarget;
            }
            set
            {
                this.m_pTarget = value;
                // A null target disables the group and clears its selection without touching the
                // other controls.
                if (this.Target == null)
                {
                    this.m_pRadioButtonGroup.IsEnabled = false;
                    this.m_pRadioButtonGroup.SelectedButton = null;
                    return;
                }
                this.m_pHyperlinkFolderExplorer.SetSelectedItem(null);
                this.m_pRadioButtonGroup.IsEnabled = true;
                // The project and sitemap are set only while the explorer has none, so later
                // targets keep using the first target's project.
                if (this.m_pHyperlinkFolderExplorer.Project == null)
                {
                    this.m_pHyperlinkFolderExplorer.SetProject((IProjectDocument) this.Target.uCEn());
                    this.m_pHyperlinkFolderExplorer.SetSitemap(((IProjectDocument) this.Target.uCEn()).Sitemap);
                }
                switch (this.Target.TargetType)
                {
                    case IxTargetType.WebUrl:
                        // A WebUrl target with an empty Hyperlink opens with the page button
                        // selected instead of the URL button.
                        if (this.Target.Hyperlink.Length > 0)
                        {
                            this.m_pUrlRadioButton.Selected = true;
                        }
                        else
                        {
                            this.m_pPageRadioButton.Selected = true;
                        }
                        break;
                    case IxTargetType.Page:
                        this.m_pPageRadioButton.Selected = true;
                        this.m_pHyperlinkFolderExplorer.SetSelectedFileID(this.Target.TargetPagePackageId);
                        break;
                    case IxTargetType.ReloadPage:
                        this.m_pReloadPageCheck_.Selected = true;
                        break;
                    case IxTargetType.BackUrl:
                        this.m_pUseBackCheck_.Selected = true;
                        break;
                }
                // Refreshes the text box after the radio selection so it matches the newly
                // assigned target.
                this.FormatLinkToTextBox();
            }
        }

        protected bool ShowReloadAndBack
        {
            get
            {
                // Reports true only when both the reload and the back buttons are visible.
                if (!this.m_pReloadPageCheck_.Visible)
                {
                    return false;
                }
                return this.m_pUseBackCheck_.Visible;
            }
            set
            {
                // Does nothing when the value is unchanged.
                if (value == this.ShowReloadAndBack)
                {
                    return;
                }
                // Before the buttons are hidden, a selection on either of them is moved to the
                // page button so that no hidden button stays selected.
                if (!value && (this.m_pReloadPageCheck_.Selected || this.m_pUseBackCheck_.Selected))
                {
                    this.m_pPageRadioButton.Selected = true;
                }
                this.m_pReloadPageCheck_.Visible = value;
                this.m_pUseBackCheck_.Visible = value;
            }
        }

        private void m_pUrlPanel_MouseDown(object sender, AxMouseEventArgs e)
        {
            // A mouse press anywhere on the URL panel selects the URL radio button, provided its
            // content reports it can be selected.
            if (this.m_pUrlRadioButton.Content.CanSelect())
            {
                this.m_pUrlRadioButton.Selected = true;
            }
        }
    }
}
