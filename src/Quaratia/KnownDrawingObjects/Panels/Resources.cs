using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.KnownDrawingObjects.Panels
{
    /// <summary>
    /// The property panels' named texts. Their texts are not in the tree: each is the translation
    /// lookup of a key made from its own name, so an untranslated text shows its key.
    /// </summary>
    public static class Resources
    {
        public static string ErrorTitle => Localizer.Translate(nameof(ErrorTitle));
        public static string PropertiesRepeaterInsertEmptyRow => Localizer.Translate(nameof(PropertiesRepeaterInsertEmptyRow));
        public static string PropertiesWindowRepeatColumnSeparatorTitle => Localizer.Translate(nameof(PropertiesWindowRepeatColumnSeparatorTitle));
        public static string PropertiesWindowRepeatItemSeparatorTitle => Localizer.Translate(nameof(PropertiesWindowRepeatItemSeparatorTitle));
        public static string PropertiesWindowRepeatMoveItemDown => Localizer.Translate(nameof(PropertiesWindowRepeatMoveItemDown));
        public static string PropertiesWindowRepeatMoveItemUp => Localizer.Translate(nameof(PropertiesWindowRepeatMoveItemUp));
        public static string PropertiesWindowRepeatSeparatorTooltip => Localizer.Translate(nameof(PropertiesWindowRepeatSeparatorTooltip));
        public static string PropertiesWindowRepeaterDeleteItem => Localizer.Translate(nameof(PropertiesWindowRepeaterDeleteItem));
        public static string PropertiesWindowRepeaterDuplicateItem => Localizer.Translate(nameof(PropertiesWindowRepeaterDuplicateItem));
        public static string PropertiesWindowRepeaterMasterItemDescription => Localizer.Translate(nameof(PropertiesWindowRepeaterMasterItemDescription));
        public static string PropertiesWindowRepeaterMoveItemTail => Localizer.Translate(nameof(PropertiesWindowRepeaterMoveItemTail));
        public static string PropertiesWindowRepeaterMoveItemTop => Localizer.Translate(nameof(PropertiesWindowRepeaterMoveItemTop));
        public static string PropertiesWindowRepeaterStyleGroupHelp => Localizer.Translate(nameof(PropertiesWindowRepeaterStyleGroupHelp));
        public static string PropertiesWindowRepeaterStyleGroupTitle => Localizer.Translate(nameof(PropertiesWindowRepeaterStyleGroupTitle));
        public static string PropertiesWindowRepeaterSubItemDescription => Localizer.Translate(nameof(PropertiesWindowRepeaterSubItemDescription));
        public static string PropertiesWindowRepeaterSubItemNameAlertEmpty => Localizer.Translate(nameof(PropertiesWindowRepeaterSubItemNameAlertEmpty));
        public static string PropertiesWindowRepeaterSubItemNameAlertSameName => Localizer.Translate(nameof(PropertiesWindowRepeaterSubItemNameAlertSameName));
        public static string PropertiesWindowRepeaterSubItemNameAlertUsedLabel => Localizer.Translate(nameof(PropertiesWindowRepeaterSubItemNameAlertUsedLabel));
        public static string PropertiesWindowRepeaterUniqueSubItemNameMessage => Localizer.Translate(nameof(PropertiesWindowRepeaterUniqueSubItemNameMessage));
        public static string RepeaterTitleTooltip => Localizer.Translate(nameof(RepeaterTitleTooltip));
    }
}
