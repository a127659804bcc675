using Quaratia.Constants;
using Quaratia.Localization;

namespace hVv
{
    /// <summary>
    /// Build C's name for the program's translation lookup; the table and its loading live in
    /// <see cref="Localizer"/>.
    /// </summary>
    public static class VV2
    {
        public static string iT1E
        {
            get { return Localizer.LanguageName; }
        }

        public static string DT1g(string text)
        {
            return Localizer.Translate(text);
        }

        public static string IT1i(string text, params object[] args)
        {
            return Localizer.TranslateFormat(text, args);
        }

        public static AxKeys RT1P(AxKeys key)
        {
            return Localizer.MapKey(key);
        }
    }
}
