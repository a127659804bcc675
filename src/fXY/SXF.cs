using System;
using System.Diagnostics;
using System.IO;

namespace fXY
{
    /// <summary>
    /// A four-part version number (major, minor, build, revision) compared part by part: the
    /// operating system's version, file format and product versions (build B's twin is
    /// Platform.Versioning.VersionNumber).
    /// </summary>
    [DebuggerDisplay("{GetType().Name}: {ToString()}")]
    public class SXF : IComparable<SXF>
    {
        private readonly int major;
        private readonly int minor;
        private readonly int build;
        private readonly int revision;

        public int Major { get { return major; } }
        public int Minor { get { return minor; } }
        public int Build { get { return build; } }
        public int Revision { get { return revision; } }

        public SXF(int major, int minor = 0, int build = 0, int revision = 0)
        {
            this.major = major;
            this.minor = minor;
            this.build = build;
            this.revision = revision;
        }

        /// <summary>
        /// System.Version leaves missing parts at -1, so they are clamped to 0; "2.5" becomes
        /// 2.5.0.0. Malformed or null text throws from System.Version.
        /// </summary>
        public SXF(string text)
        {
            Version parsed = new Version(text);
            major = parsed.Major;
            minor = Math.Max(parsed.Minor, 0);
            build = Math.Max(parsed.Build, 0);
            revision = Math.Max(parsed.Revision, 0);
        }

        /// <summary>
        /// Only the file name without extension is parsed, so "C:\x\3.1.2.zip" yields 3.1.2.0.
        /// </summary>
        public static SXF HTv8(object path)
        {
            return new SXF(Path.GetFileNameWithoutExtension((string)path));
        }

        /// <summary>Version 0.0.0.0 (a new value each call).</summary>
        public static SXF kTvc()
        {
            return new SXF(0, 0, 0, 0);
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
        }

        /// <summary>
        /// Level 2 drops the revision, 3 keeps major.minor and 4 keeps only the major part; any
        /// other level gives all four parts (as the readable twin AppVersion.ToString(int)).
        /// </summary>
        public string iTvd(int level)
        {
            switch (level)
            {
                case 2:
                    return string.Format("{0}.{1}.{2}", Major, Minor, Build);
                case 3:
                    return string.Format("{0}.{1}", Major, Minor);
                case 4:
                    return string.Format("{0}", Major);
            }
            return ToString();
        }

        /// <summary>
        /// The version as shown to the user: major.minor, or the major part alone when the minor
        /// is 0 (as the readable twin AppVersion.ToDisplayString).
        /// </summary>
        public string WTv9()
        {
            return iTvd(Minor > 0 ? 3 : 4);
        }

        /// <summary>
        /// The most significant part in which the versions differ: 4 major, 3 minor, 2 build, 1
        /// revision, 0 all the same.
        /// </summary>
        public int KTvH(SXF other)
        {
            if (Major != other.Major)
                return 4;
            if (Minor != other.Minor)
                return 3;
            if (Build != other.Build)
                return 2;
            return Revision != other.Revision ? 1 : 0;
        }

        public bool IsEqualTo(SXF other)
        {
            if ((object)other == null)
                return false;
            return other.Major == Major && other.Minor == Minor && other.Build == Build && other.Revision == Revision;
        }

        /// <summary>
        /// Returns a part difference, not just its sign; callers test only against zero.
        /// </summary>
        public int CompareTo(SXF other)
        {
            if ((object)other == null)
                throw new ArgumentNullException("other");
            if (Major != other.Major)
                return Major - other.Major;
            if (Minor != other.Minor)
                return Minor - other.Minor;
            if (Build != other.Build)
                return Build - other.Build;
            return Revision - other.Revision;
        }

        public override bool Equals(object obj)
        {
            return IsEqualTo(obj as SXF);
        }

        public override int GetHashCode()
        {
            // Only selected bits of each part enter the hash, so distinct versions can collide;
            // equal versions always share a hash.
            return (Major & -268435456) | ((Minor & 0xFF) | (Build & 0xFF000) | Revision & 0xFFF);
        }

        /// <summary>Two nulls are equal; null against a version is unequal either way round.</summary>
        public static bool op_Equality(object a, object b)
        {
            return a != null ? ((SXF)a).IsEqualTo(b as SXF) : b == null;
        }

        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        /// <summary>A null left side throws; a null right side throws from CompareTo.</summary>
        public static bool op_LessThan(object a, object b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            return ((SXF)a).CompareTo((SXF)b) < 0;
        }

        public static bool op_LessThanOrEqual(object a, object b)
        {
            if (a == null)
                throw new ArgumentNullException("a");
            return ((SXF)a).CompareTo((SXF)b) <= 0;
        }

        /// <summary>Swapping the operands means a null right side reaches the null check and throws.</summary>
        public static bool op_GreaterThan(object a, object b)
        {
            return op_LessThan(b, a);
        }

        public static bool op_GreaterThanOrEqual(object a, object b)
        {
            return op_LessThanOrEqual(b, a);
        }

        public static bool operator ==(SXF a, SXF b)
        {
            return op_Equality(a, b);
        }

        public static bool operator !=(SXF a, SXF b)
        {
            return op_Inequality(a, b);
        }

        public static bool operator <(SXF a, SXF b)
        {
            return op_LessThan(a, b);
        }

        public static bool operator <=(SXF a, SXF b)
        {
            return op_LessThanOrEqual(a, b);
        }

        public static bool operator >(SXF a, SXF b)
        {
            return op_GreaterThan(a, b);
        }

        public static bool operator >=(SXF a, SXF b)
        {
            return op_GreaterThanOrEqual(a, b);
        }
    }
}
