using Quaratia.Constants;
using Quaratia.Localization;

namespace DfF
{
    /// <summary>
    /// Build B's name for the program's translation lookup; the table and its loading live in
    /// <see cref="Localizer"/>.
    /// </summary>
    public static class nf1
    {
        public static string b2JF
        {
            get { return Localizer.LanguageName; }
        }

        public static string i2JE(string key)
        {
            return Localizer.Translate(key);
        }

        public static string K2JI(string key, params object[] args)
        {
            return Localizer.Format(key, args);
        }

        public static AxKeys N2Je(AxKeys key)
        {
            return Localizer.MapKey(key);
        }

        public static bool j2J1()
        {
            return Localizer.IsOptionEnabled;
        }

        public static void H2Jc()
        {
            Localizer.Reset();
        }

        public static void b2JO()
        {
            Localizer.LoadTranslations();
        }
    }
}
