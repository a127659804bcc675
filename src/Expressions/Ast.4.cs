/*
 * Defines the StringLiteral case of Expr, a leaf holding one string that is exposed as Item and
 * built by Expr.NewStringLiteral.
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
        [DebuggerTypeProxy(typeof(StringLiteralDebugProxy))]
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class StringLiteral : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Tag 3 is passed to the base. The string is kept as given; a null one hashes as 0 and
            /// sorts before any non-null text.
            /// </summary>
            [DebuggerNonUserCode]
            internal StringLiteral(string item)
                : base(3)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public string Item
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
