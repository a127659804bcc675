/*
 * Models a grid report module: display options, a list of filter constraints and a list of table
 * columns, restored from a loaded XML element. The single-filter properties (FilterField,
 * FilterComparitor, FilterValue) all read and write the first entry of _filters, so the list must
 * hold at least one constraint before they are used. Columns are re-filled from the document
 * model's widget field set on every read, guided by fixed primary and secondary special fields.
 * LoadObjectData reads the attributes, appends decoded filters to _filters and records
 * special-field filters in SpecialFieldLookup.
 */
using System;
using Quaratia.Utils;

namespace Quaratia.Report
{
    public class GridModule : ReportBase
    {
        /// <summary>
        /// Filter constraints in load order; index 0 backs the single-filter properties, and later
        /// entries are appended by LoadObjectData.
        /// </summary>
        private readonly System.Collections.Generic.List<Quaratia.FilterConstraint> _filters;

        /// <summary>
        /// Builds the display names by stepping through the enum's numeric range from Equals to
        /// IsNotOneOf inclusive, so any value inside that range without a case below contributes an
        /// empty string.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> ComparitorNames
        {
            get
            {
                var names = new System.Collections.Generic.List<string>();
                for (var comparitor = Quaratia.DocumentModel.SpecGen.FilterComparitor.Equals; comparitor <= Quaratia.DocumentModel.SpecGen.FilterComparitor.IsNotOneOf; comparitor++)
                    names.Add(GetComparitorName(comparitor));
                return names;
            }
        }

