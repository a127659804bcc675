/*
 * Holds one path's row selection for a data set action: a selection type, plus either a rule
 * literal or the row indices text with its compiled literal. The setters keep these in step.
 * Changing SelectionType nulls whichever literal no longer matches, and assigning a non-null Rule
 * or RowIndicesRule switches SelectionType to match, which in turn clears the other literal. Every
 * change except to RowIndicesText raises InfoChanged, so one assignment can raise it more than
 * once through these chained setters.
 */
namespace Quaratia.DocumentModel.Interaction
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using Quaratia.DocumentModel.Expressions;

    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Must be in the Quaratia.DocumentModel.Interaction namespace")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1649:File name must match first type name", Justification = "Must be in the Quaratia.DocumentModel.Interaction namespace")]
    public abstract class DataSetInfoWithRowSelection : Interaction.ActionInfo
    {
        private ItemSelectionType selectionType;

        private Quaratia.DocumentModel.Expressions.StringLiteral rule;

        private string rowIndicesText;

        private Quaratia.DocumentModel.Expressions.StringLiteral rowIndicesRule;

        protected DataSetInfoWithRowSelection(gzw.qzn parentModel)
            : base(parentModel)
        {
        }

        protected DataSetInfoWithRowSelection(gzw.qzn parentModel, System.Guid id)
            : base(parentModel, id)
        {
        }

        /// <summary>
        /// Builds the label from the current selection type, and a type not listed yields an empty
        /// string. The Rule and RowIndex cases read RuleText and RowIndicesText, so the matching
        /// literal or text must be set for that type.
        /// </summary>
        public override string GetText(CF6.oFZ path = null)
        {
            switch (this.SelectionType)
            {
                case ItemSelectionType.This:
                    return Quaratia.Localization.Localizer.Translate("SelectItemsInDataSet_InfoLabel_This");

                case ItemSelectionType.Rule:
                    return Quaratia.Localization.Localizer.Translate("SelectItemsInDataSet_InfoLabel_Expression" + this.RuleText + ")");

                case ItemSelectionType.Marked:
                    return Quaratia.Localization.Localizer.Translate("SelectItemsInDataSet_InfoLabel_Marked");

                case ItemSelectionType.RowIndex:
                    return Quaratia.Localization.Localizer.Translate("SelectItemsInDataSet_InfoLabel_Index" + this.RowIndicesText + ")");

                case ItemSelectionType.All:
                    return Quaratia.Localization.Localizer.Translate("SelectItemsInDataSet_InfoLabel_All");

                default:
                    return string.Empty;
            }
        }

        public override string GetInfoText(string label, CF6.oFZ path)
        {
            // The path is not passed on, so the text always comes from this info's own selection.
            return label + ": " + this.GetText();
        }

        public override void RegisterRepeaterScope(UJo.BJY oldScope, UJo.BJY newTargetScope)
        {
            // With no previous scope, a This selection gets an empty rule aimed at the new scope.
            // Because the Rule setter switches SelectionType to Rule for any non-null value, the
            // selection type changes too.
            if (this.SelectionType == ItemSelectionType.This && oldScope == null)
            {
                this.Rule = new Quaratia.DocumentModel.Expressions.StringLiteral(this.Vmsi(), string.Empty, null, null, newTargetScope);
            }
            else if (this.SelectionType == ItemSelectionType.Rule)
            {
                // Rule and RowIndex literals keep their text and only have their repeater scopes
                // moved.
                this.Rule.RepeaterScope = oldScope;
                this.Rule.TargetRepeaterScope = newTargetScope;
            }
            else if (this.SelectionType == ItemSelectionType.RowIndex)
            {
                this.RowIndicesRule.RepeaterScope = oldScope;
                this.RowIndicesRule.TargetRepeaterScope = newTargetScope;
            }
        }

        public ItemSelectionType SelectionType
        {
            get
            {
                return this.selectionType;
            }

            set
            {
                // The early return keeps an unchanged assignment from clearing literals or raising
                // InfoChanged.
                if (this.SelectionType == value)
                {
                    return;
                }

                this.selectionType = value;

                // Going through the Rule and RowIndicesRule setters means each cleared literal
                // raises its own InfoChanged, and the row indices literal is disposed.
                if (this.SelectionType != ItemSelectionType.Rule)
                {
                    this.Rule = null;
                }

                if (this.SelectionType != ItemSelectionType.RowIndex)
                {
                    this.RowIndicesRule = null;
                }

                this.RaiseInfoChanged();
            }
        }

        public StringLiteral Rule
        {
            get
            {
                return this.rule;
            }

            set
            {
                if (this.Rule == value)
                {
                    return;
                }

                this.rule = value;

                // A non-null rule forces the Rule selection type, which clears RowIndicesRule.
                // Assigning null leaves the type as it was.
                if (this.Rule != null)
                {
                    this.SelectionType = ItemSelectionType.Rule;
                }

                this.RaiseInfoChanged();
            }
        }

        public string RuleText
        {
            get
            {
                // Reading this while Rule is null throws, and the SelectionType setter sets Rule
                // to null for every type other than Rule.
                return this.Rule.LiteralTextValue;
            }
        }

        public string RowIndicesText
        {
            get
            {
                return this.rowIndicesText;
            }

            set
            {
                // Stored with no check and no event. SetRowIndices pairs it with a fresh
                // RowIndicesRule, and that assignment does raise InfoChanged.
                this.rowIndicesText = value;
            }
        }

        public StringLiteral RowIndicesRule
        {
            get
            {
                return this.rowIndicesRule;
            }

            set
            {
                if (this.RowIndicesRule == value)
                {
                    return;
                }

                // The replaced literal is disposed before the new one is stored, so a caller must
                // not keep using the old literal after assigning a new one.
                StringLiteral rulet = this.rowIndicesRule;
                if (null != rulet)
                {
                    rulet.Dispose();
                }

                this.rowIndicesRule = value;

                if (null != this.rowIndicesRule)
                {
                    this.SelectionType = ItemSelectionType.RowIndex;
                }

                this.RaiseInfoChanged();
            }
        }
    }
}
