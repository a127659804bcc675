using System;
using System.Reflection;
using tV0a;

namespace xIFu
{
    /// <summary>
    /// Build A's file format versions: what the program writes, the program's own version, and the
    /// versions at which the stored format changed (loaders upgrade files older than these). Build
    /// C holds the same list as iNq.lN7; each value here is the one of its build C twin.
    /// Only the versions whose twin is known are listed.
    /// </summary>
    public static class xIFS
    {
        public static readonly TV0l QIFp = new TV0l(4, 4, 0, 0);

        public static readonly TV0l KIsr = new TV0l(4, 6, 0, 0);

        /// <summary>Style upgrade step 1 (build C's lN7.bTbP; the pairing is MelsaVan's FileVersion.StyleRevision1).</summary>
        public static readonly TV0l mIsx = new TV0l(4, 5, 0, 0);

        public static readonly TV0l uIsg = new TV0l(4, 7, 0, 0);

        /// <summary>Fills of older files are wrapped as they load (build C's lN7.WTb1).</summary>
        public static readonly TV0l qIsN = new TV0l(4, 8, 0, 0);

        /// <summary>Fills of files up to this version are resolved once loading ends (build C's lN7.UTbK).</summary>
        public static readonly TV0l FIsc = new TV0l(5, 2, 0, 0);

        /// <summary>From this version a stored text set also holds its two options (build C's lN7.wTbG).</summary>
        public static readonly TV0l RIsI = new TV0l(6, 0, 0, 0);

        /// <summary>Style upgrade step 4 (build C's lN7.STbZ; FileVersion.StyleRevision4).</summary>
        public static readonly TV0l TIsO = new TV0l(6, 5, 0, 0);

        /// <summary>From this version link styles are stored as a map (build C's lN7.xTbD).</summary>
        public static readonly TV0l aIsq = new TV0l(7, 0, 0, 0);

        /// <summary>Older files force the default style to override (build C's lN7.rTb8; FileVersion.StyleRevision5).</summary>
        public static readonly TV0l JIss = new TV0l(7, 0, 3, 0);

        public static readonly TV0l LIsH = new TV0l(8, 0, 0, 0);

        private static readonly TV0l compatibleVersion = new TV0l(8, 0, 5, 0);

        public static readonly TV0l gIsG = new TV0l(9, 0, 0, 0);

        /// <summary>
        /// The placeholder versions of the style upgrade, above every real version, so the steps
        /// they guard run for every file: build C's lN7.aTbe (FileVersion.StyleRevision7) and
        /// lN7.UTbS (FileVersion.StyleRevision10).
        /// </summary>
        public static readonly TV0l HIs3 = new TV0l(50, 0, 0, 0);

        public static readonly TV0l pIsw = new TV0l(50, 0, 0, 0);

        private static readonly TV0l currentVersion = new TV0l(10, 0, 1, 0);

        /// <summary>The version of this program, read from its assembly when the class loads.</summary>
        public static readonly TV0l cIsQ = FromAssembly(Assembly.GetExecutingAssembly().GetName().Version);

        /// <summary>The version the keep file names when files are written in the 8.1 form.</summary>
        public static readonly TV0l FIs0 = new TV0l(8, 1, 0, 3350);

        /// <summary>The keep file's text: the format version, then its major and minor parts and a plus sign.</summary>
        public static readonly string YIse = string.Format("{0} {1}.{2}+", rIFl().ToString(), rIFl().Major, rIFl().Minor);

        /// <summary>The same text for the 8.1 form, from the version 8.1 files normalise to.</summary>
        public static readonly string HIsW = string.Format("{0} {1}.{2}+", hIFR(), hIFR().Major, hIFR().Minor);

        /// <summary>
        /// The year text, from today's year capped at 2035 and fixed when the class loads (build C's
        /// lN7.ATbr, the string that list holds beside the program version).
        /// </summary>
        public static readonly string QIsv = Math.Min(DateTime.Today.Year, 2035).ToString();

        /// <summary>The format version this program writes.</summary>
        public static TV0l rIFl()
        {
            return currentVersion;
        }

        /// <summary>The version written when files are saved in the 8.1 form.</summary>
        public static TV0l hIFR()
        {
            return compatibleVersion;
        }

        /// <summary>A new copy of the program's own version.</summary>
        public static TV0l RIFk()
        {
            return new TV0l(cIsQ.Major, cIsQ.Minor, cIsQ.Build, cIsQ.Revision);
        }

        private static TV0l FromAssembly(Version version)
        {
            return new TV0l(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }
    }
}
