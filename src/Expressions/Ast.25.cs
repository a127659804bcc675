/*
 * Defines the MethodCall case of Expr: a call node made of a target expression, a method name and
 * an F# list of argument expressions, built by Expr.NewMethodCall with tag 24 and read through
 * Target, Name and Arguments.
 */
using Microsoft.FSharp.Collections;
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
        [DebuggerTypeProxy(typeof(MethodCallDebugProxy))]
        [SpecialName]
        public class MethodCall : Expr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr target;

            /// <summary>
            /// Method name. It is compared ordinally, so case matters, and hashed with
            /// string.GetHashCode; a null name hashes as 0.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string name;

            /// <summary>
            /// Immutable F# list of argument expressions; an empty list is a valid value. Ordering
            /// compares these lists only after the target and the name tie.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Expr> arguments;

            /// <summary>
            /// Tag 24 in the base selects the MethodCall branches of hashing and comparison.
            /// </summary>
            [DebuggerNonUserCode]
            internal MethodCall(Expr target, string name, FSharpList<Expr> arguments)
                : base(24)
            {
                this.target = target;
                this.name = name;
                this.arguments = arguments;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
            public Expr Target
            {
                [DebuggerNonUserCode]
                get
                {
                    return target;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 24, 1)]
            [DebuggerNonUserCode]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return name;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 24, 2)]
            [DebuggerNonUserCode]
            public FSharpList<Expr> Arguments
            {
                [DebuggerNonUserCode]
                get
                {
                    return arguments;
                }
            }
        }
    }
}
