/*
 * Defines the Multiply case of Expr, holding a left and a right operand behind read-only Left and
 * Right properties; Expr.NewMultiply creates it and tag 13 marks it.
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
        [DebuggerTypeProxy(typeof(MultiplyDebugProxy))]
        [SpecialName]
        public partial class Multiply : Expr
        {
            /// <summary>
            /// Hidden from the debugger view; MultiplyDebugProxy reads this internal field directly
            /// to show Left.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            /// <summary>
            /// CompilationMapping(Field, 13, 1) ties Right to the second field of case 13 for F#
            /// reflection.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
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
