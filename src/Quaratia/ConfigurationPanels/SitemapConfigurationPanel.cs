/*
 * Builds a settings panel for sitemap display options and keeps its controls in step with
 * SitemapSettings. The constructor creates the controls and nests them in two vertical stacks. It
 * also wires each checkbox and textbox event to a handler. Each handler writes one value to
 * SitemapSettings and then enables or disables the controls that depend on that value, so some
 * checkboxes act as gates for others. Setting Configuration reads the stored values back into the
 * controls and loads the tree from the active document's sitemap.
 */
using Label = global::V0H.TextLabel;
using StackPanel = global::Quaratia.Platform.StackPanel;
namespace Quaratia.ConfigurationPanels
{
    using System;
    using Quaratia.Components.Forms;
    using Quaratia.CoreExtensions;
    using Quaratia.Platform;
    using Quaratia.Viewmodels;
    using Quaratia.Widgets;
    using SharpLayout;
    using SharpLayout.Controls;
    using Quaratia.Localization;

    public class SitemapConfigurationPanel : PanelControl
    {
        private Checkbox showHiddenNodesCheckbox;

        private Checkbox collapseOnSelectionCheckbox;

        private LabelledTextbox hiddenNodeIndentTextbox;

        private Checkbox applyRulesCheckbox;

        private Checkbox rulesForIndentCheckbox;

        private LabelledTextbox indentTextbox;

        /// <summary>
        /// Holds the options that the show-hidden checkbox enables or disables as one group; that
        /// checkbox is kept outside it so it stays usable.
        /// </summary>
        private StackPanel optionsStack;

        /// <summary>
        /// Its enabled state is derived from the show-hidden and disable-frames checkboxes, and
        /// every selection change in it is written to SitemapSettings.
        /// </summary>
        private SitemapTreeView sitemapTree;

        private Checkbox disableFramesCheckbox;
        
