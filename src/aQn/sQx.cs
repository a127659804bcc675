/*
 * Opens a dialog for a User target and returns its result. kGwi returns None at once when the
 * debug check is true; otherwise it loads a coO options object, builds a dialog through
 * CreateDialog and shows it with J7Nn. If that dialog is a DQA whose BGMC() is true, a kQS dialog
 * is built through the stretch path and shown, and its result is returned instead.
 */
using Quaratia.Platform;
using doC;
using FHt;
using User = Quaratia.User;
using GQk;
using KQg;
using Lv5;
using xeq;
using hEL = mEc.hEL;

namespace aQn
{
    public abstract class sQx
    {
        /// <summary>
        /// Checks run in this order: stretch always gives kQS; otherwise DQA only when GetLoginType() is 0;
        /// else yvF. Target must be an User.
        /// </summary>
        static hEL CreateDialog(object target, bool stratchToContents, bool detailed, bool showIconInTitle, object options)
        {
            if (stratchToContents)
                return new kQS((User)target, showIconInTitle);

            if (((User)target).GetLoginType() == 0)
            {
                return new DQA((User)target, detailed, showIconInTitle, (coO)options);
            }

            return new yvF((User)target);
        }

        public static AxDialogResult kGwi(object target, bool stratchToContents = false, bool detailed = false,
            bool advancedViewShown = false)
        {
            if (OXk.DebugSettings.I2kc())
                return AxDialogResult.None;
            var optionLibrary = FHt.jHD.Q2eO<coO>(peu.AYg().Clients);
            // advancedViewShown is passed on as showIconInTitle.
            var baseDialog = CreateDialog(target, stratchToContents, detailed, advancedViewShown, optionLibrary);
            var dialogResult = baseDialog.J7Nn();
            if (baseDialog is DQA dqa && dqa.BGMC())
                return CreateDialog(target, true, detailed, advancedViewShown, optionLibrary).J7Nn();
            return dialogResult;
        }


        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static sQx GetInstance()
        {
            return instance;
        }

        private static sQx instance;
    }
}
