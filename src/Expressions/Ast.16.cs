/*
 * Defines the Modulo case of Expr, a node with two child expressions set once in the constructor
 * and exposed through Left and Right; Expr.NewModulo is the public way to build it.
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
        [DebuggerTypeProxy(typeof(ModuloDebugProxy))]
        public class Modulo : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Tag 15, passed to the base, selects the Modulo branches of GetHashCode and
            /// CompareSameCase.
            /// </summary>
            [DebuggerNonUserCode]
            internal Modulo(Expr left, Expr right)
                : base(15)
            {
                this.left = left;
                this.right = right;
            }

            /// <summary>
            /// Field 0 of case 15; CompareSameCase orders two Modulo nodes by this operand before
            /// it looks at Right.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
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
            [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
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
