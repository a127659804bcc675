/*
 * Wraps a supplied sitemap tree as a read-only checkbox list for choosing pages to print, or
 * masters when the tree is a MasterTreeView. A print-all checkbox sits beside it and disables the
 * tree when ticked. Assigning a configuration picks the matching pages or masters settings, loads
 * the document and root into the tree, and pushes the saved ids and print-all state into the
 * controls. The setter runs inside a freeze scope, and both change handlers return early while
 * _frozen is set, so loading does not write intermediate control state back into the settings.
 */
using Quaratia.DocumentModel;
using Quaratia.Parser;
using Quaratia.Platform;
using Padding = global::Quaratia.Platform.Thickness;
using StackLayout = global::Quaratia.Platform.StackPanel;

namespace Quaratia.GenerationStrategy.RTFWithImages
{
	// The alignment box; declared here, inside the namespace, as the global namespace Layout would clash with it at the top.
	using Layout = global::sO9.UIBase;

	public class PagesPrintOptionsView : PrintScopeOptionsView
	{
		private readonly SitemapTreeView TreeGrid;
		private LabeledCheckBox printScreenshotCheckBox;
		private readonly bool _isMaster;
		private bool _frozen = false;
		/// <summary>
		/// Holds either the masters or the pages settings of the last assigned options, chosen by
		/// _isMaster. Both handlers write into it, so it must be assigned before any handler runs
		/// unfrozen.
		/// </summary>
		private PrintPagesConfig _printConfig;

		public PagesPrintOptionsView(SitemapTreeView TreeGrid)
		{
			this.TreeGrid = TreeGrid;
			_isMaster = TreeGrid is MasterTreeView;
			TreeGrid.ShowToolbar = false;
			TreeGrid.CheckBoxes = true;
			TreeGrid.AllowDragDrop = false;
			TreeGrid.AllowEditing = false;
			TreeGrid.ShowContextMenu = false;
			TreeGrid.SelectionChanged += TreeGrid_SelectionChanged;

			printScreenshotCheckBox = new LabeledCheckBox("", ControlSize.Regular, true, false, false, true) {
				Text = _isMaster ? Strings.PrintAllMasters : Strings.PrintAll
			};
			printScreenshotCheckBox.CheckedChanged += delegate {
				if (_frozen) { return; }
				_printConfig.PrintAll = printScreenshotCheckBox.Selected;
				TreeGrid.SetEnabled(!printScreenshotCheckBox.Selected);
			};

			var treePanel = new ScrollPanel {
				Content = TreeGrid,
				Size = new LayoutSize(370, 320)
			};

			var treeLayout = new Layout {
				VerticalAlignment = LayoutAlignment.Fit,
				HorizontalAlignment = LayoutAlignment.Fit,
				Padding = new Padding(0, 5, 0, 0),
				Content = treePanel
			};

			var itemsLayout = new StackLayout(true, 0, true, null) {
				Spacing = LayoutMetrics.ItemSpacing
			};
			itemsLayout.AddItems(new Control[] { printScreenshotCheckBox, treeLayout });

			Content = new Layout {
				VerticalAlignment = LayoutAlignment.FitCenter,
				HorizontalAlignment = LayoutAlignment.Fill,
				Padding = LayoutMetrics.DialogPadding,
				Content = itemsLayout
			};
		}

		/// <summary>
		/// Replaces the stored id set with every checked id in the tree, not just the node that
		/// changed.
		/// </summary>
		void TreeGrid_SelectionChanged(object sender, TreeCheckEventArgs e) {
			if(_frozen) { return; }
            _printConfig.SetIds(TreeGrid.GetCheckedIds());
		}

		public override PrintGenerationOptions Configuration
		{
			set {
                // The scope is disposed when the setter returns, and SetFrozen is the callback it
                // is given for changing _frozen.
                using var frozen = FreezeScope.Begin(SetFrozen, _frozen);
                _printConfig = _isMaster ? value.PrintMastersConfig : value.PrintPagesConfig;
				TreeGrid.SetTreeModel(value.GetDocument());
				if (_isMaster) {
					TreeGrid.SetRoot(value.GetDocument().GetMastersRoot());
				}
				else {
					TreeGrid.SetRoot(value.GetDocument().Sitemap);
				}
				// Ids are set after the root so they apply to the newly loaded nodes.
				TreeGrid.SetCheckedIds(_printConfig.IdsToPrint);
				// The tree stays disabled while print-all is on or the options are not editable.
				TreeGrid.SetEnabled(IsEditable() && !_printConfig.PrintAll);
				printScreenshotCheckBox.Selected = _printConfig.PrintAll;
			}
		}

		private void SetFrozen(bool setting)
		{
			_frozen = setting;
		}
	}
}
