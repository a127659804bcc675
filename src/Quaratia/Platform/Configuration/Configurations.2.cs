using System;

namespace Quaratia.Platform.Configuration
{
    /// <summary>
    /// The members of Configurations that wait on lost pieces: the licence keys need Shaggy (the
    /// key decryption, declared nowhere), AppendVersion needs ServerManager (declared nowhere) and
    /// RefreshProBanner needs MainForm.Instance.EtTabStrip (declared nowhere).
    /// </summary>
    public static partial class Configurations
    {
        /// <summary>
        /// Each key is built by appending a Shaggy.Decrypt result to a fixed prefix, so the value
        /// is recomputed on every read.
        /// </summary>
        public static string ProEncryptionKey
        {
            get
            {
                return "KEY_PREFIX_PLACEHOLDER" + Shaggy.Decrypt("PRO_KEY_PLACEHOLDER");
            }
        }

        public static string TeamEncryptionKey
        {
            get
            {
               return "KEY_PREFIX_PLACEHOLDER" + Shaggy.Decrypt("TEAM_KEY_PLACEHOLDER");
            }
        }

        public static string CaltevexTeamEncryptionKey
        {
            get
            {
                return "KEY_PREFIX_PLACEHOLDER" + Shaggy.Decrypt("CALTEVEX_TEAM_KEY_PLACEHOLDER");
            }
        }
        public static string EnterpriseEncryptionKey
        {
            get
            {
                return "KEY_PREFIX_PLACEHOLDER" + Shaggy.Decrypt("ENTERPRISE_KEY_PLACEHOLDER");
            }
        }
        public static string TrialEncryptionKey
        {
            get
            {
                return "KEY_PREFIX_PLACEHOLDER" + Shaggy.Decrypt("TEAM_KEY_PLACEHOLDER");
            }
        }

        /// <summary>
        /// With appendShort set, the result is always empty. Otherwise it is the server's edition
        /// string, preceded by one space when addWhitespace is set.
        /// </summary>
        public static string AppendVersion(bool appendShort, bool addWhitespace)
        {
            string versionTag = "";
            string prefix = "";
            string ws = "";
            if (addWhitespace) { ws = " "; }

            if (appendShort)
            {
                prefix = "";
            }
            else
            {
                prefix = "";
                // This reads ServerManager.Current, so the long form needs a current server with
                // version info to be available.
                versionTag = ws + ServerManager.Current.VersionInfo.GetEditionString();
            }
            return $"{prefix}{versionTag}";
        }

        /// <summary>
        /// This needs MainForm.Instance to exist, so it must not be called before the main form is
        /// created.
        /// </summary>
        internal static void RefreshProBanner()
        {
            MainForm.Instance.EtTabStrip.FeedbackBanner("Quaratia has migrated to subscription-based pricing.", "Find out about Co-Design today!");
        }
    }
}
