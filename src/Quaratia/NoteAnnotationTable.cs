/*
 * Holds the settings of a note annotation table element: display flags, a header, its position
 * among sibling tables, column choices and a list of filter criteria. The single-filter properties
 * all read and write the first entry of that list. The constructors set UI defaults, and
 * LoadObjectData then overwrites them from stored values. Flags and filters are read only when the
 * stored format is new enough; otherwise one default filter is appended. Columns are rebuilt from
 * the diagram's annotation field set on every read.
 */
namespace Quaratia {
    using System.Collections.Generic;
    using Quaratia.DocumentModel.SpecGen;
    using KDy;


    public class NoteAnnotationTable : MryA.pryg {
        private List<jryD.SelectableObject> columns = new List<jryD.SelectableObject>();
        /// <summary>
        /// FilterElement, FilterComparitor and FilterValue all index entry 0, so the list must hold
        /// at least one criterion before they are used.
        /// </summary>
        private readonly List<FilterCriteria> filters = new List<FilterCriteria>();
        private string header;
        private bool showIDs;
        private bool showStickFriendlyNumbers;
        private bool showName;
        private bool onlyWidgetsWithFootnotes;
        private bool showInheritedNotesFromMaster;
        private bool showInheritedInteractionsFromMaster;
        /// <summary>
        /// uniqueId and totalNotes back UniqueId and TotalIds, which place this table in a numbered
        /// sequence.
        /// </summary>
        private int uniqueId;
        private int totalNotes;
        /// <summary>
        /// Casts the integers 0 through 5 to FilterComparitor, so the labels come out in the enum's
        /// numeric order. A comparitor outside that range is not listed, and a number in range with
        /// no case below yields an empty label.
        /// </summary>
        public static IEnumerable<string> ComparitorsReact {
            get {
                List<string> list = new List<string>();
                for (int i = 0; i <= 5; i++) {
                    list.Add(GetComparitorReact((FilterComparitor)i));
                }
                return list;
            }
        }

