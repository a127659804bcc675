using System.Collections;
using System.Diagnostics;

namespace Expressions;

public abstract partial class Ast
{
    public abstract partial class Expr
    {
        /// <summary>
        /// Structural equality: same case and equal fields, as the structural comparison sees
        /// them. Null is never equal.
        /// </summary>
        public bool Equals(Expr obj)
        {
            if (obj == null)
            {
                return false;
            }
            return _tag == obj._tag && Ast.CompareSameCase(this, obj, null) == 0;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is Expr other && Equals(other);
        }

        /// <summary>
        /// As CompareTo(Expr): null orders first, different cases by tag, the same case field by
        /// field.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((Expr)obj);
        }

        public partial class IntegerLiteral
        {
            [DebuggerNonUserCode]
            internal IntegerLiteral(int item)
                : base(4)
            {
                this.item = item;
            }
        }

        public partial class Parenthesized
        {
            [DebuggerNonUserCode]
            internal Parenthesized(Expr item)
                : base(9)
            {
                this.item = item;
            }
        }

        public partial class Add
        {
            [DebuggerNonUserCode]
            internal Add(Expr left, Expr right)
                : base(11)
            {
                this.left = left;
                this.right = right;
            }
        }

        public partial class Multiply
        {
            [DebuggerNonUserCode]
            internal Multiply(Expr left, Expr right)
                : base(13)
            {
                this.left = left;
                this.right = right;
            }
        }

        public partial class LessThan
        {
            [DebuggerNonUserCode]
            internal LessThan(Expr left, Expr right)
                : base(18)
            {
                this.left = left;
                this.right = right;
            }
        }

        public partial class LessOrEqual
        {
            [DebuggerNonUserCode]
            internal LessOrEqual(Expr left, Expr right)
                : base(19)
            {
                this.left = left;
                this.right = right;
            }
        }

        public partial class And
        {
            [DebuggerNonUserCode]
            internal And(Expr left, Expr right)
                : base(22)
            {
                this.left = left;
                this.right = right;
            }
        }
    }
}
