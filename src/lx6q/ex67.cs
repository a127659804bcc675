// Build C's expression parser: the token type, the reductions that build txRG.Syntax.Expr nodes
// and the packed LALR(1) tables, in the layout FSharp.Text.Parsing.Tables reads (build A's twin:
// mqZo.TqZh with CqRo.pqRh, build B's: QrPV.XrPK). The generated tables did not survive in the
// tree; these are build A's rebuilt ones, copied, since the three builds share one grammar:
//   0 _start: start                      1 start: logical EOF
//   2-4 logical: equality | logical AND equality | logical OR equality
//   5-7 equality: relational | equality EQ relational | equality NEQ relational
//   8-12 relational: additive | relational (LT | LTE | GT | GTE) additive
//   13-15 additive: mult | additive PLUS mult | additive MINUS mult
//   16-19 mult: unary | mult (TIMES | DIVIDE | MODULO) unary
//   20, 34, 22, 23 unary: postfix | MINUS unary | NOT unary | PLUS unary
//   24-26 postfix: postfix DOT IDENTIFIER LPAREN args RPAREN | postfix DOT IDENTIFIER | atom
//   27-33, 21 atom: GLOBAL | VARIABLE | IDENTIFIER | INT | FLOAT | BOOL | STRING | LPAREN logical RPAREN (a name
//   builds a Reference, which the converter binds through axbi.ID; the Identifier and Variable nodes are the
//   item members that it hands to axbi.Item)
//   35-37 args: (empty) | logical | logical COMMA args
// Token tags: EOF 0, LPAREN 1, RPAREN 2, DOT 3, COMMA 4, NOT 5, EQ 6, NEQ 7, LT 8, LTE 9, GT 10,
// GTE 11, AND 12, OR 13, PLUS 14, MINUS 15, TIMES 16, DIVIDE 17, MODULO 18, BOOL 19, FLOAT 20,
// INT 21, GLOBAL 22, VARIABLE 23, IDENTIFIER 24, STRING 25; error 26, end of input 28.
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using txRG;

namespace lx6q
{
    public abstract class ex67
    {
        private const int EndOfInputTag = 28;
        private const int TerminalCount = 29;
        private const int ErrorTerminalTag = 26;

        private static readonly ushort[] ActionTableElements;
        private static readonly ushort[] ActionTableRowOffsets;
        private static readonly ushort[] StateToProductionIndexesTableElements;
        private static readonly ushort[] StateToProductionIndexesTableRowOffsets;
        private static readonly ushort[] ReductionSymbolCounts;
        private static readonly ushort[] Gotos;
        private static readonly ushort[] SparseGotoTableRowOffsets;
        private static readonly ushort[] ProductionToNonTerminalTable;
        private static readonly ushort[] ImmediateActions;

        /// <summary>
        /// A new Tables is built on each call, over the one set of shared arrays.
        /// </summary>
        public static Tables<Wx6a> KBHs()
        {
            FSharpFunc<IParseState, object>[] reductions = new FSharpFunc<IParseState, object>[ReductionSymbolCounts.Length];
            for (int i = 0; i < reductions.Length; i++)
            {
                reductions[i] = new Reduction(i);
            }
            return new Tables<Wx6a>(reductions, EndOfInputTag, new TagOfToken(), new DataOfToken(), ActionTableElements, ActionTableRowOffsets, ReductionSymbolCounts, ImmediateActions, Gotos, SparseGotoTableRowOffsets, StateToProductionIndexesTableElements, StateToProductionIndexesTableRowOffsets, ProductionToNonTerminalTable, new ParseError(), TerminalCount, ErrorTerminalTag);
        }

        /// <summary>
        /// A token of the expression lexer (wx6d.kx6x): its tag, and for tags 19 to 25 its value.
        /// Tokens without a value are shared instances.
        /// </summary>
        public class Wx6a
        {
            internal readonly int Tag;
            internal readonly object Data;

