/*
 * Turns characters from an FsLexYacc LexBuffer into tokens for ExpressionParser, one token per
 * call to token. token runs the table automaton from start state 0 through
 * UnicodeTables.Interpret, which returns the index of the matched rule. A switch maps that index
 * to a token, building literal and name tokens from the matched lexeme text. The trans, actions
 * and tables properties expose the static data held in ExpressionLexerTables.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;

namespace ADLSharpUI.Core.Tools
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public abstract class ExpressionLexer
    {
        /// <summary>
        /// These properties return the shared static arrays and tables held in
        /// ExpressionLexerTables.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static ushort[][] trans => ExpressionLexerTables.Transitions;
        [CompilationMapping(SourceConstructFlags.Value)]
        public static ushort[] actions => ExpressionLexerTables.Actions;
        [CompilationMapping(SourceConstructFlags.Value)]
        public static UnicodeTables tables => ExpressionLexerTables.Tables;

        public static T Dummy<T>()
        {
            while (true)
            {
            }
        }

        /// <summary>
        /// Loops so that matches which produce no token are dropped and scanning resumes at the
        /// next character. Every other index either returns a token or throws.
        /// </summary>
        public static ExpressionParser.Token token(LexBuffer<char> lexbuf)
        {
            while (true)
            {
                switch (tables.Interpret(0, lexbuf))
                {
                    // Indexes 0 and 1 give no token, so the loop interprets again from the
                    // position after that match.
                    case 0:
                    case 1:
                        continue;
                    case 2:
                        // Parsing uses the invariant culture. A lexeme outside the Int32 range,
                        // such as "3000000000", makes int.Parse throw OverflowException.
                        return ExpressionParser.Token.NewINT(int.Parse(LexBuffer<object>.LexemeString(lexbuf), CultureInfo.InvariantCulture));
                    case 3:
                        // With the invariant culture, "1.5" parses as one and a half even when the
                        // current culture uses a comma as its decimal separator.
                        return ExpressionParser.Token.NewFLOAT(double.Parse(LexBuffer<object>.LexemeString(lexbuf), CultureInfo.InvariantCulture));
                    case 4:
                        // bool.Parse ignores case, so "TRUE" gives true. Any text other than true
                        // or false throws FormatException.
                        return ExpressionParser.Token.NewBOOL(bool.Parse(LexBuffer<object>.LexemeString(lexbuf)));
                    case 5:
                        // The lexeme text is passed on unchanged, and nothing is unescaped here.
                        return ExpressionParser.Token.NewSTRING(LexBuffer<object>.LexemeString(lexbuf));
                    case 6:
                        return ExpressionParser.Token.NewIDENTIFIER(LexBuffer<object>.LexemeString(lexbuf));
                    case 7:
                        return ExpressionParser.Token.NewVARIABLE(LexBuffer<object>.LexemeString(lexbuf));
                    case 8:
                        return ExpressionParser.Token.NewGLOBAL(LexBuffer<object>.LexemeString(lexbuf));
                    case 9:
                        return ExpressionParser.Token.PLUS;
                    case 10:
                        return ExpressionParser.Token.MINUS;
                    case 11:
                        return ExpressionParser.Token.TIMES;
                    case 12:
                        return ExpressionParser.Token.DIVIDE;
                    case 13:
                        return ExpressionParser.Token.MODULO;
                    case 14:
                        return ExpressionParser.Token.EQ;
                    case 15:
                        return ExpressionParser.Token.NEQ;
                    case 16:
                        return ExpressionParser.Token.LTE;
                    case 17:
                        return ExpressionParser.Token.LT;
                    case 18:
                        return ExpressionParser.Token.GTE;
                    case 19:
                        return ExpressionParser.Token.GT;
                    case 20:
                        return ExpressionParser.Token.AND;
                    case 21:
                        return ExpressionParser.Token.OR;
                    case 22:
                        return ExpressionParser.Token.NOT;
                    case 23:
                        return ExpressionParser.Token.LPAREN;
                    case 24:
                        return ExpressionParser.Token.RPAREN;
                    case 25:
                        return ExpressionParser.Token.DOT;
                    case 26:
                        return ExpressionParser.Token.COMMA;
                    case 27:
                        return ExpressionParser.Token.EOF;
                    // Any index without a case is turned into an exception with a resource
                    // message.
                    default:
                        throw new Exception(ResourceStrings.Get(50600));
                }
            }
        }

        /// <summary>
        /// Reading the static field forces the runtime to run the static initialization of
        /// ExpressionLexerTables before the lexer is used.
        /// </summary>
        static ExpressionLexer()
        {
            ExpressionLexerTables.Initialized = 0;
            _ = ExpressionLexerTables.Initialized;
        }
    }

    internal abstract class ExpressionLexerTables
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[][] Transitions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] Actions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly UnicodeTables Tables;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Initialized;
    }
}
