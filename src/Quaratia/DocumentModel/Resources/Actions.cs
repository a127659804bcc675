using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Resources
{
    /// <summary>
    /// The named texts of the interaction actions. Their texts are not in the tree: each is the
    /// translation lookup of a key made from its own path, so an untranslated text shows its key.
    /// </summary>
    public static class Actions
    {
        public static class IxSetItemsPerRepeaterPageAction
        {
            public static string DefaultInfoText => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.DefaultInfoText");
            public static string ItemsPerPageDefaultValue => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageDefaultValue");
            public static string ItemsPerPageNoLimitWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageNoLimitWording");
            public static string ItemsPerPageWordWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageWordWording");
            public static string NoLimitWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.NoLimitWording");
            public static string ZeroItemsPerPageWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ZeroItemsPerPageWording");
        }

        public static class IxSetOpacityAction
        {
            public static string DefaultInfoText => Localizer.Translate("Actions.IxSetOpacityAction.DefaultInfoText");
            public static string KeywordFormat => Localizer.Translate("Actions.IxSetOpacityAction.KeywordFormat");
            public static string Opacity => Localizer.Translate("Actions.IxSetOpacityAction.Opacity");
        }
    }
}
