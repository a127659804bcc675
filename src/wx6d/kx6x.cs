// Build C's expression lexer (build A's twin: ExpressionLexing.Lexer with KqZE.JqZG): each call
// returns the next token of the buffer for the parser lx6q.ex67. The generated tables did not
// survive in the tree, so the automaton is rebuilt, as build A's is, from the 28 rules:
//   0 blanks and tabs, 1 a line break (both skipped), 2 digits (int.Parse), 3 digits '.' digits
//   (double.Parse), 4 true | false (bool.Parse), 5 a string in double or single quotes (kept with
//   its quotes; a backslash escapes the character after it), 6 a name [A-Za-z_][A-Za-z0-9_]*,
//   7 and 8 (VARIABLE, GLOBAL): no written form survives, so no input reaches them here; 9-26
//   + - * / % == != <= < >= > && || ! ( ) . ,
//   27 end of input.
using System.Globalization;
using FSharp.Text.Lexing;
using Wx6a = lx6q.ex67.Wx6a;

namespace wx6d
{
    public abstract class kx6x
    {
        private const ushort None = 65535;
        private const int Columns = 128 + 30 + 1;
        private const int EndOfInput = 128 + 30;
        private const string Digits = "0123456789";
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_";

        private static readonly UnicodeTables tables;

        public static Wx6a token(LexBuffer<char> lexbuf)
        {
            while (true)
            {
                switch (tables.Interpret(0, lexbuf))
                {
                    // Rules 0 and 1 give no token, so the scan goes on to the next lexeme.
                    case 0: continue;
                    case 1: continue;
                    // The invariant culture keeps digits and the decimal point the same on every
                    // machine locale.
                    case 2: return Wx6a.NewINT(int.Parse(LexBuffer<char>.LexemeString(lexbuf), CultureInfo.InvariantCulture));
                    case 3: return Wx6a.NewFLOAT(double.Parse(LexBuffer<char>.LexemeString(lexbuf), CultureInfo.InvariantCulture));
                    case 4: return Wx6a.NewBOOL(bool.Parse(LexBuffer<char>.LexemeString(lexbuf)));
                    case 5: return Wx6a.NewSTRING(LexBuffer<char>.LexemeString(lexbuf));
                    case 6: return Wx6a.NewIDENTIFIER(LexBuffer<char>.LexemeString(lexbuf));
                    case 7: return Wx6a.NewVARIABLE(LexBuffer<char>.LexemeString(lexbuf));
                    case 8: return Wx6a.NewGLOBAL(LexBuffer<char>.LexemeString(lexbuf));
                    case 9: return Wx6a.PLUS;
                    case 10: return Wx6a.MINUS;
                    case 11: return Wx6a.TIMES;
                    case 12: return Wx6a.DIVIDE;
                    case 13: return Wx6a.MODULO;
                    case 14: return Wx6a.EQ;
                    case 15: return Wx6a.NEQ;
                    case 16: return Wx6a.LTE;
                    case 17: return Wx6a.LT;
                    case 18: return Wx6a.GTE;
                    case 19: return Wx6a.GT;
                    case 20: return Wx6a.AND;
                    case 21: return Wx6a.OR;
                    case 22: return Wx6a.NOT;
                    case 23: return Wx6a.LPAREN;
                    case 24: return Wx6a.RPAREN;
                    case 25: return Wx6a.DOT;
                    case 26: return Wx6a.COMMA;
                    case 27: return Wx6a.EOF;
                    // The accept table names no other rule, so the tables and this switch disagree
                    // (build A throws its 50256 here, its token key, which C's AwX.Lwp sends as 50964).
                    default: throw new System.InvalidOperationException(wxDc.FxDB.bJku(50964));
                }
            }
        }

        static kx6x()
        {
            // States: 0 start, 1 blanks, 2 line break, 3 int, 4 int '.', 5 float, 6 name,
            // 7-10 "t" "tr" "tru" "true", 11-15 "f" "fa" "fal" "fals" "false", 16 in "..", 17 "..",
            // 18 in '..', 19 '..', 20 '=', 21 '==', 22 '!', 23 '!=', 24 '<', 25 '<=', 26 '>',
            // 27 '>=', 28 '&', 29 '&&', 30 '|', 31 '||', 32-40 + - * / % ( ) . , and 41 end, 42 and 43
            // a backslash in ".." and in '..'.
            ushort[] accept = { None, 0, 1, 2, None, 3, 6, 6, 6, 6, 4, 6, 6, 6, 6, 4, None, 5, None, 5, None, 14, 22, 15, 17, 16, 19, 18, None, 20, None, 21, 9, 10, 11, 12, 13, 23, 24, 25, 26, 27, None, None };
            ushort[][] trans = new ushort[accept.Length][];
            for (int i = 0; i < trans.Length; i++)
            {
                trans[i] = new ushort[Columns];
                for (int c = 0; c < Columns; c++)
                    trans[i][c] = None;
            }
            Set(trans[0], " \t", 1);
            Set(trans[0], "\r\n", 2);
            Set(trans[0], Digits, 3);
            Set(trans[0], Letters, 6);
            Set(trans[0], "t", 7);
            Set(trans[0], "f", 11);
            Set(trans[0], "\"", 16);
            Set(trans[0], "'", 18);
            Set(trans[0], "=", 20);
            Set(trans[0], "!", 22);
            Set(trans[0], "<", 24);
            Set(trans[0], ">", 26);
            Set(trans[0], "&", 28);
            Set(trans[0], "|", 30);
            string single = "+-*/%().,";
            for (int i = 0; i < single.Length; i++)
                Set(trans[0], single.Substring(i, 1), 32 + i);
            trans[0][EndOfInput] = 41;
            Set(trans[1], " \t", 1);
            Set(trans[3], Digits, 3);
            Set(trans[3], ".", 4);
            Set(trans[4], Digits, 5);
            Set(trans[5], Digits, 5);
            // Names, and the two keywords, which stay names once another name character follows.
            for (int s = 6; s <= 15; s++)
                Set(trans[s], Letters + Digits, 6);
            Set(trans[7], "r", 8);
            Set(trans[8], "u", 9);
            Set(trans[9], "e", 10);
            Set(trans[11], "a", 12);
            Set(trans[12], "l", 13);
            Set(trans[13], "s", 14);
            Set(trans[14], "e", 15);
            // Strings: anything up to the closing quote of the same kind. A backslash takes the next
            // character in whatever it is, so an escaped quote (which String resolves) does not end it.
            Fill(trans[16], 16);
            Set(trans[16], "\"", 17);
            Set(trans[16], "\\", 42);
            Fill(trans[42], 16);
            Fill(trans[18], 18);
            Set(trans[18], "'", 19);
            Set(trans[18], "\\", 43);
            Fill(trans[43], 18);
            Set(trans[20], "=", 21);
            Set(trans[22], "=", 23);
            Set(trans[24], "=", 25);
            Set(trans[26], "=", 27);
            Set(trans[28], "&", 29);
            Set(trans[30], "|", 31);
            tables = UnicodeTables.Create(trans, accept);
        }

        private static void Set(ushort[] row, string chars, int next)
        {
            foreach (char c in chars)
                row[c] = (ushort)next;
        }

        /// <summary>Every character (not the end of input) goes to next.</summary>
        private static void Fill(ushort[] row, int next)
        {
            for (int c = 0; c < EndOfInput; c++)
                row[c] = (ushort)next;
        }
    }
}
