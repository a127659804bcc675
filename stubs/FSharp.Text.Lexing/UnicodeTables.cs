// Stand-in for the outside library FsLexYacc.Runtime (FSharp.Text.Lexing; no package registry
// here serves it), written from its callers in this project: the generated expression lexers
// (ExpressionLexing/Lexer.cs, ADLSharpUI/Core/Tools/Express.cs) keep a transition table and an
// accept table and call Interpret(0, lexbuf) for each token, switching on the rule it returns.
using System;
using System.Globalization;

namespace FSharp.Text.Lexing
{
    /// <summary>
    /// A lexer automaton over Unicode text, in the layout the lexer generator writes:
    /// each row of the transition table is one state; columns 0-127 give the next state for the
    /// ASCII characters, then come pairs (character, next state) for the other characters that the
    /// rules name, then one column for each of the 30 Unicode categories (for any other
    /// character), and a last column for end of input. 65535 means no transition. The accept
    /// table gives for each state the rule it accepts, or 65535.
    /// </summary>
    public sealed class UnicodeTables
    {
        private const int NoEntry = 65535;
        private const int AsciiColumns = 128;
        private const int CategoryColumns = 30;

        private readonly ushort[][] transitions;
        private readonly ushort[] accept;
        private readonly int specificCharacters;
        private readonly int categoryBase;
        private readonly int endOfInputColumn;

        private UnicodeTables(ushort[][] transitions, ushort[] accept)
        {
            this.transitions = transitions;
            this.accept = accept;
            int width = transitions.Length == 0 ? AsciiColumns + CategoryColumns + 1 : transitions[0].Length;
            specificCharacters = (width - AsciiColumns - CategoryColumns - 1) / 2;
            categoryBase = AsciiColumns + 2 * specificCharacters;
            endOfInputColumn = categoryBase + CategoryColumns;
        }

        /// <summary>Tables from the generated lexer's trans and actions arrays.</summary>
        public static UnicodeTables Create(ushort[][] trans, ushort[] accept)
        {
            if (trans == null)
                throw new ArgumentNullException(nameof(trans));
            if (accept == null)
                throw new ArgumentNullException(nameof(accept));
            return new UnicodeTables(trans, accept);
        }

        /// <summary>
        /// Scans the longest match from the end of the last lexeme, starting in the given state,
        /// and returns the number of the rule that matched. The matched text becomes the lexeme
        /// and the buffer's start and end positions move over it. Throws when no rule matches.
        /// </summary>
        public int Interpret(int initialState, LexBuffer<char> lexbuf)
        {
            // The new scan starts where the previous lexeme ended.
            lexbuf.ScanStart += lexbuf.LexemeLength;
            lexbuf.ScanLength = 0;
            lexbuf.LexemeLength = 0;
            lexbuf.AcceptAction = -1;

            int state = initialState;
            while (true)
            {
                int rule = accept[state];
                if (rule != NoEntry)
                {
                    // Longest match so far: remember its length and rule.
                    lexbuf.LexemeLength = lexbuf.ScanLength;
                    lexbuf.AcceptAction = rule;
                }

                int next;
                if (lexbuf.ScanLength >= lexbuf.Remaining)
                {
                    next = transitions[state][endOfInputColumn];
                    if (next == NoEntry)
                        break;
                    if (lexbuf.IsPastEndOfStream)
                        throw new Exception("End of file on lexing stream");
                    lexbuf.IsPastEndOfStream = true;
                    state = next;
                    continue;
                }

                char c = lexbuf.Buffer[lexbuf.ScanStart + lexbuf.ScanLength];
                next = NextState(state, c);
                if (next == NoEntry)
                    break;
                lexbuf.ScanLength++;
                state = next;
            }

            if (lexbuf.AcceptAction < 0)
                throw new Exception("Unrecognized input at offset " + (lexbuf.ScanStart) + ".");
            lexbuf.StartPos = lexbuf.EndPos;
            lexbuf.EndPos = lexbuf.EndPos.Advance(lexbuf.LexemeLength);
            return lexbuf.AcceptAction;
        }

        private int NextState(int state, char c)
        {
            ushort[] row = transitions[state];
            if (c < AsciiColumns)
                return row[c];
            for (int i = 0; i < specificCharacters; i++)
            {
                if (row[AsciiColumns + 2 * i] == c)
                    return row[AsciiColumns + 2 * i + 1];
            }
            return row[categoryBase + (int)CharUnicodeInfo.GetUnicodeCategory(c)];
        }
    }
}
