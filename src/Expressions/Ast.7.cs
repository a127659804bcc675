/*
 * Defines the BooleanLiteral case of Expr, a leaf holding one bool that is read through Item and
 * built by Expr.NewBooleanLiteral.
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
        [SpecialName]
        [DebuggerTypeProxy(typeof(BooleanLiteralDebugProxy))]
        public class BooleanLiteral : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool item;

            /// <summary>
            /// Tag 6. Hashing and ordering treat the flag as 1 for true and 0 for false, so false
            /// sorts first.
            /// </summary>
            [DebuggerNonUserCode]
            internal BooleanLiteral(bool item)
                : base(6)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode]
            public bool Item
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