            private Wx6a(int tag, object data)
            {
                Tag = tag;
                Data = data;
            }

            public static readonly Wx6a EOF = new Wx6a(0, null);
            public static readonly Wx6a LPAREN = new Wx6a(1, null);
            public static readonly Wx6a RPAREN = new Wx6a(2, null);
            public static readonly Wx6a DOT = new Wx6a(3, null);
            public static readonly Wx6a COMMA = new Wx6a(4, null);
            public static readonly Wx6a NOT = new Wx6a(5, null);
            public static readonly Wx6a EQ = new Wx6a(6, null);
            public static readonly Wx6a NEQ = new Wx6a(7, null);
            public static readonly Wx6a LT = new Wx6a(8, null);
            public static readonly Wx6a LTE = new Wx6a(9, null);
            public static readonly Wx6a GT = new Wx6a(10, null);
            public static readonly Wx6a GTE = new Wx6a(11, null);
            public static readonly Wx6a AND = new Wx6a(12, null);
            public static readonly Wx6a OR = new Wx6a(13, null);
            public static readonly Wx6a PLUS = new Wx6a(14, null);
            public static readonly Wx6a MINUS = new Wx6a(15, null);
            public static readonly Wx6a TIMES = new Wx6a(16, null);
            public static readonly Wx6a DIVIDE = new Wx6a(17, null);
            public static readonly Wx6a MODULO = new Wx6a(18, null);

            public static Wx6a NewBOOL(bool value) { return new Wx6a(19, value); }
            public static Wx6a NewFLOAT(double value) { return new Wx6a(20, value); }
            public static Wx6a NewINT(int value) { return new Wx6a(21, value); }
            public static Wx6a NewGLOBAL(string value) { return new Wx6a(22, value); }
            public static Wx6a NewVARIABLE(string value) { return new Wx6a(23, value); }
            public static Wx6a NewIDENTIFIER(string value) { return new Wx6a(24, value); }
            public static Wx6a NewSTRING(string value) { return new Wx6a(25, value); }
        }

        private sealed class TagOfToken : FSharpFunc<Wx6a, int>
        {
            public override int Invoke(Wx6a token)
            {
                return token.Tag;
            }
        }

        private sealed class DataOfToken : FSharpFunc<Wx6a, object>
        {
            public override object Invoke(Wx6a token)
            {
                return token.Data;
            }
        }

        /// <summary>
        /// Reports nothing: the engine raises the parse error itself after this returns.
        /// </summary>
        private sealed class ParseError : FSharpFunc<ParseErrorContext<Wx6a>, Unit>
        {
            public override Unit Invoke(ParseErrorContext<Wx6a> context)
            {
                return null;
            }
        }

        /// <summary>
        /// The action of one production: GetInput is 1-based over the right-hand-side symbols.
        /// </summary>
        private sealed class Reduction : FSharpFunc<IParseState, object>
        {
            private readonly int production;

            internal Reduction(int production)
            {
                this.production = production;
            }

