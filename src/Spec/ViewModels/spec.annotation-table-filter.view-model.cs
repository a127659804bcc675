/*
 * Holds the settings of an annotation table filter widget: a header, six on/off options, the
 * chosen columns, a list of data filters and a position within a preview sequence. The first data
 * filter is exposed through Field, FieldName, Comparer and Value, which all read and write
 * _dataFilter[0]. TLCO writes the settings through qOR6().COZ3, and sLCA reads them back through
 * qOR6().rOZE, with the filters packed as four values per filter. When read back, a filter on an
 * annotation field gets no field object; instead its position and saved name go into FieldMapping.
 */
using System;
using System.Collections.Generic;
using AIVB;
using aAHd;
using cOam;
using ValueModel;
using l1FS;
using lLQ0;
using MV8j;
using SOPd;
using wORE;
using xIFu;
using Quaratia.DocumentModel.SpecGen;
using Spec.Filters;

namespace Spec.ViewModels
{
    public partial class AnnotationTableFilterWidgetViewModel : RORG
    {
        /// <summary>
        /// Builds display names for the integers 0 through 5 cast to FilterComparitor, so a name's
        /// position in the list equals that integer; any value NameFor does not cover leaves an
        /// empty string at its position.
        /// </summary>
        public static IEnumerable<string> ComparisonOptions()
        {
            var ret = new List<string>();

            for (int i = 0; i <= 5; ++i)
            {
                ret.Add(NameFor((FilterComparitor)i));
            }

            return ret;
        }
        
        /// <summary>
        /// Maps each of the six comparisons to display text from sIVi.UIVh; any other value gives
        /// an empty string rather than an error.
        /// </summary>
        public static string NameFor(FilterComparitor c)
        {
            switch (c)
            {
                case FilterComparitor.Equals:
                    return sIVi.UIVh(ELQe.ULf1(312814));
                case FilterComparitor.DoesNotEqual:
                    return sIVi.UIVh(ELQe.ULf1(312830));
                case FilterComparitor.Contains:
                    return sIVi.UIVh(ELQe.ULf1(312862));
                case FilterComparitor.DoesNotContain:
                    return sIVi.UIVh(ELQe.ULf1(312882));
                case FilterComparitor.IsOneOf:
                    return sIVi.UIVh(ELQe.ULf1(312918));
                case FilterComparitor.IsNotOneOf:
                    return sIVi.UIVh(ELQe.ULf1(312940));
                default:
                    return "";
            }    
        }
        
        // MEMBERS
        private List<IOPt> _columns;
        /// <summary>
        /// Filter rows; Field, Comparer and Value work only on item 0, so the list needs at least
        /// one item before they are used. The first constructor supplies that item, and otherwise
        /// sLCA fills the list.
        /// </summary>
        private readonly List<DataFilterItem> _dataFilter;
        private string _header;
        private bool _includeInterattributeSpecifications;
        private bool _includeHideFootnoteNumbers;
        private bool _includeTextField;
        private bool _onlyWidgetsWithFootnotes;
        private bool _onlyWidgetsWithCustomNotes;
        private bool _defaultHideFootnoteNumbers;
        /// <summary>
        /// Backs PreviewSelectedIndex.
        /// </summary>
        private int _filterSelectedIndex;
        /// <summary>
        /// Backs PreviewCount.
        /// </summary>
        private int _filterCount;
        private ValueList _fields;
        /// <summary>
        /// Pairs of a _dataFilter position and a saved annotation field name, filled by sLCA for
        /// filters whose field object it leaves null.
        /// </summary>
        private List<ValueTypes.ValuePair<int, string>> _fieldMapping;
        
        // METHODS

        public override string TypeName => ELQe.ULf1(308854);
        
        /// <summary>
        /// Creates a new widget with default options and one empty Equals filter, so the item-0
        /// properties work at once.
        /// </summary>
        public AnnotationTableFilterWidgetViewModel(GOad f) : base(f)
        {
            _columns = new List<IOPt>();
            _dataFilter = new List<DataFilterItem>();
            // -1 means no preview is selected; with PreviewCount still 0, IsLastPreview is then
            // true because -1 equals 0 - 1.
            PreviewSelectedIndex = -1;
            Header = sIVi.UIVh(ELQe.ULf1(312970));
            IncludeInterattributeSpecifications = true;
            IncludeTextField = false;
            IncludeHideFootnoteNumbers = true;
            OnlyWidgetsWithFootnotes = true;
            OnlyWidgetsWithCustomNotes = false;
            DefaultHideFootnoteNumbers = false;
            _dataFilter.Add(new DataFilterItem("", FilterComparitor.Equals, ""));
        }

