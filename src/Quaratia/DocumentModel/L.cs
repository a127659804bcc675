using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel
{
    /// <summary>
    /// The localized texts the readable model reads through L. Their texts are not in the tree:
    /// each is the translation lookup of a key made from its own path, so an untranslated text
    /// shows its key.
    /// </summary>
    public static class L
    {
        public static class Common
        {
            public static class InputTypeItemLocalizedTexts
            {
                public static string InputText => Localizer.Translate("Common.InputTypeItemLocalizedTexts.InputText");
                public static string Password => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Password");
                public static string Email => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Email");
                public static string Number => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Number");
                public static string Phone => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Phone");
                public static string Url => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Url");
                public static string Search => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Search");
                public static string File => Localizer.Translate("Common.InputTypeItemLocalizedTexts.File");
                public static string Date => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Date");
                public static string Month => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Month");
                public static string Time => Localizer.Translate("Common.InputTypeItemLocalizedTexts.Time");
            }
        }
    }
}
