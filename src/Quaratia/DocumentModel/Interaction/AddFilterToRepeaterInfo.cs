/*
 * Holds the settings of an interaction action that adds a filter to a repeater: a condition
 * expression or a string literal filter, a target column, how filters combine, and whether other
 * filters are removed first. The one-argument constructor calls Initialize to seed a ready-to-use
 * state, while the id-taking constructor leaves every field at its C# default. Label picks the
 * condition text, the literal text or a translated "Remove Filters", and GetText and GetInfoText
 * both build on it. RegisterRepeaterScope passes the repeater scopes down to whichever of the
 * filter and condition exist.
 */
using System;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Information about a repeater or dataset filter that is added when an interaction occurs.
    /// </summary>
    public partial class AddFilterToRepeaterInfo : ActionInfo
    {
        /// <summary>
        /// Id of the formatting element when this type of action info is added.
        /// </summary>
        public static readonly Guid AddedFilterId = new Guid("912a8455-ec08-4f7a-a96e-e30e1bf713a4");

        private bool _removeOtherFilters;

        private string _legacyLabel;

        private StringLiteral _filter;

        private bool _useCondition;

        private Expr _condition;

        private FilterComboType _filterComboType;

        private string _columnName;

        private Guid _columnId;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionInfoSpecific">ActionInfos.</param>
        public AddFilterToRepeaterInfo(gzw.qzn actionInfoSpecific)
            : base(actionInfoSpecific)
        {
            // Only this constructor seeds defaults; with the id-taking constructor, Filter,
            // Condition and ColumnName start null and both booleans false unless assigned
            // afterwards.
            Initialize();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionInfoSpecific">ActionInfos.</param>
        /// <param name="id">Id of the AddFilterInfo.</param>
        public AddFilterToRepeaterInfo(gzw.qzn actionInfoSpecific, Guid id)
            : base(actionInfoSpecific, id)
        {
        }

        public override void RegisterRepeaterScope(UJo.BJY parentContextPlugin, UJo.BJY newParentContext)
        {
            // Both null checks matter for instances built by the id-taking constructor, where
            // neither the filter nor the condition is seeded.
            if (Filter != null)
            {
                // The literal gets both scopes as properties, while the condition receives them
                // through a method call below.
                Filter.RepeaterScope = parentContextPlugin;
                Filter.TargetRepeaterScope = newParentContext;
            }

            if (Condition != null)
            {
                Condition.SetRepeaterScope(parentContextPlugin, newParentContext);
            }
        }

        public override string TypeName => "AddFilterToRepeaterInfo";

        private void Initialize()
        {
            RemoveOtherFilters = true;
            // Filter starts as an empty literal, so FilterText is an empty string and, when
            // UseCondition is false, Label falls back to the translated "Remove Filters".
            Filter = new StringLiteral(Vmsi(), "", null, null, null);
            ColumnId = Guid.Empty;
            ColumnName = string.Empty;
            FilterComboType = FilterComboType.Any;
            // With UseCondition true and Condition still null, ConditionText and therefore Label
            // start out as empty strings.
            UseCondition = true;
        }

        /// <summary>
        /// Gets or sets whether any local filters should be removed before applying this filter.
        /// </summary>
        public bool RemoveOtherFilters
        {
            get
            {
                return _removeOtherFilters;
            }
            set
            {
                _removeOtherFilters = value;
            }
        }

        public override string GetText(CF6.oFZ path = null) => Label;
        
        /// <summary>
        /// The info text is the header, a colon, the translated word "Add" and the label; a header
        /// "Click" and label "Price" give "Click: " plus the translated "Add" plus " Price".
        /// </summary>
        public override string GetInfoText(string header, CF6.oFZ path) => header + ": " + Localizer.Translate("Add") + " " + GetText(null);

        /// <summary>
        /// Legacy label dating back to when conditions did not exist.
        /// </summary>
        public string LegacyLabel
        {
            get { return _legacyLabel; }
            set
            {
                _legacyLabel = value;
            }
        }

        public string Label
        {
            get
            {
                // The condition wins whenever UseCondition is set, even if its text is empty; the
                // literal is consulted only when UseCondition is false.
                if (UseCondition)
                {
                    return ConditionText;
                }

                if (FilterText.Length > 0)
                {
                    return FilterText;
                }

                return Localizer.Translate("Remove Filters");
            }
        }

        /// <summary>
        /// Gets or sets an expression that will be evaluated and applied as a filter on the repeater.
        /// </summary>
        public StringLiteral Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }
        
        /// <summary>
        /// A null Filter or a null literal value both yield an empty string, so the Length check in
        /// Label never sees null.
        /// </summary>
        public string FilterText => _filter?.LiteralTextValue ?? string.Empty;

        public string ConditionText
        {
            get
            {
                Expr conditionExpr = Condition;
                string condition = conditionExpr == null ? null : ExprFunctions.ToDisplayString(conditionExpr, false, false, false);
                if (condition != null)
                {
                    // Every occurrence of "[[ item." plus the column name plus a space is replaced
                    // by the bare column name, dropping that trailing space as well; with
                    // ColumnName "Price", "[[ item.Price " becomes "Price". An empty ColumnName
                    // leaves the prefix as "[[ item. " and removes it entirely.
                    var prefix = $"[[ item.{ColumnName} ";
                    condition = condition.Replace(prefix, ColumnName);
                    // Only trailing whitespace is trimmed; leading text is left as the display
                    // string produced it.
                    condition = condition.TrimEnd();
                }
                else
                {
                    condition = string.Empty;
                }

                return condition;
            }
        }

        public string FilterComboTypeText
        {
            get
            {
                switch (FilterComboType)
                {
                    case FilterComboType.Any:
                        return Localizer.Translate("OR");
                    case FilterComboType.All:
                        return Localizer.Translate("AND");
                    case FilterComboType.Smart:
                        return Localizer.Translate("SMART");
                    default:
                        // Any value outside the three named cases, such as an integer cast to the
                        // enum, throws an ArgumentException with no message.
                        throw new ArgumentException();
                }
            }
        }


        public bool UseCondition
        {
            get
            {
                return _useCondition;
            }
            set
            {
                _useCondition = value;
            }
        }

        public Expr Condition
        {
            get
            {
                return _condition;
            }
            set
            {
                _condition = value;
            }
        }

        public FilterComboType FilterComboType
        {
            get
            {
                return _filterComboType;
            }
            set
            {
                _filterComboType = value;
            }
        }

        /// <summary>
        /// Logical names of the column to filter on for this filter item.
        /// </summary>
        public string ColumnName
        {
            get
            {
                return _columnName;
            }
            set
            {
                _columnName = value;
            }
        }

        /// <summary>
        /// Id of the column to filter on for this filter item.
        /// </summary>
        public Guid ColumnId
        {
            get
            {
                return _columnId;
            }
            set
            {
                _columnId = value;
            }
        }
    }
}
