using System;

namespace tV0a
{
    /// <summary>
    /// A version number of four parts, major.minor.build.revision, as the program, its files and
    /// the update feed carry it. Versions compare part by part from the major one; a missing
    /// version (null) is lower than any other.
    /// </summary>
    public class TV0l : IComparable<TV0l>
    {
        private readonly int[] parts;

        public TV0l(int major, int minor, int build, int revision)
        {
            dLvA.DLvO.MTTr();
            parts = new[] { major, minor, build, revision };
        }

        /// <summary>
        /// Reads "major.minor.build.revision"; missing trailing parts are 0, so "10.1" is
        /// 10.1.0.0. Text that is not such a number throws FormatException.
        /// </summary>
        public TV0l(string text)
        {
            dLvA.DLvO.MTTr();
            parts = new int[4];
            string[] fields = text.Trim().Split('.');
            if (fields.Length == 0 || fields.Length > 4)
            {
                throw new FormatException(text);
            }
            for (int i = 0; i < fields.Length; i++)
            {
                parts[i] = int.Parse(fields[i], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public int Major
        {
            get { return parts[0]; }
        }

        public int Minor
        {
            get { return parts[1]; }
        }

        public int Build
        {
            get { return parts[2]; }
        }

        public int Revision
        {
            get { return parts[3]; }
        }

        /// <summary>
        /// The version 0.0.0.0, lower than every real version; the starting point when the
        /// highest of several versions is looked for.
        /// </summary>
        public static TV0l AV0J()
        {
            return new TV0l(0, 0, 0, 0);
        }

        /// <summary>
        /// Reads the version from a file name without its extension (as build C's SXF.HTv8 and
        /// the readable AppVersion.FromFileName), so "10.2.0.0.bin" is 10.2.0.0; text that is not
        /// a version gives 0.0.0.0 instead of throwing, so names that are not versions never win
        /// a comparison.
        /// </summary>
        public static TV0l NV0k(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return AV0J();
            }
            try
            {
                return new TV0l(System.IO.Path.GetFileNameWithoutExtension(text));
            }
            catch (FormatException)
            {
                return AV0J();
            }
            catch (OverflowException)
            {
                return AV0J();
            }
        }

        /// <summary>
        /// The most significant part in which this version and the other one differ: 4 major,
        /// 3 minor, 2 build, 1 revision, 0 all the same (as build B's VersionNumber.q2g9 and the
        /// readable AppVersion.GetDifferenceLevel). jV07 takes it as its level, so both versions
        /// are shown down to the part that differs.
        /// </summary>
        public int aV0C(TV0l other)
        {
            for (int i = 0; i < 4; i++)
            {
                if (parts[i] != other.parts[i])
                {
                    return 4 - i;
                }
            }
            return 0;
        }

        /// <summary>
        /// The version joined by dots: level 2 drops the revision, 3 keeps major.minor and 4 keeps
        /// only the major part; any other level gives all four parts (as build B's
        /// VersionNumber.S2gs and the readable AppVersion.ToString(int)).
        /// </summary>
        public string jV07(int level)
        {
            int count = level >= 2 && level <= 4 ? 5 - level : 4;
            string[] fields = new string[count];
            for (int i = 0; i < count; i++)
            {
                fields[i] = parts[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(".", fields);
        }

        public override string ToString()
        {
            return jV07(0);
        }

        public int CompareTo(TV0l other)
        {
            if (other is null)
            {
                return 1;
            }
            for (int i = 0; i < 4; i++)
            {
                int result = parts[i].CompareTo(other.parts[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }

        public override bool Equals(object obj)
        {
            TV0l other = obj as TV0l;
            return !(other is null) && CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            return ((parts[0] * 397 ^ parts[1]) * 397 ^ parts[2]) * 397 ^ parts[3];
        }

        private static int Compare(TV0l a, TV0l b)
        {
            if (a is null)
            {
                return b is null ? 0 : -1;
            }
            return a.CompareTo(b);
        }

        public static bool operator ==(TV0l a, TV0l b)
        {
            return Compare(a, b) == 0;
        }

        public static bool operator !=(TV0l a, TV0l b)
        {
            return Compare(a, b) != 0;
        }

        public static bool operator <(TV0l a, TV0l b)
        {
            return Compare(a, b) < 0;
        }

        public static bool operator >(TV0l a, TV0l b)
        {
            return Compare(a, b) > 0;
        }

        public static bool operator <=(TV0l a, TV0l b)
        {
            return Compare(a, b) <= 0;
        }

        public static bool operator >=(TV0l a, TV0l b)
        {
            return Compare(a, b) >= 0;
        }
    }
}
