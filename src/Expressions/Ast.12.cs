/*
 * Defines the Add case of Expr, a binary node whose left and right operands sit in readonly fields
 * and are read through Left and Right; Expr.NewAdd builds it with tag 11.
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
        [DebuggerTypeProxy(typeof(AddDebugProxy))]
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public partial class Add : Expr
        {
            /// <summary>
            /// Left operand; when two Add nodes are compared this side is checked first, and Right
            /// is consulted only on a tie.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            /// <summary>
            /// CompilationMapping(Field, 11, 1) marks Right as the second field of case 11.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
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
