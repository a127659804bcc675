/*
 * Defines the NotEqual case of Expr: two operand expressions stored at construction and read
 * through Left and Right, created by Expr.NewNotEqual.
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
        [DebuggerTypeProxy(typeof(NotEqualDebugProxy))]
        public class NotEqual : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Tag 17 identifies this case. Hashing seeds with 17, so a NotEqual and an Equal over
            /// the same operands start from different seeds.
            /// </summary>
            [DebuggerNonUserCode]
            internal NotEqual(Expr left, Expr right)
                : base(17)
            {
                this.left = left;
                this.right = right;
            }

            [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
            [DebuggerNonUserCode]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            /// <summary>
            /// Mapped as field 1 of case 17, matching NotEqualDebugProxy.Right.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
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
