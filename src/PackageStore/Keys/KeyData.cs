/*
 * Wraps a path of string segments as a value type that compares, hashes and prints segment by
 * segment. Two keys are equal when their segments match in order under ordinary string equality,
 * and a raw string[] compares as if it were a key. Text form joins segments with a separator, '/'
 * by default, and Parse splits on it.
 */
namespace PackageStore.Keys
{
    public struct KeyData
    {
        private string[] segments;

        public string[] Path
        {
            get
            {
                return segments;
            }
            set
            {
                // Only this setter rejects null; the constructor stores whatever array it
                // receives.
                if (value == null)
                    throw new System.Exception(lLQ0.ELQe.ULf1(229428));

                segments = value;
            }
        }

        public KeyData(string[] path)
        {
            dLvA.DLvO.MTTr();
            segments = path;
        }

        public override bool Equals(object obj)
        {
            if (obj is string[] path)
                return Equals(new KeyData(path));
            if (obj is KeyData other)
                return Equals(other);

            return false;
        }

        public bool Equals(KeyData other)
        {
            // Lengths are compared first so the loop never indexes past the shorter array.
            if (other.Path.Length != Path.Length)
                return false;
            for (int i = 0; i < Path.Length; i++)
            {
                if (Path[i] != other.Path[i])
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            int hash = Path[0].GetHashCode();
            for (int i = 1; i < Path.Length; i++)
            {
                // Multiplication binds before xor, so each step is (hash * 397) ^ next. The result
                // depends on order: ["a","b"] and ["b","a"] generally hash differently, as Equals
                // would require.
                hash = hash * 397 ^ Path[i].GetHashCode();
            }

            return hash;
        }

        public string ToString(char separator)
        {
            return EVXj.StringExtensions.JoinWith(Path, separator);
        }

        public override string ToString()
        {
            return ToString('/');
        }

        /// <summary>
        /// Example: "a/b" gives ["a", "b"]; empty text gives a single empty segment.
        /// </summary>
        public static KeyData Parse(string text, char separator = '/')
        {
            return new KeyData(text.Split(separator));
        }

        public static implicit operator KeyData(string[] path)
        {
            return new KeyData(path);
        }
    }
}
