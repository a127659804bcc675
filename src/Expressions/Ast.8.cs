/*
 * Defines the Negate case of Expr: a unary node with one operand, read through Item and built by
 * Expr.NewNegate with tag 7.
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
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(NegateDebugProxy))]
        public class Negate : Expr
        {
            /// <summary>
            /// The operand; hashing and ordering of a Negate node simply recurse into it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr item;

            [DebuggerNonUserCode]
            internal Negate(Expr item)
                : base(7)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 7.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode]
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
