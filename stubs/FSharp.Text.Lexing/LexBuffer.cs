// Stand-in for the outside library FsLexYacc.Runtime (FSharp.Text.Lexing; no package registry
// here serves it), written from its callers in this project: the evaluators build a buffer over
// the characters of one expression (FromChars), the generated lexers run their tables over it and
// read the matched text (LexemeString), and the parser engine reads the token positions.
using System;

namespace FSharp.Text.Lexing
{
    /// <summary>
    /// Input for a table-driven lexer. The scan window starts at the end of the last lexeme; the
    /// lexer tables extend it one character at a time and remember the longest accepted length.
    /// </summary>
    public class LexBuffer<T>
    {
        internal readonly T[] Buffer;
        /// <summary>Where the current lexeme starts in Buffer.</summary>
        internal int ScanStart;
        /// <summary>How many characters past ScanStart the scan has read.</summary>
        internal int ScanLength;
        /// <summary>Length of the longest accepted match so far: the lexeme.</summary>
        internal int LexemeLength;
        /// <summary>Action of the longest accepted match so far, or -1 when none.</summary>
        internal int AcceptAction;
        /// <summary>Set once the lexer has taken its end-of-input transition.</summary>
        internal bool IsPastEndOfStream;
        internal Position StartPos;
        internal Position EndPos;

        internal LexBuffer(T[] buffer)
        {
            Buffer = buffer;
            AcceptAction = -1;
            StartPos = Position.Start;
            EndPos = Position.Start;
        }

        /// <summary>Characters the scan may still read past ScanStart.</summary>
        internal int Remaining => Buffer.Length - ScanStart;

        /// <summary>A buffer over the whole of the given characters; nothing is read later.</summary>
        public static LexBuffer<char> FromChars(char[] chars)
        {
            if (chars == null)
                throw new ArgumentNullException(nameof(chars));
            // Copied, so a caller that changes its array later does not change the input.
            return new LexBuffer<char>((char[])chars.Clone());
        }

        /// <summary>The text of the lexeme that the last match accepted.</summary>
        public static string LexemeString(LexBuffer<char> lexbuf)
        {
            return new string(lexbuf.Buffer, lexbuf.ScanStart, lexbuf.LexemeLength);
        }
    }
}
