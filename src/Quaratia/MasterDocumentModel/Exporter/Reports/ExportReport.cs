/*
 * Turns a page's views, notes and widget annotations into report elements: view and master
 * screenshots, page and master notes, and annotation tables. For tables, ExportData finds each
 * WidgetTable entry in the document content and calls GetTableData, which picks the selected
 * columns (dropping empty ones if asked) and then calls GetRows. GetRows gathers annotation rows,
 * either footnote-only or in on-screen reading order, and AddRow filters each one and turns it
 * into cells. CreateWidgetTable and WriteWidgetTable then turn the collected rows into a table
 * sized for the page section it sits in. All steps read the shared Options and PageLayout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.MasterDocumentModel;
using Quaratia.MasterDocumentModel.SpecGen;
using Quaratia.MasterDocumentModel.Exporter.Docx;
using Quaratia.Localization;
using StringUtil = global::MelsaVan.StringExtensions;
using Quaratia.Utils;

namespace Quaratia.MasterDocumentModel.Exporter.Reports {
    public partial class ExportReport : ReportExport {

        /// <summary>
        /// The view heading uses level 4 when the fixed-level option is set, otherwise the caller's
        /// level. Masters are keyed by Id, so a master used several times is shown once. A master
        /// whose diagram for this view is blank is still marked as handled and is not checked
        /// again.
        /// </summary>
        private void WriteViewScreenshots(NamedObject view, Page page, List<MasterUse> masterUses, int headingLevel) {
            if (!page.Diagrams().IsBlank(view.Name)) {
                if (Options.IncludeViewHeadings()) {
                    WriteElement(DocxFactory.Heading(view.Name, Options.FixedViewHeadingLevel() ? 4 : headingLevel));
                }
                object diagram = page.Diagrams().Get(view.Name);
                WriteImages(DocxFactory.Screenshot((global::pJE.tJh)diagram, ScreenshotMode.Full).ToList());
            }
            if (Options.IncludeMasters() && !Options.SkipMasterScreenshots()) {
                var writtenMasters = new UniqueSet<ObjectId>();
                foreach (MasterUse masterUse in masterUses) {
                    Master master = masterUse.Master();
                    if (!writtenMasters.Contains(master.Id())) {
                        object masterDiagram = master.Diagrams().Get(view.Name);
                        if (!master.Diagrams().IsBlank(view.Name)) {
                            WriteElement(DocxFactory.Heading(master.Name(), 4));
                            WriteImages(DocxFactory.Screenshot((global::pJE.tJh)masterDiagram, ScreenshotMode.Full).ToList());
                        }
                        writtenMasters.Add(masterUse.Master().Id());
                    }
                }
            }
        }

        /// <summary>
        /// Master notes are only written when the page itself has notes. The HasNotes test is part
        /// of the duplicate check, so a master with notes appears once and masters without notes
        /// are never recorded.
        /// </summary>
        private void WritePageNotes(Page page, List<MasterUse> masterUses, int headingLevel) {
            if (Options.IncludePageNotes() && page.HasNotes()) {
                if (Options.IncludePageNotesHeading()) {
                    WriteElement(DocxFactory.Heading(Options.PageNotesHeading(), Options.FixedPageNotesHeadingLevel() ? 4 : headingLevel));
                }
                var paragraph = new DocxParagraph();
                paragraph.AddRun(new DocxRun(page.Notes().ToPlainText()));
                WriteElement(paragraph);
                if (Options.IncludeMasters()) {
                    var writtenMasters = new UniqueSet<ObjectId>();
                    foreach (MasterUse masterUse in masterUses) {
                        Master master = masterUse.Master();
                        if (!writtenMasters.Contains(master.Id()) && master.HasNotes()) {
                            string notes = master.Notes().ToPlainText();
                            WriteElement(DocxFactory.Heading(master.Name(), 4));
                            var masterParagraph = new DocxParagraph();
                            masterParagraph.AddRun(new DocxRun(notes));
                            WriteElement(masterParagraph);
                            writtenMasters.Add(masterUse.Master().Id());
                        }
                    }
                }
            }
        }

        private void WriteWidgetTable(WidgetTableSpec spec, List<string> columns, List<List<object>> rows, int headingLevel) {
            WriteBlock(CreateWidgetTable(spec, columns, rows, headingLevel));
        }

        /// <summary>
        /// Builds one entry per WidgetTable item in the document content, in content order.
        /// ToDictionary throws if the same spec appears twice, or if an item's second value is not
        /// a WidgetTableSpec, because the key is then null.
        /// </summary>
        protected Dictionary<WidgetTableSpec, Pair<List<string>, List<List<object>>>> ExportData(List<AnnToWrite> anns) {
            List<Entry<ContentType, object>> annContent = Options.DocumentContent();
            return annContent
                .Where(item => item.First == ContentType.WidgetTable)
                .Select(item => item.GetSecond() as WidgetTableSpec)
                .ToDictionary(spec => spec, spec => GetTableData(spec, anns));
        }

        /// <summary>
        /// With no rows the group is returned empty, so the spec's header heading is dropped as
        /// well. Otherwise the heading is handed to BuildTable to go with the table.
        /// </summary>
        protected DocxElementGroup CreateWidgetTable(WidgetTableSpec spec, List<string> columns, List<List<object>> rows, int headingLevel) {
            DocxHeading heading = spec.HasHeader() ? DocxFactory.Heading(spec.Header, headingLevel) : null;
            var group = new DocxElementGroup();
            if (rows.Count > 0) {
                int width = GetTableWidth(spec);
                group.Add(BuildTable(rows, columns, heading, width), false);
            }
            return group;
        }

        /// <summary>
        /// Starts from the usable page width, the page width minus both margins. When IIEB is above
        /// 1, ColumnWidths supplies the width instead. The first entry is used if the spec is found
        /// before the first SectionBreak in the document content, and the second entry is used
        /// otherwise.
        /// </summary>
        private int GetTableWidth(WidgetTableSpec spec) {
            int width = PageLayout().Width - PageLayout().LeftMargin() - PageLayout().RightMargin();
            if (IIEB > 1) {
                List<int> widths = ColumnWidths();
                bool inFirstSection = false;
                foreach (Entry<ContentType, object> item in Options.DocumentContent()) {
                    if (item.First == ContentType.WidgetTable && (item.GetSecond() as WidgetTableSpec) == spec) {
                        inFirstSection = true;
                        break;
                    }
                    if (item.First == ContentType.SectionBreak) {
                        break;
                    }
                }
                width = inFirstSection ? widths[0] : widths[1];
            }
            return width;
        }

        private Pair<List<string>, List<List<object>>> GetTableData(WidgetTableSpec spec, List<AnnToWrite> anns) {
            // Columns keep the spec's order and are identified by field name; unselected columns
            // are left out.
            List<string> columns = new List<string>(spec.Columns.Where(column => column.Selected).Select(column => column.FieldName()));
            if (spec.HideEmptyColumns()) {
                columns = new List<string>(RemoveEmptyColumns(anns, columns));
            }
            return new Pair<List<string>, List<List<object>>>(columns, GetRows(columns, anns, spec));
        }

        public static IEnumerable<string> RemoveEmptyColumns(List<AnnToWrite> anns, IEnumerable<string> columns) {
            return columns.Where(column => ColumnHasValue(anns, column));
        }

        /// <summary>
        /// A column counts as non-empty if any widget annotation of any ann gives it a value with
        /// content. Each annotation is wrapped in a TableRow so it goes through the same GetValue
        /// path as the table cells.
        /// </summary>
        private static bool ColumnHasValue(IEnumerable<AnnToWrite> anns, object column) {
            string columnName = (string)column;
            return anns
                .SelectMany(ann => ann.WidgetAnnotations().Select(annotation => new TableRow(annotation, ann)))
                .Any(row => HasValue(row, columnName));
        }

        private static bool HasValue(object row, object column) {
            return StringUtil.HasContent(GetValue(row, column));
        }

        /// <summary>
        /// Special field names are resolved from the row's widget and return null when there is no
        /// widget. Any other column name falls through to the annotation's own field value.
        /// </summary>
        private static string GetValue(object row, object column) {
            WidgetAnnotation annotation = ((TableRow)row).Annotation();
            AnnotationTableSpecialField field = SpecialFieldNames.Parse(column);
            switch (field) {
            case AnnotationTableSpecialField.Footnote:
                return annotation.Footnote;
            case AnnotationTableSpecialField.WidgetName: {
                Widget widget = annotation.Widget();
                return widget != null ? widget.Name : null;
            }
            case AnnotationTableSpecialField.Interactions: {
                Widget widget = annotation.Widget();
                if (widget == null) {
                    return null;
                }
                RichText interactions = widget.InteractionsText();
                return interactions != null ? interactions.ToPlainText() : null;
            }
            case AnnotationTableSpecialField.WidgetText:
                return GetWidgetText(annotation.Widget());
            case AnnotationTableSpecialField.WidgetTooltip: {
                Widget widget = annotation.Widget();
                return widget != null ? widget.ToolTip : null;
            }
            case AnnotationTableSpecialField.ListOptions:
                return GetListOptions(annotation.Widget());
            case AnnotationTableSpecialField.LocationAndSize:
                return FormatLocationAndSize(row);
            default:
                return annotation.GetFieldValue((string)column);
            }
        }

        /// <summary>
        /// Checks run in a fixed order: null gives "", then a text widget's own text. A composite
        /// gives the first TextWidget found inside its WidgetPart children, or "" if there is none.
        /// Next comes a text input's text, and finally the first direct TextWidget child.
        /// </summary>
        private static string GetWidgetText(object widget) {
            if (widget == null) {
                return "";
            }
            TextWidget textWidget = widget as TextWidget;
            if (textWidget != null) {
                return textWidget.Text;
            }
            if (widget is CompositeWidget) {
                foreach (Widget part in ((Widget)widget).Widgets) {
                    if (part is WidgetPart) {
                        foreach (Widget child in part.Widgets) {
                            TextWidget childText = child as TextWidget;
                            if (childText != null) {
                                return childText.Text;
                            }
                        }
                    }
                }
                return "";
            }
            TextInputWidget input = widget as TextInputWidget;
            if (input != null) {
                return input.Text;
            }
            foreach (TextWidget child in ((Widget)widget).Widgets.OfType<TextWidget>()) {
                return child.Text;
            }
            return "";
        }

        /// <summary>
        /// Options are joined with a string-table separator, and a translated marker goes right
        /// after each selected option. For example, options A, B, C with index 1 selected give A,
        /// separator, B, marker, separator, C. The index increments once per option, so it matches
        /// the order of list.Options.
        /// </summary>
        private static string GetListOptions(object widget) {
            string text = "";
            if (widget == null) {
                return text;
            }
            ListWidget list = widget as ListWidget;
            if (list != null) {
                List<int> selectedIndices = list.SelectedIndices().ToList();
                int index = 0;
                foreach (string option in list.Options) {
                    string separator = text.Length > 0 ? StringTable.Get(2700) : "";
                    string selectedMark = selectedIndices.Contains(index++) ? Localizer.Translate(StringTable.Get(276222)) : "";
                    text = string.Concat(text, separator, option, selectedMark);
                }
            }
            return text;
        }

        /// <summary>
        /// Walks the string from its end. Digits add value times a power of ten. At the first
        /// non-digit the multiplier jumps to 2147483647, and that character and each one before it
        /// add (code - 64) times a power of 27. Trace for "A12": '2' gives 2, '1' gives 12, and 'A'
        /// adds 2147483647 × 1, for 2147483659.
        /// </summary>
        private static ulong GetSortKey(object value) {
            if (StringUtil.IsNullOrEmpty(value)) {
                return 0ul;
            }
            string text = (string)value;
            ulong key = 0ul;
            bool inLetters = false;
            ulong multiplier = 1ul;
            for (int index = text.Length - 1; index >= 0; index--) {
                char ch = text[index];
                short code = (short)ch;
                if (char.IsDigit(ch)) {
                    key = key + multiplier * (ushort)(code - 48);
                    multiplier = multiplier * 10ul;
                } else {
                    if (!inLetters) {
                        multiplier = 2147483647ul;
                        inLetters = true;
                    }
                    key = key + multiplier * (ushort)(code - 65 + 1);
                    multiplier = multiplier * 27ul;
                }
            }
            return key;
        }

        /// <summary>
        /// With no columns, no rows are returned even if annotations exist. In footnote-only mode,
        /// rows keep the order of the annotations; otherwise they are placed in reading order.
        /// Every candidate then goes through AddRow, which may drop it.
        /// </summary>
        private List<List<object>> GetRows(IEnumerable<string> columns, List<AnnToWrite> anns, WidgetTableSpec spec) {
            var rows = new List<List<object>>();
            if (!columns.Any()) {
                return rows;
            }
            var tableRows = new List<TableRow>();
            if (spec.OnlyWidgetsWithFootnotes) {
                foreach (AnnToWrite ann in anns) {
                    tableRows.AddRange(ann.FootnoteAnnotations().Select(annotation => new TableRow(annotation, ann)));
                }
            } else {
                AddRowsInReadingOrder(tableRows, anns);
            }
            foreach (TableRow tableRow in tableRows) {
                var cells = new List<object>();
                AddRow(columns, rows, cells, tableRow, spec);
            }
            return rows;
        }

        /// <summary>
        /// All anns share one row list, but lastWidget and lastIndex reset for each ann. An
        /// annotation of the same widget as the previous one goes right after it, which keeps a
        /// widget's annotations together. Any other annotation goes before the first existing row
        /// that has no widget, lies more than 10 above, or lies within 10 vertically and not
        /// further right; &amp;&amp; binds tighter than ||. Example: with rows at Y 100, X 50 and Y
        /// 200, a row at Y 105, X 20 fails 105 &lt;= 90 but passes 105 &lt;= 110 and 20 &lt;= 50,
        /// so it goes to index 0. Rows without a widget, and the first row overall, are appended.
        /// </summary>
        private void AddRowsInReadingOrder(List<TableRow> rows, List<AnnToWrite> anns) {
            foreach (AnnToWrite ann in anns) {
                Widget lastWidget = null;
                int lastIndex = 0;
                foreach (WidgetAnnotation annotation in ann.WidgetAnnotations()) {
                    var row = new TableRow(annotation, ann);
                    if (annotation.Widget() == null || rows.Count == 0) {
                        rows.Add(row);
                        lastWidget = annotation.Widget();
                    } else if (row.Widget() == lastWidget) {
                        lastIndex = lastIndex + 1;
                        rows.Insert(lastIndex, row);
                    } else {
                        int index = 0;
                        for (; index < rows.Count; index++) {
                            TableRow other = rows[index];
                            if (other.Annotation().Widget() == null || row.Y <= other.Y - 10d || row.Y <= other.Y + 10d && row.X <= other.X) {
                                break;
                            }
                        }
                        rows.Insert(index, row);
                        lastWidget = annotation.Widget();
                        lastIndex = index;
                    }
                }
            }
        }

        /// <summary>
        /// Matches the four special fields that AddRow counts as content, but not the plain custom
        /// fields that AddRow also counts.
        /// </summary>
        private bool HasContentColumn(WidgetTableSpec spec) {
            foreach (TableColumn column in spec.Columns) {
                if (!column.Selected) {
                    continue;
                }
                if (column.FieldName() == SpecialFieldNames.NameOf(AnnotationTableSpecialField.WidgetText)
                    || column.FieldName() == SpecialFieldNames.NameOf(AnnotationTableSpecialField.WidgetTooltip)
                    || column.FieldName() == SpecialFieldNames.NameOf(AnnotationTableSpecialField.ListOptions)
                    || column.FieldName() == SpecialFieldNames.NameOf(AnnotationTableSpecialField.LocationAndSize)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Footnote, widget name and interactions cells set hasKeyValue, and every other column
        /// clears contentEmpty if it holds a value. The non-short-circuit | and &amp; make sure
        /// every Add…Cell call runs, so the cells line up with the columns. A row is kept only if
        /// some cell has a value. With OmitRowsWithoutContent, it also needs a value outside the
        /// three key columns.
        /// </summary>
        private void AddRow(IEnumerable<string> columns, List<List<object>> rows, List<object> cells, TableRow row, WidgetTableSpec spec) {
            if (spec.HasFilter() && !RowMatchesFilter(row, spec)) {
                return;
            }
            WidgetAnnotation annotation = row.Annotation();
            bool hasKeyValue = false;
            bool contentEmpty = true;
            foreach (string column in columns) {
                AnnotationTableSpecialField field = SpecialFieldNames.Parse(column);
                switch (field) {
                case AnnotationTableSpecialField.Footnote:
                    hasKeyValue = hasKeyValue | AddFootnoteCell(cells, row.Footnote);
                    break;
                case AnnotationTableSpecialField.WidgetName:
                    hasKeyValue = hasKeyValue | AddWidgetNameCell(cells, annotation.Widget());
                    break;
                case AnnotationTableSpecialField.Interactions:
                    hasKeyValue = hasKeyValue | AddInteractionsCell(cells, annotation, spec.OnlyWidgetsWithFootnotes);
                    break;
                case AnnotationTableSpecialField.WidgetText:
                    contentEmpty = contentEmpty & !AddWidgetTextCell(cells, annotation, spec.OnlyWidgetsWithFootnotes);
                    break;
                case AnnotationTableSpecialField.WidgetTooltip:
                    contentEmpty = contentEmpty & !AddTooltipCell(cells, annotation.Widget());
                    break;
                case AnnotationTableSpecialField.ListOptions:
                    contentEmpty = contentEmpty & !AddListOptionsCell(cells, annotation.Widget());
                    break;
                case AnnotationTableSpecialField.LocationAndSize:
                    contentEmpty = contentEmpty & !AddLocationAndSizeCell(cells, row);
                    break;
                default:
                    contentEmpty = contentEmpty & !AddFieldCell(cells, annotation, column);
                    break;
                }
            }
            hasKeyValue = hasKeyValue | !contentEmpty;
            if (!hasKeyValue) {
                return;
            }
            if (spec.OmitRowsWithoutContent() && contentEmpty) {
                return;
            }
            rows.Add(cells);
        }

        /// <summary>
        /// FilterField may be a NamedObject, which is matched by its Name, or a plain string. A
        /// missing value counts as "". Equals and Contains compare case-sensitively. The one-of
        /// tests split on ';' with no trimming, so "a; b" matches " b" but not "b".
        /// </summary>
        private bool RowMatchesFilter(TableRow row, WidgetTableSpec spec) {
            if (spec.FilterField() == null) {
                return true;
            }
            NamedObject namedField = spec.FilterField() as NamedObject;
            string fieldName = namedField != null ? namedField.Name : (string)spec.FilterField();
            string value = GetValue(row, fieldName) ?? "";
            string filterValue = spec.FilterValue();
            switch (spec.Comparitor()) {
            case FilterComparitor.Equals:
                return value.Equals(filterValue);
            case FilterComparitor.DoesNotEqual:
                return !value.Equals(filterValue);
            case FilterComparitor.Contains:
                return value.Contains(filterValue);
            case FilterComparitor.DoesNotContain:
                return !value.Contains(filterValue);
            case FilterComparitor.IsOneOf:
                return filterValue.Split(new[] { ';' }, StringSplitOptions.None).Contains(value);
            case FilterComparitor.IsNotOneOf:
                return !filterValue.Split(new[] { ';' }, StringSplitOptions.None).Contains(value);
            default:
                return false;
            }
        }
    }
}