        public SitemapConfigurationPanel()
        {
            StackPanel stack1 = new StackPanel(true, 0, true, null);
            stack1.SetSpacing(LayoutMetrics.ItemSpacing);
            // Outer stack: title, show-hidden checkbox, the options stack, the disable-frames
            // checkbox and the padded tree, in that order on screen.
            StackPanel innerLayoutStack = stack1;
            StackPanel stack2 = new StackPanel(true, 0, true, null);
            stack2.SetSpacing(LayoutMetrics.ItemSpacing);
            this.optionsStack = stack2;
            Label label1 = new Label("");
            label1.Text = Strings.Sitemap_ConfigurationPanel_DisplayTitle;
            Label sitemapTitleLabel = label1;
            Checkbox checkbox1 = new Checkbox("", ControlSize.Regular, true, false, false, true);
            checkbox1.Text = Strings.Sitemap_ConfigurationPanel_ShowHiddenNodesLabel;
            this.showHiddenNodesCheckbox = checkbox1;
            this.showHiddenNodesCheckbox.Changed += this.OnShowHiddenNodesChanged;
            Checkbox checkbox2 = new Checkbox("", ControlSize.Regular, true, false, false, true);
            checkbox2.Text = Strings.Sitemap_GeneralSettings_CollapseWholeTreeOnSelection;
            this.collapseOnSelectionCheckbox = checkbox2;
            this.collapseOnSelectionCheckbox.Changed += this.OnCollapseOnSelectionChanged;
            LabelledTextbox textbox1 = new LabelledTextbox();
            // The label text comes from Localizer; the 120-unit label width matches the indent
            // textbox below.
            textbox1.SetLabel(Localizer.GetString(EncryptedStrings.Get(151492)));
            textbox1.SetMaximumLabelWidth(120.0);
            this.hiddenNodeIndentTextbox = textbox1;
            this.hiddenNodeIndentTextbox.TextChanged += this.OnHiddenNodeIndentChanged;
            LayoutControl hiddenNodeIndentField = new LayoutControl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
            hiddenNodeIndentField.VerticalAlignment = LayoutAlignment.Fit;
            hiddenNodeIndentField.HorizontalAlignment = LayoutAlignment.Fit;
            // The 20-unit left margin sets the textbox under the collapse checkbox that enables
            // it.
            hiddenNodeIndentField.SetMargin(new Thickness(20.0, 0.0, 0.0, 0.0));
            hiddenNodeIndentField.Content = this.hiddenNodeIndentTextbox;
            Label label2 = new Label("");
            label2.Text = Strings.Sitemap_ConfigurationPanel_TextRulesLabel;
            // The SectionSpacing top margin separates this heading from the options above it.
            label2.SetMargin(new Thickness(0.0, LayoutMetrics.SectionSpacing, 0.0, 0.0));
            Label textRulesLabel = label2;
            Checkbox checkbox3 = new Checkbox("", ControlSize.Regular, true, false, false, true);
            checkbox3.Text = Strings.Sitemap_ConfigurationPanel_AlwaysApplyToNodesRules;
            this.applyRulesCheckbox = checkbox3;
            this.applyRulesCheckbox.Changed += this.OnApplyRulesChanged;
            Checkbox checkbox4 = new Checkbox("", ControlSize.Regular, true, false, false, true);
            checkbox4.Text = Strings.Sitemap_ConfigurationPanel_SeepRulesForIndent;
            this.rulesForIndentCheckbox = checkbox4;
            this.rulesForIndentCheckbox.Changed += this.OnRulesForIndentChanged;
            LabelledTextbox textbox2 = new LabelledTextbox();
            textbox2.SetLabel(Localizer.GetString(EncryptedStrings.Get(151666)));
            textbox2.SetMaximumLabelWidth(120.0);
            this.indentTextbox = textbox2;
            this.indentTextbox.TextChanged += this.OnIndentChanged;
            LayoutControl indentField = new LayoutControl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
            indentField.VerticalAlignment = LayoutAlignment.Fit;
            indentField.HorizontalAlignment = LayoutAlignment.Fit;
            indentField.SetMargin(new Thickness(20.0, 0.0, 0.0, 0.0));
            indentField.Content = this.indentTextbox;
            Label label3 = new Label("");
            label3.Text = Strings.Sitemap_ConfigurationPanel_NodeSortingLabel;
            label3.SetMargin(new Thickness(0.0, LayoutMetrics.SectionSpacing, 0.0, 0.0));
            Label sortingLabel = label3;
            // Everything in this stack is enabled or disabled together through
            // optionsStack.SetEnabled in the show-hidden handler and the Configuration setter.
            this.optionsStack.AddChildren(new FrameworkControl[]
            {
                this.collapseOnSelectionCheckbox,
                hiddenNodeIndentField,
                textRulesLabel,
                this.applyRulesCheckbox,
                this.rulesForIndentCheckbox,
                indentField,
                sortingLabel
            });
            Checkbox checkbox5 = new Checkbox("", ControlSize.Regular, true, false, false, true);
            checkbox5.Text = Strings.Sitemap_ConfigurationPanel_DisableFrames;
            this.disableFramesCheckbox = checkbox5;
            this.disableFramesCheckbox.Changed += this.OnDisableFramesChanged;
            // The tree is only configured here; its nodes are loaded later by the Configuration
            // setter from the active document.
            SitemapTreeView treeView = new SitemapTreeView();
            treeView.DisableTreeView(false);
            treeView.WatermarkEnabled(true);
            treeView.DeselectOnEmptyAreaClick(false);
            treeView.PopulateFromSkewBasedTreeView(false);
            treeView.DisableErrorHandling(false);
            this.sitemapTree = treeView;
            this.sitemapTree.SelectedPageChanged += this.OnSelectedPageChanged;
            // The border panel gives the tree the theme's panel background.
            BorderPanel wrapper = new BorderPanel();
            wrapper.Content = this.sitemapTree;
            wrapper.SetBackground(ThemeBrushes.PanelBackground);
            BorderPanel sitemapWrapper = wrapper;
            innerLayoutStack.AddChildren(new FrameworkControl[]
            {
                sitemapTitleLabel,
                this.showHiddenNodesCheckbox,
                this.optionsStack,
                this.disableFramesCheckbox,
                new LayoutControl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
                {
                    VerticalAlignment = LayoutAlignment.Fit,
                    HorizontalAlignment = LayoutAlignment.Fit,
                    Padding = new Thickness(10.0, 5.0, 0.0, 10.0),
                    Content = sitemapWrapper
                }
            });
            // Uses the standard content padding, with the left side reduced by 5.
            this.Content = new LayoutControl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
            {
                VerticalAlignment = LayoutAlignment.FitCenter,
                HorizontalAlignment = LayoutAlignment.Fill,
                Padding = LayoutMetrics.ContentPadding + new Thickness(-5.0, 0.0, 0.0, 0.0),
                Content = innerLayoutStack
            };
        }
        
