namespace VV5
{
    /// <summary>
    /// Build C's key of a stored file: its path segments. Build B holds the same struct as
    /// Storage.FileKey.
    /// </summary>
    public struct HVg
    {
        private string[] path;

        public string[] Path
        {
            get => path;

            set
            {
                path = value;
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
            }
        }

        public HVg(string[] parts)
        {
            this.path = null;
            this.Path = parts;
        }

        public override bool Equals(object other)
        {
            return other is string[] parts ? Equals(new HVg(parts)) : other != null && Equals((HVg) other);
        }

        /// <summary>Ordinal, segment by segment, in the same order.</summary>
        public bool Equals(HVg other)
        {
            if (other.Path.Length != Path.Length)
                return false;

            for (int i = 0; i < Path.Length; i++)
                if (Path[i] != other.Path[i])
                    return false;

            return true;
        }

        public override int GetHashCode()
        {
            int hash = Path[0].GetHashCode();

            for (int i = 1; i < Path.Length; i++)
                hash = (hash * 397) ^ Path[i].GetHashCode();

            return hash;
        }

        public override string ToString()
        {
            return string.Join("/", Path);
        }

        /// <summary>The key parsed from text split at the separator; "a//b" gives three parts.</summary>
        public static HVg ETkm(string text, char separator = '/')
        {
            return new HVg(text.Split(separator));
        }

        public static implicit operator HVg(string[] parts) => new HVg(parts);
    }
}
