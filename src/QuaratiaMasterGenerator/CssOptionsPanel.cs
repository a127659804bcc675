/*
 * Lets the user pick a package from either a page tree or a master tree, chosen by two radio
 * buttons, and turns that choice into a PageFragment built from the repository's active page data.
 * Switching the radio selection swaps which tree panel sits in the layout grid, clears the hidden
 * tree's selection and reapplies the filter box to the visible tree. Activating a selected tree
 * item confirms the host dialog, and callers then read PackageId or CssPackageTarget.
 */
using System;
using System.Collections.Generic;
using Quaratia.Controls;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Scripting;
using Quaratia.Widgets;
using Quaratia.Controls.Trees;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using S2p;
using StackPanel = global::Quaratia.Platform.StackPanel;
using BoxPanel = global::Quaratia.Platform.UI.Controls.DialogContent;

namespace QuaratiaMasterGenerator
{
    public class CssOptionsPanel : BoxPanel
    {
        GridPanel _layoutGrid;
        RadioButton _pagesButton;
        RadioButton _mastersButton;
        FilterBox _filterBox;
        BorderPanel _pagesPanel;
        PageTree _pagesTree;
        BorderPanel _mastersPanel;
        MasterTree _mastersTree;
        readonly IResourceRepository _repository;

        public CssOptionsPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CssPackageTarget reads _repository, so it needs an instance built with this constructor.
        /// </summary>
        public CssOptionsPanel(IResourceRepository repository)
        {
            InitializeComponent();

            _repository = repository;
        }

        void InitializeComponent()
        {
            _layoutGrid = new GridPanel();
            _layoutGrid.SetColumns(new[] { GridSizing.GridSize.Fill });
            _layoutGrid.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            _layoutGrid.RowSpacing = 2;

            RadioGroup sourceRadioGroup = new RadioGroup();
            sourceRadioGroup.SelectionChanged += new EventHandler<SelectionEventArgs>(sourceRadioGroup_SelectionChanged);

            StackPanel buttonPanel = new StackPanel(true, 0, true, null);
            buttonPanel.Vertical = false;
            buttonPanel.Spacing = 5;

            _pagesButton = new RadioButton("", ControlSize.Regular, true, false, false, true);
            _pagesButton.Text = Localizer.Translate(StringTable.Get(166574));

            _mastersButton = new RadioButton("", ControlSize.Regular, true, false, false, true);
            _mastersButton.Text = Localizer.Translate(StringTable.Get(166588));

            LinkButton clearLinkButton = new LinkButton();
            clearLinkButton.Link = true;
            clearLinkButton.WordWrap = true;
            clearLinkButton.Text = Localizer.Translate(StringTable.Get(166612));
            clearLinkButton.Click += new EventHandler<ClickEventArgs>(clearLinkButton_Click);

            _filterBox = new FilterBox(null, false, false, true, ControlSize.Small, true);
            _filterBox.Margin = new Thickness(20, 5, 10, 0);
            _filterBox.FilterChanged += new EventHandler<ValueEventArgs<bool>>(_filterBox_FilterChanged);

            _pagesPanel = new BorderPanel();
            _pagesPanel.AutoSize = false;
            _pagesPanel.BorderStyle = BorderStyle.FixedSingle;
            _pagesPanel.Margin = new Thickness(20, 5, 10, 0);
            _pagesPanel.StyleName = StringTable.Get(31478);

            _pagesTree = new PageTree();
            _pagesTree.ShowRoot = false;
            _pagesTree.AllowDragDrop = false;
            _pagesTree.ItemActivated += new EventHandler<SelectionEventArgs>(tree_ItemActivated);

            _mastersPanel = new BorderPanel();
            _mastersPanel.AutoSize = false;
            _mastersPanel.BorderStyle = BorderStyle.FixedSingle;
            _mastersPanel.Margin = new Thickness(20, 5, 10, 0);
            _mastersPanel.StyleName = StringTable.Get(31478);

            _mastersTree = new MasterTree();
            _mastersTree.ShowRoot = false;
            _mastersTree.AllowDragDrop = false;
            _mastersTree.ItemActivated += new EventHandler<SelectionEventArgs>(tree_ItemActivated);

            _pagesPanel.Content = _pagesTree;
            _mastersPanel.Content = _mastersTree;

            buttonPanel.AddRange(new Widget[] { _pagesButton, _mastersButton });
            sourceRadioGroup.Add(buttonPanel, true);
            _layoutGrid.AddRange(new Widget[] { sourceRadioGroup, clearLinkButton, _filterBox, _pagesPanel, _mastersPanel });

            Content = _layoutGrid;
        }

