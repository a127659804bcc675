/*
 * Defines the And case of Expr, a binary node whose two operand expressions sit in readonly fields
 * and are read through Left and Right; Expr.NewAnd creates it as tag 22.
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
        [SpecialName]
        [DebuggerTypeProxy(typeof(AndDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public partial class And : Expr
        {
            /// <summary>
            /// Left operand; it decides the order between two And nodes unless the two left sides
            /// are equal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            /// <summary>
            /// Right operand, mapped as field 1 of case 22.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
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
