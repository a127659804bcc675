// Stand-in for the outside library FsLexYacc.Runtime (FSharp.Text.Lexing; no package registry
// here serves it), written from its callers in this project: the expression lexers and parsers
// tag tree nodes with the position where a token ends, the evaluators read its character offset
// (pos_cnum), and the generated tree types compare and hash it structurally.
using System;
using System.Collections;

namespace FSharp.Text.Lexing
{
    /// <summary>
    /// A place in the lexer's input: file name, line, the offset where that line starts, and the
    /// absolute character offset. Positions order by file name, then line, then line start, then
    /// offset.
    /// </summary>
    [Serializable]
    public struct Position : IEquatable<Position>, IStructuralEquatable, IComparable<Position>, IComparable, IStructuralComparable
    {
        internal readonly string FileName;
        internal readonly int Line;
        internal readonly int StartOfLine;
        internal readonly int AbsoluteOffset;

        internal Position(string fileName, int line, int startOfLine, int absoluteOffset)
        {
            FileName = fileName;
            Line = line;
            StartOfLine = startOfLine;
            AbsoluteOffset = absoluteOffset;
        }

        /// <summary>The first line of an unnamed input.</summary>
        internal static Position Start => new Position("", 1, 0, 0);

        /// <summary>The absolute offset of this position in the input, counted in characters.</summary>
        public int pos_cnum => AbsoluteOffset;

        /// <summary>The position after a token of the given length that starts here, on the same line.</summary>
        internal Position Advance(int length) => new Position(FileName, Line, StartOfLine, AbsoluteOffset + length);

        public int CompareTo(Position other)
        {
            int c = string.CompareOrdinal(FileName, other.FileName);
            if (c != 0) return c;
            c = Line.CompareTo(other.Line);
            if (c != 0) return c;
            c = StartOfLine.CompareTo(other.StartOfLine);
            if (c != 0) return c;
            return AbsoluteOffset.CompareTo(other.AbsoluteOffset);
        }

        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            return CompareTo((Position)obj);
        }

        public int CompareTo(object other, IComparer comparer) => CompareTo(other);

        public bool Equals(Position other)
        {
            return string.Equals(FileName, other.FileName, StringComparison.Ordinal)
                && Line == other.Line
                && StartOfLine == other.StartOfLine
                && AbsoluteOffset == other.AbsoluteOffset;
        }

        public override bool Equals(object obj) => obj is Position other && Equals(other);

        public bool Equals(object other, IEqualityComparer comparer) => Equals(other);

        public override int GetHashCode()
        {
            int hash = FileName == null ? 0 : StringComparer.Ordinal.GetHashCode(FileName);
            hash = hash * 31 + Line;
            hash = hash * 31 + StartOfLine;
            hash = hash * 31 + AbsoluteOffset;
            return hash;
        }

        public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
    }
}