            public override object Invoke(IParseState state)
            {
                switch (production)
                {
                    case 0:
                        // Ends the parse, carrying the start symbol's tree out as the result.
                        throw new Accept(state.GetInput(1));
                    case 3: return Syntax.Expr.NewBinary22(state.GetInput(1), state.GetInput(3));
                    case 4: return Syntax.Expr.NewBinary23(state.GetInput(1), state.GetInput(3));
                    case 6: return Syntax.Expr.NewBinary16(state.GetInput(1), state.GetInput(3));
                    case 7: return Syntax.Expr.NewBinary17(state.GetInput(1), state.GetInput(3));
                    case 9: return Syntax.Expr.NewBinary18(state.GetInput(1), state.GetInput(3));
                    case 10: return Syntax.Expr.NewBinary19(state.GetInput(1), state.GetInput(3));
                    case 11: return Syntax.Expr.NewBinary20(state.GetInput(1), state.GetInput(3));
                    case 12: return Syntax.Expr.NewBinary21(state.GetInput(1), state.GetInput(3));
                    case 14: return Syntax.Expr.NewBinary11(state.GetInput(1), state.GetInput(3));
                    case 15: return Syntax.Expr.NewBinary12(state.GetInput(1), state.GetInput(3));
                    case 17: return Syntax.Expr.NewBinary13(state.GetInput(1), state.GetInput(3));
                    case 18: return Syntax.Expr.NewBinary14(state.GetInput(1), state.GetInput(3));
                    case 19: return Syntax.Expr.NewBinary15(state.GetInput(1), state.GetInput(3));
                    // The grouping rule: the inner expression sits between the parentheses.
                    case 21: return Syntax.Expr.NewUnary7(state.GetInput(2));
                    case 22: return Syntax.Expr.NewUnary8(state.GetInput(2));
                    case 23: return Syntax.Expr.NewUnary10(state.GetInput(2));
                    case 34: return Syntax.Expr.NewUnary9(state.GetInput(2));
                    case 24: return Syntax.Expr.NewCall(state.GetInput(1), state.GetInput(3), (FSharpList<Syntax.Expr>)state.GetInput(5));
                    case 25: return Syntax.Expr.NewMember(state.GetInput(1), state.GetInput(3));
                    // Names carry the end position of their token.
                    case 27: return Syntax.Expr.NewIdentifier(state.GetInput(1), state.InputEndPosition(1));
                    case 28: return Syntax.Expr.NewVariable(state.GetInput(1), state.InputEndPosition(1));
                    case 29: return Syntax.Expr.NewReference(state.GetInput(1), state.InputEndPosition(1));
                    case 30: return Syntax.Expr.NewIntLiteral((int)state.GetInput(1));
                    case 31: return Syntax.Expr.NewFloatLiteral((double)state.GetInput(1));
                    case 32: return Syntax.Expr.NewBoolLiteral((bool)state.GetInput(1));
                    case 33: return Syntax.Expr.NewStringLiteral(state.GetInput(1));
                    case 35: return FSharpList<Syntax.Expr>.Empty;
                    case 36: return FSharpList<Syntax.Expr>.Cons((Syntax.Expr)state.GetInput(1), FSharpList<Syntax.Expr>.Empty);
                    case 37: return FSharpList<Syntax.Expr>.Cons((Syntax.Expr)state.GetInput(1), (FSharpList<Syntax.Expr>)state.GetInput(3));
                    // 1, 2, 5, 8, 13, 16, 20 and 26 pass their first symbol on unchanged.
                    default: return state.GetInput(1);
                }
            }
        }

