namespace Quaratia.DocumentModel.Interaction
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;
    using Quaratia.DocumentModel.Expressions;

    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Must be in the Quaratia.DocumentModel.Interaction namespace")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1649:File name must match first type name", Justification = "Must be in the Quaratia.DocumentModel.Interaction namespace.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1027:TabsMustNotBeUsed", Justification = "Handled automatically by OXY source format.")]
    public abstract class DataSetActionWithRowSelection<T> : Interaction.IxRepeaterAction<T> where T : Interaction.DataSetInfoWithRowSelection
    {
        // The eval form of one "a..b" entry (a guess: the range as typed); it must end with the
        // same two-character separator as a plain entry.
        private const string RowIndexRangeFormat = "{0}..{1}, ";

        /// <summary>
        /// Passes a null dictionary to the base constructor; the cast picks the overload that takes
        /// a dictionary.
        /// </summary>
        protected DataSetActionWithRowSelection(gzw.qzn p)
            : base(p, (Dictionary<string, double>)null)
        {
        }

        protected DataSetActionWithRowSelection(gzw.qzn p, System.Guid id)
            : base(p, id)
        {
        }

        /// <summary>
        /// Gets a data set action's row indices as written by the user.
        /// </summary>
        /// <remarks>
        /// This value is only valid if SelectionType is RowIndex.  The value of this label when SelectionType is not RowIndex should be ignored.
        /// </remarks>
        public string GetRowIndices(CF6.oFZ path)
        {
            return this.PathsInfoMap[path].RowIndicesText;
        }

        /// <summary>
        /// Gets a data set action's row selection mechanism.
        /// </summary>
        public Quaratia.DocumentModel.Interaction.ItemSelectionType GetSelectionType(CF6.oFZ path)
        {
            return this.PathsInfoMap[path].SelectionType;
        }

        /// <summary>
        /// Gets a data set action's row selection rule as entered by the user.
        /// </summary>
        /// <remarks>
        /// This value is only valid if SelectionType is Rule.  The value of this label when SelectionType is not Rule should be ignored.
        /// </remarks>
        public Quaratia.DocumentModel.Expressions.StringLiteral GetRule(CF6.oFZ path)
        {
            return this.PathsInfoMap[path].Rule;
        }

        /// <summary>
        /// Gets the row indices rule for the action.
        /// </summary>        
        public Quaratia.DocumentModel.Expressions.StringLiteral GetRowIndicesRule(CF6.oFZ path)
        {
            return this.PathsInfoMap[path].RowIndicesRule;
        }
    
        /// <summary>
        /// Gets the scope of the action's row selection rule.
        /// </summary>
        public lFX.aFp GetRuleScope(CF6.oFZ path)
        {
            // Rule is null unless the selection type is Rule, so this call requires that selection
            // type.
            return this.PathsInfoMap[path].Rule.Scope;
        }

        /// <summary>
        /// Set the action's row indices.
        /// </summary>
        public void SetRowIndices(CF6.oFZ path, string rowIndicesText)
        {
            this.PathsInfoMap[path].RowIndicesText = rowIndicesText;
            // Keeps the text as typed for display and stores the converted list as the rule to
            // evaluate. Assigning a non-null RowIndicesRule switches the selection type to
            // RowIndex and disposes the previous index rule.
            this.PathsInfoMap[path].RowIndicesRule = new StringLiteral(this.Vmsi(), ConvertRowIndicesTextToEvalString(rowIndicesText), null, DataSet, GetTargetDataSet(path));
        }

        /// <summary>
        /// Gets a data set action's row selection rule in its as written form.
        /// </summary>
        /// <remarks>
        /// This value is only valid if SelectionType is Rule.  The value of this label when SelectionType is not Rule should be ignored.
        /// </remarks>
        public string GetRuleText(CF6.oFZ path)
        {
            return this.PathsInfoMap[path].RuleText;
        }

        /// <summary>
        /// Set the action's row selection mechanism.
        /// </summary>
        public void SetSelectionType(CF6.oFZ path, Quaratia.DocumentModel.Interaction.ItemSelectionType value)
        {
            // Setting the current type again keeps the existing rule or index list instead of
            // replacing it with an empty one.
            if (this.PathsInfoMap[path].SelectionType == value)
            {
                return;
            }

            // Rule and RowIndex are not assigned directly. Assigning a fresh empty literal makes
            // the info's setter switch the type and clear the other rule, so type and rule never
            // disagree.
            if (value == ItemSelectionType.Rule)
            {
                this.PathsInfoMap[path].Rule = new StringLiteral(this.Vmsi(), string.Empty, null/*targetScope*/, DataSet, GetTargetDataSet(path));
            }
            else if (value == ItemSelectionType.RowIndex)
            {
                this.PathsInfoMap[path].RowIndicesRule = new StringLiteral(this.Vmsi(), string.Empty, null/*targetScope*/, DataSet, GetTargetDataSet(path));
            }
            else
            {
                // Any other type clears both Rule and RowIndicesRule through the SelectionType
                // setter.
                this.PathsInfoMap[path].SelectionType = value;
            }
        }

        /// <summary>
        /// Set the action's row selection rule.
        /// </summary>
        public void SetRule(CF6.oFZ path, string ruleText, lFX.aFp targetScope)
        {
            // A non-null rule also forces the selection type to Rule, clearing any index rule.
            this.PathsInfoMap[path].Rule = new Quaratia.DocumentModel.Expressions.StringLiteral(this.Vmsi(), ruleText, targetScope, DataSet, GetTargetDataSet(path));
        }

        /// <summary>
        /// Turns user index text into a bracketed list for the expression engine. Whitespace is
        /// removed, then the text is split on commas. Plain integers are copied, negative ones
        /// included. Ranges must be "a..b" with unsigned digits and b &gt;= a. Entries that are
        /// reversed, overflow int, or are malformed are dropped without an error. For example, "1,
        /// 3..5, x" keeps 1 and the range 3..5, and empty text gives "[]". Null text throws from
        /// Regex.Replace.
        /// </summary>
        private static string ConvertRowIndicesTextToEvalString(string rowIndicesText)
        {
            System.Text.StringBuilder sb;
            string[] values;
            int i;
            string currentValue;

            int count;
            System.Text.RegularExpressions.Match range;
            int rangeStart, rangeEnd;

            sb = new System.Text.StringBuilder("");
            values = System.Text.RegularExpressions.Regex.Replace(rowIndicesText, @"\s", "").Split(new[] { ',' });
            for (i = 0; i < values.Length; i++)
            {
                currentValue = values[i];
                if (int.TryParse(currentValue, out count))
                {
                    // Each entry carries a trailing ", ", and the last one is trimmed after the
                    // loop.
                    sb.Append(string.Format("{0}, ", count));
                }
                else
                {
                    range = System.Text.RegularExpressions.Regex.Match(currentValue, @"^([0-9]+)\.\.([0-9]+)$");
                    if (range.Success)
                    {
                        // TryParse can still fail on digit runs too large for int, so such ranges
                        // are skipped.
                        if (int.TryParse(range.Groups[1].Value, out rangeStart) && int.TryParse(range.Groups[2].Value, out rangeEnd) && rangeEnd >= rangeStart)
                        {
                            sb.Append(string.Format(RowIndexRangeFormat, rangeStart, rangeEnd));
                        }
                    }
                }
            }

            // Removes the final ", " separator. The length guard keeps empty output from getting a
            // negative length. This only works if the range format also ends with a two-character
            // separator.
            if (sb.Length > 2)
            {
                sb.Length = sb.Length - 2;
            }

            return string.Format("[{0}]", sb);
        }
    }

    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Must be in the Quaratia.DocumentModel.Interaction namespace")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1649:File name must match first type name", Justification = "Must be in the Quaratia.DocumentModel.Interaction namespace")]
    public partial class IxUpdateItemsInDataSetAction : Interaction.DataSetActionWithRowSelection<Interaction.UpdateItemsInDataSetInfo>
    {
        public IxUpdateItemsInDataSetAction(gzw.qzn p)
            : base(p)
        {
        }

        public IxUpdateItemsInDataSetAction(gzw.qzn p, System.Guid id)
            : base(p, id)
        {
        }

        public override bool CausesRepeaterRefresh
        {
            get
            {
                // Returning true makes the repeater refresh after the action runs.
                return true; // Updating items changes the facet.
            }
        }

        public override string DefaultInfoText
        {
            get
            {
                return IxConstants.Localize(TypeName);
            }
        }

        protected override IEnumerable<string> SectionNames
        {
            get
            {
                // Produces a single section whose name is the default text with the item-selection
                // suffix appended.
                yield return this.DefaultInfoText + Strings.ItemSelectionSectionName;
            }
        }

        protected override string GetInfoText(KeyValuePair<CF6.oFZ, Interaction.UpdateItemsInDataSetInfo> infoEntry)
        {
            return string.Format(Strings.UpdateItemsInDataSetInfo_LabelTemplate, infoEntry.Value.GetText(), infoEntry.Key.C0Jv());
        }

        public override string TypeName
        {
            get
            {
                return "UpdateItemsInDataSetText";
            }
        }

        protected override Interaction.UpdateItemsInDataSetInfo CreateInfoForPath(CF6.oFZ path)
        {
            return new Interaction.UpdateItemsInDataSetInfo(this.Vmsi());
        }

        public IEnumerable<string> GetUnaddedColumns(CF6.oFZ path)
        {
            return this.PathsInfoMap[path].UnaddedColumns;
        }

        public List<Guid> GetUnaddedColumnIds(CF6.oFZ path)
        {
            return this.PathsInfoMap[path].UnaddedColumnIds;
        }

        public UJo.BJY GetDataSet(CF6.oFZ path)
        {
            // Returns the result of Copy instead of the stored data set, so callers editing the
            // result do not edit the action's data.
            return (UJo.BJY)this.PathsInfoMap[path].UpdateItemsDataSet.Copy(this.Vmsi());
        }

        public void AddColumn(CF6.oFZ path, Objects.Repeater column)
        {
            // ActionChanged is raised only when the info reports that the column was actually added.
            if (this.PathsInfoMap[path].k1LF(column))
            {
                this.OnActionChanged();
            }
        }

        public void UnaddColumn(CF6.oFZ path, Guid column)
        {
            this.PathsInfoMap[path].O1Ls(column);
            this.OnActionChanged();
        }

        public void DeleteColumn(CF6.oFZ path, int index)
        {
            this.PathsInfoMap[path].m1L9(index);
            // Every column or value change raises ActionChanged, as the info's table raises no
            // InfoChanged of its own.
            this.OnActionChanged();
        }

        public void UpdateValue(CF6.oFZ path, int row, int column, NJk.BJN value)
        {
            this.PathsInfoMap[path].m1LH(row, column, value);
            this.OnActionChanged();
        }
    }
}
