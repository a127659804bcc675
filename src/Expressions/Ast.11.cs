/*
 * Defines the UnaryPlus case of Expr: a node with one operand, stored in a readonly field, read
 * through Item and created through Expr.NewUnaryPlus.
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
        [DebuggerTypeProxy(typeof(UnaryPlusDebugProxy))]
        [Serializable]
        [SpecialName]
        public class UnaryPlus : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr item;

            /// <summary>
            /// Passes tag 10 to the Expr base; IsUnaryPlus, GetHashCode and CompareSameCase all
            /// switch on that number, so it has to stay unique among the cases.
            /// </summary>
            [DebuggerNonUserCode]
            internal UnaryPlus(Expr item)
                : base(10)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode]
            public Expr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
    }
}