        /// <summary>
        /// Stores the new value, then recomputes every dependent enabled state in the order the
        /// later steps need.
        /// </summary>
        private void OnShowHiddenNodesChanged(object a, EventArgs b)
        {
            SitemapSettings.SetShowHiddenNodes(this.showHiddenNodesCheckbox.Selected);
            this.optionsStack.SetEnabled(this.showHiddenNodesCheckbox.Selected);
            // Requires the show-hidden checkbox to be enabled as well as selected.
            this.collapseOnSelectionCheckbox.SetEnabled(this.showHiddenNodesCheckbox.IsEnabled() && this.showHiddenNodesCheckbox.Selected);
            this.disableFramesCheckbox.SetEnabled(this.showHiddenNodesCheckbox.Selected);
            // Example: hidden nodes shown but frames disabled gives true && !true, so the tree is
            // disabled.
            bool flag = this.showHiddenNodesCheckbox.Selected && !this.disableFramesCheckbox.Selected;
            bool isEnabled = flag;
            this.sitemapTree.SetEnabled(isEnabled);
            // Reads the enabled state that collapseOnSelectionCheckbox just received above, so
            // this step must come after that one.
            bool flag2 = this.collapseOnSelectionCheckbox.IsEnabled() && this.collapseOnSelectionCheckbox.Selected;
            bool isEnabled2 = flag2;
            this.hiddenNodeIndentTextbox.SetEnabled(isEnabled2);
            // The rules checkbox itself is not touched here; only its textbox is refreshed from
            // its current state.
            this.indentTextbox.SetEnabled(this.rulesForIndentCheckbox.IsEnabled() && this.rulesForIndentCheckbox.Selected);
        }

        private void OnCollapseOnSelectionChanged(object a, EventArgs b)
        {
            SitemapSettings.SetCollapseOnSelection(this.collapseOnSelectionCheckbox.Selected);
            // Uses the selection alone, without checking whether the collapse checkbox is enabled.
            this.hiddenNodeIndentTextbox.SetEnabled(this.collapseOnSelectionCheckbox.Selected);
        }

        private void OnHiddenNodeIndentChanged(object a, EventArgs b)
        {
            // The raw text is stored as typed; nothing here parses or checks it.
            SitemapSettings.SetHiddenNodeIndent(this.hiddenNodeIndentTextbox.Text);
        }

        private void OnApplyRulesChanged(object a, EventArgs b)
        {
            SitemapSettings.SetApplyRules(this.applyRulesCheckbox.Selected);
            this.rulesForIndentCheckbox.SetEnabled(this.applyRulesCheckbox.Selected);
            // Example: with rules turned off, the indent textbox is disabled even if the indent
            // checkbox stays selected.
            this.indentTextbox.SetEnabled(this.applyRulesCheckbox.Selected && this.rulesForIndentCheckbox.Selected);
        }

        private void OnRulesForIndentChanged(object a, EventArgs b)
        {
            SitemapSettings.SetRulesForIndent(this.rulesForIndentCheckbox.Selected);
            this.indentTextbox.SetEnabled(this.rulesForIndentCheckbox.Selected);
        }

        private void OnIndentChanged(object a, EventArgs b)
        {
            SitemapSettings.SetIndent(this.indentTextbox.Text);
        }

        private void OnDisableFramesChanged(object a, EventArgs b)
        {
            SitemapSettings.SetDisableFrames(this.disableFramesCheckbox.Selected);
            // Frames disabled means the tree is disabled; this ignores the show-hidden state.
            this.sitemapTree.SetEnabled(!this.disableFramesCheckbox.Selected);
        }

