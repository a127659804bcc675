using System;
using Platform.Versioning;

namespace nrv1
{
    /// <summary>
    /// The running Windows version and the version thresholds the program checks it against
    /// (build C's kxj2.Sxj9 holds the same flags).
    /// </summary>
    public static class Rrvc
    {
        /// <summary>Windows Vista (6.0): listeners turn NAT traversal off from here on.</summary>
        public static readonly VersionNumber FIgU;

        /// <summary>Windows 10 (10.0): Edge is looked for from here on.</summary>
        public static readonly VersionNumber LIgo;

        /// <summary>True only on version 6.1 exactly (Windows 7).</summary>
        public static readonly bool bIgH;

        /// <summary>True from Windows 8 (6.2): DXGI 1.2 factories exist.</summary>
        public static readonly bool UIga;

        /// <summary>True from Windows 8.1 (6.3).</summary>
        public static readonly bool JIgM;

        static Rrvc()
        {
            FIgU = new VersionNumber(6, 0, 0, 0);
            LIgo = new VersionNumber(10, 0, 0, 0);
            Version version = Environment.OSVersion.Version;
            VersionNumber osVersion = new VersionNumber(version.Major, Math.Max(version.Minor, 0), Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
            bIgH = version.Major == 6 && version.Minor == 1;
            UIga = osVersion >= new VersionNumber(6, 2, 0, 0);
            JIgM = osVersion >= new VersionNumber(6, 3, 0, 0);
        }
    }
}
