/*
 * An interaction condition that holds one string value and turns it into localized editor and
 * description text. A null or empty value is shown as a localized placeholder rather than as blank
 * text.
 */
using System;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxOnLoadVariableCondition : IxCondition
    {
        string stringValue;

        public IxOnLoadVariableCondition(gzw.qzn parentModel) : base(parentModel)
        {
        }

        public IxOnLoadVariableCondition(gzw.qzn parentModel, Guid id) : base(parentModel, id)
        {
        }

        public string StringValue
        {
            get { return stringValue ?? ""; }
            set
            {
                // Stores the value without calling OnModelChanged, unlike the StringValueText
                // setter below.
                stringValue = value;
            }
        }

        public string StringValueText
        {
            // Null and empty both produce the placeholder here, while the stored field keeps
            // whatever was assigned.
            get { return String.IsNullOrEmpty(stringValue) ? UILocalization.Localization(UILocalization.IxOnLoadVAriableCondition_EmptyString) : stringValue; }
            set
            {
                stringValue = value;
                OnModelChanged();
            }
        }

        public override string EditorText
        {
            get { return UILocalization.ConditionalRuleText(UILocalization.IxCondition_OnLoadVariableCondition, UILocalization.IxCondition_OnLoadVariable); }
        }

        public override string Description
        {
            // Uses StringValueText, so an unset value reads as the placeholder inside the rule
            // text.
            get { return UILocalization.ConditionalRuleText(UILocalization.IxCondition_OnLoadVariableCondition, StringValueText); }
        }

        public override string TypeName
        {
            get { return "OnLoadVariableCondition"; }
        }
    }
}
