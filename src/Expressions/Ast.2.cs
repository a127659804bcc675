/*
 * Defines the Variable case of Expr: a named leaf node that also records the lexer Position where
 * it appeared, built by Expr.NewVariable with tag 1.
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
        [DebuggerTypeProxy(typeof(VariableDebugProxy))]
        public class Variable : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string name;

            /// <summary>
            /// Source position from FSharp.Text.Lexing. It takes part in both hashing and ordering,
            /// so two Variables with the same name at different positions compare as different.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharp.Text.Lexing.Position position;

            /// <summary>
            /// Tag 1 selects the Variable branches. The name is stored unchanged, and a null name
            /// hashes as 0.
            /// </summary>
            [DebuggerNonUserCode]
            internal Variable(string name, FSharp.Text.Lexing.Position position)
                : base(1)
            {
                this.name = name;
                this.position = position;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return name;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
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
