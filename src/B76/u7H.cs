using System;
using System.Collections.Concurrent;
using Quaratia.Platform;
using WeakEvents;

namespace B76
{
    /// <summary>
    /// Application-wide settings of the editor (default folders, proxy, connector defaults, color
    /// mode), the grouping of consecutive edits into one undo step, and the cache of user profiles
    /// by user id.
    /// </summary>
    public static partial class u7H
    {
        /// <summary>
        /// Raised after a user's profile is stored in the cache.
        /// </summary>
        public class prhB : EventArgs
        {
            public readonly Guid zcNV;

            public readonly zOY.UserLoginInfo qcND;

            public prhB(Guid userId, zOY.UserLoginInfo info)
            {
                zcNV = userId;
                qcND = info;
            }
        }

        private static readonly ConcurrentDictionary<Guid, zOY.UserLoginInfo> users = new ConcurrentDictionary<Guid, zOY.UserLoginInfo>();

        private static readonly WeakEvent<prhB> userUpdated = new WeakEvent<prhB>();

        private static UiColorMode colorMode = UiColorMode.Auto;

        private static int groupDepth;

        private static bool newGroup;

        public static string DefaultPrototypePath { get; set; }

        public static string DefaultLibraryPath { get; set; }

        public static string DefaultTeamPath { get; set; }

        public static string DefaultReportPath { get; set; }

        public static string CurrentLibraryName { get; set; }

        public static ConnectorType ConnectorType { get; set; } = ConnectorType.RoundedTurn;

        public static bool ProxyEnabled { get; set; }

        public static string ProxyServer { get; set; } = "";

        public static string ProxyUser { get; set; } = "";

        /// <summary>
        /// Whether moves and resizes typed into the geometry editors snap.
        /// </summary>
        public static bool yqJD { get; set; }

        public static UiColorMode HqJn()
        {
            return colorMode;
        }

        public static void JqJc(UiColorMode mode)
        {
            colorMode = mode;
        }

        /// <summary>
        /// The cached profile of the user, or null when none has been fetched. A cache hit stamps
        /// the profile with the current UTC time, as build C's DvI.Yv1.Xv14 does.
        /// </summary>
        public static zOY.UserLoginInfo tqy0(Guid userId)
        {
            zOY.UserLoginInfo info;
            if (users.TryGetValue(userId, out info))
            {
                info.lastUpdated = DateTime.UtcNow;
            }
            return info;
        }

        /// <summary>
        /// Stores (or replaces) a user's profile, then tells the handlers.
        /// </summary>
        public static void Add(Guid userId, zOY.UserLoginInfo info)
        {
            users[userId] = info;
            userUpdated.Raise(null, new prhB(userId, info));
        }

        public static void iqJL(EventHandler<prhB> handler)
        {
            userUpdated.Add(handler, true);
        }

        public static void xqJh(EventHandler<prhB> handler)
        {
            userUpdated.Remove(handler);
        }

        /// <summary>
        /// True inside a Fqyb scope: edits made there join the open undo step.
        /// </summary>
        public static bool VqJH
        {
            get { return groupDepth > 0; }
        }

        /// <summary>
        /// Opens a scope (nestable) in which consecutive edits are grouped into one undo step.
        /// </summary>
        public static IDisposable Fqyb()
        {
            groupDepth++;
            return new GroupScope();
        }

        /// <summary>
        /// True when the next edit must start a new undo step even inside a grouping scope (set
        /// when the selection changes, cleared by the edit that starts the step).
        /// </summary>
        public static bool oqJE()
        {
            return newGroup;
        }

        public static void QqJe(bool value)
        {
            newGroup = value;
        }

        private sealed class GroupScope : IDisposable
        {
            private bool disposed;

            public void Dispose()
            {
                if (disposed) return;
                disposed = true;
                groupDepth--;
            }
        }
    }
}
