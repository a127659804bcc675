using System;
using System.Reflection;
using Platform.Versioning;

namespace xiV
{
    /// <summary>
    /// The file format versions build B knows and the program's own version (build C: iNq.lN7,
    /// build A: xIFu.xIFS). The thresholds mark the format changes that loading code tests for.
    /// </summary>
    public static class HiK
    {
        public static readonly VersionNumber X2m2 = new VersionNumber(4, 2, 0, 566);

        public static readonly VersionNumber U2mq = new VersionNumber(4, 4, 0, 0);

        public static readonly VersionNumber h2mn = new VersionNumber(4, 5, 0, 0);

        public static readonly VersionNumber e2mI = new VersionNumber(4, 7, 0, 0);

        public static readonly VersionNumber A2mE = new VersionNumber(4, 8, 0, 0);

        public static readonly VersionNumber Y2me = new VersionNumber(5, 2, 0, 0);

        public static readonly VersionNumber m2mu = new VersionNumber(6, 0, 0, 0);

        public static readonly VersionNumber Y2m5 = new VersionNumber(7, 0, 0, 0);

        public static readonly VersionNumber B2mk = new VersionNumber(8, 0, 0, 0);

        private static readonly VersionNumber compatibleVersion = new VersionNumber(8, 0, 5, 0);

        private static readonly VersionNumber upgradeVersion = new VersionNumber(8, 0, 0, 3289);

        public static readonly VersionNumber D2mU = new VersionNumber(50, 0, 0, 0);

        public static readonly VersionNumber p2mQ = new VersionNumber(9, 0, 0, 0);

        private static readonly VersionNumber currentVersion = new VersionNumber(10, 0, 1, 0);

        /// <summary>
        /// Built from this assembly's own version at type load, so it changes with every build
        /// rather than with the file format.
        /// </summary>
        public static readonly VersionNumber c2mf = FromAssembly(Assembly.GetExecutingAssembly().GetName().Version);

        private static readonly VersionNumber headerVersion = new VersionNumber(0, 0, 3, 0);

        public static readonly Guid k2mP = Guid.Parse("7793535D-5B2D-4151-9651-EFC52537C110");

        /// <summary>The current format followed by its major and minor parts and a plus sign.</summary>
        public static readonly string T2mW = string.Format("{0} {1}.{2}+", V29b().ToString(), V29b().Major, V29b().Minor);

        public static readonly VersionNumber n2mw = new VersionNumber(8, 1, 0, 3350);

        /// <summary>The same text for the version that 8.1 files are saved as.</summary>
        public static readonly string N2mM = string.Format("{0} {1}.{2}+", E2mj(), E2mj().Major, E2mj().Minor);

        static HiK()
        {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>The format version this program writes.</summary>
        public static VersionNumber V29b()
        {
            return currentVersion;
        }

        /// <summary>The version written when files are saved in the 8.1 form.</summary>
        public static VersionNumber E2mj()
        {
            return compatibleVersion;
        }

        /// <summary>The 8.0 release that the upgrade check compares file versions with.</summary>
        public static VersionNumber F290()
        {
            return upgradeVersion;
        }

        /// <summary>The version stamped on stored headers.</summary>
        public static VersionNumber P29z()
        {
            return headerVersion;
        }

        private static VersionNumber FromAssembly(Version version)
        {
            return new VersionNumber(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }
    }
}
