/// <summary>
/// The program's named text resources that readable files read as Loc.&lt;group&gt;.&lt;name&gt;: each is the
/// translation of a key made from its own group and name, so an untranslated resource shows its key.
/// </summary>
public static class Loc
{
    public static class Interactions
    {
        public static string Sort => Quaratia.Localization.Localizer.Translate("Interactions.Sort");
        public static string SortByDescription => Quaratia.Localization.Localizer.Translate("Interactions.SortByDescription");
        public static string SortOrderDescription => Quaratia.Localization.Localizer.Translate("Interactions.SortOrderDescription");
        public static string SortToggle => Quaratia.Localization.Localizer.Translate("Interactions.SortToggle");
        public static string SortOrderAscending => Quaratia.Localization.Localizer.Translate("Interactions.SortOrderAscending");
        public static string SortOrderDescending => Quaratia.Localization.Localizer.Translate("Interactions.SortOrderDescending");
        public static string SortOrderAscendingAndDescending => Quaratia.Localization.Localizer.Translate("Interactions.SortOrderAscendingAndDescending");
        public static string SortOrderDescendingAndAscending => Quaratia.Localization.Localizer.Translate("Interactions.SortOrderDescendingAndAscending");
    }
}
