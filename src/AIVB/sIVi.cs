using Quaratia.Constants;
using Quaratia.Localization;

namespace AIVB
{
    /// <summary>
    /// Build A's name for the program's translation lookup; the table and its loading live in
    /// <see cref="Localizer"/>.
    /// </summary>
    public static class sIVi
    {
        public static string IIVW
        {
            get { return Localizer.LanguageName; }
        }

        public static string UIVh(string key)
        {
            return Localizer.Translate(key);
        }

        public static string CIVm(string key, params object[] args)
        {
            return Localizer.Format(key, args);
        }

        public static AxKeys PIVo(AxKeys key)
        {
            return Localizer.MapKey(key);
        }
    }
}
