/*
 * Builds a settings panel for an annotation table from the GIl.YIj object passed to the
 * constructor, and each control's handler writes that control's value straight back into the same
 * object. The constructor stores the settings first, then InitializeContent reads them to seed a
 * header row, a column check list and an options panel with include, filter and display choices.
 * The show-header and filter-enable handlers also pass their new flag on to the controls that
 * depend on them. The static isz swaps the display names of the Interactions and WidgetText
 * columns between standard and alternate text whenever the footnotes-only option changes.
 */
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
namespace lNT
{
    public class PNv : cwp.AwM
    {
        /// <summary>
        /// Kept as fields rather than locals because the filter handlers read these controls after
        /// construction.
        /// </summary>
        private LOj.XOw filterCheckBox;
        private wWE.mWT filterColumnComboBox;
        private wWE.mWT filterComparatorComboBox;
        private nCs.HCP filterTextBox;
        public nCs.HCP YxR;
        /// <summary>
        /// Holds the column items in the same order as the names given to filterColumnComboBox, so
        /// a combo index maps directly to a column value.
        /// </summary>
        private List<Object> columnValues;
        private readonly GIl.YIj settings;
        private DVg.CheckItemList columnsList;

        private DVg.CheckItemList ColumnsList
        {
            get { return columnsList; }
            set { columnsList = value; }
        }

        /// <summary>
        /// settings must be assigned before InitializeContent runs, because building every control
        /// reads from it.
        /// </summary>
        public PNv(GIl.YIj settings) : base(true, 0d, true, (IEnumerable<Qw3.kwG>)null)
        {
            this.settings = settings;
            InitializeContent();
        }

        private void InitializeContent()
        {
            QYUJ(true);
            iYQg(BorderStyle.None);
            NYxC(mEc.hEL.L7Nx);

            GridDefinitions.GridDefinition headerRow = new GridDefinitions.GridDefinition();
            headerRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            // The two sizes pair with the show-header cell and the header text box added to this
            // row below, giving the text box a fixed 120 width.
            headerRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fixed(120d, double.MinValue) });
            headerRow.tYj7(6d);

            nCs.HCP headerTextBox = new nCs.HCP();
            headerTextBox.Xq8y(ControlSize.Small);
            headerTextBox.Text = settings.Header;
            // Gets the same flag the show-header checkbox starts from, so the header box starts in
            // step with it.
            headerTextBox.VYLW(settings.EgdH());
            // YxR is the public handle to the header box; OnHeaderTextChanged and
            // OnShowHeaderChanged reach the box through it.
            YxR = headerTextBox;
            YxR.uq8N(new EventHandler(OnHeaderTextChanged));

