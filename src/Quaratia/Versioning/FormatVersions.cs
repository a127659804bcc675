/*
 * Holds a table of format versions as System.Version values, set when the class is initialized.
 * Normalize maps an incoming version onto this table by clearing its revision. It also sends 8.1
 * builds with a nonzero revision to Legacy. Current, Latest, Legacy and Baseline each return one
 * field as it is. Next returns a copy of the version of the running assembly.
 */
using Quaratia.Common;
using System;
using FormatVersion = System.Version;

namespace Quaratia.Versioning
{
    public static class FormatVersions
    {
        public static readonly FormatVersion Version01 = new FormatVersion(3, 2, 0, 0);
        public static readonly FormatVersion Version02 = new FormatVersion(4, 2, 0, 0);
        public static readonly FormatVersion Version03 = new FormatVersion(4, 2, 0, 566);
        public static readonly FormatVersion Version04 = new FormatVersion(4, 3, 0, 0);
        public static readonly FormatVersion Version05 = new FormatVersion(4, 4, 0, 0);
        public static readonly FormatVersion Version06 = new FormatVersion(4, 4, 0, 706);
        public static readonly FormatVersion Version07 = new FormatVersion(4, 5, 0, 0);
        public static readonly FormatVersion Version08 = new FormatVersion(4, 6, 0, 0);
        public static readonly FormatVersion Version09 = new FormatVersion(4, 7, 0, 0);
        public static readonly FormatVersion Version10 = new FormatVersion(4, 8, 0, 0);
        public static readonly FormatVersion Version11 = new FormatVersion(5, 2, 0, 0);
        public static readonly FormatVersion Version12 = new FormatVersion(5, 5, 0, 0);
        public static readonly FormatVersion Version13 = new FormatVersion(6, 0, 0, 0);
        public static readonly FormatVersion Version14 = new FormatVersion(6, 0, 1, 0);
        public static readonly FormatVersion Version15 = new FormatVersion(6, 0, 2, 0);
        public static readonly FormatVersion Version16 = new FormatVersion(6, 0, 3, 0);
        public static readonly FormatVersion Version17 = new FormatVersion(6, 5, 0, 0);
        public static readonly FormatVersion Version18 = new FormatVersion(6, 5, 1, 0);
        public static readonly FormatVersion Version19 = new FormatVersion(6, 5, 2, 0);
        public static readonly FormatVersion Version20 = new FormatVersion(7, 0, 0, 0);
        public static readonly FormatVersion Version21 = new FormatVersion(7, 0, 1, 0);
        public static readonly FormatVersion Version22 = new FormatVersion(7, 0, 2, 0);
        public static readonly FormatVersion Version23 = new FormatVersion(7, 0, 3, 0);
        public static readonly FormatVersion Version24 = new FormatVersion(50, 0, 0, 0);
        public static readonly FormatVersion Version25 = new FormatVersion(8, 0, 0, 0);
        public static readonly FormatVersion Version26 = new FormatVersion(8, 0, 1, 0);
        public static readonly FormatVersion Version27 = new FormatVersion(8, 0, 2, 0);
        public static readonly FormatVersion Version28 = new FormatVersion(8, 0, 3, 0);
        public static readonly FormatVersion Version29 = new FormatVersion(8, 0, 4, 0);
        public static readonly FormatVersion Version30 = new FormatVersion(8, 0, 5, 0);
        // Version31-39 stay unset: build C's iNq.lN7 has six versions here (8.0.0.3289, 9.0, 9.0.1, 10.0
        // and two 50.0 placeholders) against these nine, so which field matches which is not known.
        public static readonly FormatVersion Version31;
        public static readonly FormatVersion Version32;
        public static readonly FormatVersion Version33;
        public static readonly FormatVersion Version34;
        public static readonly FormatVersion Version35;
        public static readonly FormatVersion Version36;
        public static readonly FormatVersion Version37;
        public static readonly FormatVersion Version38;
        public static readonly FormatVersion Version39;
        public static readonly FormatVersion Version40 = new FormatVersion(10, 0, 1, 0);
        /// <summary>
        /// Read from the assembly containing this class when the type is initialized, so it follows
        /// that assembly's build and never changes while the program runs.
        /// </summary>
        public static readonly FormatVersion Version41 = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        public static readonly FormatVersion Version42 = new FormatVersion(0, 0, 3, 0);
        /// <summary>
        /// Copied from iNq.lN7 once, at type initialization. A later change to those members is not
        /// seen through these fields.
        /// </summary>
        public static readonly string String1 = iNq.lN7.ATbr;
        public static readonly Guid Id = iNq.lN7.fTbp;
        public static readonly string String2 = iNq.lN7.OTbX;
        public static readonly FormatVersion Version43 = new FormatVersion(8, 1, 0, 3350);
        public static readonly string String3 = iNq.lN7.sTbj;
        public static readonly FormatVersion Version44 = new FormatVersion(9, 0, 0, 0);

        public static FormatVersion Normalize(this object value)
        {
            FormatVersion version = (FormatVersion)value;
            if (version.Revision == 0)
            {
                return version;
            }
            version = new FormatVersion(version.Major, version.Minor, version.Build, 0);
            // Only 8.1 versions that had a nonzero revision reach this check. An 8.1 value whose
            // revision is already 0 was returned above unchanged.
            if (version.Major == 8 && version.Minor == 1)
            {
                return Version30;
            }
            return version;
        }

        public static FormatVersion Current
        {
            get
            {
                return Version40;
            }
        }

        public static FormatVersion Next
        {
            get
            {
                // A new Version is built from the four components of Version41 on each call,
                // instead of handing out the field itself.
                FormatVersion result = Version41;
                return new FormatVersion(result.Major, result.Minor, result.Build, result.Revision);
            }
        }

        public static FormatVersion Latest
        {
            get
            {
                return Version42;
            }
        }

        public static FormatVersion Legacy
        {
            get
            {
                return Version30;
            }
        }

        public static FormatVersion Baseline
        {
            get
            {
                return Version44;
            }
        }
    }
}
