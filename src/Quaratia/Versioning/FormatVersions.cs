using Quaratia.Common;
using System;
using FormatVersion = System.Version;

namespace Quaratia.Versioning
{
    /// <summary>
    /// Known document format versions. Current, Next, Latest, Legacy and Baseline each return a
    /// fixed field, so changing which field one returns changes every caller that uses it.
    /// </summary>
    public static class FormatVersions
    {
        public static readonly FormatVersion Version01;
        public static readonly FormatVersion Version02;
        public static readonly FormatVersion Version03;
        public static readonly FormatVersion Version04;
        public static readonly FormatVersion Version05;
        public static readonly FormatVersion Version06;
        public static readonly FormatVersion Version07;
        public static readonly FormatVersion Version08;
        public static readonly FormatVersion Version09;
        public static readonly FormatVersion Version10;
        public static readonly FormatVersion Version11;
        public static readonly FormatVersion Version12;
        public static readonly FormatVersion Version13;
        public static readonly FormatVersion Version14;
        public static readonly FormatVersion Version15;
        public static readonly FormatVersion Version16;
        public static readonly FormatVersion Version17;
        public static readonly FormatVersion Version18;
        public static readonly FormatVersion Version19;
        public static readonly FormatVersion Version20;
        public static readonly FormatVersion Version21;
        public static readonly FormatVersion Version22;
        public static readonly FormatVersion Version23;
        public static readonly FormatVersion Version24;
        public static readonly FormatVersion Version25;
        public static readonly FormatVersion Version26;
        public static readonly FormatVersion Version27;
        public static readonly FormatVersion Version28;
        public static readonly FormatVersion Version29;
        public static readonly FormatVersion Version30;
        public static readonly FormatVersion Version31;
        public static readonly FormatVersion Version32;
        public static readonly FormatVersion Version33;
        public static readonly FormatVersion Version34;
        public static readonly FormatVersion Version35;
        public static readonly FormatVersion Version36;
        public static readonly FormatVersion Version37;
        public static readonly FormatVersion Version38;
        public static readonly FormatVersion Version39;
        public static readonly FormatVersion Version40;
        public static readonly FormatVersion Version41;
        public static readonly FormatVersion Version42;
        public static readonly string String1;
        public static readonly Guid Id;
        public static readonly string String2;
        public static readonly FormatVersion Version43;
        public static readonly string String3;
        public static readonly FormatVersion Version44;

        /// <summary>
        /// value must hold a FormatVersion, and any other type fails the cast. A version whose
        /// revision is 0 is returned unchanged.
        /// </summary>
        public static FormatVersion Normalize(this object value)
        {
            FormatVersion version = (FormatVersion)value;
            if (version.Revision == 0)
            {
                return version;
            }
            version = new FormatVersion(version.Major, version.Minor, version.Build, 0);
            // Any 8.1 version with a non-zero revision becomes Version30 (Legacy), whatever its
            // build. An 8.1 version whose revision is already 0 returned above and is not mapped.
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
                FormatVersion result = Version41;
                // Builds a new FormatVersion from Version41's four parts rather than handing out
                // the field itself.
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