        /// <summary>
        /// Uses the same defaults as the first constructor but adds no starting filter; rows come
        /// from sLCA, which adds the empty filter itself on the path where saved filters are not
        /// read.
        /// </summary>
        public AnnotationTableFilterWidgetViewModel(GOad f, Guid u) : base(f, u)
        {
            _columns = new List<IOPt>();
            _dataFilter = new List<DataFilterItem>();
            PreviewSelectedIndex = -1;
            Header = sIVi.UIVh(ELQe.ULf1(312970));
            IncludeInterattributeSpecifications = true;
            IncludeTextField = false;
            IncludeHideFootnoteNumbers = true;
            OnlyWidgetsWithFootnotes = true;
            OnlyWidgetsWithCustomNotes = false;
            DefaultHideFootnoteNumbers = false;
        }
        
        public string Header
        {
            get => _header;
            set => _header = value;
        }

        public bool IncludeInterattributeSpecifications
        {
            get => _includeInterattributeSpecifications;
            set
            {
                if (_includeInterattributeSpecifications != value)
                {
                    _includeInterattributeSpecifications = value;
                }
            }
        }

        public bool IncludeHideFootnoteNumbers
        {
            get => _includeHideFootnoteNumbers;
            set
            {
                if (_includeHideFootnoteNumbers != value)
                {
                    _includeHideFootnoteNumbers = value;
                }
            }
        }

        public bool IncludeTextField
        {
            get => _includeTextField;
            set
            {
                if (_includeTextField != value)
                {
                    _includeTextField = value;
                }
            }
        }

        public bool OnlyWidgetsWithFootnotes
        {
            get => _onlyWidgetsWithFootnotes;
            set
            {
                if (_onlyWidgetsWithFootnotes != value)
                {
                    _onlyWidgetsWithFootnotes = value;
                }
            }
        }

        public bool OnlyWidgetsWithCustomNotes
        {
            get => _onlyWidgetsWithCustomNotes;
            set
            {
                if (_onlyWidgetsWithCustomNotes != value)
                {
                    _onlyWidgetsWithCustomNotes = value;
                }
            }
        }

        public bool DefaultHideFootnoteNumbers
        {
            get => _defaultHideFootnoteNumbers;
            set
            {
                if (_defaultHideFootnoteNumbers != value)
                {
                    _defaultHideFootnoteNumbers = value;
                }
            }
        }

        /// <summary>
        /// Holds either a DAHt annotation field or a string naming a special field; TLCO casts any
        /// value that is not a DAHt to string.
        /// </summary>
        public object Field
        {
            get => _dataFilter[0].Field;
            set
            {
                // Because Field is typed object, != compares references, so an equal but distinct
                // string is still assigned.
                if (_dataFilter[0].Field != value)
                {
                    _dataFilter[0].Field = value;
                }
            }
        }

        public string FieldName
        {
            get
            {
                // A DAHt field shows its Name; any other value, such as a special-field string,
                // shows its ToString text.
                if (!(_dataFilter[0].Field is DAHt of))
                {
                    return _dataFilter[0].Field.ToString();
                }
                else
                {
                    return of.Name;
                }
            }
        }

        public FilterComparitor Comparer
        {
            get => _dataFilter[0].Comparer;
            set
            {
                if (_dataFilter[0].Comparer != value)
                {
                    _dataFilter[0].Comparer = value;
                }
            }
        }

        public string Value
        {
            get => _dataFilter[0].Value;
            set
            {
                if (_dataFilter[0].Value != value)
                {
                    _dataFilter[0].Value = value;
                }
            }
        }

        public List<IOPt> Columns
        {
            get
            {
                // Every read runs Validate and then returns the stored list itself, so a caller
                // that edits it edits the widget's columns; the setter instead copies the given
                // sequence.
                Validate();
                return _columns;
            }
            set => _columns = new List<IOPt>(value);
        }

