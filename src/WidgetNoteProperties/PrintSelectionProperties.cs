/*
 * Builds a print-settings pane that lets the user choose which pages, or which masters, to print.
 * It uses either a "print all" checkbox or a checkbox tree. The tree passed in decides the mode: a
 * MasterTreeView selects the masters configuration, and any other tree selects the pages
 * configuration. Setting Configuration loads the document, root node, checked ids and print-all
 * flag into the controls. The two handlers write user changes back to the shared _printSelection.
 * While _isUpdating is set, the handlers return early, so loading values into the controls is not
 * echoed back as user edits.
 */
using System;
using Quaratia.Platform;
using AlignmentPanel = global::sO9.UIBase;

namespace WidgetNoteProperties
{
    public class PrintSelectionProperties : PrintPropertiesPaneBase
    {
        private PageTreeView _tree;
        private CheckBoxControl _printAllCheckBox;
        private bool _isMasters;
        private bool _isUpdating;
        private PrintSelection _printSelection;

        public PrintSelectionProperties(PageTreeView tree)
        {
            _tree = tree;
            // Masters mode is fixed here, once per instance. It later picks the label, the
            // configuration half and the tree root.
            _isMasters = _tree is MasterTreeView;
            // The tree is reduced to a plain check list: no drag-drop, renaming, context menu or
            // toolbar.
            _tree.SetAllowDragDrop(false);
            _tree.SetShowCheckBoxes(true);
            _tree.SetAllowRename(false);
            _tree.SetShowContextMenu(false);
            _tree.SetShowToolbar(false);
            _tree.AddNodeCheckedHandler(OnTreeNodeChecked);

            string labelKey = _isMasters ? StringTable.Get(156604) : StringTable.Get(156570);
            _printAllCheckBox = new CheckBoxControl("", ControlSize.Regular, true, false, false, true)
            {
                Text = PlatformStrings.UL(labelKey)
            };
            _printAllCheckBox.AddSelectedChangedHandler(OnPrintAllChanged);

            var scrollPanel = new ScrollPanel { Content = _tree };
            // Caps the scroll area at 370 by 320 so a large tree scrolls instead of growing the
            // pane.
            scrollPanel.SetMaxSize(new LayoutSize(370d, 320d));

            var treePanel = new AlignmentPanel
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Padding = new Thickness(0d, 5d, 0d, 0d),
                Content = scrollPanel,
            };

            var pane = new StackPanelControl(true, 0d, true, null);
            pane.SetSpacing(PaneMetrics.ItemSpacing);
            pane.AddChildren(new ViewControl[] { _printAllCheckBox, treePanel });

            Content = new AlignmentPanel
            {
                VerticalAlignment = LayoutAlignment.FitCenter,
                HorizontalAlignment = LayoutAlignment.Fill,
                Padding = PaneMetrics.ContentPadding,
                Content = pane,
            };
        }

        /// <summary>
        /// Ticking "print all" disables the tree, so the checked ids stay stored but cannot be
        /// edited while everything prints.
        /// </summary>
        private void OnPrintAllChanged(object sender, EventArgs e)
        {
            // Handlers dereference _printSelection, which is only assigned inside the
            // Configuration setter.
            if (_isUpdating) return;

            _printSelection.PrintAll = _printAllCheckBox.Selected;
            _tree.SetEnabled(!_printAllCheckBox.Selected);
        }

        private void OnTreeNodeChecked(object sender, TreeNodeEventArgs e)
        {
            if (_isUpdating) return;

            // Replaces the whole id list with every currently checked id rather than applying only
            // the single node change.
            _printSelection.SetIdsToPrint(_tree.GetCheckedIds());
        }

        public override PrintPropertiesConfiguration Configuration
        {
            set
            {
                // SetUpdating is handed to ValueScope.Enter with the current flag so the scope can
                // switch _isUpdating around this block. The handlers test that flag.
                using (ValueScope.Enter(new Setter<bool>(SetUpdating), _isUpdating))
                {
                    // Assigned first, because every later step and both handlers read
                    // _printSelection.
                    _printSelection = _isMasters ? value.PrintMastersConfig : value.PrintPagesConfig;

                    _tree.SetDocument((ProjectDocument)value.GetDocument());
                    if (_isMasters)
                        _tree.SetRootNode(((ProjectDocument)value.GetDocument()).GetMasters());
                    else
                        _tree.SetRootNode(((ProjectDocument)value.GetDocument()).Sitemap);

                    // The tree is enabled only when the pane itself is enabled and "print all" is
                    // off.
                    _tree.SetCheckedIds(_printSelection.IdsToPrint);
                    _tree.SetEnabled(IsPaneEnabled() && !_printSelection.PrintAll);
                    _printAllCheckBox.Selected = _printSelection.PrintAll;
                }
            }
        }

        private void SetUpdating(bool value)
        {
            _isUpdating = value;
        }
    }
}
