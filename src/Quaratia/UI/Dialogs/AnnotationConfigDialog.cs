/*
 * Builds an annotation settings panel that writes each control change straight back into the
 * GenerateAnnotationsConfig passed to the constructor. InitializeComponent reads the config to set
 * each control's starting state, wires the change handlers, and stacks a header row, a field table
 * and a sort, filter and footer group. When the footnote-only option changes, PopulateFields swaps
 * the Interactions and WidgetText column labels between their two localized forms.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.SpecGen;
using QuaratiaRP.Model.Project.Specs;
using QuaratiaRP.UI.ControlLibrary;
using Quaratia.Utilities.Localization;
using Quaratia.Platform;
using AxControl = global::Qw3.kwG;
using AxLabel = global::Quaratia.Platform.UI.Controls.Label;

namespace Quaratia.UI.Dialogs
{
    public class AnnotationConfigDialog : AxStack
    {
        private AxCheckbox cbFilterEnabled;
        private AxDropDown cbFilterColumn;
        private AxDropDown cbTableFilter;
        private AxEdit edFFilterText;
        public AxEdit cbHeader;
        /// <summary>
        /// Built in the same loop and order as the filter column drop-down's names, so drop-down
        /// index i maps to fieldIds[i].
        /// </summary>
        private List<object> fieldIds;
        private readonly GenerateAnnotationsConfig config;

        private AxTable tblFields { get; set; }

        /// <summary>
        /// The config is kept by reference, and every handler below edits that same object.
        /// </summary>
        public AnnotationConfigDialog(GenerateAnnotationsConfig config)
            : base(true, 0d, true, null)
        {
            this.config = config;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            FitChildren = true;
            BorderStyle = Quaratia.Platform.BorderStyle.None;
            Spacing = UIMetrics.ControlSpacing;

            var headerGrid = new AxGrid
            {
                Rows = new[] { GridSizing.GridSize.Auto },
                Columns = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fixed(120d, double.MinValue) },
                Spacing = 6d
            };

            cbHeader = new AxEdit
            {
                Size = ControlSize.Small,
                Text = config.Header,
                IsEnabled = config.ShowHeader
            };
            cbHeader.TextChanged += cbHeader_TextChanged;

            var cbShowHeader = new AxCheckbox("", ControlSize.Regular, true, false, false, true)
            {
                Text = Strings.AnnotationConfigDialog_leftcolumnHeader,
                Selected = config.ShowHeader,
                Size = ControlSize.Small
            };
            cbShowHeader.CheckedChanged += cbShowHeader_CheckedChanged;

            var showHeaderArea = new FillArea(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BorderSize))
            {
                HorizontalAlignment = LayoutAlignment.Fit,
                VerticalAlignment = LayoutAlignment.Center,
                Content = cbShowHeader
            };

            headerGrid.AddRange(new AxControl[] { showHeaderArea, cbHeader });

            var lblFields = new AxStaticText(Strings.AnnotationConfigDialog_leftcolumnFields, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            tblFields = new AxTable
            {
                Width = 250,
                Height = 130,
                ShowHeaders = true,
                Size = ControlSize.Small,
                Columns = config.Columns
            };

            var tblFieldsArea = new FillArea(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BorderSize))
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Content = tblFields
            };

            var optionsStack = new AxStack(true, 0d, true, null)
            {
                Spacing = UIMetrics.ControlSpacing
            };

            var lblSortFilter = new AxLabel("")
            {
                Text = Strings.AnnotationConfigDialog_rightcolumn_Sort_Filter,
                Margin = new BorderSize(0d, UIMetrics.GroupSpacing, 0d, 0d)
            };

            var cbWidgetsWithFootnotes = new AxCheckbox("", ControlSize.Regular, true, false, false, true)
            {
                Text = Strings.AnnotationConfigDialog_cbWidgetsWithFootnotes_Text,
                Selected = config.OnlyWidgetsWithFootnotes
            };
            cbWidgetsWithFootnotes.CheckedChanged += cbWidgetsWithFootnotes_CheckedChanged;

            var cbHeaderCell = new AxCheckbox("", ControlSize.Regular, true, false, false, true)
            {
                Text = Strings.AnnotationConfigDialog_cbHeaderCell_Text,
                Selected = config.HeaderOnlyOnCalloutPanels
            };
            cbHeaderCell.CheckedChanged += cbHeaderCellChanged;

            var filterGrid = new AxGrid
            {
                Rows = new[] { GridSizing.GridSize.Auto },
                Columns = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill },
                ColumnSpacing = 5d
            };

            cbFilterEnabled = new AxCheckbox("", ControlSize.Regular, true, false, false, true)
            {
                AutoSize = false,
                Width = 18,
                Text = "",
                Selected = config.FilterEnabled
            };
            cbFilterEnabled.CheckedChanged += cbFilterEnabled_CheckedChanged;

            cbFilterColumn = new AxDropDown
            {
                IsEditable = false,
                IsDropDownList = true,
                Width = 115,
                ShowBorder = true,
                IsEnabled = config.FilterEnabled
            };

            fieldIds = new List<object>();
            var fieldNames = new List<string>();
            foreach (var column in config.Columns)
            {
                fieldIds.Add(column.Id);
                fieldNames.Add(column.Name);
            }

            cbFilterColumn.Items = fieldNames;
            if (string.IsNullOrEmpty(config.FilterColumnName))
                config.FilterColumn = fieldIds[0];
            cbFilterColumn.SelectedItem = config.FilterColumnName;
            cbFilterColumn.SelectedIndexChanged += cbFilterColumn_SelectedIndexChanged;

            cbTableFilter = new AxDropDown
            {
                IsEditable = false,
                IsDropDownList = true,
                Width = 110,
                ShowBorder = true,
                IsEnabled = config.FilterEnabled,
                Items = GenerateAnnotationsConfig.ComparitorTexts,
                SelectedItem = GenerateAnnotationsConfig.GetComparitorText(config.FilterComparitor)
            };
            cbTableFilter.SelectedIndexChanged += cbTableFilter_SelectedIndexChanged;

            edFFilterText = new AxEdit
            {
                Text = config.FilterText,
                IsEnabled = config.FilterEnabled,
                Width = 120
            };
            edFFilterText.TextChanged += edFFilterText_TextChanged;

            var filterTextArea = new FillArea(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BorderSize))
            {
                VerticalAlignment = LayoutAlignment.Center,
                HorizontalAlignment = LayoutAlignment.Near,
                Content = edFFilterText
            };

            filterGrid.AddRange(new AxControl[] { cbFilterEnabled, cbFilterColumn, cbTableFilter, filterTextArea });

            var lblFooter = new AxLabel("")
            {
                Text = Strings.AnnotationConfigDialog_rightcolumn_Footer,
                Margin = new BorderSize(0d, UIMetrics.GroupSpacing, 0d, 0d)
            };

            var cbEnableFooter = new AxCheckbox("", ControlSize.Regular, true, false, false, true)
            {
                Text = Strings.AnnotationConfigDialog_cbEnableFooter_Text,
                Selected = config.EnableFooter
            };
            cbEnableFooter.CheckedChanged += CbEnableFooterCheckChanged;

            optionsStack.AddRange(new AxControl[] { lblSortFilter, cbWidgetsWithFootnotes, cbHeaderCell, filterGrid, lblFooter, cbEnableFooter });

            PopulateFields(tblFields, config.OnlyWidgetsWithFootnotes);

            AddRange(new AxControl[] { headerGrid, lblFields, tblFieldsArea, optionsStack });

            PerformLayout();
        }

        /// <summary>
        /// Looks for the labels the opposite setting would produce and renames the first column
        /// matching each to the requested setting's label. Clearing a label after one rename stops
        /// later duplicates from matching, and the loop ends once both are done. The table argument
        /// must implement IItemsControl&lt;AxControl&gt;.
        /// </summary>
        public static void PopulateFields(object table, bool widgetsWithFootnotesOnly)
        {
            string specialStringInteractions = GetLocalizedAnnotationTableSpecialField(AnnotationTableSpecialField.Interactions, !widgetsWithFootnotesOnly);
            string specialStringWidgetText = GetLocalizedAnnotationTableSpecialField(AnnotationTableSpecialField.WidgetText, !widgetsWithFootnotesOnly);

            foreach (AxControl column in ((IItemsControl<AxControl>)table).Items)
            {
                if (!string.IsNullOrEmpty(specialStringInteractions) && column.Text == specialStringInteractions)
                {
                    column.Text = GetLocalizedAnnotationTableSpecialField(AnnotationTableSpecialField.Interactions, widgetsWithFootnotesOnly);
                    specialStringInteractions = "";
                }

                if (!string.IsNullOrEmpty(specialStringWidgetText) && column.Text == specialStringWidgetText)
                {
                    column.Text = GetLocalizedAnnotationTableSpecialField(AnnotationTableSpecialField.WidgetText, widgetsWithFootnotesOnly);
                    specialStringWidgetText = "";
                }

                if (string.IsNullOrEmpty(specialStringWidgetText) && string.IsNullOrEmpty(specialStringInteractions))
                    break;
            }
        }

        /// <summary>
        /// Footnote-specific strings are used only when widgetsWithFootnotesOnly is true and the
        /// field is Interactions or WidgetText; every other case falls through to
        /// SpecialFieldNames.
        /// </summary>
        public static string GetLocalizedAnnotationTableSpecialField(AnnotationTableSpecialField field, bool widgetsWithFootnotesOnly)
        {
            if (widgetsWithFootnotesOnly)
            {
                if (field == AnnotationTableSpecialField.Interactions)
                    return Strings.AnnotationConfigDialog_footnoteSpecialStringInteractions;
                if (field == AnnotationTableSpecialField.WidgetText)
                    return Strings.AnnotationConfigDialog_footnoteSpecialStringWidgetText;
            }
            return SpecialFieldNames.GetLocalizedName(field);
        }

        private void cbHeader_TextChanged(object sender, EventArgs e)
        {
            config.Header = cbHeader.Text;
        }

        private void cbShowHeader_CheckedChanged(object sender, EventArgs e)
        {
            // The header edit box is enabled only while the header is shown, which matches its
            // starting state.
            config.ShowHeader = ((AxCheckbox)sender).Selected;
            cbHeader.IsEnabled = config.ShowHeader;
        }

        private void cbWidgetsWithFootnotes_CheckedChanged(object sender, EventArgs e)
        {
            config.OnlyWidgetsWithFootnotes = ((AxCheckbox)sender).Selected;
            // Relabels the existing columns in place so their titles match the new setting.
            PopulateFields(tblFields, config.OnlyWidgetsWithFootnotes);
        }

        private void cbHeaderCellChanged(object sender, EventArgs eventArgs)
        {
            config.HeaderOnlyOnCalloutPanels = ((AxCheckbox)sender).Selected;
        }

        private void CbEnableFooterCheckChanged(object sender, EventArgs e)
        {
            config.EnableFooter = ((AxCheckbox)sender).Selected;
        }

        private void edFFilterText_TextChanged(object sender, EventArgs e)
        {
            config.FilterText = edFFilterText.Text;
        }

        private void cbTableFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is cast straight to the enum, so ComparitorTexts must be listed in enum
            // value order; for example, index 2 becomes (FilterComparitor)2.
            config.FilterComparitor = (FilterComparitor)cbTableFilter.SelectedIndex;
        }

        private void cbFilterColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the column's Id, not its displayed name, by reading fieldIds at the same
            // index.
            config.FilterColumn = fieldIds[cbFilterColumn.SelectedIndex];
        }

        private void cbFilterEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The three filter controls follow this checkbox, matching how their IsEnabled was
            // first set from config.FilterEnabled.
            config.FilterEnabled = cbFilterEnabled.Selected;
            cbFilterColumn.IsEnabled = cbFilterEnabled.Selected;
            cbTableFilter.IsEnabled = cbFilterEnabled.Selected;
            edFFilterText.IsEnabled = cbFilterEnabled.Selected;
        }
    }
}
