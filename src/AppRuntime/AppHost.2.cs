using System;

namespace AppRuntime
{
    public abstract partial class AppHost
    {
        /// <summary>
        /// Seeds the generator behind temporary folder names from the clock ticks truncated to
        /// int; the counter starts at 1 and varies the names further within one run. The titles
        /// are looked up once here through the translation table (the readable twin AxApp uses
        /// the same keys), so later culture changes do not affect them.
        /// </summary>
        static AppHost()
        {
            random = new Random((int)DateTime.Now.Ticks);
            directoryCounter = 1;
            GlobalFlag = false;
            DefaultCaption = hVv.VV2.DT1g("STR_PRODUCT_NAME");
            QuestionTitle = hVv.VV2.DT1g("STR_CONFIRM_TITLE");
            SaveChangesTitle = hVv.VV2.DT1g("STR_SAVE_CHANGES_TITLE");
            MissingResourceTitle = hVv.VV2.DT1g("STR_CONTINUE_TITLE");
            MissingResourceMessage = hVv.VV2.DT1g("STR_CONTINUE_PROMPT");
            WarningTitle = hVv.VV2.DT1g("STR_NOTICE_TITLE");
            InformationTitle = hVv.VV2.DT1g("STR_MESSAGE_TITLE");
        }

        /// <summary>
        /// The product name that callers pass as the title of their own question boxes (the
        /// name build C's callers use for DefaultCaption).
        /// </summary>
        public static string pv1h
        {
            get { return DefaultCaption; }
        }

        /// <summary>
        /// Whether the program runs on a Mac (the name build C's callers use for IsMac).
        /// </summary>
        public static bool Tv3o()
        {
            return IsMac;
        }

        /// <summary>
        /// Whether the program runs on Windows (the name build C's callers use for IsWindows).
        /// </summary>
        public static bool dv3d()
        {
            return IsWindows;
        }
    }
}
