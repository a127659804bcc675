namespace Storage
{
    using hUM;

    public partial struct FileKey
    {
        private string[] path;

        public string[] Path
        {
            get => path;

            set
            {
                // The field is assigned before the null check, so a rejected null is still stored
                // when the exception is thrown.
                path = value;
                if (value == null)
                    throw new System.Exception(fraD.xraI.qESJ(223564));
            }
        }

        public override bool Equals(object other)
        {
            // A bare string[] compares as a key; any other non-key object fails the cast and
            // throws.
            return other is string[] parts ? Equals(new FileKey(parts)) : other != null && Equals((FileKey) other);
        }

        public bool Equals(FileKey other)
        {
            // Comparison is ordinal and segment by segment, so keys match only when every segment
            // is equal in the same order.
            if (other.Path.Length != Path.Length)
                return false;

            for (int i = 0; i < Path.Length; i++)
                if (Path[i] != other.Path[i])
                    return false;

            return true;
        }

        public override int GetHashCode()
        {
            int i;
            // Path[0] is read without a length check, so an empty path throws here.
            int hash = Path[0].GetHashCode();

            // Multiplying by the odd prime 397 before the XOR makes segment order affect the hash.
            for (i = 1; i < Path.Length; i++)
                hash = (hash * 397) ^ Path[i].GetHashCode();

            return hash;
        }

        public string Join(char separator)
        {
            return Path.r2Yj(separator);
        }

        public override string ToString()
        {
            return Join('/');
        }

        /// <summary>
        /// Consecutive separators produce empty segments, so "a//b" parses to three parts.
        /// </summary>
        public static FileKey Parse(string text, char separator = '/')
        {
            return new FileKey(text.Split(separator));
        }

        /// <summary>
        /// A key made of the given path segments; a null path throws from the Path setter.
        /// </summary>
        public FileKey(string[] parts)
        {
            this.path = null;
            this.Path = parts;
        }

        public static implicit operator FileKey(string[] parts) => new FileKey(parts);

        // Build B's callers know the members below by these names.

        /// <summary>The segments joined with the separator (Join).</summary>
        public string p2Sz(char separator) => Join(separator);

        /// <summary>The key parsed from text split at the separator (Parse).</summary>
        public static FileKey z25r(string text, char separator) => Parse(text, separator);
    }
}