        private void Validate()
        {
            // The unique field set is fetched again on every call, so each validation uses the
            // current annotation field set from rFrX().
            var unique = rFrX().DiagramObjectAnnotationFieldSet.kAsP();
            
            R1FZ.j1FK(_columns, unique, CommonTableSpecials, MarkdownFields, FORD());
        }

        private static IEnumerable<AnnotationTableSpecialField> CommonTableSpecials
        {
            get
            {
                // Returns a new three-item array on each read, so a caller that changes one array
                // does not affect later reads.
                return new[]
                {
                    AnnotationTableSpecialField.Footnote, 
                    AnnotationTableSpecialField.Name, 
                    AnnotationTableSpecialField.Interactions
                };
            }
        }
        
        private static IEnumerable<AnnotationTableSpecialField> MarkdownFields
        {
            get
            {
                // Returns a new array of four special fields, passed to R1FZ.j1FK as a group
                // separate from CommonTableSpecials.
                return new[]
                {
                    AnnotationTableSpecialField.WidgetText,
                    AnnotationTableSpecialField.WidgetTooltip,
                    AnnotationTableSpecialField.ListOptions,
                    AnnotationTableSpecialField.LocationAndSize
                };
            }
        }

        public int PreviewSelectedIndex
        {
            get => _filterSelectedIndex;
            set
            {
                if (_filterSelectedIndex != value)
                {
                    _filterSelectedIndex = value;
                }
            }
        }

        public int PreviewCount
        {
            get => _filterCount;
            set
            {
                if (_filterCount != value)
                {
                    _filterCount = value;
                }
            }
        }

        public bool IsFirstPreview
        {
            get { return PreviewSelectedIndex == 0; }
        }

        public bool IsLastPreview
        {
            // Example: with PreviewCount 3, index 2 is the last; with a count of 0, -1 counts as
            // last, which matches the constructor default.
            get { return PreviewSelectedIndex == PreviewCount - 1; }
        }

        public bool IsOnlyPreview
        {
            get
            {
                // True only for index 0 together with a count of exactly 1; any other index
                // returns false without checking the count.
                if (PreviewSelectedIndex != 0)
                {
                    return false;
                }
                else
                {
                    return PreviewCount == 1;
                }
            }
        }

        /// <summary>
        /// Drops the loaded Fields list and FieldMapping; their setters are private, so only this
        /// method and sLCA change them.
        /// </summary>
        public void ClearFields()
        {
            Fields = null;
            FieldMapping = null;
        }

        public ValueList Fields
        {
            get => _fields;
            private set => _fields = value;
        }

        public List<ValueTypes.ValuePair<int, string>> FieldMapping
        {
            get => _fieldMapping;
            private set => _fieldMapping = value;
        }

        /// <summary>
        /// Saves the settings under the keys sLCA reads; the filters go flat, four entries each:
        /// kind, name, comparison number, value.
        /// </summary>
        public override void TLCO()
        {
            // Preview position, count, header and Fields are written first, matching the four
            // values sLCA reads before its service check.
            qOR6().COZ3(ELQe.ULf1(312998), PreviewSelectedIndex);
            qOR6().COZ3(ELQe.ULf1(313024), PreviewCount);
            qOR6().COZ3(ELQe.ULf1(277092), Header);
            qOR6().COZ3(ELQe.ULf1(299570), Fields);
            qOR6().COZ3(ELQe.ULf1(313178), IncludeInterattributeSpecifications);
            qOR6().COZ3(ELQe.ULf1(313210), IncludeHideFootnoteNumbers);
            qOR6().COZ3(ELQe.ULf1(313254), IncludeTextField);
            qOR6().COZ3(ELQe.ULf1(313292), OnlyWidgetsWithFootnotes);
            qOR6().COZ3(ELQe.ULf1(313350), OnlyWidgetsWithCustomNotes);
            qOR6().COZ3(ELQe.ULf1(313392), DefaultHideFootnoteNumbers);

            var filters = new ValueList();
            foreach (var filter in _dataFilter)
            {
                // An annotation field is saved by its name, for FieldMapping to find again; any
                // other field is a special field saved by its language-neutral name.
                if (filter.Field is DAHt of)
                {
                    filters.Add(YOPF.mOPL.owy(ELQe.ULf1(313078)));
                    filters.Add(YOPF.mOPL.owy(of.Name));
                }
                else
                {
                    var name = (string)filter.Field;
                    filters.Add(YOPF.mOPL.owy(ELQe.ULf1(79572)));
                    // An empty name stays empty; any other name is turned into its
                    // AnnotationTableSpecialField and stored as the invariant string, which sLCA
                    // turns back into localized text.
                    filters.Add(YOPF.mOPL.owy(name == "" ? name : AnnotationSectionExtensions.ToInvariantString(AnnotationSectionExtensions.ToAnnotationTableSpecialField(name))));
                }

                // The comparison is stored as its integer value and sLCA casts it back, so the
                // enum numbering must stay stable for saved data to read back as the same
                // comparison.
                filters.Add(YOPF.mOPL.Create((int)filter.Comparer));
                filters.Add(YOPF.mOPL.owy(filter.Value));
            }

            qOR6().COZ3(ELQe.ULf1(313424), filters);
        }

