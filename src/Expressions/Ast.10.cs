/*
 * Defines the Parenthesized case of the Expr union, a node holding exactly one inner expression,
 * read through Item; Expr.NewParenthesized builds it and tag 9 identifies it.
 */
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Expressions;

public abstract partial class Ast
{
    public abstract partial class Expr
    {
        [SpecialName]
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ParenthesizedDebugProxy))]
        public partial class Parenthesized : Expr
        {
            /// <summary>
            /// Set once when the node is built; the debugger hides it and shows
            /// ParenthesizedDebugProxy.Item instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr item;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            public Expr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
    }
}
