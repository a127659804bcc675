/*
 * Supplies the grammar actions and token callbacks for an LR parser run by the FSharp.Text.Parsing
 * engine, along with static ushort tables and tag fields. Each nested class is an F# function
 * object whose Invoke the engine calls, mostly once per reduction of one grammar rule. Invoke
 * reads that rule's right-hand-side values from IParseState by 1-based position and returns the
 * result boxed as object. Literal and name rules wrap token data in Expressions.Ast.Expr nodes.
 * The list rules build an FSharpList of Expr by prepending, so items come out in source order.
 * Most classes keep one shared Instance built by a static constructor, so the same object can be
 * handed to the engine each time.
 */
using System;
using System.Diagnostics;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace mqZo
{
    public abstract partial class TqZh
    {
        internal sealed partial class VqRI : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Builds a Variable node from a string carried by the rule's first symbol, and also
            /// records the end position of that symbol in the input.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // The cast throws InvalidCastException if position 1 carries anything other than a
                // string, and it passes null through unchanged.
                string text = (string)parseState.GetInput(1);
                return Expressions.Ast.Expr.NewVariable(text, parseState.InputEndPosition(1));
            }
        }

        [Serializable]
        internal sealed class StringTokenReduction : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Assigned once by the static constructor. The runtime runs that constructor before
            /// the first access to the type's static members, so reads never see the field unset.
            /// </summary>
            internal static readonly StringTokenReduction Instance;

            [DebuggerNonUserCode]
            internal StringTokenReduction()
            {
                // Every constructor and static constructor in this file makes this call first, and
                // each static constructor makes it before creating Instance.
                dLvA.DLvO.MTTr();
            }

            static StringTokenReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new StringTokenReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Same shape as the Variable reduction, but builds a Reference node, keeping the
                // end position of the symbol at position 1.
                return Expressions.Ast.Expr.NewReference(text, parseState.InputEndPosition(1));
            }
        }

        [Serializable]
        internal sealed class IntTokenReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly IntTokenReduction Instance;

            [DebuggerNonUserCode]
            internal IntTokenReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static IntTokenReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new IntTokenReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                // A cast from object to int is an unboxing conversion, so the value must be
                // exactly a boxed Int32. A boxed long or short throws InvalidCastException instead
                // of converting.
                int value = (int)parseState.GetInput(1);
                return Expressions.Ast.Expr.NewIntegerLiteral(value);
            }
        }

        [Serializable]
        internal sealed class DoubleTokenReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly DoubleTokenReduction Instance;

            [DebuggerNonUserCode]
            internal DoubleTokenReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static DoubleTokenReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new DoubleTokenReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                // Unboxing needs an exact match, so a token carrying a boxed int throws here
                // rather than widening to double.
                double value = (double)parseState.GetInput(1);
                return Expressions.Ast.Expr.NewNumberLiteral(value);
            }
        }

        [Serializable]
        internal sealed class BoolTokenReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly BoolTokenReduction Instance;

            [DebuggerNonUserCode]
            internal BoolTokenReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static BoolTokenReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new BoolTokenReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                // Throws InvalidCastException unless the value is a boxed bool, and throws
                // NullReferenceException if it is null.
                bool value = (bool)parseState.GetInput(1);
                return Expressions.Ast.Expr.NewBooleanLiteral(value);
            }
        }

        [Serializable]
        internal sealed class StringValueReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly StringValueReduction Instance;

            [DebuggerNonUserCode]
            internal StringValueReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static StringValueReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new StringValueReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Unlike the Reference and Variable reductions, no input position is kept for
                // string literals.
                return Expressions.Ast.Expr.NewStringLiteral(text);
            }
        }

        [Serializable]
        internal sealed class ParenthesizedReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly ParenthesizedReduction Instance;

            [DebuggerNonUserCode]
            internal ParenthesizedReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static ParenthesizedReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new ParenthesizedReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                // The expression is read from position 2, so the rule's first symbol is not used.
                // Wrapping it in Parenthesized keeps the grouping as its own node in the tree
                // instead of returning inner directly.
                Expressions.Ast.Expr inner = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(2));
                return Expressions.Ast.Expr.NewParenthesized(inner);
            }
        }

        [Serializable]
        internal sealed class EmptyListReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly EmptyListReduction Instance;

            [DebuggerNonUserCode]
            internal EmptyListReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static EmptyListReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new EmptyListReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                // Returns an empty Expr list without reading any symbol values.
                return FSharpList<Expressions.Ast.Expr>.Empty;
            }
        }

        [Serializable]
        internal sealed class SingletonListReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly SingletonListReduction Instance;

            [DebuggerNonUserCode]
            internal SingletonListReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static SingletonListReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new SingletonListReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                Expressions.Ast.Expr head = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1));
                // Builds a one-element list. Together with ConsListReduction this gives, for items
                // a, b, c reduced from the right: [c], then [b; c], then [a; b; c].
                return FSharpList<Expressions.Ast.Expr>.Cons(head, FSharpList<Expressions.Ast.Expr>.Empty);
            }
        }

        [Serializable]
        internal sealed class ConsListReduction : FSharpFunc<IParseState, object>
        {
            internal static readonly ConsListReduction Instance;

            [DebuggerNonUserCode]
            internal ConsListReduction()
            {
                dLvA.DLvO.MTTr();
            }

            static ConsListReduction()
            {
                dLvA.DLvO.MTTr();
                Instance = new ConsListReduction();
            }

            public override object Invoke(IParseState parseState)
            {
                Expressions.Ast.Expr head = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(parseState.GetInput(1));
                // Position 3 holds the list already built for the rest of the rule, and position 2
                // is never read. Cons puts head in front of it, so left-to-right order is kept.
                FSharpList<Expressions.Ast.Expr> tail = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Expressions.Ast.Expr>>(parseState.GetInput(3));
                return FSharpList<Expressions.Ast.Expr>.Cons(head, tail);
            }
        }

        [Serializable]
        internal sealed class TagOfTokenFunction : FSharpFunc<TqZh.wqST, int>
        {
            internal static readonly TagOfTokenFunction Instance;

            [DebuggerNonUserCode]
            internal TagOfTokenFunction()
            {
                dLvA.DLvO.MTTr();
            }

            static TagOfTokenFunction()
            {
                dLvA.DLvO.MTTr();
                Instance = new TagOfTokenFunction();
            }

            public override int Invoke(TqZh.wqST token)
            {
                // Wraps the static tag lookup as an F# function value, because the engine takes
                // its callbacks as FSharpFunc objects rather than as methods.
                return TqZh.sqZ0(token);
            }
        }

        [Serializable]
        internal sealed class DataOfTokenFunction : FSharpFunc<TqZh.wqST, object>
        {
            internal static readonly DataOfTokenFunction Instance;

            [DebuggerNonUserCode]
            internal DataOfTokenFunction()
            {
                dLvA.DLvO.MTTr();
            }

            static DataOfTokenFunction()
            {
                dLvA.DLvO.MTTr();
                Instance = new DataOfTokenFunction();
            }

            public override object Invoke(TqZh.wqST token)
            {
                // In the FSharp.Text.Parsing engine, the value returned here for a token is what
                // GetInput later yields for that symbol. That is why the reductions above cast it
                // straight to string, int, double or bool.
                return TqZh.DataOfToken(token);
            }
        }

        [Serializable]
        internal sealed class ParseErrorFunction : FSharpFunc<ParseErrorContext<TqZh.wqST>, Unit>
        {
            internal static readonly ParseErrorFunction Instance;

            [DebuggerNonUserCode]
            internal ParseErrorFunction()
            {
                dLvA.DLvO.MTTr();
            }

            static ParseErrorFunction()
            {
                dLvA.DLvO.MTTr();
                Instance = new ParseErrorFunction();
            }

            public override Unit Invoke(ParseErrorContext<TqZh.wqST> context)
            {
                // Null is how F# represents unit, so this callback ignores the error context and
                // reports nothing itself.
                return null;
            }
        }
    }
}

namespace CqRo
{
    internal abstract partial class pqRh
    {
        /// <summary>
        /// Static readonly means only a static constructor or field initializer of pqRh can assign
        /// these arrays. Readonly stops the field from being replaced, but not writes to its
        /// elements. DebuggerBrowsable Never hides each field from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] ActionTableElements;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] ActionTableRowOffsets;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] StateToProductionIndexesTableElements;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] StateToProductionIndexesTableRowOffsets;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] ReductionSymbolCounts;

        /// <summary>
        /// Like the other arrays, holds ushort entries. Any widening to int for indexing happens
        /// wherever the array is read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] Gotos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] SparseGotoTableRowOffsets;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] ProductionToNonTerminalTable;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] ImmediateActions;

        /// <summary>
        /// Unlike the arrays, this is a plain static int with no readonly. Any code in the assembly
        /// can change it at any time, and every parser sharing the type sees the change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int TagOfErrorTerminal;

        /// <summary>
        /// Also a mutable internal static int, so the same rule applies: one value shared by the
        /// whole assembly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int vqRS;
    }
}
