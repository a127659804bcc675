/*
 * Defines the Divide case of Expr: an immutable pair of operand expressions, built through
 * Expr.NewDivide and read through Left and Right.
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
        [DebuggerTypeProxy(typeof(DivideDebugProxy))]
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Divide : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            /// <summary>
            /// Right operand; together with Left it decides the order between two Divide nodes.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Tag 14 goes to the base. IsDivide is true exactly when Tag is 14, and hashing starts
            /// from that same number, so two Divide nodes with equal operands hash alike.
            /// </summary>
            [DebuggerNonUserCode]
            internal Divide(Expr left, Expr right)
                : base(14)
            {
                this.left = left;
                this.right = right;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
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
