using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The interaction editor's text keys and the lookups that turn them into rule text. The texts are not
    /// in the tree: each key is its own name, so an untranslated text shows its key.
    /// </summary>
    public static class UILocalization
    {
        public const string IxOtherAction_EmptyString = nameof(IxOtherAction_EmptyString);
        public const string IxAction_OtherAction = nameof(IxAction_OtherAction);
        public const string IxOnLoadVAriableCondition_EmptyString = nameof(IxOnLoadVAriableCondition_EmptyString);
        public const string IxCondition_OnLoadVariableCondition = nameof(IxCondition_OnLoadVariableCondition);
        public const string IxCondition_OnLoadVariable = nameof(IxCondition_OnLoadVariable);

        public static string Localization(string key)
        {
            return Localizer.Translate(key);
        }

        /// <summary>The translated action text with the action's own text put in its placeholder.</summary>
        public static string ActionRuleText(string action, string text)
        {
            return Localizer.Format(action, text);
        }

        /// <summary>The translated condition text with the tested value put in its placeholder.</summary>
        public static string ConditionalRuleText(string condition, string text)
        {
            return Localizer.Format(condition, text);
        }
    }
}
