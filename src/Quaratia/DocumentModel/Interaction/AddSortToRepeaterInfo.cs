/*
 * Holds the settings of a sort step, stored as an ActionInfo: the column's id and name, the sort
 * type, the order, a toggle flag and a remove-all flag. It turns these settings into display text.
 * GetText and GetInfoText build their strings from Label, which joins the column name, the type
 * name from SortTypeToString and the phrase from OrderDescription. SortTypeToString,
 * StringToSortType and GetSortTypeStringList share the same six static type strings, so a type
 * name that is written out can be read back as the same SortType. The properties only store
 * values, with no checks or side effects.
 */
using Quaratia.Model;
using System;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Interaction
{
    public class AddSortToRepeaterInfo : ActionInfo
    {
        public static readonly Guid TypeGuid;

        /// <summary>
        /// Both constructors hand the document item to ActionInfo, and the second one also hands it
        /// a given Guid.
        /// </summary>
        public AddSortToRepeaterInfo(gzw.qzn documentItem) : base(documentItem)
        {
        }

        public AddSortToRepeaterInfo(gzw.qzn documentItem, Guid guid) : base(documentItem, guid)
        {
        }

        /// <summary>
        /// The path argument is not used. GetInfoText calls this method with no path.
        /// </summary>
        public override string GetText(CF6.oFZ path = null)
        {
            if (Label.Length > 0)
                return Label;
            return Description;
        }

        /// <summary>
        /// The path is ignored; the text is always built from this step's own label.
        /// </summary>
        public override string GetInfoText(string label, CF6.oFZ path)
        {
            // Example: with the label "Step 1", the result is "Step 1: ", then the localized Sort
            // text, then ": ", then the Label text of column name, type name and order phrase.
            return label + ": " + Loc.Interactions.Sort + ": " + GetText();
        }

        public override string TypeName => "";

        #region Properties

        private string _legacyLabel;
        private Guid _colId;
        private string _colName;
        private bool _ascending;
        private bool _toggle;
        private SortType _type;
        private bool _removeAllSorts;

        public string LegacyLabel { get => _legacyLabel; private set => _legacyLabel = value; }

        /// <summary>
        /// Label always contains the two ": " separators, so its length is never zero and
        /// GetText never falls through to Description.
        /// </summary>
        public string Label { get => ColName + ": " + SortTypeToString(Type) + ": " + OrderDescription; }

        /// <summary>
        /// ColId decides whether Description is empty. Guid.Empty counts as no column chosen.
        /// </summary>
        public Guid ColId
        {
            get => _colId;
            set
            {
                _colId = value;
            }
        }

        public string ColName
        {
            get => _colName;
            set
            {
                _colName = value;
            }
        }

        public bool Ascending
        {
            get => _ascending;
            set
            {
                _ascending = value;
            }
        }

        public bool Toggle
        {
            get => _toggle;
            set
            {
                _toggle = value;
            }
        }

        public SortType Type
        {
            get => _type;
            set
            {
                _type = value;
            }
        }

        public bool RemoveAllSorts
        {
            get => _removeAllSorts;
            set
            {
                _removeAllSorts = value;
            }
        }

        /// <summary>
        /// With no column chosen the description is empty, so GetText returns an empty string
        /// unless Label is non-empty.
        /// </summary>
        private string Description => _colId == Guid.Empty ? "" : string.Format(Loc.Interactions.SortByDescription, _colName, SortTypeToString(Type), OrderDescription);

        /// <summary>
        /// The format gets two values. The first is the toggle word, or an empty string when Toggle
        /// is false. The second is one of four order phrases, picked by Ascending and Toggle
        /// together. Example: Ascending true and Toggle true give SortToggle with
        /// SortOrderAscendingAndDescending. Ascending false and Toggle false give an empty toggle
        /// slot with SortOrderDescending.
        /// </summary>
        private string OrderDescription => string.Format(Loc.Interactions.SortOrderDescription, Toggle ? Loc.Interactions.SortToggle : "", Ascending ? Toggle ? Loc.Interactions.SortOrderAscendingAndDescending : Loc.Interactions.SortOrderAscending : Toggle ? Loc.Interactions.SortOrderDescendingAndAscending : Loc.Interactions.SortOrderDescending);
        #endregion

        #region Serialization

        /// <summary>
        /// Inverse of StringToSortType: the two must map the same six pairs, and any other value gives
        /// an empty name, so Invalid does not round-trip back to itself.
        /// </summary>
        public static string SortTypeToString(SortType st)
        {
            // StringCaseSensitive maps to the field named SortTypeLocaleString. The same pairing
            // must hold in StringToSortType.
            switch (st)
            {
                case SortType.String:
                    return SortTypeString;
                case SortType.Int:
                    return SortTypeInt;
                case SortType.Date1:
                    return SortTypeDate1;
                case SortType.Date2:
                    return SortTypeDate2;
                case SortType.StringCaseSensitive:
                    return SortTypeLocaleString;
                case SortType.AlphaNumeric:
                    return SortTypeAlphaNumeric;
                default:
                    return "";
            }
        }

        // Common sort type strings for serialization / deserialization.
        private static readonly string SortTypeString;
        private static readonly string SortTypeInt;
        private static readonly string SortTypeDate1;
        private static readonly string SortTypeDate2;
        private static readonly string SortTypeLocaleString;
        private static readonly string SortTypeAlphaNumeric;

        public static SortType StringToSortType(object str)
        {
            // The argument is cast to string, so a non-string value throws InvalidCastException. A
            // string is compared with ordinal, case-sensitive equality against the six names in
            // turn. The first match wins, and a string that matches none gives SortType.Invalid.
            return (string)str == SortTypeString ? SortType.String : (string)str == SortTypeInt ? SortType.Int : (string)str == SortTypeDate1 ? SortType.Date1 : (string)str == SortTypeDate2 ? SortType.Date2 : (string)str == SortTypeLocaleString ? SortType.StringCaseSensitive : (string)str == SortTypeAlphaNumeric ? SortType.AlphaNumeric : SortType.Invalid;
        }

        /// <summary>
        /// The sort type strings.
        /// </summary>
        public static IEnumerable<string> GetSortTypeStringList()
        {
            // This is an iterator, so the static fields are read again on each enumeration. The
            // order matches the cases in SortTypeToString.
            yield return SortTypeString;
            yield return SortTypeInt;
            yield return SortTypeDate1;
            yield return SortTypeDate2;
            yield return SortTypeLocaleString;
            yield return SortTypeAlphaNumeric;
        }
        #endregion
    }
}
