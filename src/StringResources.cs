/// <summary>
/// Stand-in for the obfuscator's string decoder under the name that readable files know it by; it is not
/// the program's logic. The hidden strings are not decoded: each id gives a fixed placeholder made from the
/// id alone.
/// </summary>
public static class StringResources
{
    public static string Get(int id)
    {
        return StringTable.Get(id);
    }

    // The program's named text resources that the same readable files read here: each is the translation of
    // a key made from its own name, so an untranslated resource shows its key.
    public static string PrebuildRendererDiagramView_SetEditOnRepeaterShowChild => Quaratia.Localization.Localizer.Translate(nameof(PrebuildRendererDiagramView_SetEditOnRepeaterShowChild));
    public static string PrebuildRendererDiagramView_TypeName => Quaratia.Localization.Localizer.Translate(nameof(PrebuildRendererDiagramView_TypeName));
    public static string IxEventTypeOptionSelfDisplayed => Quaratia.Localization.Localizer.Translate(nameof(IxEventTypeOptionSelfDisplayed));
    public static string IxEventTypeOptionPropagated => Quaratia.Localization.Localizer.Translate(nameof(IxEventTypeOptionPropagated));
    public static string IxEventTypeOptionOnDisplayed => Quaratia.Localization.Localizer.Translate(nameof(IxEventTypeOptionOnDisplayed));

    /// <summary>The same decoder under its nested name.</summary>
    public static class Strings
    {
        public static string Get(int id)
        {
            return StringTable.Get(id);
        }
    }

    public static class Inspector
    {
        public static class General
        {
            public static string SelectItem => Quaratia.Localization.Localizer.Translate("Inspector.General.SelectItem");
            public static string UseDefault => Quaratia.Localization.Localizer.Translate("Inspector.General.UseDefault");
        }
        public static class Interactions
        {
            public static string BasicActionHeader => Quaratia.Localization.Localizer.Translate("Inspector.Interactions.BasicActionHeader");
        }
        public static class MasterProperty
        {
            public static string DefaultInteractions => Quaratia.Localization.Localizer.Translate("Inspector.MasterProperty.DefaultInteractions");
        }
        public static class Sitemap
        {
            public static string ChangeSetPageType => Quaratia.Localization.Localizer.Translate("Inspector.Sitemap.ChangeSetPageType");
            public static string PageTypeSection => Quaratia.Localization.Localizer.Translate("Inspector.Sitemap.PageTypeSection");
            public static string SetPageType => Quaratia.Localization.Localizer.Translate("Inspector.Sitemap.SetPageType");
        }
    }
}
