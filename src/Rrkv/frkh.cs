using Quaratia.Platform;

namespace Rrkv
{
    /// <summary>
    /// Build B's pair of line-end decorations (build A's twin is LinkStyles.ArrowPair): Icms at
    /// the start of the line, dcmx at its end. Two pairs are equal when both ends match.
    /// </summary>
    public struct frkh
    {
        /// <summary>The start decoration.</summary>
        public readonly ArrowStyle Icms;

        /// <summary>The end decoration.</summary>
        public readonly ArrowStyle dcmx;

        public frkh(ArrowStyle start, ArrowStyle end = ArrowStyle.None)
        {
            this.Icms = start;
            this.dcmx = end;
        }

        public static bool operator ==(frkh a, frkh b)
        {
            return a.Icms == b.Icms && a.dcmx == b.dcmx;
        }

        public static bool operator !=(frkh a, frkh b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj is frkh)
            {
                return this == (frkh)obj;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (int)this.Icms * 397 ^ (int)this.dcmx;
        }
    }
}
