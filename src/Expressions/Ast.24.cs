/*
 * Defines the Or case of Expr: a left and a right operand, stored once, exposed read-only and
 * constructed through Expr.NewOr.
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
        [DebuggerTypeProxy(typeof(OrDebugProxy))]
        public class Or : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            /// <summary>
            /// Right operand; it is hashed ahead of Left.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Tag 23 goes to the base. It seeds the hash and is the key CompareSameCase switches
            /// on, so any change to it must be matched in both switches and in IsOr.
            /// </summary>
            [DebuggerNonUserCode]
            internal Or(Expr left, Expr right)
                : base(23)
            {
                this.left = left;
                this.right = right;
            }

            /// <summary>
            /// Field 0 of case 23; it is the first operand compared in ordering.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
            public Expr Right
            {
                [DebuggerNonUserCode]
                get
                {
                    return right;
                }
            }
        }
    }
}
