/*
 * Defines the IntegerLiteral case of Expr, a leaf holding one int read through Item;
 * Expr.NewIntegerLiteral creates it with tag 4.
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
        [DebuggerTypeProxy(typeof(IntegerLiteralDebugProxy))]
        public partial class IntegerLiteral : Expr
        {
            /// <summary>
            /// The value itself: hashing adds it unchanged into the mix, and ordering compares it
            /// by size.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public int Item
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