        /// <summary>
        /// Maps each handled comparitor to a display label. The label is built by passing a
        /// looked-up resource string through DfF.nf1.i2JE.
        /// </summary>
        public static string GetComparitorReact(FilterComparitor comparitor) {
            switch (comparitor) {
                case FilterComparitor.Equals:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(304918));
                case FilterComparitor.DoesNotEqual:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(304934));
                case FilterComparitor.Contains:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(304966));
                case FilterComparitor.DoesNotContain:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(304986));
                case FilterComparitor.IsOneOf:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(305022));
                case FilterComparitor.IsNotOneOf:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(305044));
            }
            
            // Any comparitor without a case falls through to an empty label.
            return "";
        }

        #region Constructors

        public NoteAnnotationTable(SzW.rz2 element) : base(element) {

            columns = new List<jryD.SelectableObject>();
            // Seeds the default criterion that the single-filter properties read, with an empty
            // field, Equals and an empty value.
            filters.Add(new FilterCriteria("", FilterComparitor.Equals, ""));

            //defaults for ui
            UniqueId = -1;
            Header = DfF.nf1.i2JE(fraD.xraI.qESJ(305074));
            ShowIDs = true;
            ShowStickFriendlyNumbers = false;
            ShowName = true;
            OnlyWidgetsWithFootnotes = true;
            ShowInheritedNotesFromMaster = false;
            ShowInheritedInteractionsFromMaster = false;
        }

        /// <summary>
        /// Unlike the other constructor, this one adds no criterion. The filter list stays empty
        /// until LoadObjectData appends entries.
        /// </summary>
        public NoteAnnotationTable(SzW.rz2 element, System.Guid guid) : base(element, guid) {
            columns = new List<jryD.SelectableObject>();

            //defaults for ui
            UniqueId = -1;
            Header = DfF.nf1.i2JE(fraD.xraI.qESJ(305074));
            ShowIDs = true;
            ShowStickFriendlyNumbers = false;
            ShowName = true;
            OnlyWidgetsWithFootnotes = true;
            ShowInheritedNotesFromMaster = false;
            ShowInheritedInteractionsFromMaster = false;
        }
        #endregion

        public string Header {
            get {
                return header;
            }
            set {
                header = value;
            }
        }
        public bool ShowIDs {
            get {
                return showIDs;
            }
            set {
                showIDs = value;
            }
        }
        public bool ShowStickFriendlyNumbers {
            get {
                return showStickFriendlyNumbers;
            }
            set {
                showStickFriendlyNumbers = value;
            }
        }
        public bool ShowName {
            get {
                return showName;
            }
            set {
                showName = value;
            }
        }
        public bool OnlyWidgetsWithFootnotes {
            get {
                return onlyWidgetsWithFootnotes;
            }
            set {
                onlyWidgetsWithFootnotes = value;
            }
        }

        public bool ShowInheritedNotesFromMaster {
            get {
                return showInheritedNotesFromMaster;
            }
            set {
                showInheritedNotesFromMaster = value;
            }
        }
        public bool ShowInheritedInteractionsFromMaster {
            get {
                return showInheritedInteractionsFromMaster;
            }
            set {
                showInheritedInteractionsFromMaster = value;
            }
        }
        /// <summary>
        /// FilterCriteria.Field returns an empty string rather than null, so a cleared field reads
        /// back as "".
        /// </summary>
        public object FilterElement {
            get {
                return filters[0].Field;
            }
            set {
                filters[0].Field = value;
            }
        }
        public string FilterElementName {
            get {
                // A property-name object shows its Name, and anything else shows its ToString
                // text. With the default empty field this gives "".
                if (FilterElement as DocumentDataNames.PropertyNameData != null) {
                    return ((DocumentDataNames.PropertyNameData)FilterElement).Name;
                } else {
                    return FilterElement.ToString();
                }
            }
        }
        public FilterComparitor FilterComparitor {
            get {
                return filters[0].FilterComparitor;
            }
            set {
                filters[0].FilterComparitor = value;
            }
        }
        public string FilterValue {
            get {
                return (string)filters[0].Value;
            }
            set {
                filters[0].Value = value;
            }
        }

        public List<jryD.SelectableObject> Columns {
            get {
                // Each read rebuilds the list first, so the returned list reflects the current
                // annotation field set rather than only what was last assigned.
                SetupColumns();
                return columns;
            }
            set {
                // Stores a copy of the list, so later changes to the caller's list do not reach
                // this table.
                columns = new List<jryD.SelectableObject>(value);
            }
        }

        private void SetupColumns() {
            // Passes the stored column list, the diagram's annotation field set and the two fixed
            // groups of special fields below to JLV.oLK.ugph, which works on the columns list.
            var annotationFieldSet = pFVH().DiagramObjectAnnotationFieldSet.Dn6r();
            JLV.oLK.ugph(columns, annotationFieldSet, AllAnnotationColumns(), AllPageInfoColumns(), TngZ());
        }

        /// <summary>
        /// The annotation group: footnote, name and interactions.
        /// </summary>
        private static IEnumerable<AnnotationTableSpecialField> AllAnnotationColumns()
        {
            return new AnnotationTableSpecialField[] {
                AnnotationTableSpecialField.Footnote, AnnotationTableSpecialField.Name,
                AnnotationTableSpecialField.Interactions
            };
        }

        /// <summary>
        /// The page-info group: widget text, tooltip, list options, and location and size.
        /// </summary>
        private static IEnumerable<AnnotationTableSpecialField> AllPageInfoColumns()
        {
            return new AnnotationTableSpecialField[] {
                AnnotationTableSpecialField.WidgetText, AnnotationTableSpecialField.WidgetTooltip,
                AnnotationTableSpecialField.ListOptions, AnnotationTableSpecialField.LocationAndSize
            };
        }


        #region Unique IDs
        public int UniqueId {
            get {
                return uniqueId;
            }
            set {
                uniqueId = value;
            }
        }

        public int TotalIds {
            get {
                return totalNotes;
            }
            set {
                totalNotes = value;
            }
        }

        /// <summary>
        /// For example, with TotalIds 3 the ids run 0 to 2: 0 is first, 2 is last, and only a
        /// TotalIds of 1 with id 0 makes a table the only one.
        /// </summary>
        public bool IsFirstUniqueId {
            get {
                return UniqueId == 0;
            }
        }

        public bool IsLastUniqueId {
            get {
                // With the constructor default UniqueId of -1 and TotalIds of 0, this is true
                // because -1 equals 0 - 1.
                return UniqueId == TotalIds - 1;
            }
        }

        public bool IsOnlyUniqueId {
            get {
                return UniqueId == 0 && TotalIds == 1;
            }
        }
        #endregion

        public override string TypeName {
            get { return fraD.xraI.qESJ(300772); }
        }

        /// <summary>
        /// Clears both values that LoadObjectData fills from stored data.
        /// </summary>
        public void Post2016FormatUpgrade() {
            IscapeSubDiagramTopDistance = null;
            IscapeSubDiagramRowConditionals = null;
        }

        public LzU.lzJ IscapeSubDiagramTopDistance { get; private set; }

        public List<ValueTypes.ValuePair<int, string>> IscapeSubDiagramRowConditionals { get; private set; }
        
        public override void LoadObjectData() {
            // These four values are read whatever the stored format, before the format check.
            UniqueId = (int)Fngw().GetValue(fraD.xraI.qESJ(305102));
            TotalIds = (int)Fngw().GetValue(fraD.xraI.qESJ(305128));
            Header = (string)Fngw().GetValue(fraD.xraI.qESJ(270282));
            IscapeSubDiagramTopDistance = (LzU.lzJ)Fngw().GetValue(fraD.xraI.qESJ(291488));
            // Older stored data carries no flags or filter list. The load stops here, leaving the
            // flags at their constructor defaults and IscapeSubDiagramRowConditionals null, and
            // appends one default criterion.
            if (!(Fngw().cYtm().Qn7H() >= xiV.HiK.m2mu)) {
                filters.Add(new FilterCriteria("", FilterComparitor.Equals, ""));
                return;
            }

            ShowIDs = (bool)Fngw().GetValue(fraD.xraI.qESJ(305282));
            ShowName = (bool)Fngw().GetValue(fraD.xraI.qESJ(305314));
            ShowStickFriendlyNumbers = (bool)Fngw().GetValue(fraD.xraI.qESJ(305358));
            OnlyWidgetsWithFootnotes = (bool)Fngw().GetValue(fraD.xraI.qESJ(305396));
            ShowInheritedNotesFromMaster = (bool)Fngw().GetValue(fraD.xraI.qESJ(305454));
            ShowInheritedInteractionsFromMaster = (bool)Fngw().GetValue(fraD.xraI.qESJ(305496));
            LzU.lzJ columnData = (LzU.lzJ)Fngw().GetValue(fraD.xraI.qESJ(305528));

            // Created only on the newer path, so it stays null for older data.
            IscapeSubDiagramRowConditionals = new List<ValueTypes.ValuePair<int, string>>();

            int i = 0;
            // columnData is a flat list read in groups of four: a marker or kind, a field name or
            // text, a comparitor number and a value. Count is assumed to be a multiple of four;
            // eight entries, for example, produce two criteria.
            while (i < columnData.Count) {
                object field = null;
                // A group whose first entry matches this key is a row conditional. Its field stays
                // null, so that criterion's Field reads as "".
                if (((string)columnData[i]).Equals(fraD.xraI.qESJ(305182))) {
                    // Pairs the index the criterion is about to get with the group's second entry.
                    // On an empty list a first conditional group records 0, but after the seeding
                    // constructor it would record 1.
                    IscapeSubDiagramRowConditionals.Add(new ValueTypes.ValuePair<int, string>(filters.Count, (string)columnData[i + 1]));
                } else {
                    string fieldName = (string)columnData[i + 1];
                    // An empty name is kept as-is. Any other name is taken as a special-field key
                    // and turned into that field's display name.
                    if (fieldName == "") {
                        field = fieldName;
                    } else {
                        field = AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTables.AnnotationTableSpecialFieldText.FromKey(fieldName));
                    }
                }

                // The comparitor is stored as its integer value and cast back here.
                FilterComparitor comparitor = (FilterComparitor)(int)columnData[i + 2];
                string value = (string)columnData[i + 3];
                // Every group adds a criterion, conditional or not, so indices recorded above
                // match positions in filters.
                filters.Add(new FilterCriteria(field, comparitor, value));
                i += 4;
            }
        }
    }
}