        static ex67()
        {
            ActionTableElements = new ushort[]
            {
                11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9,
                24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7,
                22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5,
                20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3,
                15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1,
                5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11,
                17, 32768, 0, 16416, 2, 16416, 3, 16416, 4, 16416, 6, 16416, 7, 16416, 8, 16416, 9, 16416, 10, 16416,
                11, 16416, 12, 16416, 13, 16416, 14, 16416, 15, 16416, 16, 16416, 17, 16416, 18, 16416, 17, 32768, 0, 16415,
                2, 16415, 3, 16415, 4, 16415, 6, 16415, 7, 16415, 8, 16415, 9, 16415, 10, 16415, 11, 16415, 12, 16415,
                13, 16415, 14, 16415, 15, 16415, 16, 16415, 17, 16415, 18, 16415, 17, 32768, 0, 16414, 2, 16414, 3, 16414,
                4, 16414, 6, 16414, 7, 16414, 8, 16414, 9, 16414, 10, 16414, 11, 16414, 12, 16414, 13, 16414, 14, 16414,
                15, 16414, 16, 16414, 17, 16414, 18, 16414, 17, 32768, 0, 16413, 2, 16413, 3, 16413, 4, 16413, 6, 16413,
                7, 16413, 8, 16413, 9, 16413, 10, 16413, 11, 16413, 12, 16413, 13, 16413, 14, 16413, 15, 16413, 16, 16413,
                17, 16413, 18, 16413, 17, 32768, 0, 16412, 2, 16412, 3, 16412, 4, 16412, 6, 16412, 7, 16412, 8, 16412,
                9, 16412, 10, 16412, 11, 16412, 12, 16412, 13, 16412, 14, 16412, 15, 16412, 16, 16412, 17, 16412, 18, 16412,
                17, 32768, 0, 16411, 2, 16411, 3, 16411, 4, 16411, 6, 16411, 7, 16411, 8, 16411, 9, 16411, 10, 16411,
                11, 16411, 12, 16411, 13, 16411, 14, 16411, 15, 16411, 16, 16411, 17, 16411, 18, 16411, 17, 32768, 0, 16417,
                2, 16417, 3, 16417, 4, 16417, 6, 16417, 7, 16417, 8, 16417, 9, 16417, 10, 16417, 11, 16417, 12, 16417,
                13, 16417, 14, 16417, 15, 16417, 16, 16417, 17, 16417, 18, 16417, 1, 32768, 28, 16384, 3, 32768, 0, 25,
                12, 26, 13, 27, 7, 32768, 0, 16386, 2, 16386, 4, 16386, 6, 28, 7, 29, 12, 16386, 13, 16386,
                11, 32768, 0, 16389, 2, 16389, 4, 16389, 6, 16389, 7, 16389, 8, 30, 9, 31, 10, 32, 11, 33,
                12, 16389, 13, 16389, 13, 32768, 0, 16392, 2, 16392, 4, 16392, 6, 16392, 7, 16392, 8, 16392, 9, 16392,
                10, 16392, 11, 16392, 12, 16392, 13, 16392, 14, 34, 15, 35, 16, 32768, 0, 16397, 2, 16397, 4, 16397,
                6, 16397, 7, 16397, 8, 16397, 9, 16397, 10, 16397, 11, 16397, 12, 16397, 13, 16397, 14, 16397, 15, 16397,
                16, 36, 17, 37, 18, 38, 16, 32768, 0, 16400, 2, 16400, 4, 16400, 6, 16400, 7, 16400, 8, 16400,
                9, 16400, 10, 16400, 11, 16400, 12, 16400, 13, 16400, 14, 16400, 15, 16400, 16, 16400, 17, 16400, 18, 16400,
                17, 32768, 0, 16404, 2, 16404, 3, 39, 4, 16404, 6, 16404, 7, 16404, 8, 16404, 9, 16404, 10, 16404,
                11, 16404, 12, 16404, 13, 16404, 14, 16404, 15, 16404, 16, 16404, 17, 16404, 18, 16404, 17, 32768, 0, 16410,
                2, 16410, 3, 16410, 4, 16410, 6, 16410, 7, 16410, 8, 16410, 9, 16410, 10, 16410, 11, 16410, 12, 16410,
                13, 16410, 14, 16410, 15, 16410, 16, 16410, 17, 16410, 18, 16410, 3, 32768, 2, 40, 12, 26, 13, 27,
                16, 32768, 0, 16406, 2, 16406, 4, 16406, 6, 16406, 7, 16406, 8, 16406, 9, 16406, 10, 16406, 11, 16406,
                12, 16406, 13, 16406, 14, 16406, 15, 16406, 16, 16406, 17, 16406, 18, 16406, 16, 32768, 0, 16407, 2, 16407,
                4, 16407, 6, 16407, 7, 16407, 8, 16407, 9, 16407, 10, 16407, 11, 16407, 12, 16407, 13, 16407, 14, 16407,
                15, 16407, 16, 16407, 17, 16407, 18, 16407, 16, 32768, 0, 16418, 2, 16418, 4, 16418, 6, 16418, 7, 16418,
                8, 16418, 9, 16418, 10, 16418, 11, 16418, 12, 16418, 13, 16418, 14, 16418, 15, 16418, 16, 16418, 17, 16418,
                18, 16418, 1, 32768, 28, 16385, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6,
                21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4,
                19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2,
                14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768,
                1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8,
                25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10,
                23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6,
                21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4,
                19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2,
                14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768,
                1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8,
                25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10,
                23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6,
                21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2, 14, 3, 15, 4,
                19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 11, 32768, 1, 1, 5, 2,
                14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9, 24, 8, 25, 11, 1, 32768,
                24, 54, 17, 32768, 0, 16405, 2, 16405, 3, 16405, 4, 16405, 6, 16405, 7, 16405, 8, 16405, 9, 16405,
                10, 16405, 11, 16405, 12, 16405, 13, 16405, 14, 16405, 15, 16405, 16, 16405, 17, 16405, 18, 16405, 7, 32768,
                0, 16387, 2, 16387, 4, 16387, 6, 28, 7, 29, 12, 16387, 13, 16387, 7, 32768, 0, 16388, 2, 16388,
                4, 16388, 6, 28, 7, 29, 12, 16388, 13, 16388, 11, 32768, 0, 16390, 2, 16390, 4, 16390, 6, 16390,
                7, 16390, 8, 30, 9, 31, 10, 32, 11, 33, 12, 16390, 13, 16390, 11, 32768, 0, 16391, 2, 16391,
                4, 16391, 6, 16391, 7, 16391, 8, 30, 9, 31, 10, 32, 11, 33, 12, 16391, 13, 16391, 13, 32768,
                0, 16393, 2, 16393, 4, 16393, 6, 16393, 7, 16393, 8, 16393, 9, 16393, 10, 16393, 11, 16393, 12, 16393,
                13, 16393, 14, 34, 15, 35, 13, 32768, 0, 16394, 2, 16394, 4, 16394, 6, 16394, 7, 16394, 8, 16394,
                9, 16394, 10, 16394, 11, 16394, 12, 16394, 13, 16394, 14, 34, 15, 35, 13, 32768, 0, 16395, 2, 16395,
                4, 16395, 6, 16395, 7, 16395, 8, 16395, 9, 16395, 10, 16395, 11, 16395, 12, 16395, 13, 16395, 14, 34,
                15, 35, 13, 32768, 0, 16396, 2, 16396, 4, 16396, 6, 16396, 7, 16396, 8, 16396, 9, 16396, 10, 16396,
                11, 16396, 12, 16396, 13, 16396, 14, 34, 15, 35, 16, 32768, 0, 16398, 2, 16398, 4, 16398, 6, 16398,
                7, 16398, 8, 16398, 9, 16398, 10, 16398, 11, 16398, 12, 16398, 13, 16398, 14, 16398, 15, 16398, 16, 36,
                17, 37, 18, 38, 16, 32768, 0, 16399, 2, 16399, 4, 16399, 6, 16399, 7, 16399, 8, 16399, 9, 16399,
                10, 16399, 11, 16399, 12, 16399, 13, 16399, 14, 16399, 15, 16399, 16, 36, 17, 37, 18, 38, 16, 32768,
                0, 16401, 2, 16401, 4, 16401, 6, 16401, 7, 16401, 8, 16401, 9, 16401, 10, 16401, 11, 16401, 12, 16401,
                13, 16401, 14, 16401, 15, 16401, 16, 16401, 17, 16401, 18, 16401, 16, 32768, 0, 16402, 2, 16402, 4, 16402,
                6, 16402, 7, 16402, 8, 16402, 9, 16402, 10, 16402, 11, 16402, 12, 16402, 13, 16402, 14, 16402, 15, 16402,
                16, 16402, 17, 16402, 18, 16402, 16, 32768, 0, 16403, 2, 16403, 4, 16403, 6, 16403, 7, 16403, 8, 16403,
                9, 16403, 10, 16403, 11, 16403, 12, 16403, 13, 16403, 14, 16403, 15, 16403, 16, 16403, 17, 16403, 18, 16403,
                18, 32768, 0, 16409, 1, 55, 2, 16409, 3, 16409, 4, 16409, 6, 16409, 7, 16409, 8, 16409, 9, 16409,
                10, 16409, 11, 16409, 12, 16409, 13, 16409, 14, 16409, 15, 16409, 16, 16409, 17, 16409, 18, 16409, 12, 32768,
                1, 1, 2, 16419, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9,
                24, 8, 25, 11, 4, 32768, 2, 16420, 4, 58, 12, 26, 13, 27, 1, 32768, 2, 59, 12, 32768,
                1, 1, 2, 16419, 5, 2, 14, 3, 15, 4, 19, 5, 20, 6, 21, 7, 22, 10, 23, 9,
                24, 8, 25, 11, 17, 32768, 0, 16408, 2, 16408, 3, 16408, 4, 16408, 6, 16408, 7, 16408, 8, 16408,
                9, 16408, 10, 16408, 11, 16408, 12, 16408, 13, 16408, 14, 16408, 15, 16408, 16, 16408, 17, 16408, 18, 16408,
                1, 32768, 2, 16421
            };

            ActionTableRowOffsets = new ushort[]
            {
                0, 12, 24, 36, 48, 60, 78, 96, 114, 132, 150, 168, 186, 188, 192, 200, 212, 226, 243, 260,
                278, 296, 300, 317, 334, 351, 353, 365, 377, 389, 401, 413, 425, 437, 449, 461, 473, 485, 497, 509,
                511, 529, 537, 545, 557, 569, 583, 597, 611, 625, 642, 659, 676, 693, 710, 729, 742, 747, 749, 762,
                780
            };

            StateToProductionIndexesTableElements = new ushort[]
            {
                35, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18,
                19, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 33, 2, 3, 4,
                5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24,
                25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 15, 20, 34, 22, 23, 24, 25, 26, 27, 28,
                29, 30, 31, 32, 33, 21, 15, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32,
                33, 21, 15, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 1, 32,
                1, 31, 1, 30, 1, 29, 1, 28, 1, 27, 1, 33, 1, 0, 3, 1, 3, 4, 3, 2,
                6, 7, 5, 5, 9, 10, 11, 12, 3, 8, 14, 15, 4, 13, 17, 18, 19, 1, 16, 3,
                20, 24, 25, 1, 26, 3, 3, 4, 21, 1, 22, 1, 23, 1, 34, 1, 1, 31, 3, 5,
                6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24, 25,
                26, 27, 28, 29, 30, 31, 32, 33, 21, 31, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13,
                14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33,
                21, 28, 6, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24,
                25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 28, 7, 8, 9, 10, 11, 12, 13, 14, 15,
                16, 17, 18, 19, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 23,
                9, 13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31,
                32, 33, 21, 23, 10, 13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24, 25, 26, 27,
                28, 29, 30, 31, 32, 33, 21, 23, 11, 13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23,
                24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 23, 12, 13, 14, 15, 16, 17, 18, 19,
                20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 20, 14, 16, 17, 18,
                19, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 20, 15, 16, 17,
                18, 19, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 16, 17, 20,
                34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 16, 18, 20, 34, 22, 23,
                24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 21, 16, 19, 20, 34, 22, 23, 24, 25, 26,
                27, 28, 29, 30, 31, 32, 33, 21, 2, 24, 25, 1, 21, 3, 3, 6, 7, 3, 4, 6,
                7, 5, 6, 9, 10, 11, 12, 5, 7, 9, 10, 11, 12, 3, 9, 14, 15, 3, 10, 14,
                15, 3, 11, 14, 15, 3, 12, 14, 15, 4, 14, 17, 18, 19, 4, 15, 17, 18, 19, 1,
                17, 1, 18, 1, 19, 2, 24, 25, 36, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12,
                13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32,
                33, 21, 35, 36, 37, 4, 3, 4, 36, 37, 1, 24, 36, 2, 3, 4, 5, 6, 7, 8,
                9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 34, 22, 23, 24, 25, 26, 27, 28,
                29, 30, 31, 32, 33, 21, 35, 36, 37, 1, 24, 1, 37
            };

            StateToProductionIndexesTableRowOffsets = new ushort[]
            {
                0, 36, 70, 86, 102, 118, 120, 122, 124, 126, 128, 130, 132, 134, 138, 142, 148, 152, 157, 159,
                163, 165, 169, 171, 173, 175, 177, 209, 241, 270, 299, 323, 347, 371, 395, 416, 437, 454, 471, 488,
                491, 493, 497, 501, 507, 513, 517, 521, 525, 529, 534, 539, 541, 543, 545, 548, 585, 590, 592, 629,
                631
            };

            ReductionSymbolCounts = new ushort[]
            {
                1, 2, 1, 3, 3, 1, 3, 3, 1, 3, 3, 3, 3, 1, 3, 3, 1, 3, 3, 3,
                1, 3, 2, 2, 6, 3, 1, 1, 1, 1, 1, 1, 1, 1, 2, 0, 1, 3
            };

            Gotos = new ushort[]
            {
                0, 0, 1, 0, 0, 12, 4, 0, 0, 13, 1, 21, 55, 56, 58, 56, 6, 0, 0, 14,
                1, 14, 26, 41, 27, 42, 55, 14, 58, 14, 8, 0, 0, 15, 1, 15, 26, 15, 27, 15,
                28, 43, 29, 44, 55, 15, 58, 15, 12, 0, 0, 16, 1, 16, 26, 16, 27, 16, 28, 16,
                29, 16, 30, 45, 31, 46, 32, 47, 33, 48, 55, 16, 58, 16, 14, 0, 0, 17, 1, 17,
                26, 17, 27, 17, 28, 17, 29, 17, 30, 17, 31, 17, 32, 17, 33, 17, 34, 49, 35, 50,
                55, 17, 58, 17, 20, 0, 0, 18, 1, 18, 2, 22, 3, 23, 4, 24, 26, 18, 27, 18,
                28, 18, 29, 18, 30, 18, 31, 18, 32, 18, 33, 18, 34, 18, 35, 18, 36, 51, 37, 52,
                38, 53, 55, 18, 58, 18, 20, 0, 0, 19, 1, 19, 2, 19, 3, 19, 4, 19, 26, 19,
                27, 19, 28, 19, 29, 19, 30, 19, 31, 19, 32, 19, 33, 19, 34, 19, 35, 19, 36, 19,
                37, 19, 38, 19, 55, 19, 58, 19, 20, 0, 0, 20, 1, 20, 2, 20, 3, 20, 4, 20,
                26, 20, 27, 20, 28, 20, 29, 20, 30, 20, 31, 20, 32, 20, 33, 20, 34, 20, 35, 20,
                36, 20, 37, 20, 38, 20, 55, 20, 58, 20, 2, 0, 55, 57, 58, 60
            };

            SparseGotoTableRowOffsets = new ushort[]
            {
                0, 1, 3, 8, 15, 24, 37, 52, 73, 94, 115
            };

            ProductionToNonTerminalTable = new ushort[]
            {
                0, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 4, 4, 5, 5, 5, 6, 6, 6, 6,
                7, 9, 7, 7, 8, 8, 8, 9, 9, 9, 9, 9, 9, 9, 7, 10, 10, 10
            };

            ImmediateActions = new ushort[]
            {
                65535, 65535, 65535, 65535, 65535, 16416, 16415, 16414, 16413, 16412, 16411, 16417, 16384, 65535, 65535, 65535, 65535, 65535, 16400, 65535,
                16410, 65535, 16406, 16407, 16418, 16385, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535,
                16405, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 65535, 16401, 16402, 16403, 65535, 65535, 65535, 65535, 65535, 16408,
                16421
            };
        }
    }
}
