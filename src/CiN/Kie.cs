using System.Diagnostics;

namespace CiN
{
    /// <summary>
    /// Build B's span of text: a start and a length, with the end exclusive (the readable twin is
    /// Quaratia.Text.TextRange). J29p is the empty span, start 0 and length 0, which is also the
    /// default value.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} - (start:{B29v}, len:{l29X})")]
    public struct Kie
    {
        public static readonly Kie J29p;

        /// <summary>The start.</summary>
        public readonly int B29v;

        /// <summary>The length.</summary>
        public readonly int l29X;

        public Kie(int start, int length)
        {
            this.B29v = start;
            this.l29X = length;
        }

        public int Start
        {
            get { return this.B29v; }
        }

        public int Length
        {
            get { return this.l29X; }
        }

        /// <summary>
        /// The first position after the span: (5,3) ends at 8.
        /// </summary>
        public int End
        {
            get { return this.B29v + this.l29X; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return this.Equals((Kie)obj);
        }

        public bool Equals(Kie other)
        {
            return this.B29v == other.B29v && this.l29X == other.l29X;
        }

        public override int GetHashCode()
        {
            return this.B29v * 397 ^ this.l29X;
        }

        public static bool operator ==(Kie lhs, Kie rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Kie lhs, Kie rhs)
        {
            return !lhs.Equals(rhs);
        }

        public static implicit operator Kie((int, int) value)
        {
            return new Kie(value.Item1, value.Item2);
        }

        /// <summary>
        /// Gives the start and the length.
        /// </summary>
        public void f29V(out int start, out int length)
        {
            start = this.B29v;
            length = this.l29X;
        }
    }
}
