/*
 * Holds an immutable four-part version number built from integers, a version string or a file
 * name, and compares, formats and hashes it. The equality and ordering operators route through
 * object-typed op_ methods into IsEqualTo and CompareTo, which check major first, then minor,
 * build and revision. DifferenceLevel reports the most significant differing part on the same 1 to
 * 4 scale that Format takes.
 */
using fraD;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Platform.Versioning
{
    [DebuggerDisplay("{GetType().Name}: {ToString()}")]
    public class VersionNumber : IComparable<VersionNumber>
    {
        private readonly int major;
        private readonly int minor;
        private readonly int build;
        private readonly int revision;

        public int Major => major;
        public int Minor => minor;
        public int Build => build;
        public int Revision => revision;

        public VersionNumber(int major, int minor = 0, int build = 0, int revision = 0)
        {
            this.major = major;
            this.minor = minor;
            this.build = build;
            this.revision = revision;
        }

        /// <summary>
        /// System.Version does the parsing and reports omitted parts as -1, which Math.Max turns
        /// into 0, so "1.2" becomes 1.2.0.0.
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
        /// Drops the directory and the last extension, so a path ending in 1.4.2.zip yields
        /// 1.4.2.0.
        /// </summary>
        public static VersionNumber FromFileName(object path)
        {
            return new VersionNumber(Path.GetFileNameWithoutExtension((string)path));
        }

        public override string ToString()
        {
            return string.Format(xraI.qESJ(214896), Major, Minor, Build, Revision);
        }

        /// <summary>
        /// Levels 2, 3 and 4 keep three, two and one leading parts; any other level falls back to
        /// ToString.
        /// </summary>
        public string Format(int level)
        {
            switch (level)
            {
                case 2:
                    return string.Format(xraI.qESJ(214930), Major, Minor, Build);
                case 3:
                    return string.Format(xraI.qESJ(52736), Major, Minor);
                case 4:
                    return string.Format(xraI.qESJ(52726), Major);
                default:
                    return ToString();
            }
        }

        public string ToShortString()
        {
            return Format(Minor > 0 ? 3 : 4);
        }

        public int DifferenceLevel(VersionNumber other)
        {
            if (Major == other.Major)
            {
                if (Minor == other.Minor)
                {
                    if (Build == other.Build)
                    {
                        return Revision != other.Revision ? 1 : 0;
                    }
                    return 2;
                }
                return 3;
            }
            return 4;
        }

        public static VersionNumber Zero => new VersionNumber(0, 0, 0, 0);

        /// <summary>
        /// Build B's callers reach Zero, FromFileName, Format and DifferenceLevel by these names.
        /// </summary>
        public static VersionNumber B2gK()
        {
            return Zero;
        }

        public static VersionNumber B2g6(object path)
        {
            return FromFileName(path);
        }

        public string S2gs(int level)
        {
            return Format(level);
        }

        public int q2g9(VersionNumber other)
        {
            return DifferenceLevel(other);
        }

        public static bool operator ==(VersionNumber a, VersionNumber b)
        {
            return op_Equality(a, b);
        }

        public static bool operator !=(VersionNumber a, VersionNumber b)
        {
            return op_Inequality(a, b);
        }

        public static bool operator <(VersionNumber a, VersionNumber b)
        {
            return op_LessThan(a, b);
        }

        public static bool operator <=(VersionNumber a, VersionNumber b)
        {
            return op_LessThanOrEqual(a, b);
        }

        public static bool operator >(VersionNumber a, VersionNumber b)
        {
            return op_GreaterThan(a, b);
        }

        public static bool operator >=(VersionNumber a, VersionNumber b)
        {
            return op_GreaterThanOrEqual(a, b);
        }

        [SpecialName]
        public static bool op_Equality(object a, object b)
        {
            // Two nulls are equal, a null left side equals nothing else, and a non-null left side
            // defers to IsEqualTo, which treats a null right side as unequal.
            return a != null ? ((VersionNumber)a).IsEqualTo((VersionNumber)b) : b == null;
        }

        [SpecialName]
        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        [SpecialName]
        public static bool op_LessThan(object a, object b)
        {
            // A null left operand throws here and a null right one throws in CompareTo, so every
            // ordering test involving null throws ArgumentNullException.
            if (a == null)
            {
                throw new ArgumentNullException(xraI.qESJ(214956));
            }

            return ((VersionNumber)a).CompareTo((VersionNumber)b) < 0;
        }

        [SpecialName]
        public static bool op_LessThanOrEqual(object a, object b)
        {
            if (a == null)
            {
                throw new ArgumentNullException(xraI.qESJ(214956));
            }

            return ((VersionNumber)a).CompareTo((VersionNumber)b) <= 0;
        }

        [SpecialName]
        public static bool op_GreaterThan(object a, object b)
        {
            // Swapping operands reuses the less-than checks, so a > b is evaluated as b < a.
            return op_LessThan(b, a);
        }

        [SpecialName]
        public static bool op_GreaterThanOrEqual(object a, object b)
        {
            return op_LessThanOrEqual(b, a);
        }

        public bool IsEqualTo(VersionNumber other)
        {
            // This goes through the overloaded != operator, which ends in IsEqualTo(null)
            // returning false, so it still acts as a plain null test.
            if (other != null)
            {
                if (other.Major == Major)
                {
                    return other.Minor == Minor && other.Build == Build && other.Revision == Revision;
                }
                return false;
            }
            return false;
        }

        public int CompareTo(VersionNumber other)
        {
            if (other != null)
            {
                if (Major == other.Major)
                {
                    return Minor != other.Minor ? Minor - other.Minor : Build != other.Build ? Build - other.Build : Revision - other.Revision;
                }
                return Major - other.Major;
            }
            throw new ArgumentNullException(xraI.qESJ(214964));
        }

        public override bool Equals(object obj)
        {
            // Objects of another type become null through as and so compare unequal.
            return IsEqualTo(obj as VersionNumber);
        }

        public override int GetHashCode()
        {
            return (Major & -268435456) | ((Minor & 0xFF) | (Build & 0xFF000) | Revision & 0xFFF);
        }

        public bool IsBetween(VersionNumber lower, VersionNumber upper, bool inclusive = true)
        {
            if (inclusive)
            {
                if (op_GreaterThanOrEqual(this, lower))
                {
                    return op_LessThanOrEqual(this, upper);
                }
                return false;
            }
            if (op_GreaterThan(this, lower))
            {
                return op_LessThan(this, upper);
            }

            return false;
        }
    }
}
