using System.Collections.Generic;

namespace Gei
{
    public static partial class deX
    {
        private static readonly List<QbG.Wbq> toolboxLayouts = new List<QbG.Wbq>();

        /// <summary>
        /// Whether the account is logged in. When it is not, it logs in once, and when that fails
        /// too the login dialog is shown; the answer is the state after that.
        /// </summary>
        public static bool yYB(object a)
        {
            Quaratia.User user = (Quaratia.User)a;
            if (user.IsLoggedIn())
            {
                return true;
            }
            user.RefreshUserDetails();
            if (!user.IsLoggedIn())
            {
                aQn.sQx.kGwi(user, false, false, false);
            }
            return user.IsLoggedIn();
        }

        /// <summary>
        /// Copies the print defaults onto the document unless its print setup was set before
        /// (HasInputPage is that mark), then marks it as set.
        /// </summary>
        public static void KYw(object a)
        {
            Quaratia.Core.Document document = (Quaratia.Core.Document)a;
            if (document.HasInputPage())
            {
                return;
            }
            document.SetPrintSettings(IsMetric, PrintSize, PrintMargins, PrintResolution, IsPrintPortrait);
            document.EnableInputPage();
        }

        /// <summary>Replaces the stored toolbox layouts as a whole, under a lock.</summary>
        public static void unr(List<QbG.Wbq> layouts)
        {
            lock (toolboxLayouts)
            {
                toolboxLayouts.Clear();
                toolboxLayouts.AddRange(layouts);
            }
        }
    }
}
