/*
 * Defines the Not case of Expr, a unary node with one operand that is exposed as Item and created
 * by Expr.NewNot.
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
        [Serializable]
        [DebuggerTypeProxy(typeof(NotDebugProxy))]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Not : Expr
        {
            /// <summary>
            /// Operand; it is hashed and compared recursively.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr item;

            /// <summary>
            /// Passes tag 8; when cases differ, a Not sorts after a Negate (tag 7) and before a
            /// Parenthesized (tag 9).
            /// </summary>
            [DebuggerNonUserCode]
            internal Not(Expr item)
                : base(8)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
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
