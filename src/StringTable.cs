using System.Globalization;

/// <summary>
/// Stand-in for the obfuscator's string decoder under the name that readable files know it by; it is not
/// the program's logic. The hidden strings are not decoded: each id gives a fixed placeholder made from the
/// id alone.
/// </summary>
public static class StringTable
{
    public static readonly Table Instance = new Table();

    public static readonly Table Default = Instance;

    public static string Get(int id)
    {
        return "s" + id.ToString(CultureInfo.InvariantCulture);
    }

    public static string Lookup(int id)
    {
        return Get(id);
    }

    // The program's named text resources that the same readable files read here: each is the translation of
    // a key made from its own name, so an untranslated resource shows its key.
    public static string Comments_AdditionalInformation => Quaratia.Localization.Localizer.Translate(nameof(Comments_AdditionalInformation));
    public static string Comments_Cancel => Quaratia.Localization.Localizer.Translate(nameof(Comments_Cancel));
    public static string Comments_Email => Quaratia.Localization.Localizer.Translate(nameof(Comments_Email));
    public static string Comments_EmailAddress => Quaratia.Localization.Localizer.Translate(nameof(Comments_EmailAddress));
    public static string Comments_EmailAndAdditionalInformation => Quaratia.Localization.Localizer.Translate(nameof(Comments_EmailAndAdditionalInformation));
    public static string Comments_Error => Quaratia.Localization.Localizer.Translate(nameof(Comments_Error));
    public static string Comments_Feedback => Quaratia.Localization.Localizer.Translate(nameof(Comments_Feedback));
    public static string Comments_FieldMissing => Quaratia.Localization.Localizer.Translate(nameof(Comments_FieldMissing));
    public static string Comments_Ok => Quaratia.Localization.Localizer.Translate(nameof(Comments_Ok));
    public static string Comments_RequiredInfo => Quaratia.Localization.Localizer.Translate(nameof(Comments_RequiredInfo));
    public static string Comments_WhatDoYouThink => Quaratia.Localization.Localizer.Translate(nameof(Comments_WhatDoYouThink));
    public static string Comments_WhatsThis => Quaratia.Localization.Localizer.Translate(nameof(Comments_WhatsThis));
    public static string ErrorSpacer => Quaratia.Localization.Localizer.Translate(nameof(ErrorSpacer));
    public static string Error_NoEmailWarning => Quaratia.Localization.Localizer.Translate(nameof(Error_NoEmailWarning));
    public static string Error_WhatHappened => Quaratia.Localization.Localizer.Translate(nameof(Error_WhatHappened));
    public static string Error_WhatWereYouDoing => Quaratia.Localization.Localizer.Translate(nameof(Error_WhatWereYouDoing));
    public static string NoEmailWarning => Quaratia.Localization.Localizer.Translate(nameof(NoEmailWarning));
    public static string SiteTreeMapRepair => Quaratia.Localization.Localizer.Translate(nameof(SiteTreeMapRepair));

    /// <summary>The same decoder, for callers that reach it through an instance.</summary>
    public sealed class Table
    {
        public string Get(int id)
        {
            return StringTable.Get(id);
        }
    }
}