        public override void Dispose()
        {
            // Unhooks the host dialog's Shown handler before base disposal; removing a new
            // delegate works because delegates compare by target and method.
            DisconnectWidgetEvents();

            base.Dispose();
        }

        void ConnectWidgetEvents()
        {
            GetHostDialog().Shown += new EventHandler(Dialog_Shown);
        }

        void DisconnectWidgetEvents()
        {
            GetHostDialog().Shown -= new EventHandler(Dialog_Shown);
        }

        void Dialog_Shown(object sender, EventArgs e)
        {
            _filterBox.Focus();
        }

        public Guid PackageId
        {
            // Reads from the tree that matches the master radio button, so the hidden tree's
            // selection is never returned.
            get { return _mastersButton.Selected ? _mastersTree.SelectedPackageId : _pagesTree.SelectedPackageId; }
        }

        bool IsMastersSelected
        {
            get { return _mastersButton.Selected; }
        }

        public PageFragment CssPackageTarget
        {
            get
            {
                // Returns null when the selected id matches no package in the active page data.
                PageData pageData = _repository.ActivePageData;
                Guid packageId = PackageId;

                return GetPageFragment(pageData, packageId);
            }
        }

        void sourceRadioGroup_SelectionChanged(object sender, SelectionEventArgs e)
        {
            if (IsMastersSelected)
            {
                // Only the chosen tree's panel stays in the grid, and the hidden tree's selection
                // is reset to Guid.Empty.
                _layoutGrid.Remove(_pagesPanel);
                _layoutGrid.Add(_mastersPanel, true);
                _pagesTree.SelectedPackageId = Guid.Empty;
            }
            else
            {
                _layoutGrid.Remove(_mastersPanel);
                _layoutGrid.Add(_pagesPanel, true);
                _mastersTree.SelectedPackageId = Guid.Empty;
            }

            // Reapplied because ApplyFilter searches only the tree that is visible now.
            ApplyFilter();
        }

        void _filterBox_FilterChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        void ApplyFilter()
        {
            // Builds the match test from the filter box and runs it over the visible tree only.
            Predicate<TreeItem> filter = _filterBox.CreatePredicate(null);

            if (IsMastersSelected)
            {
                _mastersTree.Search(filter, "", false);
            }
            else
            {
                _pagesTree.Search(filter, "", false);
            }
        }

        void tree_ItemActivated(object sender, SelectionEventArgs e)
        {
            TreeItem item = IsMastersSelected ? _mastersTree.SelectedItem : _pagesTree.SelectedItem;
            // An activation with no selected item leaves the dialog open; otherwise Ok confirms
            // it.
            if (item == null) return;

            GetHostDialog().Ok();
        }

        static PageFragment GetPageFragment(PageData pageData, Guid packageId)
        {
            // The package's name is passed to the builder, and Build must run before PageFragment
            // is read.
            Package package = pageData.GetPackages().Find(packageId);
            if (package == null)
            {
                return null;
            }

            PageFragmentBuilder builder = new PageFragmentBuilder(pageData, null, packageId, package.Name);
            builder.Build();

            return builder.PageFragment;
        }

        void clearLinkButton_Click(object sender, ClickEventArgs e)
        {
            // Clears the selection in both trees, whichever one is shown.
            _mastersTree.SelectedItem = null;
            _pagesTree.SelectedItem = null;
        }
    }
}
