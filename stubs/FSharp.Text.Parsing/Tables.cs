// Stand-in for the outside library FsLexYacc.Runtime (FSharp.Text.Parsing; no package registry
// here serves it), written from its callers in this project: each generated expression parser
// (Parsing/dqRK.rqRu.std.cs, QrPV/XrPK.2.cs, mqZo, lx6q) builds a Tables from its reductions and
// its packed LALR tables and calls Interpret(lexer, lexbuf, 0) to get the parsed tree.
using System;
using System.Collections.Generic;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;

namespace FSharp.Text.Parsing
{
    /// <summary>
    /// The tables of an LALR(1) parser, in the layout the parser generator writes, and the engine
    /// that runs them.
    /// The action table and the goto table are sparse: for each row an offset gives the row's
    /// head in the element array (counted in pairs); the head pair is (number of entries, default
    /// value), followed by that many (key, value) pairs sorted by key. Action rows are states keyed
    /// by terminal tag; goto rows are nonterminals keyed by state. An action's two top bits give
    /// its kind (0 shift, 1 reduce, 2 error, 3 accept) and the other 14 bits the target state or
    /// production. An immediate action of 65535 means the state needs a lookahead token.
    /// </summary>
    public class Tables<TToken>
    {
        private const int KindMask = 0xC000;
        private const int ShiftKind = 0x0000;
        private const int ReduceKind = 0x4000;
        private const int AcceptKind = 0xC000;
        private const int NoImmediateAction = 0xFFFF;
        /// <summary>Tokens to take after a recovery before another error is reported.</summary>
        private const int ErrorQuietTokens = 3;

        private readonly FSharpFunc<IParseState, object>[] reductions;
        private readonly int endOfInputTag;
        private readonly FSharpFunc<TToken, int> tagOfToken;
        private readonly FSharpFunc<TToken, object> dataOfToken;
        private readonly ushort[] actionTableElements;
        private readonly ushort[] actionTableRowOffsets;
        private readonly ushort[] reductionSymbolCounts;
        private readonly ushort[] immediateActions;
        private readonly ushort[] gotos;
        private readonly ushort[] sparseGotoTableRowOffsets;
        private readonly ushort[] productionToNonTerminalTable;
        private readonly FSharpFunc<ParseErrorContext<TToken>, Unit> parseError;
        private readonly int tagOfErrorTerminal;

        /// <summary>
        /// The state-to-productions tables and the terminal count serve only error messages that
        /// nothing in this project reads, so they are taken and not kept.
        /// </summary>
        public Tables(
            FSharpFunc<IParseState, object>[] reductions,
            int endOfInputTag,
            FSharpFunc<TToken, int> tagOfToken,
            FSharpFunc<TToken, object> dataOfToken,
            ushort[] actionTableElements,
            ushort[] actionTableRowOffsets,
            ushort[] reductionSymbolCounts,
            ushort[] immediateActions,
            ushort[] gotos,
            ushort[] sparseGotoTableRowOffsets,
            ushort[] stateToProdIdxsTableElements,
            ushort[] stateToProdIdxsTableRowOffsets,
            ushort[] productionToNonTerminalTable,
            FSharpFunc<ParseErrorContext<TToken>, Unit> parseError,
            int numTerminals,
            int tagOfErrorTerminal)
        {
            this.reductions = reductions;
            this.endOfInputTag = endOfInputTag;
            this.tagOfToken = tagOfToken;
            this.dataOfToken = dataOfToken;
            this.actionTableElements = actionTableElements;
            this.actionTableRowOffsets = actionTableRowOffsets;
            this.reductionSymbolCounts = reductionSymbolCounts;
            this.immediateActions = immediateActions;
            this.gotos = gotos;
            this.sparseGotoTableRowOffsets = sparseGotoTableRowOffsets;
            this.productionToNonTerminalTable = productionToNonTerminalTable;
            this.parseError = parseError;
            this.tagOfErrorTerminal = tagOfErrorTerminal;
        }

        /// <summary>
        /// Parses the tokens that the lexer reads from lexbuf, starting in the given state, and
        /// returns the value of the start rule (the one that throws Accept). A syntax error is
        /// handed to the parse-error function; when no state on the stack can take the error
        /// terminal the parse ends with an exception.
        /// </summary>
        public object Interpret<TChar>(FSharpFunc<LexBuffer<TChar>, TToken> lexer, LexBuffer<TChar> lexbuf, int initialState)
        {
            if (lexer == null)
                throw new ArgumentNullException(nameof(lexer));
            if (lexbuf == null)
                throw new ArgumentNullException(nameof(lexbuf));

            List<int> states = new List<int> { initialState };
            // values[i] is the symbol shifted or reduced on the way into states[i + 1].
            List<Symbol> values = new List<Symbol>();
            ReductionState reduction = new ReductionState();

            bool haveLookahead = false;
            TToken lookahead = default(TToken);
            Position lookaheadStart = lexbuf.StartPos;
            Position lookaheadEnd = lexbuf.EndPos;
            int quietTokens = 0;

