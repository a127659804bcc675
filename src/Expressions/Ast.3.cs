/*
 * Defines the Reference case of Expr: a name paired with the lexer Position where it occurred,
 * created by Expr.NewReference and read through Name and Position.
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
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ReferenceDebugProxy))]
        public class Reference : Expr
        {
            /// <summary>
            /// The name as passed to the factory; ordering compares it ordinally before looking at
            /// the position, and hashing treats null as 0.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string name;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharp.Text.Lexing.Position position;

            /// <summary>
            /// Tag 2 ties this class to IsReference and to the Reference branches of hashing and
            /// comparison; the name is stored without checks.
            /// </summary>
            [DebuggerNonUserCode]
            internal Reference(string name, FSharp.Text.Lexing.Position position)
                : base(2)
            {
                this.name = name;
                this.position = position;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return name;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
            public FSharp.Text.Lexing.Position Position
            {
                [DebuggerNonUserCode]
                get
                {
                    return position;
                }
            }
        }
    }
}
