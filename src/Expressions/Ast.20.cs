/*
 * Defines the LessOrEqual case of Expr, holding left and right operand expressions exposed through
 * Left and Right; Expr.NewLessOrEqual creates it under tag 19.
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
        [DebuggerTypeProxy(typeof(LessOrEqualDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public partial class LessOrEqual : Expr
        {
            /// <summary>
            /// LessOrEqualDebugProxy reads this field directly, so the field needs at least
            /// internal access.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Field 0 of case 19, the first operand compared in CompareSameCase.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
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
            /// Field 1 of case 19; ordering consults it only when the Left operands compare equal.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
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
