/*
 * Defines the GreaterThan case of Expr: an immutable node with two operand expressions, created
 * through Expr.NewGreaterThan and read through Left and Right.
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
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [DebuggerTypeProxy(typeof(GreaterThanDebugProxy))]
        public class GreaterThan : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            /// <summary>
            /// Right operand; it is mixed into the hash before Left.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Tag 20 is stored in the base. IsGreaterThan, GetHashCode and CompareSameCase
            /// dispatch on it, and it also orders different cases: GreaterThan against LessThan
            /// gives 20 - 18 = 2.
            /// </summary>
            [DebuggerNonUserCode]
            internal GreaterThan(Expr left, Expr right)
                : base(20)
            {
                this.left = left;
                this.right = right;
            }

            [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
            [DebuggerNonUserCode]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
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
