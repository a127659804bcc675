using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.SpecGen;

namespace Kos
{
    /// <summary>
    /// One widget table of a specification document: its header, its columns, which widgets it
    /// lists and a single filter (field, comparator, value). Build B knows it as GIl.YIj; its
    /// readable twin is Quaratia.NoteAnnotationTable.
    /// </summary>
    [Serializable]
    public class mYz : pxsC.gxsT
    {
        private List<Bxsc.sxsB> columns = new List<Bxsc.sxsB>();
        private string header;
        private bool showHeader;
        private bool onlyWidgetsWithFootnotes;
        private bool secondOption;
        private bool lastOption;
        private bool filterEnabled;
        private object filterElement;
        private FilterComparitor filterComparitor;
        private string filterValue;
        private int uniqueId;
        private int totalIds;
        private yz5.Azg savedColumnConfig;
        private List<ValueTypes.ValuePair<int, string>> savedFilterColumns;

        /// <summary>
        /// A new table shows its header and lists only widgets with footnotes; its filter starts
        /// blank (no field, Equals, no value), so the table editor picks the first column.
        /// </summary>
        public mYz(gzw.qzn owner) : base(owner)
        {
            uniqueId = -1;
            header = "";
            showHeader = true;
            onlyWidgetsWithFootnotes = true;
            filterElement = "";
            filterComparitor = FilterComparitor.Equals;
            filterValue = "";
        }

        /// <summary>The comparator names in enum order, so a list index is the comparator value.</summary>
        public static IEnumerable<string> e0Gh()
        {
            List<string> names = new List<string>();
            for (FilterComparitor comparitor = FilterComparitor.Equals; comparitor <= FilterComparitor.IsNotOneOf; comparitor++)
            {
                names.Add(v0Qz(comparitor));
            }
            return names;
        }

        public static string v0Qz(FilterComparitor comparitor)
        {
            switch (comparitor)
            {
                case FilterComparitor.Equals:
                    return global::Quaratia.Strings.FilterEquals;
                case FilterComparitor.DoesNotEqual:
                    return global::Quaratia.Strings.FilterDoesNotEqual;
                case FilterComparitor.Contains:
                    return global::Quaratia.Strings.FilterContains;
                case FilterComparitor.DoesNotContain:
                    return global::Quaratia.Strings.FilterDoesNotContain;
                case FilterComparitor.IsOneOf:
                    return global::Quaratia.Strings.FilterIsOneOf;
                case FilterComparitor.IsNotOneOf:
                    return global::Quaratia.Strings.FilterIsNotOneOf;
            }
            return "";
        }

        public string Header
        {
            get { return header; }
            set { header = value; }
        }

        public bool OnlyWidgetsWithFootnotes
        {
            get { return onlyWidgetsWithFootnotes; }
            set { onlyWidgetsWithFootnotes = value; }
        }

        /// <summary>
        /// The columns are brought in line with the document's widget field set on every read:
        /// footnote, name and interactions first, then the fields, then the widget-info columns.
        /// The setter stores a copy of the list.
        /// </summary>
        public List<Bxsc.sxsB> Columns
        {
            get
            {
                Icq.SpecSettings.UpdateFieldColumns(columns, uCEn().DiagramObjectAnnotationFieldSet.jmIH(),
                    new AnnotationTableSpecialField[] { AnnotationTableSpecialField.Footnote, AnnotationTableSpecialField.Name, AnnotationTableSpecialField.Interactions },
                    new AnnotationTableSpecialField[] { AnnotationTableSpecialField.WidgetText, AnnotationTableSpecialField.WidgetTooltip, AnnotationTableSpecialField.ListOptions, AnnotationTableSpecialField.LocationAndSize },
                    Vmsi());
                return columns;
            }
            set { columns = new List<Bxsc.sxsB>(value); }
        }

        public bool H0G0() { return showHeader; }
        public void F0Gv(bool a) { showHeader = a; }

        public bool w0GJ() { return secondOption; }
        public void l0Gu(bool a) { secondOption = a; }

        public bool G0Gm() { return lastOption; }
        public void h0GW(bool a) { lastOption = a; }

        public bool y0GR() { return filterEnabled; }
        public void d0Gx(bool a) { filterEnabled = a; }

        /// <summary>The filter column's name: a field's name, or the text of a special column.</summary>
        public string g0GK()
        {
            global::DocumentNames.DocumentNameProperty field = filterElement as global::DocumentNames.DocumentNameProperty;
            if (field != null)
            {
                return field.Name;
            }
            return filterElement == null ? "" : filterElement.ToString();
        }

        /// <summary>The filter column: a field name object or the name of a special column.</summary>
        public void X0G3(object a) { filterElement = a; }

        public FilterComparitor t0GG() { return filterComparitor; }
        public void E0GE(FilterComparitor a) { filterComparitor = a; }

        public string f0Gl() { return filterValue; }
        public void C0GZ(string a) { filterValue = a; }

        /// <summary>The table's index in the settings' table list.</summary>
        public void F0GH(int a) { uniqueId = a; }

        /// <summary>How many tables the settings' list holds.</summary>
        public void B0G2(int a) { totalIds = a; }

        /// <summary>The column choice saved in the older layout, or null.</summary>
        public yz5.Azg U0GU() { return savedColumnConfig; }

        /// <summary>The filter columns saved in the older layout as (filter index, field id), or null.</summary>
        public IEnumerable<ValueTypes.ValuePair<int, string>> k0Gr() { return savedFilterColumns; }

        /// <summary>Drops both values of the older layout once they have been applied.</summary>
        public void G0Gt()
        {
            savedColumnConfig = null;
            savedFilterColumns = null;
        }

        // The stored type name is a hidden string whose build C id is not known; the class name stands in.
        public override string TypeName
        {
            get { return nameof(mYz); }
        }
    }
}