        /// <summary>
        /// Maps a comparitor to its localized label from Strings.
        /// </summary>
        public static string GetComparitorName(Quaratia.DocumentModel.SpecGen.FilterComparitor comparitor)
        {
            switch (comparitor)
            {
                case Quaratia.DocumentModel.SpecGen.FilterComparitor.Equals:
                    return Strings.FilterEquals;
                case Quaratia.DocumentModel.SpecGen.FilterComparitor.DoesNotEqual:
                    return Strings.FilterDoesNotEqual;
                case Quaratia.DocumentModel.SpecGen.FilterComparitor.Contains:
                    return Strings.FilterContains;
                case Quaratia.DocumentModel.SpecGen.FilterComparitor.DoesNotContain:
                    return Strings.FilterDoesNotContain;
                case Quaratia.DocumentModel.SpecGen.FilterComparitor.IsOneOf:
                    return Strings.FilterIsOneOf;
                case Quaratia.DocumentModel.SpecGen.FilterComparitor.IsNotOneOf:
                    return Strings.FilterIsNotOneOf;
                // Values outside the six handled comparitors get an empty label instead of an
                // exception.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Constructor for a new module: applies the default options and seeds one blank filter.
        /// </summary>
        public GridModule(Quaratia.DocumentModel.DocumentModel model) : base(model)
        {
            OnlyWidgetsWithFootnotes = true;
            _columns = new System.Collections.Generic.List<Quaratia.DocumentModel.SpecGen.AnnotationTableColumn>();
            _filters = new System.Collections.Generic.List<Quaratia.FilterConstraint>();

            Header = Strings.Grid;

            ShowColumnHeaders = true;
            ShowGridLines = false;
            PageBreakManual = true;
            IncludeCaption = false;
            IncludeFilterHeader = false;
            // This blank Equals filter gives the single-filter properties an entry at index 0.
            _filters.Add(new Quaratia.FilterConstraint("", Quaratia.DocumentModel.SpecGen.FilterComparitor.Equals, ""));
        }

        /// <summary>
        /// Constructor taking an existing id: sets the same defaults but adds no filter, leaving
        /// _filters empty until LoadObjectData appends entries.
        /// </summary>
        public GridModule(Quaratia.DocumentModel.DocumentModel model, System.Guid guid) : base(model, guid)
        {
            OnlyWidgetsWithFootnotes = true;
            _columns = new System.Collections.Generic.List<Quaratia.DocumentModel.SpecGen.AnnotationTableColumn>();
            _filters = new System.Collections.Generic.List<Quaratia.FilterConstraint>();

            Header = Strings.Grid;

            ShowColumnHeaders = true;
            ShowGridLines = false;
            PageBreakManual = true;
            IncludeCaption = false;
            IncludeFilterHeader = false;
        }

        public string Header { get; set; }

        private bool _showColumnHeaders = true;
        public bool ShowColumnHeaders
        {
            get { return _showColumnHeaders; }
            set { _showColumnHeaders = value; }
        }

        private bool _showGridLines = false;
        public bool ShowGridLines
        {
            get { return _showGridLines; }
            set { _showGridLines = value; }
        }

        private bool _pageBreakManual = true;
        public bool PageBreakManual
        {
            get { return _pageBreakManual; }
            set { _pageBreakManual = value; }
        }

        public bool OnlyWidgetsWithFootnotes { get; set; }

        private bool _includeCaption = false;
        public bool IncludeCaption
        {
            get { return _includeCaption; }
            set { _includeCaption = value; }
        }

        private bool _includeFilterHeader;
        public bool IncludeFilterHeader
        {
            get { return _includeFilterHeader; }
            set { _includeFilterHeader = value; }
        }
        /// <summary>
        /// Reads and writes the field of the first filter only; the other filters are not reachable
        /// through this property.
        /// </summary>
        public object FilterField
        {
            get { return _filters[0].Field; }
            set { _filters[0].Field = value; }
        }
        /// <summary>
        /// Uses the Name of an INamedField, otherwise the field's ToString; string fields decoded
        /// by LoadObjectData come back as the string itself.
        /// </summary>
        public string FilterFieldName
        {
            get
            {
                var field = _filters[0].Field;
                var namedField = field as Quaratia.DocumentModel.SpecGen.INamedField;
                return namedField == null ? field.ToString() : namedField.Name;
            }
        }

        public Quaratia.DocumentModel.SpecGen.FilterComparitor FilterComparitor
        {
            get { return _filters[0].Comparitor; }
            set { _filters[0].Comparitor = value; }
        }

        public string FilterValue
        {
            get { return _filters[0].Value; }
            set { _filters[0].Value = value; }
        }
        private System.Collections.Generic.List<Quaratia.DocumentModel.SpecGen.AnnotationTableColumn> _columns;
        /// <summary>
        /// The getter re-runs LoadColumns before returning, so callers see the list as refreshed
        /// against the current document model.
        /// </summary>
        public System.Collections.Generic.List<Quaratia.DocumentModel.SpecGen.AnnotationTableColumn> Columns
        {
            get
            {
                LoadColumns();
                return _columns;
            }
            set
            {
                // Copies the incoming sequence into a new list, so later changes to the caller's
                // collection do not reach this module.
                _columns = new System.Collections.Generic.List<Quaratia.DocumentModel.SpecGen.AnnotationTableColumn>(value);
            }
        }

        /// <summary>
        /// Passes the existing column list, the widget fields of the model's annotation field set,
        /// the primary and secondary special fields and the field definitions to
        /// AnnotationFieldHelper, which fills _columns.
        /// </summary>
        private void LoadColumns()
        {
            var massSpecFieldSet = GetDocumentModel().DiagramObjectAnnotationFieldSet.WidgetFields;
            Quaratia.DocumentModel.SpecGen.AnnotationFieldHelper.FillColumnsFromSpecialFields(_columns, massSpecFieldSet, GetPrimaryFields(), GetSecondaryFields(), GetFieldDefinitions());
        }

        /// <summary>
        /// The default fields displayed when configuring the grid
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField> GetPrimaryFields()
        {
            return new[]
            {
                Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Footnote,
                Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Name,
                Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Interactions,
            };
        }

        /// <summary>
        /// The fields displayed behind the "more fields..." prompt when configuring the grid
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField> GetSecondaryFields()
        {
            return new[]
            {
                Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.WidgetText,
                Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.WidgetTooltip,
                Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.ListOptions,
                Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.LocationAndSize,
            };
        }

        /// <summary>
        /// Position of this module in a sequence of filters and the length of that sequence; both
        /// are read back from the XML by LoadObjectData.
        /// </summary>
        private int _filterIndex = -1;
        private int _filterCount = 0;
        public int FilterIndex
        {
            get { return _filterIndex; }
            set { _filterIndex = value; }
        }
        public int FilterCount
        {
            get { return _filterCount; }
            set { _filterCount = value; }
        }
        public bool FilterAtBeginning
        {
            get { return FilterIndex == 0; }
        }
        public bool FilterAtEnd
        {
            // True when the index is the last one: index 2 of count 3 gives 2 == 3 - 1. With the
            // defaults of -1 and 0 this is also true, while FilterAtBeginning is false.
            get { return FilterIndex == (FilterCount - 1); }
        }
        /// <summary>
        /// True only for index 0 in a sequence of exactly one.
        /// </summary>
        public bool FilterOnlyOnThisPage
        {
            get { return FilterIndex == 0 && (FilterCount == 1); }
        }

        #region ReportBase

        /// <summary>
        /// Type name reported to ReportBase for this module.
        /// </summary>
        public override string TypeName
        {
            get { return "Grid"; }
        }

        #endregion

        /// <summary>
        /// Drops the raw values kept from LoadObjectData, leaving both properties null.
        /// </summary>
        public void ClearLoadedData()
        {
            LoadedColumns = null;
            SpecialFieldLookup = null;
        }

        /// <summary>
        /// Raw column values as read from the XML, set before the version check so older files also
        /// provide them.
        /// </summary>
        public ValueList LoadedColumns { get; private set; }

        /// <summary>
        /// Pairs of filter position in _filters and the stored special-field string; stays null for
        /// files older than GridOptions.
        /// </summary>
        public System.Collections.Generic.List<Pair<int, string>> SpecialFieldLookup { get; private set; }

        /// <summary>
        /// Restores the module from LoadedXmlElement; the casts assume every read attribute is
        /// present and of the expected type.
        /// </summary>
        public override void LoadObjectData()
        {
            FilterIndex = (int)LoadedXmlElement.Attribute("FilterIndex");
            FilterCount = (int)LoadedXmlElement.Attribute("FilterCount");
            Header = (string)LoadedXmlElement.Attribute("Header");
            LoadedColumns = (ValueList)LoadedXmlElement.Attribute("Columns");

            // Files older than GridOptions carry no display options or filters; they get one blank
            // Equals filter and keep the constructor defaults.
            if (!(LoadedXmlElement.Document.Version >= FileVersions.GridOptions))
            {
                _filters.Add(new Quaratia.FilterConstraint("", Quaratia.DocumentModel.SpecGen.FilterComparitor.Equals, ""));
                return;
            }

            ShowColumnHeaders = (bool)LoadedXmlElement.Attribute("ShowColumnHeaders");
            PageBreakManual = (bool)LoadedXmlElement.Attribute("PageBreakManual");
            ShowGridLines = (bool)LoadedXmlElement.Attribute("ShowGridLines");
            OnlyWidgetsWithFootnotes = (bool)LoadedXmlElement.Attribute("OnlyWidgetsWithFootnotes");
            IncludeCaption = (bool)LoadedXmlElement.Attribute("IncludeCaption");
            IncludeFilterHeader = (bool)LoadedXmlElement.Attribute("IncludeFilterHeader");

            // Filters are stored flat in groups of four values: a marker string, the field data,
            // the comparitor as an int and the value string.
            var filters = (ValueList)LoadedXmlElement.Attribute("Filters");
            SpecialFieldLookup = new System.Collections.Generic.List<Pair<int, string>>();

            // Steps over one group per pass, so a list of 8 values yields two filters, read at j =
            // 0 and j = 4.
            for (var j = 0; j < filters.Count; j += 4)
            {
                object field = null;
                var fieldDataOrLookup = (string)filters[j];
                // For a SpecialField marker the field stays null and the pair records
                // _filters.Count, the index this filter is about to take, which also counts any
                // filters already in the list.
                if (fieldDataOrLookup.Equals("SpecialField"))
                {
                    SpecialFieldLookup.Add(new Pair<int, string>(_filters.Count, (string)filters[j + 1]));
                }
                else
                {
                    var fieldDataXml = (string)filters[j + 1];
                    // Non-empty field data is converted to bytes and back with StringCodec; an
                    // empty string is kept as is.
                    if (fieldDataXml != "")
                        fieldDataXml = StringCodec.BytesToString(StringCodec.StringToBytes(fieldDataXml));
                    field = fieldDataXml;
                }

                // The stored number is cast back to the enum without range checks.
                var comparitor = (Quaratia.DocumentModel.SpecGen.FilterComparitor)(int)filters[j + 2];
                var value = (string)filters[j + 3];

                _filters.Add(new Quaratia.FilterConstraint(field, comparitor, value));
            }
        }
    }
}
