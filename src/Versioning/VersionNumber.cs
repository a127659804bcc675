using System;

namespace Versioning
{
    /// <summary>
    /// Represents a version number with major, minor, build, and revision components
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{GetType().Name}: {ToString()}")]
    public partial class VersionNumber : IComparable<VersionNumber>
    {
        private readonly int major;

        /// <summary>
        /// Gets the major version component
        /// </summary>
        public int Major
        {
            get { return major; }
        }

        private readonly int minor;

        /// <summary>
        /// Gets the minor version component
        /// </summary>
        public int Minor
        {
            get { return minor; }
        }

        private readonly int build;

        /// <summary>
        /// Gets the build version component
        /// </summary>
        public int Build
        {
            get { return build; }
        }

        private readonly int revision;

        /// <summary>
        /// Gets the revision version component
        /// </summary>
        public int Revision
        {
            get { return revision; }
        }

        /// <summary>
        /// Initializes a new instance with the specified version components
        /// </summary>
        public VersionNumber(int major, int minor = 0, int build = 0, int revision = 0)
        {
            VxDz.txDm.oWct5B();
            this.major = major;
            this.minor = minor;
            this.build = build;
            this.revision = revision;
        }

        /// <summary>
        /// Parses "major.minor[.build[.revision]]"; missing components (-1 in System.Version) become 0.
        /// </summary>
        public VersionNumber(string text)
        {
            var parsed = new System.Version(text);
            major = parsed.Major;
            minor = Math.Max(parsed.Minor, 0);
            build = Math.Max(parsed.Build, 0);
            revision = Math.Max(parsed.Revision, 0);
        }

        /// <summary>
        /// Creates a new instance from a file name (using filename without extension)
        /// </summary>
        public static VersionNumber FromFileName(object fileName)
        {
            return new VersionNumber(System.IO.Path.GetFileNameWithoutExtension((string)fileName));
        }

        /// <summary>
        /// Returns the string representation of the version
        /// </summary>
        public override string ToString()
        {
            return string.Format(wxDc.FxDB.bJku(215252), Major, Minor, Build, Revision);
        }

        /// <summary>
        /// Returns a string representation in the given form:
        /// 2 gives three components, 3 gives two, 4 gives one, anything else gives all four
        /// </summary>
        public string ToString(int form)
        {
            switch (form)
            {
                case 2:
                    return string.Format(wxDc.FxDB.bJku(215286), Major, Minor, Build);
                case 3:
                    return string.Format(wxDc.FxDB.bJku(53100), Major, Minor);
                case 4:
                    return string.Format(wxDc.FxDB.bJku(53090), Major);
                default:
                    return ToString();
            }
        }

        /// <summary>
        /// Returns a string representation with minimal needed components
        /// </summary>
        public string ToShortString()
        {
            return this.ToString((Minor > 0) ? 3 : 4);
        }

        /// <summary>
        /// Compares the versions and returns the level of difference
        /// (4 major, 3 minor, 2 build, 1 revision, 0 equal)
        /// </summary>
        public int DifferenceLevel(VersionNumber other)
        {
            if (Major != other.Major)
            {
                return 4;
            }

            if (Minor != other.Minor)
            {
                return 3;
            }

            if (Build != other.Build)
            {
                return 2;
            }

            if (Revision != other.Revision)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Gets a version representing zero values
        /// </summary>
        public static VersionNumber Zero()
        {
            return new VersionNumber(0, 0, 0, 0);
        }

        public static bool op_Equality(object a, object b)
        {
            // Two nulls count as equal. If only b is null, Equals returns false. A non-null
            // argument that is not a VersionNumber throws on the cast.
            if (a == null)
            {
                return b == null;
            }

            return ((VersionNumber)a).Equals((VersionNumber)b);
        }

        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public static bool op_LessThan(object a, object b)
        {
            // Only a is checked here. A null b is rejected by CompareTo.
            if (a == null)
            {
                throw new System.ArgumentNullException(wxDc.FxDB.bJku(215312));
            }

            return ((VersionNumber)a).CompareTo((VersionNumber)b) < 0;
        }

        public static bool op_LessThanOrEqual(object a, object b)
        {
            if (a == null)
            {
                throw new System.ArgumentNullException(wxDc.FxDB.bJku(215312));
            }

            return ((VersionNumber)a).CompareTo((VersionNumber)b) <= 0;
        }

        public static bool op_GreaterThan(object a, object b)
        {
            // The arguments are swapped, so a null b throws from op_LessThan and a null a throws
            // from CompareTo.
            return VersionNumber.op_LessThan(b, a);
        }

        public static bool op_GreaterThanOrEqual(object a, object b)
        {
            return VersionNumber.op_LessThanOrEqual(b, a);
        }

        /// <summary>
        /// Determines whether this version equals another
        /// </summary>
        /// <param name="other">The version to compare with</param>
        public bool Equals(VersionNumber other)
        {
            if ((object)other == null)
            {
                return false;
            }

            return other.Major == Major
                && other.Minor == Minor
                && other.Build == Build
                && other.Revision == Revision;
        }

        /// <summary>
        /// Compares this version to another
        /// </summary>
        /// <param name="other">The version to compare with</param>
        public int CompareTo(VersionNumber other)
        {
            // The thrown exception names no parameter in readable form; callers should rely on the
            // exception type.
            if ((object)other == null)
            {
                throw new ArgumentNullException(wxDc.FxDB.bJku(215320));
            }

            // Only the sign is meant to be used. The magnitude is the gap in the first unequal
            // component, so 2.0 against 1.9 gives 1.
            if (Major != other.Major)
            {
                return Major - other.Major;
            }

            if (Minor != other.Minor)
            {
                return Minor - other.Minor;
            }

            if (Build != other.Build)
            {
                return Build - other.Build;
            }

            return Revision - other.Revision;
        }

        /// <summary>
        /// Determines whether this instance equals another object
        /// </summary>
        /// <param name="obj">The object to compare with</param>
        public override bool Equals(object obj)
        {
            // "as" yields null for non-VersionNumber objects, which makes the result false.
            return Equals(obj as VersionNumber);
        }

        /// <summary>
        /// Returns the hash code for this instance
        /// </summary>
        public override int GetHashCode()
        {
            // The hash reads the same four components that Equals compares, so equal versions
            // always hash alike.
            return Major & -268435456 | Minor & 255 | (Build & 1044480 | Revision & 4095);
        }

        /// <summary>
        /// Determines if this version falls between two others
        /// </summary>
        /// <param name="lower">Lower version</param>
        /// <param name="upper">Upper version</param>
        /// <param name="inclusive">Whether the bounds are included</param>
        /// <returns>True if this version is between the specified versions</returns>
        public bool IsBetween(VersionNumber lower, VersionNumber upper, bool inclusive = true)
        {
            // When lower is greater than upper, the result is false in both modes. A null bound
            // throws ArgumentNullException.
            if (inclusive)
            {
                if (!op_GreaterThanOrEqual(this, lower))
                {
                    return false;
                }

                return op_LessThanOrEqual(this, upper);
            }

            if (!op_GreaterThan(this, lower))
            {
                return false;
            }

            return op_LessThan(this, upper);
        }
    }
}
