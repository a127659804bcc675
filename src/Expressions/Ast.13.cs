/*
 * Defines the Subtract case of Expr: two operand expressions fixed at construction and read
 * through Left and Right, built by Expr.NewSubtract.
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
        [DebuggerTypeProxy(typeof(SubtractDebugProxy))]
        public class Subtract : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            /// <summary>
            /// Right operand; Expr.GetHashCode mixes it in before Left, but CompareSameCase
            /// compares it after Left.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Stores tag 12 in the base so that tag-based dispatch (IsSubtract, hashing,
            /// CompareSameCase) recognises this node; the operands are stored exactly as given.
            /// </summary>
            [DebuggerNonUserCode]
            internal Subtract(Expr left, Expr right)
                : base(12)
            {
                this.left = left;
                this.right = right;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
            [DebuggerNonUserCode]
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
