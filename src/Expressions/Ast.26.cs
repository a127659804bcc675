/*
 * Defines the MemberAccess case of Expr: a target expression plus a member name, built by
 * Expr.NewMemberAccess with tag 25 and read through Target and Name.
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
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(MemberAccessDebugProxy))]
        [Serializable]
        public class MemberAccess : Expr
        {
            /// <summary>
            /// Target expression; ordering checks it before the name.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expr target;

            /// <summary>
            /// Member name. CompareSameCase compares it ordinally, so Foo and foo order by
            /// character code.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string name;

            /// <summary>
            /// Tag 25 is the highest case number, so MemberAccess nodes sort after every other case
            /// in Expr.CompareTo.
            /// </summary>
            [DebuggerNonUserCode]
            internal MemberAccess(Expr target, string name)
                : base(25)
            {
                this.target = target;
                this.name = name;
            }

            [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
            [DebuggerNonUserCode]
            public Expr Target
            {
                [DebuggerNonUserCode]
                get
                {
                    return target;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 25, 1)]
            [DebuggerNonUserCode]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return name;
                }
            }
        }
    }
}
