/*
 * Builds a settings panel that lets the user include a document section, give it an optional
 * heading and grouping heading, and choose pages from the active project's sitemap. The
 * constructor assembles the controls and wires each one to a handler that writes one value
 * straight into Settings and updates which dependent controls are enabled. The Configuration
 * setter works the other way: it reads Settings back into the controls and loads the sitemap tree
 * from the workspace's active document. Page checks stay consistent in the tree: unticking a node
 * clears its descendants, ticking one ticks its nearest non-folder ancestor, and the whole checked
 * set is saved after every change.
 */
using Quaratia.Platform;
using Quaratia.Platform.Panels;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using AlignmentPanel = global::sO9.UIBase;

namespace Quaratia.CustomObjects.Defined
{
    /// <summary>
    /// Panel that switches a document section on and picks the pages it covers.
    /// </summary>
    public class PageSelectionPanel : PanelControlBase
    {
        /// <summary>
        /// Controls kept as fields because the handlers and the Configuration setter read and
        /// toggle them after construction; the other controls built in the constructor stay local.
        /// </summary>
        private CheckBoxModel checkbox_include;
        private CheckBoxModel checkbox_heading;
        private TextBoxModel textBox_heading;
        private CheckBoxModel checkbox_group;
        private CheckBoxModel checkbox_groupHeading;
        private TextBoxModel textBox_groupHeading;
        /// <summary>
        /// Holds the heading and grouping controls, so one IsEnabled change on it covers them
        /// together.
        /// </summary>
        private StackPanelModel panel_options;
        private SitemapTreeModel tree_pages;
        private CheckBoxModel checkbox_allPages;

        public PageSelectionPanel()
        {
            // Outer vertical stack holding, in order, the title, the include checkbox, the options
            // panel, the all-pages checkbox and the page tree.
            StackPanelModel panel_main = new StackPanelModel(true, 0d, true, null) { Spacing = LayoutSize.ItemSpacing };

            panel_options = new StackPanelModel(true, 0d, true, null) { Spacing = LayoutSize.ItemSpacing };

            StaticTextModel label_title = new StaticTextModel("") { Text = Localizer.Get("") };

            checkbox_include = new CheckBoxModel("", ControlSize.Regular, true, false, false, true) { Text = Localizer.Get("") };
            checkbox_include.CheckedChanged += checkbox_include_CheckedChanged;

            checkbox_heading = new CheckBoxModel("", ControlSize.Regular, true, false, false, true) { Text = Localizer.Get("") };
            checkbox_heading.CheckedChanged += checkbox_heading_CheckedChanged;

            textBox_heading = new TextBoxModel() { Placeholder = Localizer.Get(""), Width = 120d };
            textBox_heading.TextChanged += textBox_heading_TextChanged;

            // Wraps the heading text box with a 20-unit left margin so it sits indented under its
            // checkbox; the group heading box uses the same layout.
            AlignmentPanel panel_heading = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, new Thickness())
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Margin = new Thickness(20d, 0d, 0d, 0d),
                Content = textBox_heading
            };

            StaticTextModel label_headingNote = new StaticTextModel("")
            {
                Text = Localizer.Get(""),
                Margin = new Thickness(0d, LayoutSize.IndentWidth, 0d, 0d)
            };

            checkbox_group = new CheckBoxModel("", ControlSize.Regular, true, false, false, true) { Text = Localizer.Get("") };
            checkbox_group.CheckedChanged += checkbox_group_CheckedChanged;

            checkbox_groupHeading = new CheckBoxModel("", ControlSize.Regular, true, false, false, true) { Text = Localizer.Get("") };
            checkbox_groupHeading.CheckedChanged += checkbox_groupHeading_CheckedChanged;

            textBox_groupHeading = new TextBoxModel() { Placeholder = Localizer.Get(""), Width = 120d };
            textBox_groupHeading.TextChanged += textBox_groupHeading_TextChanged;

