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
        /// Reads the version like the constructor, but text that is not a version gives 0.0.0.0
        /// instead of throwing, so names that are not versions never win a comparison.
        /// </summary>
        public static TV0l NV0k(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return AV0J();
            }
            try
            {
                return new TV0l(text);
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
        /// How many parts to show of this version and the other one so they are shown alike and
        /// their difference is visible: up to the first part in which they differ, or, for equal
        /// versions, up to the last part that is not 0; at least major and minor. For example
        /// 10.0.0.3814 and 10.0.0.3900 need 4 parts, 10.1.0.3814 and 10.2.0.1 need 2.
        /// </summary>
        public int aV0C(TV0l other)
        {
            int precision = 0;
            for (int i = 0; i < 4; i++)
            {
                if (parts[i] != other.parts[i])
                {
                    precision = i + 1;
                    break;
                }
                if (parts[i] != 0)
                {
                    precision = i + 1;
                }
            }
            return Math.Max(precision, 2);
        }

        /// <summary>
        /// The first parts of the version joined by dots, e.g. 10.0.0.3814 with precision 2 is
        /// "10.0"; the precision is kept between 1 and 4.
        /// </summary>
        public string jV07(int precision)
        {
            int count = Math.Min(Math.Max(precision, 1), 4);
            string[] fields = new string[count];
            for (int i = 0; i < count; i++)
            {
                fields[i] = parts[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(".", fields);
        }

        public override string ToString()
        {
            return jV07(4);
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
