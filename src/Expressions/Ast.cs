/*
 * Defines the Identifier case of Expr, tag 0: a name together with the FSharp.Text.Lexing Position
 * where it was read, built by Expr.NewIdentifier and read through Name and Position.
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
        [DebuggerTypeProxy(typeof(IdentifierDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Identifier : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string name;

            /// <summary>
            /// The position is compared only when the names are equal, but it is always mixed into
            /// the hash.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharp.Text.Lexing.Position position;

            /// <summary>
            /// Tag 0 is also the default branch of GetHashCode and CompareSameCase, so a node with
            /// an unrecognised tag is treated as an Identifier there.
            /// </summary>
            [DebuggerNonUserCode]
            internal Identifier(string name, FSharp.Text.Lexing.Position position)
                : base(0)
            {
                this.name = name;
                this.position = position;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return name;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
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
