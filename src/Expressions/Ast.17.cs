/*
 * Defines the Equal case of Expr, a comparison node that keeps a left and a right expression and
 * exposes them read-only; instances come from Expr.NewEqual.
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
        [DebuggerTypeProxy(typeof(EqualDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Equal : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            /// <summary>
            /// Right operand; Expr.GetHashCode mixes its hash in before Left's.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            /// <summary>
            /// Records tag 16. Expr.CompareTo orders different cases by the difference of their
            /// tags, so an Equal node sorts just before a NotEqual node (16 - 17 = -1).
            /// </summary>
            [DebuggerNonUserCode]
            internal Equal(Expr left, Expr right)
                : base(16)
            {
                this.left = left;
                this.right = right;
            }

            [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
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
            [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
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
