/*
 * Notes pane that chooses which sitemap pages to include, either all pages through a checkbox or a
 * checked subset in a tree. Checking or unchecking a node keeps the tree consistent before the
 * full set of checked ids is written to the shared Configuration. Unchecking clears all
 * descendants, and checking marks the nearest non-folder ancestor. Setting Configuration first
 * stores it in the base class, then loads the sitemap, checked ids and include-all flag into the
 * controls.
 */
using System;
using Quaratia.Platform;
using AlignmentPanel = global::sO9.UIBase;

namespace WidgetNoteProperties
{
    public class SitemapNoteProperties : NotesPropertiesPaneBase
    {
        private SitemapTreeView _control;
        private CheckBoxControl _onOffPagesCheckBox;

        public SitemapNoteProperties()
        {
            _control = new SitemapTreeView();
            _control.SetAllowDragDrop(false);
            _control.SetShowCheckBoxes(true);
            _control.SetAllowRename(false);
            _control.SetShowContextMenu(false);
            _control.SetShowToolbar(false);
            _control.AddNodeCheckedHandler(OnTreeNodeChecked);

            _onOffPagesCheckBox = new CheckBoxControl("", ControlSize.Regular, true, false, false, true)
            {
                Text = PlatformStrings.UL(StringTable.Get(151736))
            };
            _onOffPagesCheckBox.AddSelectedChangedHandler(OnOptionIsChecked);

            var scrollPanel = new ScrollPanel { Content = _control };
            scrollPanel.SetMaxSize(PaneSizes.NoteTree);

            var treePanel = new AlignmentPanel
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Padding = new Thickness(10d, 5d, 0d, 10d),
                Content = scrollPanel,
            };

            var pane = new StackPanelControl(true, 0d, true, null);
            pane.SetSpacing(PaneMetrics.ItemSpacing);
            pane.AddChildren(new ViewControl[] { _onOffPagesCheckBox, treePanel });

            Content = new AlignmentPanel
            {
                VerticalAlignment = LayoutAlignment.FitCenter,
                HorizontalAlignment = LayoutAlignment.Fill,
                Padding = PaneMetrics.ContentPadding + new Thickness(-5d, 0d, 0d, 0d),
                Content = pane,
            };
        }

        /// <summary>
        /// When "include all pages" is on, the tree is disabled, but its checks are kept in
        /// Configuration.
        /// </summary>
        private void OnOptionIsChecked(object sender, EventArgs e)
        {
            Configuration.SetIncludeAllPages(_onOffPagesCheckBox.Selected);
            _control.SetEnabled(!_onOffPagesCheckBox.Selected);
        }

        private void OnTreeNodeChecked(object sender, TreeNodeEventArgs e)
        {
            // The node can be null; the checked ids are still republished in that case.
            var node = e.GetNode();
            if (node != null)
            {
                if (!node.IsChecked())
                    _control.UncheckDescendants(node);
                else
                    CheckParent(node);
            }
            UpdateSelectedPages();
        }

        /// <summary>
        /// Folder parents are walked through without being checked. For page P &gt; folder F &gt;
        /// page Q, checking Q checks P and leaves F as it was. Only the first non-folder ancestor
        /// is set here.
        /// </summary>
        private void CheckParent(TreeItem node)
        {
            var parent = node.GetParent();
            if (parent is FolderTreeItem)
            {
                CheckParent(parent);
                return;
            }
            if (parent != null && !parent.IsChecked())
                parent.SetChecked(true);
        }

        private void UpdateSelectedPages()
        {
            // Sends the complete checked-id list, not a delta, so Configuration always mirrors the
            // tree as a whole.
            Configuration.SetSelectedPageIds(_control.GetCheckedIds());
        }

        public override NotesPropertiesConfiguration Configuration
        {
            set
            {
                // Must come first, because the handlers read Configuration, which the base class
                // holds.
                base.Configuration = value;

                _control.SetDocument((ProjectDocument)value.GetDocument());
                _control.SetRootNode(((ProjectDocument)value.GetDocument()).Sitemap);
                _control.SetCheckedIds(value.GetSelectedPageIds());
                // Editable only when the pane is enabled and not every page is included.
                _control.SetEnabled(IsPaneEnabled() && !value.GetIncludeAllPages());
                _onOffPagesCheckBox.Selected = value.GetIncludeAllPages();
            }
        }
    }
}
