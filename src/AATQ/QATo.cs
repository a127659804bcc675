using System;

namespace AATQ
{
    /// <summary>
    /// Build A's name for the licence manager; the licence state, its checks and its refresh live
    /// in build C's <see cref="dxAu.IxAq"/> (build B's twin is arKb.wrKV), so the members here
    /// forward to it and hold no state of their own. Each pairing is taken from a caller whose
    /// twin in build C calls IxAq at the same place: the File menu (x3P.P36 / tHQ.iHA), the
    /// account dialog (QuaratiaRP.AccountPanel / aMT.dMG) and the start-up report
    /// (Quaratia.RP.Types.Envelopes.AppEvent / ft5.PingInfo).
    /// </summary>
    public static class QATo
    {
        /// <summary>The decoded licence in force; null while no valid key is stored.</summary>
        public static XxA7.txAQ Info
        {
            get { return dxAu.IxAq.Rmbw(); }
        }

        /// <summary>True while a valid licence is stored (IxAq.bmbB).</summary>
        public static bool mAj8()
        {
            return dxAu.IxAq.bmbB();
        }

        /// <summary>
        /// True while the program may be used: a valid licence, or a trial that has not ended
        /// (IxAq.GmbR).
        /// </summary>
        public static bool cAbI()
        {
            return dxAu.IxAq.GmbR();
        }

        /// <summary>
        /// True when the licence in force comes from a key rather than from an assigned
        /// subscription: the account dialog picks its key-licence page here, where build C's twin
        /// (aMT.dMG) picks it when IxAq.zmbm is false.
        /// </summary>
        public static bool XAbr()
        {
            return !dxAu.IxAq.zmbm();
        }

        /// <summary>The expiration state of the licence in force (IxAq.ymb4).</summary>
        public static Quaratia.Platform.LicenseExpirationState iAjz()
        {
            return dxAu.IxAq.ymb4();
        }

        /// <summary>The date the trial ends (IxAq.Lmbh).</summary>
        public static DateTime RAjD()
        {
            return dxAu.IxAq.Lmbh();
        }

        /// <summary>The edition suffix the team menu items show (IxAq.ymZz).</summary>
        public static string sATW()
        {
            return dxAu.IxAq.ymZz();
        }

        /// <summary>Re-reads the licence, from the server when checkServer is set (IxAq.JmCt).</summary>
        public static void MATS(bool checkServer = false, bool wait = true)
        {
            dxAu.IxAq.JmCt(checkServer, wait);
        }

        /// <summary>Adds a handler to the licence-changed event (IxAq.wmbb).</summary>
        public static void KAbT(EventHandler handler)
        {
            dxAu.IxAq.wmbb(handler);
        }

        /// <summary>Removes a handler from the licence-changed event (IxAq.CmbD).</summary>
        public static void gAbj(EventHandler handler)
        {
            dxAu.IxAq.CmbD(handler);
        }
    }
}
