using System;

namespace ydJ
{
    /// <summary>
    /// STAND-IN for the update check, which talks to the vendor's update server (an outside host).
    /// Build A's twin (zL1.aLy) posts the client's details to the cloud service on a background
    /// operation, stores the time of the check, checks the reply's hash and version line, and shows
    /// the update dialog when a newer version is offered or the user asked for the check. The
    /// server's address and the reply's keys are hidden strings, and no update server is reachable
    /// from this build, so this stand-in only stores the time of the check (so the start-up check,
    /// hdw.Xdn.ROA, waits its 24 hours again) and, when the user asked, says that no update
    /// information is available. It offers no update and changes no licence state.
    /// </summary>
    public abstract class rdk
    {
        /// <summary>
        /// The text of the last reply; the stand-in never gets one, so it stays null.
        /// </summary>
        private static string updateInfo;

        /// <summary>
        /// Checks for an update. interactive is true when the user chose the menu entry (a result
        /// is always shown) and false for the silent check at start-up (shown only when an update
        /// is found).
        /// </summary>
        public static void EqS(bool interactive)
        {
            bool updateAvailable = CheckForUpdate();
            if (!updateAvailable && !interactive)
            {
                return;
            }
            AppRuntime.AppHost.ShowInformationMessage("No update information is available: this build has no update server to ask.");
        }

        private static bool CheckForUpdate()
        {
            ets.AppSettings.LastUpdateCheckTime = DateTime.UtcNow.Ticks;
            updateInfo = null;
            return updateInfo != null;
        }
    }
}
