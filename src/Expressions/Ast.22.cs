/*
 * Defines the GreaterOrEqual case of Expr, a node with a left and a right expression fixed at
 * construction; Expr.NewGreaterOrEqual builds it, and Left and Right read it back.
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
        [DebuggerTypeProxy(typeof(GreaterOrEqualDebugProxy))]
        public class GreaterOrEqual : Expr
        {
            /// <summary>
            /// Hidden from the debugger; GreaterOrEqualDebugProxy shows it instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Passes tag 21, the value IsGreaterOrEqual tests for. The operands are stored without
            /// checks, so whatever the factory cast in is kept as it is.
            /// </summary>
            [DebuggerNonUserCode]
            internal GreaterOrEqual(Expr left, Expr right)
                : base(21)
            {
                this.left = left;
                this.right = right;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
            public Expr Left
            {
                [DebuggerNonUserCode]
                get
                {
                    return left;
                }
            }

            /// <summary>
            /// Field 1 of case 21; it is compared only after the Left operands tie.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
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