        public override void sLCA()
        {
            // Each cast unboxes, so each key must hold the type that TLCO wrote, or the read
            // throws InvalidCastException.
            PreviewSelectedIndex = (int)qOR6().rOZE(ELQe.ULf1(312998));
            PreviewCount = (int)qOR6().rOZE(ELQe.ULf1(313024));
            Header = (string)qOR6().rOZE(ELQe.ULf1(277092));
            Fields = (ValueList)qOR6().rOZE(ELQe.ULf1(299570));

            // When lOR4().Services is not at least xIFS.RIsI, only the first four values are read:
            // the options keep their constructor defaults, saved filters are ignored, and one
            // empty Equals filter is added so the item-0 properties still work.
            if (!(lOR4().Services >= xIFS.RIsI))
            {
                _dataFilter.Add(new DataFilterItem("", FilterComparitor.Equals, ""));
                return;
            }

            IncludeInterattributeSpecifications = (bool)qOR6().rOZE(ELQe.ULf1(313178));
            IncludeHideFootnoteNumbers = (bool)qOR6().rOZE(ELQe.ULf1(313210));
            IncludeTextField = (bool)qOR6().rOZE(ELQe.ULf1(313254));
            OnlyWidgetsWithFootnotes = (bool)qOR6().rOZE(ELQe.ULf1(313292));
            OnlyWidgetsWithCustomNotes = (bool)qOR6().rOZE(ELQe.ULf1(313350));
            DefaultHideFootnoteNumbers = (bool)qOR6().rOZE(ELQe.ULf1(313392));

            var filters = (ValueList)qOR6().rOZE(ELQe.ULf1(313424));
            // A new mapping replaces any earlier one, including one set to null by ClearFields.
            FieldMapping = new List<ValueTypes.ValuePair<int, string>>();

            // Steps four entries at a time: a saved list of eight entries gives filters at i = 0
            // and i = 4.
            for (int i = 0; i < filters.Count; i += 4)
            {
                object field = null;
                if (((string)filters[i]).Equals(ELQe.ULf1(313078)))
                {
                    // _dataFilter.Count taken before the Add below is the index this filter will
                    // get, so the pair points at the row whose field stays null.
                    FieldMapping.Add(new ValueTypes.ValuePair<int, string>(_dataFilter.Count, (string)filters[i + 1]));
                }
                else
                {
                    var name = (string)filters[i + 1];
                    // Reverses TLCO's conversion: an empty name stays empty, and any other
                    // invariant name becomes a special field and then its localized text.
                    field = name == "" ? name : AnnotationSectionExtensions.ToLocalizedString(AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle(name));
                }

                // The boxed int is unboxed first and then cast to the enum, because a boxed int
                // cannot be unboxed straight to FilterComparitor.
                var comparer = (FilterComparitor)(int)filters[i + 2];
                var value = (string)filters[i + 3];
                // Rows are appended to whatever _dataFilter already holds; nothing is cleared
                // first.
                _dataFilter.Add(new DataFilterItem(field, comparer, value));
            }
        }
    }
}
