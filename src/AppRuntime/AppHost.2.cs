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
    }
}
