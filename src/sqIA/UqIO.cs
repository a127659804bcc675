using System;
using tV0a;

namespace sqIA
{
    /// <summary>
    /// Build A's Windows versions: the thresholds the running system's version is compared with,
    /// and the flags worked out once from that version (build C's twin is kxj2.Sxj9).
    /// </summary>
    public static class UqIO
    {
        /// <summary>Windows Vista (6.0).</summary>
        public static readonly TV0l zqIL = new TV0l(6, 0, 0, 0);

        /// <summary>Windows 10.</summary>
        public static readonly TV0l VqIH = new TV0l(10, 0, 0, 0);

        /// <summary>True on Windows 7 (6.1) only.</summary>
        public static readonly bool AqIw;

        /// <summary>True from Windows 8 (6.2) on.</summary>
        public static readonly bool jqIE;

        /// <summary>True from Windows 8.1 (6.3) on.</summary>
        public static readonly bool nqIG;

        static UqIO()
        {
            dLvA.DLvO.MTTr();
            Version version = Environment.OSVersion.Version;
            TV0l osVersion = new TV0l(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
            AqIw = version.Major == 6 && version.Minor == 1;
            jqIE = osVersion >= new TV0l(6, 2, 0, 0);
            nqIG = osVersion >= new TV0l(6, 3, 0, 0);
        }
    }
}