            while (true)
            {
                int state = states[states.Count - 1];
                int action = immediateActions[state];
                if (action == NoImmediateAction)
                {
                    if (!haveLookahead && !lexbuf.IsPastEndOfStream)
                    {
                        lookahead = lexer.Invoke(lexbuf);
                        lookaheadStart = lexbuf.StartPos;
                        lookaheadEnd = lexbuf.EndPos;
                        haveLookahead = true;
                    }
                    int tag = haveLookahead ? tagOfToken.Invoke(lookahead) : endOfInputTag;
                    action = ReadSparse(actionTableElements, actionTableRowOffsets, state, tag);
                }

                int kind = action & KindMask;
                int target = action & ~KindMask;
                if (kind == ShiftKind)
                {
                    if (quietTokens > 0)
                        quietTokens--;
                    object data = haveLookahead ? dataOfToken.Invoke(lookahead) : null;
                    values.Add(new Symbol(data, lookaheadStart, lookaheadEnd));
                    states.Add(target);
                    haveLookahead = false;
                }
                else if (kind == ReduceKind)
                {
                    int count = reductionSymbolCounts[target];
                    reduction.Load(values, count, lookaheadStart);
                    states.RemoveRange(states.Count - count, count);
                    values.RemoveRange(values.Count - count, count);
                    object result;
                    try
                    {
                        result = reductions[target].Invoke(reduction);
                    }
                    catch (Accept accepted)
                    {
                        return accepted.Result;
                    }
                    int nonTerminal = productionToNonTerminalTable[target];
                    int next = ReadSparse(gotos, sparseGotoTableRowOffsets, nonTerminal, states[states.Count - 1]);
                    values.Add(new Symbol(result, reduction.LeftStart, reduction.LeftEnd));
                    states.Add(next);
                }
                else if (kind == AcceptKind)
                {
                    return values.Count == 0 ? null : values[values.Count - 1].Value;
                }
                else
                {
                    if (quietTokens > 0)
                    {
                        // Still recovering from the last error: drop the token that does not fit.
                        if (!haveLookahead)
                            throw new Exception("Syntax error at end of input.");
                        haveLookahead = false;
                        continue;
                    }
                    FSharpOption<TToken> current = haveLookahead ? FSharpOption<TToken>.Some(lookahead) : null;
                    reduction.Load(values, 0, lookaheadStart);
                    parseError.Invoke(new ParseErrorContext<TToken>(reduction, current, "syntax error"));
                    // Recovery: unwind to the nearest state that can shift the error terminal.
                    int errorState = -1;
                    while (states.Count > 0)
                    {
                        int errorAction = ReadSparse(actionTableElements, actionTableRowOffsets, states[states.Count - 1], tagOfErrorTerminal);
                        if ((errorAction & KindMask) == ShiftKind)
                        {
                            errorState = errorAction & ~KindMask;
                            break;
                        }
                        states.RemoveAt(states.Count - 1);
                        if (values.Count > 0)
                            values.RemoveAt(values.Count - 1);
                    }
                    if (errorState < 0)
                        throw new Exception("Syntax error at offset " + lookaheadStart.pos_cnum + ".");
                    values.Add(new Symbol(null, lookaheadStart, lookaheadStart));
                    states.Add(errorState);
                    quietTokens = ErrorQuietTokens;
                }
            }
        }

        /// <summary>Looks a key up in one row of a sparse table; a missing key gives the row's default.</summary>
        private static int ReadSparse(ushort[] elements, ushort[] rowOffsets, int row, int key)
        {
            int head = rowOffsets[row];
            int count = elements[head * 2];
            int fallback = elements[head * 2 + 1];
            int low = head + 1;
            int high = head + 1 + count;
            while (low < high)
            {
                int mid = low + (high - low) / 2;
                int midKey = elements[mid * 2];
                if (midKey == key)
                    return elements[mid * 2 + 1];
                if (midKey < key)
                    low = mid + 1;
                else
                    high = mid;
            }
            return fallback;
        }

        private struct Symbol
        {
            internal readonly object Value;
            internal readonly Position Start;
            internal readonly Position End;

            internal Symbol(object value, Position start, Position end)
            {
                Value = value;
                Start = start;
                End = end;
            }
        }

        /// <summary>The right-hand side of the rule being reduced, as the reduction sees it.</summary>
        private sealed class ReductionState : IParseState
        {
            private Symbol[] symbols = new Symbol[0];
            private int count;
            internal Position LeftStart;
            internal Position LeftEnd;

            /// <summary>Takes the top count symbols; an empty rule sits where the next token starts.</summary>
            internal void Load(List<Symbol> stack, int count, Position emptyAt)
            {
                if (symbols.Length < count)
                    symbols = new Symbol[count];
                this.count = count;
                stack.CopyTo(stack.Count - count, symbols, 0, count);
                if (count > 0)
                {
                    LeftStart = symbols[0].Start;
                    LeftEnd = symbols[count - 1].End;
                }
                else
                {
                    Position at = stack.Count > 0 ? stack[stack.Count - 1].End : emptyAt;
                    LeftStart = at;
                    LeftEnd = at;
                }
            }

            public object GetInput(int index)
            {
                if (index < 1 || index > count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return symbols[index - 1].Value;
            }

            public Position InputEndPosition(int index)
            {
                if (index < 1 || index > count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return symbols[index - 1].End;
            }
        }
    }
}
