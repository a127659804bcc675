using System;
using System.Collections.Concurrent;
using Quaratia.Platform;

namespace Y1pD
{
    /// <summary>
    /// Build A's application-wide editor settings: default folders, proxy, connector and
    /// remembered widget styles, color mode, the grouping of consecutive edits into one undo step
    /// and the cache of user profiles by user id. Build B holds them as B76.u7H, build C as DvI.Yv1.
    /// </summary>
    public static class T1p7
    {
        public enum RememberedStyle
        {
            None = 0,
            Vector = 1,
            Rect = 2,
            Text = 3,
            Misc = 4
        }

        /// <summary>Raised after a profile is stored in the cache; wM4r is the user id.</summary>
        public class RM4x : EventArgs
        {
            public readonly Guid wM4r;

            public RM4x(Guid userId)
            {
                wM4r = userId;
            }
        }

        private static readonly ConcurrentDictionary<Guid, UserProfiles.UserProfileInfo> users = new ConcurrentDictionary<Guid, UserProfiles.UserProfileInfo>();

        private static readonly lIy9.WeakEvent<RM4x> userCached = new lIy9.WeakEvent<RM4x>();

        private static UiColorMode colorMode = UiColorMode.Auto;

        private static string documentsPath;

        private static int groupDepth;

        private static bool newGroup;

        public static string DefaultPrototypePath { get; set; }

        public static string DefaultLibraryPath { get; set; }

        public static string DefaultTeamPath { get; set; }

        public static string DefaultReportPath { get; set; }

        public static string CurrentLibraryName { get; set; }

        public static string DefaultSpecificationPath { get; set; }

        public static ConnectorType ConnectorType { get; set; } = ConnectorType.RoundedTurn;

        public static bool ProxyEnabled { get; set; }

        public static string ProxyServer { get; set; } = "";

        public static string ProxyUser { get; set; } = "";

        /// <summary>Whether values typed into the numeric fields snap.</summary>
        public static bool e1zP { get; set; }

        public static UO8i.zO8b ConnectorStyle { get; set; }

        public static UO8i.zO8b VectorStyle { get; set; }

        public static UO8i.zO8b RectStyle { get; set; }

        public static UO8i.zO8b ShapeStyle { get; set; }

        public static UO8i.zO8b TextStyle { get; set; }

        /// <summary>
        /// The settings the remembered connector style overrides (build C's Yv1.zv1W). Its base
        /// style is left out when lookup is null or does not hold that style; with no remembered
        /// style the list is empty.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<tA1v.lA1f> o1p4(vAUD.LAU7 lookup)
        {
            if (ConnectorStyle == null)
            {
                return new System.Collections.Generic.List<tA1v.lA1f>();
            }
            System.Collections.Generic.List<tA1v.lA1f> entries = eVaz.mVap.lVD1(VOPp.oOP2.Overridden(ConnectorStyle.Props));
            Quaratia.DataModel.Properties.DataProperty<Guid> key = VOPp.oOP2.TO50(entries);
            if (XA19.eA1s.eA1T(key) && (lookup == null || lookup.GAO5(key.Value, true) == null))
            {
                entries.Remove(key);
            }
            return entries;
        }

        /// <summary>The user's documents folder for the program, the fallback of the other folders.</summary>
        public static string c1zt()
        {
            return documentsPath;
        }

        public static void t1zd(string value)
        {
            documentsPath = value;
        }

        public static UiColorMode z1zq()
        {
            return colorMode;
        }

        public static void w1zL(UiColorMode mode)
        {
            colorMode = mode;
        }

        /// <summary>
        /// The cached profile of the user, or null when none has been fetched. A cache hit stamps
        /// the profile with the current UTC time, as build C's DvI.Yv1.Xv14 does.
        /// </summary>
        public static UserProfiles.UserProfileInfo S1pz(Guid userId)
        {
            UserProfiles.UserProfileInfo info;
            if (users.TryGetValue(userId, out info))
            {
                info.LastChecked = DateTime.UtcNow;
            }
            return info;
        }

        /// <summary>
        /// Stores (or replaces) a user's profile, then tells the handlers; the profile class
        /// (UserProfiles.UserProfileInfo) fills the cache through this, as build B's profiles do through u7H.Add.
        /// </summary>
        public static void Add(Guid userId, UserProfiles.UserProfileInfo info)
        {
            users[userId] = info;
            userCached.Raise(null, new RM4x(userId));
        }

        public static void T1zW(EventHandler<RM4x> handler)
        {
            userCached.Add(handler, true);
        }

        public static void p1zX(EventHandler<RM4x> handler)
        {
            userCached.Remove(handler);
        }

        /// <summary>True inside a k1p2 scope: edits made there join the open undo step.</summary>
        public static bool f1zR
        {
            get { return groupDepth > 0; }
        }

        /// <summary>Opens a scope (nestable) in which consecutive edits are grouped into one undo step.</summary>
        public static IDisposable k1p2()
        {
            groupDepth++;
            return new GroupScope();
        }

        /// <summary>
        /// True when the next edit must start a new undo step even inside a grouping scope.
        /// </summary>
        public static bool P1zs()
        {
            return newGroup;
        }

        public static void e1z9(bool value)
        {
            newGroup = value;
        }

        private sealed class GroupScope : IDisposable
        {
            private bool disposed;

            public void Dispose()
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;
                groupDepth--;
            }
        }
    }
}
