/*
 * Defines the LessThan case of Expr, a node pairing a left and a right expression behind read-only
 * properties; Expr.NewLessThan constructs it with tag 18.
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
        [SpecialName]
        [Serializable]
        [DebuggerTypeProxy(typeof(LessThanDebugProxy))]
        public partial class LessThan : Expr
        {
            /// <summary>
            /// Left operand, hidden in the debugger in favour of LessThanDebugProxy.Left; it is
            /// compared first when two LessThan nodes are ordered.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr right;

            [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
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
            /// Right is mapped as field 1 of case 18 and breaks ties in comparisons.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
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
