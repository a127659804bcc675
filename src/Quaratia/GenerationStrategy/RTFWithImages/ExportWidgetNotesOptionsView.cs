/*
 * Builds an options panel that lists widgets in a checkable tree, with a checkbox that limits the
 * list to widgets with footnotes. Toggling the checkbox writes that flag into the current
 * configuration and reapplies the tree filter. Assigning a configuration reloads the tree model,
 * then brings the checkbox and the filter into line with the configuration's flag.
 */
using Quaratia;
using Quaratia.Parser.DocumentScripting;
using Quaratia.Platform;
using Label = global::V0H.TextLabel;
using Padding = global::Quaratia.Platform.Thickness;
using StackLayout = global::Quaratia.Platform.StackPanel;

namespace Quaratia.GenerationStrategy.RTFWithImages
{
    // The alignment box; declared here, inside the namespace, as the global namespace Layout would clash with it at the top.
    using Layout = global::sO9.UIBase;

    public class ExportWidgetNotesOptionsView : GenerationScopeOptionsView
    {
        private readonly TreeGridView TreeGrid;
        private LabeledCheckBox _labeledCheckBox;

        public ExportWidgetNotesOptionsView()
        {
            var itemsLayout = new StackLayout(true, 0, true, null) {
                Spacing = LayoutMetrics.ItemSpacing
            };

            var descriptionLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center,
                ControlSize.Regular, true) {
                Text = Strings.SelectWidgetsToExport
            };

            TreeGrid = new TreeGridView {
                Width = 250,
                Height = 195,
                IsCheckBoxColumn = true,
                ControlSize = ControlSize.Small
            };

            var treeLayout = new Layout {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Content = TreeGrid
            };

            _labeledCheckBox = new LabeledCheckBox("",
                ControlSize.Regular, true, false, false, true) {
                Text = Strings.IncludeItems(Strings.Widget, Strings.NotesOnly)
            };

			// This is the only place the footnote flag is written back, and it mutates whatever
			// options object the base Configuration getter returns.
			_labeledCheckBox.CheckedChanged += delegate {
                Configuration.OnlyWidgetsWithFootnotes = _labeledCheckBox.Selected;
                WidgetTreeFilter.Apply(TreeGrid, Configuration.OnlyWidgetsWithFootnotes);
            };

            itemsLayout.AddItems(new Control[] { descriptionLabel, treeLayout, _labeledCheckBox });

			// The dialog padding is reduced by 5 on the left only.
			Content = new Layout {
                VerticalAlignment = LayoutAlignment.FitCenter,
                HorizontalAlignment = LayoutAlignment.Fill,
                Padding = LayoutMetrics.DialogPadding + new Padding(-5, 0, 0, 0),
                Content = itemsLayout
            };
        }

        public override LabelsGenerationOptions Configuration
        {
            set {
                base.Configuration = value;
                // The model is loaded before any filtering, so the filter runs on the new widget
                // list.
                TreeGrid.SetTreeModel(value.GenerateModel());
                // When the checkbox differs it is only updated, and filtering is left to the
                // CheckedChanged handler. When it already matches, the filter is applied here
                // directly so the freshly loaded tree is still filtered.
                if (_labeledCheckBox.Selected != value.OnlyWidgetsWithFootnotes) {
                    _labeledCheckBox.Selected = value.OnlyWidgetsWithFootnotes;
                }
                else {
                    WidgetTreeFilter.Apply(TreeGrid, Configuration.OnlyWidgetsWithFootnotes);
                }
            }
        }
    }
}
