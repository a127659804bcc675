using System.Collections;
using System.Diagnostics;

namespace txRG
{
    public abstract partial class Syntax
    {
        public abstract partial class Expr
        {
            /// <summary>
            /// Structural equality: same case and equal fields, as the structural comparison sees
            /// them. Null is never equal.
            /// </summary>
            public bool Equals(Syntax.Expr other)
            {
                if (other == null)
                {
                    return false;
                }
                return this._tag == other._tag && Syntax.CompareSameCase(this, other, null) == 0;
            }

            public bool Equals(object other, IEqualityComparer comparer)
            {
                return other is Syntax.Expr o && this.Equals(o);
            }

            /// <summary>
            /// As CompareTo(Expr): null orders first, different cases by tag, the same case field
            /// by field.
            /// </summary>
            public int CompareTo(object other, IComparer comparer)
            {
                return this.CompareTo((Syntax.Expr)other);
            }

            public partial class BoolLiteral
            {
                [DebuggerNonUserCode]
                internal BoolLiteral(bool item)
                    : base(6)
                {
                    this.item = item;
                }
            }

            public partial class Unary8
            {
                [DebuggerNonUserCode]
                internal Unary8(Syntax.Expr item)
                    : base(8)
                {
                    this.item = item;
                }
            }

            public partial class Unary10
            {
                [DebuggerNonUserCode]
                internal Unary10(Syntax.Expr item)
                    : base(10)
                {
                    this.item = item;
                }
            }

            public partial class Binary20
            {
                [DebuggerNonUserCode]
                internal Binary20(Syntax.Expr item1, Syntax.Expr item2)
                    : base(20)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }
            }
        }
    }
}