            AlignmentPanel panel_groupHeading = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, new Thickness())
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Margin = new Thickness(20d, 0d, 0d, 0d),
                Content = textBox_groupHeading
            };

            StaticTextModel label_groupHeadingNote = new StaticTextModel("")
            {
                Text = Localizer.Get(""),
                Margin = new Thickness(0d, LayoutSize.IndentWidth, 0d, 0d)
            };

            panel_options.AddChildren(new FormControlBase[]
            {
                checkbox_heading, panel_heading, label_headingNote,
                checkbox_group, checkbox_groupHeading, panel_groupHeading, label_groupHeadingNote
            });

            checkbox_allPages = new CheckBoxModel("", ControlSize.Regular, true, false, false, true) { Text = Localizer.Get("") };
            checkbox_allPages.CheckedChanged += checkbox_allPages_CheckedChanged;

            tree_pages = new SitemapTreeModel()
            {
                ShowIcons = false,
                ShowCheckBoxes = true,
                AllowDragDrop = false,
                AllowRename = false,
                AllowMultipleSelection = false
            };
            tree_pages.NodeCheckedChanged += tree_pages_NodeCheckedChanged;

            // The tree sits inside a bordered scroll panel, so a long sitemap scrolls instead of
            // growing the panel.
            ScrollPanelModel scroll_pages = new ScrollPanelModel() { Content = tree_pages, Border = PanelBorders.Default };

            AlignmentPanel panel_pages = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, new Thickness())
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Padding = new Thickness(10d, 5d, 0d, 10d),
                Content = scroll_pages
            };

            panel_main.AddChildren(new FormControlBase[] { label_title, checkbox_include, panel_options, checkbox_allPages, panel_pages });

            AlignmentPanel panel_root = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, new Thickness())
            {
                VerticalAlignment = LayoutAlignment.FitCenter,
                HorizontalAlignment = LayoutAlignment.Fill,
                Padding = LayoutSize.PanelPadding + new Thickness(-5d, 0d, 0d, 0d),
                Content = panel_main
            };

            Content = panel_root;
        }

        /// <summary>
        /// Reapplies the whole enable chain from the include state. With include off, the options,
        /// the all-pages checkbox and the tree are disabled. With it on, the tree is enabled only
        /// when all-pages is unticked, and each heading text box follows its own checkbox.
        /// </summary>
        private void checkbox_include_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.Include = checkbox_include.Selected;

            panel_options.IsEnabled = checkbox_include.Selected;
            checkbox_heading.IsEnabled = checkbox_include.IsEnabled && checkbox_include.Selected;
            checkbox_allPages.IsEnabled = checkbox_include.Selected;
            tree_pages.IsEnabled = checkbox_include.Selected && !checkbox_allPages.Selected;
            // Reads checkbox_heading.IsEnabled as it was just set above, so this line must stay
            // after that assignment.
            textBox_heading.IsEnabled = checkbox_heading.IsEnabled && checkbox_heading.Selected;
            textBox_groupHeading.IsEnabled = checkbox_groupHeading.IsEnabled && checkbox_groupHeading.Selected;
        }

        private void checkbox_heading_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.ShowHeading = checkbox_heading.Selected;
            textBox_heading.IsEnabled = checkbox_heading.Selected;
        }

        private void textBox_heading_TextChanged(object sender, System.EventArgs e)
        {
            Settings.Heading = textBox_heading.Text;
        }

        private void checkbox_group_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.Group = checkbox_group.Selected;
            // The group heading text box needs both the group checkbox and its own checkbox
            // ticked; for example, group on with heading off leaves it disabled.
            checkbox_groupHeading.IsEnabled = checkbox_group.Selected;
            textBox_groupHeading.IsEnabled = checkbox_group.Selected && checkbox_groupHeading.Selected;
        }

        private void checkbox_groupHeading_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.ShowGroupHeading = checkbox_groupHeading.Selected;
            textBox_groupHeading.IsEnabled = checkbox_groupHeading.Selected;
        }

        private void textBox_groupHeading_TextChanged(object sender, System.EventArgs e)
        {
            Settings.GroupHeading = textBox_groupHeading.Text;
        }

        private void checkbox_allPages_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ticking all pages disables the tree, but the pages already checked stay in
            // Settings.SelectedPages unchanged.
            Settings.AllPages = checkbox_allPages.Selected;
            tree_pages.IsEnabled = !checkbox_allPages.Selected;
        }

        /// <summary>
        /// A null node skips both branches but still re-saves the checked pages.
        /// </summary>
        private void tree_pages_NodeCheckedChanged(object sender, NodeCheckedEventArgs e)
        {
            TreeNodeModel node = e.Node;

            // Unticking a node hands it to UncheckDescendants, while ticking one calls CheckParent
            // so that its ancestor is ticked too.
            if (node != null && !node.IsChecked)
            {
                tree_pages.UncheckDescendants(node);
            }
            else if (node != null)
            {
                CheckParent(node);
            }

            SaveSelectedPages();
        }

        /// <summary>
        /// Climbs past SitemapFolderNode ancestors by recursion and ticks the first ancestor that
        /// is not a folder, if there is one. For example, for page P inside folder F inside page Q,
        /// ticking P finds that F is a folder, recurses with F, then finds Q unticked and ticks it.
        /// A node with no parent, or whose folders lead to no parent, changes nothing.
        /// </summary>
        private void CheckParent(TreeNodeModel node)
        {
            TreeNodeModel parent = node.Parent;

            if (parent is SitemapFolderNode)
            {
                CheckParent(parent);
                return;
            }

            // Only this one ancestor is set here; higher ancestors are not touched by this call.
            if (parent != null && !parent.IsChecked)
            {
                parent.IsChecked = true;
            }
        }

        /// <summary>
        /// Replaces Settings.SelectedPages with the tree's full checked set rather than adding or
        /// removing only the changed node.
        /// </summary>
        private void SaveSelectedPages()
        {
            Settings.SelectedPages = tree_pages.GetCheckedPages();
        }

        public override Core.Configuration.BaseConfiguration Configuration
        {
            set
            {
                // Runs before any Settings read below, so the controls are filled only after the
                // base setter has taken the new value.
                base.Configuration = value;

                bool include = Settings.Include;
                // The heading checkbox's enabled state is set from include before the heading text
                // box reads it further down.
                checkbox_heading.IsEnabled = include;
                checkbox_include.Selected = include;

                panel_options.IsEnabled = checkbox_include.Selected;
                checkbox_allPages.IsEnabled = checkbox_include.Selected;
                tree_pages.IsEnabled = checkbox_include.Selected;

                checkbox_heading.Selected = Settings.ShowHeading;
                textBox_heading.Text = Settings.Heading;
                textBox_heading.IsEnabled = checkbox_heading.Selected && checkbox_heading.IsEnabled;

                bool group = Settings.Group;
                checkbox_groupHeading.IsEnabled = group;
                checkbox_group.Selected = group;

                checkbox_groupHeading.Selected = Settings.ShowGroupHeading;
                textBox_groupHeading.Text = Settings.GroupHeading;
                textBox_groupHeading.IsEnabled = checkbox_groupHeading.Selected && checkbox_groupHeading.IsEnabled;

                // The active document is fetched twice, once to attach it to the tree and once for
                // its Sitemap; a document of another type makes either cast to ProjectDocument
                // throw.
                tree_pages.Document = (ProjectDocument)Workspace.GetActiveDocument();
                tree_pages.LoadSitemap(((ProjectDocument)Workspace.GetActiveDocument()).Sitemap);
                // Restored after the sitemap is loaded, so the stored pages are applied to the
                // freshly loaded tree.
                tree_pages.SetCheckedPages(Settings.SelectedPages);
                // Final enabled state of the tree: the panel's own IsEnabled and the stored
                // all-pages flag decide it, replacing the value set from include earlier in this
                // setter.
                tree_pages.IsEnabled = IsEnabled && !Settings.AllPages;

                // The all-pages checkbox is restored last, after the tree's state has already been
                // set from Settings.
                checkbox_allPages.Selected = Settings.AllPages;
            }
        }
    }
}
