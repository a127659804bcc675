/*
 * Defines the NumberLiteral case of Expr, a leaf holding one double that is read through Item and
 * built by Expr.NewNumberLiteral.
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
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        [DebuggerTypeProxy(typeof(NumberLiteralDebugProxy))]
        public class NumberLiteral : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item;

            /// <summary>
            /// Tag 5. The double is stored as given, so NaN is accepted; it is later ordered by F#
            /// generic comparison rather than by &lt; and &gt;.
            /// </summary>
            [DebuggerNonUserCode]
            internal NumberLiteral(double item)
                : base(5)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public double Item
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