        /// <summary>
        /// A null page skips expansion, but the current selection is still stored.
        /// </summary>
        private void OnSelectedPageChanged(object a, SitemapSelectionEventArgs b)
        {
            ISitemapTreeNode node = b.GetPage();
            if (node != null)
            {
                // Root pages go through ExpandParents; any other node is revealed by the tree
                // itself.
                if (node.IsRoot())
                {
                    this.ExpandParents(node);
                }
                else
                {
                    this.sitemapTree.RevealNode(node);
                }
            }

            this.StoreSelectedPages();
        }

        /// <summary>
        /// Walks up through FolderNode parents by recursion and expands the first ancestor that is
        /// not a folder, unless it is the root or the chain ends at null. Example: a node under
        /// folder F1, F1 under folder F2, and F2 under page P expands only P.
        /// </summary>
        private void ExpandParents(ISitemapTreeNode node)
        {
            ISitemapTreeNode parent = node.GetParentNode();
            if (parent is FolderNode)
            {
                this.ExpandParents(parent);
                return;
            }

            if (parent == null)
            {
                return;
            }

            if (!parent.IsRoot())
            {
                parent.Expand(true);
            }
        }

        private void StoreSelectedPages()
        {
            // Replaces the stored selection with the tree's full current selection, not just the
            // page from the event.
            SitemapSettings.SetSelectedPages(this.sitemapTree.GetSelectedPages());
        }

        public override IConfiguration Configuration
        {
            set
            {
                // The base setter runs first, before any settings are read.
                base.Configuration = value;
                bool showHiddenNodes = SitemapSettings.GetShowHiddenNodes();
                this.collapseOnSelectionCheckbox.SetEnabled(showHiddenNodes);
                this.showHiddenNodesCheckbox.Selected = showHiddenNodes;
                this.optionsStack.SetEnabled(this.showHiddenNodesCheckbox.Selected);
                this.disableFramesCheckbox.SetEnabled(this.showHiddenNodesCheckbox.Selected);
                // Temporary: the tree's final enabled state is decided further down.
                this.sitemapTree.SetEnabled(this.showHiddenNodesCheckbox.Selected);
                this.collapseOnSelectionCheckbox.Selected = SitemapSettings.GetCollapseOnSelection();
                this.hiddenNodeIndentTextbox.Text = SitemapSettings.GetHiddenNodeIndent();
                // Needs the collapse checkbox's enabled state, which was set from the show-hidden
                // value above.
                this.hiddenNodeIndentTextbox.SetEnabled(this.collapseOnSelectionCheckbox.Selected && this.collapseOnSelectionCheckbox.IsEnabled());
                bool applyRules = SitemapSettings.GetApplyRules();
                this.rulesForIndentCheckbox.SetEnabled(applyRules);
                this.applyRulesCheckbox.Selected = applyRules;
                this.rulesForIndentCheckbox.Selected = SitemapSettings.GetRulesForIndent();
                this.indentTextbox.Text = SitemapSettings.GetIndent();
                // Depends on the rules checkbox's enabled state from the apply-rules value, so it
                // comes after that.
                this.indentTextbox.SetEnabled(this.rulesForIndentCheckbox.Selected && this.rulesForIndentCheckbox.IsEnabled());
                // The active document is cast to IProjectDocument twice, once to bind it and once
                // to read its Sitemap for the tree's nodes.
                this.sitemapTree.SetDocument((IProjectDocument)Workspace.GetActiveDocument());
                this.sitemapTree.PopulateFromSitemap(((IProjectDocument)Workspace.GetActiveDocument()).Sitemap);
                this.sitemapTree.SetIgnoreDefaultPage(SitemapSettings.GetIgnoreDefaultPage());
                bool isEnabled;
                // If the panel itself is disabled, the tree stays disabled whatever the frames
                // setting is.
                if (!this.IsEnabled())
                {
                    isEnabled = false;
                }
                else
                {
                    isEnabled = !SitemapSettings.GetDisableFrames();
                }
                this.sitemapTree.SetEnabled(isEnabled);
                // Set last; the tree state above was taken from the stored setting, not from this
                // checkbox.
                this.disableFramesCheckbox.Selected = SitemapSettings.GetDisableFrames();
            }
        }
    }
}
