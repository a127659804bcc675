using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The interaction model's named texts: case and condition names and empty-case descriptions. Their
    /// texts are not in the tree: each is the translation lookup of a key made from its own path, so an
    /// untranslated text shows its key.
    /// </summary>
    public static class WidgetModelStrings
    {
        public static string IxCase => Localizer.Translate("WidgetModelStrings.IxCase");
        public static string IxCondition => Localizer.Translate("WidgetModelStrings.IxCondition");
        public static string CloseCurrentDiagram => Localizer.Translate("WidgetModelStrings.CloseCurrentDiagram");
        public static string OnLoadVariableCondition => Localizer.Translate("WidgetModelStrings.OnLoadVariableCondition");
        public static string OnChangeValueCondition => Localizer.Translate("WidgetModelStrings.OnChangeValueCondition");
        public static string EmptyCaseDescriptionFirst => Localizer.Translate("WidgetModelStrings.EmptyCaseDescriptionFirst");
        public static string EmptyCaseDescriptionDefault => Localizer.Translate("WidgetModelStrings.EmptyCaseDescriptionDefault");
        public static string EmptyCaseDescriptionElse => Localizer.Translate("WidgetModelStrings.EmptyCaseDescriptionElse");
        public static string EmptyCase => Localizer.Translate("WidgetModelStrings.EmptyCase");
    }
}