            LOj.XOw showHeaderCheckBox = new LOj.XOw("", ControlSize.Regular, true, false, false, true);
            showHeaderCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(28390));
            showHeaderCheckBox.Selected = settings.EgdH();
            showHeaderCheckBox.Aqvp(ControlSize.Small);
            showHeaderCheckBox.eqvX(new EventHandler(OnShowHeaderChanged));

            sO9.UIBase showHeaderCell = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
            showHeaderCell.HorizontalAlignment = LayoutAlignment.Fit;
            showHeaderCell.VerticalAlignment = LayoutAlignment.Center;
            showHeaderCell.Content = showHeaderCheckBox;

            headerRow.LYU6(new Qw3.kwG[] { showHeaderCell, YxR });

            eCr.MCy columnsLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(28418)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            DVg.CheckItemList columns = new DVg.CheckItemList();
            columns.eYL5(250d);
            columns.uYL4(130d);
            columns.iYUB(true);
            columns.ItemSize = ControlSize.Small;
            columns.Entries = settings.Columns;
            ColumnsList = columns;

            sO9.UIBase columnsCell = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
            columnsCell.VerticalAlignment = LayoutAlignment.Fit;
            columnsCell.HorizontalAlignment = LayoutAlignment.Fit;
            columnsCell.Content = ColumnsList;

            cwp.AwM optionsPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            optionsPanel.NYxC(mEc.hEL.L7Nx);

            HCN.UppercaseTextControl includeLabel = new HCN.UppercaseTextControl("");
            includeLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(28496));
            includeLabel.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));

            LOj.XOw footnotesCheckBox = new LOj.XOw("", ControlSize.Regular, true, false, false, true);
            footnotesCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(28522));
            footnotesCheckBox.Selected = settings.OnlyWidgetsWithFootnotes;
            footnotesCheckBox.eqvX(new EventHandler(OnFootnotesOnlyChanged));

            LOj.XOw includeCheckBox = new LOj.XOw("", ControlSize.Regular, true, false, false, true);
            includeCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(28602));
            includeCheckBox.Selected = settings.rgdB();
            includeCheckBox.eqvX(new EventHandler(OnIncludeOptionChanged));

            GridDefinitions.GridDefinition filterRow = new GridDefinitions.GridDefinition();
            filterRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            // Four sizes for the four children added to this row below; the last, Star, is the
            // text cell.
            filterRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            filterRow.eYjO(5d);

            filterCheckBox = new LOj.XOw("", ControlSize.Regular, true, false, false, true);
            filterCheckBox.bYLx(false);
            filterCheckBox.eYL5(18d);
            filterCheckBox.Text = "";
            // Starts from hgd8(), the same flag that seeds VYLW on the three filter controls, so
            // all four begin consistent.
            filterCheckBox.Selected = settings.hgd8();
            filterCheckBox.eqvX(new EventHandler(OnFilterEnabledChanged));

            filterColumnComboBox = new wWE.mWT();
            filterColumnComboBox.iY5f(false);
            filterColumnComboBox.tYy7(true);
            filterColumnComboBox.eYL5(115d);
            filterColumnComboBox.OYyv(true);
            filterColumnComboBox.VYLW(settings.hgd8());

            columnValues = new List<object>();
            List<string> columnNames = new List<string>();
            // One pass fills both lists, so index i in the combo box and in columnValues refers to
            // the same column.
            foreach (jryD.SelectableObject column in settings.Columns)
            {
                columnValues.Add(column.GetItem());
                columnNames.Add(column.GetName());
            }
            filterColumnComboBox.bYyf(columnNames);

            // When no filter column is stored, the first column is stored as the default; this
            // needs settings.Columns to have at least one entry, or indexing [0] throws
            // ArgumentOutOfRangeException.
            if (String.IsNullOrEmpty(settings.hgkg()))
            {
                settings.XgkO(columnValues[0]);
            }
            filterColumnComboBox.hY5I(settings.hgkg());
            filterColumnComboBox.TYJG(new EventHandler(OnFilterColumnChanged));

            filterComparatorComboBox = new wWE.mWT();
            filterComparatorComboBox.iY5f(false);
            filterComparatorComboBox.tYy7(true);
            filterComparatorComboBox.eYL5(110d);
            filterComparatorComboBox.OYyv(true);
            filterComparatorComboBox.VYLW(settings.hgd8());
            filterComparatorComboBox.bYyf(GIl.YIj.MgdW());
            // The selected entry is derived from the stored comparator through GIl.YIj.wgdT, while
            // the entry list comes from GIl.YIj.MgdW.
            filterComparatorComboBox.hY5I(GIl.YIj.wgdT(settings.VgkY()));
            filterComparatorComboBox.TYJG(new EventHandler(OnFilterComparatorChanged));

            filterTextBox = new nCs.HCP();
            filterTextBox.Text = settings.GgkI();
            filterTextBox.VYLW(settings.hgd8());
            filterTextBox.eYL5(120d);
            filterTextBox.uq8N(new EventHandler(OnFilterTextChanged));

            sO9.UIBase filterTextCell = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
            filterTextCell.VerticalAlignment = LayoutAlignment.Center;
            filterTextCell.HorizontalAlignment = LayoutAlignment.Near;
            filterTextCell.Content = filterTextBox;

            filterRow.LYU6(new Qw3.kwG[] { filterCheckBox, filterColumnComboBox, filterComparatorComboBox, filterTextCell });

            HCN.UppercaseTextControl displayLabel = new HCN.UppercaseTextControl("");
            displayLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(28700));
            displayLabel.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));

            LOj.XOw displayCheckBox = new LOj.XOw("", ControlSize.Regular, true, false, false, true);
            displayCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(28732));
            displayCheckBox.Selected = settings.dgdp();
            displayCheckBox.eqvX(new EventHandler(OnDisplayOptionChanged));

            optionsPanel.LYU6(new Qw3.kwG[] { includeLabel, footnotesCheckBox, includeCheckBox, filterRow, displayLabel, displayCheckBox });

            // Applies the stored footnotes-only choice to the column names once at build time, so
            // the list matches the checkbox's starting state.
            isz(ColumnsList, settings.OnlyWidgetsWithFootnotes);

            LYU6(new Qw3.kwG[] { headerRow, columnsLabel, columnsCell, optionsPanel });
            cYU4();
        }

        /// <summary>
        /// Looks for each field's current label, built with the opposite of alternate, and replaces
        /// it with the label for alternate. The list must be an f21.ListWidget&lt;Qw3.kwG&gt;, or
        /// the cast throws InvalidCastException.
        /// </summary>
        public static void isz(object list, bool alternate)
        {
            // Example: with alternate true, interactionsText is the standard display name from
            // ToDisplayName, and a matching item is renamed to the alternate Interactions text.
            String interactionsText = jxr(AnnotationTableSpecialField.Interactions, !alternate);
            String widgetText = jxr(AnnotationTableSpecialField.WidgetText, !alternate);
            foreach (Qw3.kwG item in ((f21.ListWidget<Qw3.kwG>)list).Items)
            {
                if (hUM.aUs.Y2qf(interactionsText) && item.Text == interactionsText)
                {
                    item.Text = jxr(AnnotationTableSpecialField.Interactions, alternate);
                    // Clearing the search text after the first match renames each field at most
                    // once and lets the loop end early.
                    interactionsText = "";
                }

                if (hUM.aUs.Y2qf(widgetText) && item.Text == widgetText)
                {
                    item.Text = jxr(AnnotationTableSpecialField.WidgetText, alternate);
                    widgetText = "";
                }

                // Stops scanning once both labels have been replaced; if either label is never
                // found, the loop simply runs to the end of the list.
                if (FHt.jHD.IsEmpty(widgetText) && FHt.jHD.IsEmpty(interactionsText))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the alternate text only for Interactions and WidgetText when alternate is set.
        /// Every other case returns the standard name from AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName.
        /// </summary>
        public static String jxr(AnnotationTableSpecialField field, bool alternate)
        {
            if (alternate)
            {
                if (field == AnnotationTableSpecialField.Interactions)
                {
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(28776));
                }
                else if (field == AnnotationTableSpecialField.WidgetText)
                {
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(28854));
                }
            }
            return AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(field);
        }

        /// <summary>
        /// Writes on every text change, so the settings always hold the box's current text.
        /// </summary>
        private void OnHeaderTextChanged(object sender, EventArgs e)
        {
            settings.Header = YxR.Text;
        }

        private void OnShowHeaderChanged(object sender, EventArgs e)
        {
            // The header box's flag is read back from the settings through EgdH after PgdV stores
            // the new value, rather than taken from the checkbox.
            settings.PgdV(((LOj.XOw)sender).Selected);
            YxR.VYLW(settings.EgdH());
        }

        private void OnFootnotesOnlyChanged(object sender, EventArgs e)
        {
            settings.OnlyWidgetsWithFootnotes = ((LOj.XOw)sender).Selected;
            // Re-running isz with the new flag finds the labels left by the previous state and
            // swaps them, so repeated toggling flips the names back and forth.
            isz(ColumnsList, settings.OnlyWidgetsWithFootnotes);
        }

        private void OnIncludeOptionChanged(object sender, EventArgs e)
        {
            settings.cgdb(((LOj.XOw)sender).Selected);
        }

        private void OnDisplayOptionChanged(object sender, EventArgs e)
        {
            settings.Mgdv(((LOj.XOw)sender).Selected);
        }

        private void OnFilterTextChanged(object sender, EventArgs e)
        {
            settings.hgkE(filterTextBox.Text);
        }

        private void OnFilterComparatorChanged(object sender, EventArgs e)
        {
            // The selected index is cast straight to FilterComparitor, so the order of entries
            // from GIl.YIj.MgdW must match the enum's numeric values.
            settings.Ugkn((FilterComparitor)filterComparatorComboBox.sYSN());
        }

        private void OnFilterColumnChanged(object sender, EventArgs e)
        {
            // Uses the combo index to pick from columnValues, relying on both being filled in the
            // same order at build time.
            settings.XgkO(columnValues[filterColumnComboBox.sYSN()]);
        }

        private void OnFilterEnabledChanged(object sender, EventArgs e)
        {
            // Stores the flag, then passes the same value to the three filter controls, matching
            // how they were seeded from hgd8 at build time.
            settings.Sgdt(filterCheckBox.Selected);
            filterColumnComboBox.VYLW(filterCheckBox.Selected);
            filterComparatorComboBox.VYLW(filterCheckBox.Selected);
            filterTextBox.VYLW(filterCheckBox.Selected);
        }
    }
}
