/*
 * Forms the base of the Expr union: each node carries an integer tag naming its case, from 0 for
 * Identifier to 25 for MemberAccess, set once by the case constructor and exposed as Tag. Static
 * NewX factories are the public way to build nodes; they cast any object arguments to the field
 * types and call the matching case constructor, while the IsX properties test the tag. Ordering,
 * hashing and text output all work from that tag: CompareTo orders by tag and hands same-case
 * pairs to Ast.CompareSameCase, and GetHashCode seeds with the tag and recurses through child
 * nodes.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Expressions;

public abstract partial class Ast
{
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public abstract partial class Expr : IEquatable<Expr>, IStructuralEquatable, IComparable<Expr>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number fixed at construction and never changed afterwards. Every Is property, as
        /// well as CompareTo and GetHashCode, reads it to decide which case this node is.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Internal, so only classes in this assembly can derive from Expr and pass a tag; outside
        /// code builds nodes through the NewX factories.
        /// </summary>
        [DebuggerNonUserCode]
        internal Expr(int tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// Public read-only view of _tag, hidden from the debugger's variable windows.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Casts name to string, so a non-string argument throws InvalidCastException, while null
        /// passes through as a null name. CompilationMapping(UnionCase, 0) marks this as the
        /// constructor of case 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Expr NewIdentifier(object name, FSharp.Text.Lexing.Position position)
        {
            return new Identifier((string)name, position);
        }

        /// <summary>
        /// Compares Tag with 0; this agrees with a type test on Identifier as long as Identifier
        /// keeps passing 0 to the base.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsIdentifier
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 0;
            }
        }

        /// <summary>
        /// Same cast rules as NewIdentifier; the result is a Variable with tag 1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Expr NewVariable(object name, FSharp.Text.Lexing.Position position)
        {
            return new Variable((string)name, position);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsVariable
        {
            // Like every IsX property, this reads only the tag, so no cast or type test is
            // involved.
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        /// <summary>
        /// Builds a Reference (tag 2): the name is cast from object, and the position is stored
        /// unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static Expr NewReference(object name, FSharp.Text.Lexing.Position position)
        {
            return new Reference((string)name, position);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsReference
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 2;
            }
        }

        /// <summary>
        /// Casts item to string; a non-string throws InvalidCastException before any node exists,
        /// while null becomes a null literal.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static Expr NewStringLiteral(object item)
        {
            return new StringLiteral((string)item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStringLiteral
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 3;
            }
        }

        /// <summary>
        /// Takes an int directly, so no cast can fail here; the node gets tag 4.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static Expr NewIntegerLiteral(int item)
        {
            return new IntegerLiteral(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsIntegerLiteral
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 4;
            }
        }

        /// <summary>
        /// Wraps a double as tag 5; NaN and infinities are stored unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static Expr NewNumberLiteral(double item)
        {
            return new NumberLiteral(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNumberLiteral
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 5;
            }
        }

        /// <summary>
        /// Wraps a bool as tag 6, with no cast.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        public static Expr NewBooleanLiteral(bool item)
        {
            return new BooleanLiteral(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsBooleanLiteral
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 6;
            }
        }

        /// <summary>
        /// Casts item to Expr; a non-Expr object throws InvalidCastException, and null is stored as
        /// a null operand.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        public static Expr NewNegate(object item)
        {
            return new Negate((Expr)item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNegate
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 7;
            }
        }

        /// <summary>
        /// Builds a Not (tag 8) with the same cast rule as NewNegate.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        public static Expr NewNot(object item)
        {
            return new Not((Expr)item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNot
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 8;
            }
        }

        /// <summary>
        /// Builds a Parenthesized (tag 9) that stays a node of its own, so Parenthesized(x) and x
        /// are different cases and compare unequal.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        public static Expr NewParenthesized(object item)
        {
            return new Parenthesized((Expr)item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsParenthesized
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 9;
            }
        }

        /// <summary>
        /// Builds a UnaryPlus (tag 10); like Parenthesized, it stays distinct from its operand in
        /// ordering and hashing.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
        public static Expr NewUnaryPlus(object item)
        {
            return new UnaryPlus((Expr)item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsUnaryPlus
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 10;
            }
        }

        /// <summary>
        /// Casts both arguments to Expr. C# evaluates them left to right, so a bad left argument
        /// throws before the right one is examined.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
        public static Expr NewAdd(object left, object right)
        {
            return new Add((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsAdd
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 11;
            }
        }

        /// <summary>
        /// The binary factories from here to NewOr follow NewAdd's cast rules and differ only in
        /// the tag, which is 12 here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        public static Expr NewSubtract(object left, object right)
        {
            return new Subtract((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSubtract
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 12;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
        public static Expr NewMultiply(object left, object right)
        {
            return new Multiply((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsMultiply
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 13;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
        public static Expr NewDivide(object left, object right)
        {
            return new Divide((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDivide
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 14;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
        public static Expr NewModulo(object left, object right)
        {
            return new Modulo((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsModulo
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 15;
            }
        }

        /// <summary>
        /// Equal has tag 16; the comparison is stored as a node and not evaluated.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
        public static Expr NewEqual(object left, object right)
        {
            return new Equal((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEqual
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 16;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
        public static Expr NewNotEqual(object left, object right)
        {
            return new NotEqual((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNotEqual
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 17;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
        public static Expr NewLessThan(object left, object right)
        {
            return new LessThan((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLessThan
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 18;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
        public static Expr NewLessOrEqual(object left, object right)
        {
            return new LessOrEqual((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLessOrEqual
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 19;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
        public static Expr NewGreaterThan(object left, object right)
        {
            return new GreaterThan((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGreaterThan
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 20;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
        public static Expr NewGreaterOrEqual(object left, object right)
        {
            return new GreaterOrEqual((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGreaterOrEqual
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 21;
            }
        }

        /// <summary>
        /// And and Or (tags 22 and 23) keep both operands; nothing here short-circuits.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
        public static Expr NewAnd(object left, object right)
        {
            return new And((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsAnd
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 22;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
        public static Expr NewOr(object left, object right)
        {
            return new Or((Expr)left, (Expr)right);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsOr
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 23;
            }
        }

        /// <summary>
        /// Casts target to Expr and name to string; arguments already has the F# list type, so it
        /// is stored without a cast.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
        public static Expr NewMethodCall(object target, object name, FSharpList<Expr> arguments)
        {
            return new MethodCall((Expr)target, (string)name, arguments);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsMethodCall
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 24;
            }
        }

        /// <summary>
        /// Builds a MemberAccess (tag 25) after casting target to Expr and name to string.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
        public static Expr NewMemberAccess(object target, object name)
        {
            return new MemberAccess((Expr)target, (string)name);
        }

        /// <summary>
        /// Tag 25 is the largest case number, so this is the last Is test.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsMemberAccess
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 25;
            }
        }

        /// <summary>
        /// Backs the DebuggerDisplay string on Expr and on each case class; it formats the whole
        /// tree with F# %+A, which also prints non-public members.
        /// </summary>
        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            // PrintFormatToString builds a formatter function from the format, and Invoke applies
            // it to this node.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Expr, string>>(new PrintfFormat<FSharpFunc<Expr, string>, Unit, string, string, string>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Formats the node with F# %A structured printing, which renders children recursively, so
        /// deep trees give long strings.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Expr, string>>(new PrintfFormat<FSharpFunc<Expr, string>, Unit, string, string, Expr>("%A")).Invoke(this);
        }

        /// <summary>
        /// Gives a total order over expression trees: null comes first, then nodes are ordered by
        /// case tag, then by their fields through Ast.CompareSameCase.
        /// </summary>
        public int CompareTo(Expr obj)
        {
            // A non-null node is greater than null, so nulls sort first.
            if (obj == null)
            {
                return 1;
            }
            int thisTag = _tag;
            int otherTag = obj._tag;
            // Different cases are ordered by tag alone, without looking at their fields. For
            // example, Add (11) against Multiply (13) gives 11 - 13 = -2, so Add sorts first. With
            // tags from 0 to 25 the subtraction cannot overflow.
            if (thisTag != otherTag)
            {
                return thisTag - otherTag;
            }
            // Same case: the fields decide, compared in declaration order by Ast.CompareSameCase.
            return Ast.CompareSameCase(this, obj, null);
        }

        /// <summary>
        /// Non-generic IComparable entry point. It casts obj to Expr, so a non-Expr argument throws
        /// InvalidCastException, and null reaches the null check above and returns 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Expr)obj);
        }

        /// <summary>
        /// Structural hash: it seeds with the case tag and folds in each field as hash =
        /// -1640531527 + (field + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)), calling GetHashCode(comp)
        /// on child expressions so the whole tree is hashed recursively. Fields are folded in
        /// reverse declaration order, so Add mixes in its right operand before its left.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash;
            switch (Tag)
            {
                // Tag 0 and any tag outside 1 to 25 take the Identifier branch, which casts this
                // node to Identifier.
                case 0:
                default:
                    {
                        Identifier node = (Identifier)this;
                        // The seed is the case number, so nodes of different cases with equal
                        // fields start from different values.
                        hash = 0;
                        // The Position is hashed first through its structural hash with the same
                        // comparer, then the name; a null name contributes 0.
                        hash = -1640531527 + (node.position.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + ((node.name?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 1:
                    {
                        Variable node = (Variable)this;
                        hash = 1;
                        hash = -1640531527 + (node.position.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + ((node.name?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 2:
                    {
                        Reference node = (Reference)this;
                        hash = 2;
                        hash = -1640531527 + (node.position.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + ((node.name?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 3:
                    {
                        StringLiteral node = (StringLiteral)this;
                        hash = 3;
                        // A null item contributes 0 here instead of throwing.
                        hash = -1640531527 + ((node.item?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 4:
                    {
                        IntegerLiteral node = (IntegerLiteral)this;
                        hash = 4;
                        // Example for IntegerLiteral 5: hash starts at 4, (4 << 6) + (4 >> 2) =
                        // 256 + 1 = 257, adding 5 gives 262, and adding -1640531527 gives
                        // -1640531265.
                        hash = -1640531527 + (node.item + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 5:
                    {
                        NumberLiteral node = (NumberLiteral)this;
                        hash = 5;
                        // Doubles are hashed through F# generic hashing with the supplied
                        // comparer, not by calling double.GetHashCode directly.
                        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, node.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 6:
                    {
                        BooleanLiteral node = (BooleanLiteral)this;
                        hash = 6;
                        // true counts as 1 and false as 0. For true: 384 + 1 + 1 = 386, so the
                        // hash is -1640531527 + 386 = -1640531141.
                        hash = -1640531527 + ((node.item ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 7:
                    {
                        Negate node = (Negate)this;
                        hash = 7;
                        // Unary cases hash their child recursively, so the cost grows with the
                        // size of the subtree.
                        hash = -1640531527 + (node.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 8:
                    {
                        Not node = (Not)this;
                        hash = 8;
                        hash = -1640531527 + (node.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 9:
                    {
                        Parenthesized node = (Parenthesized)this;
                        hash = 9;
                        // With seed 9 the offset is -1640531527 + 576 + 2, so the hash of
                        // Parenthesized(x) is the hash of x plus a fixed amount, not the hash of x
                        // itself.
                        hash = -1640531527 + (node.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 10:
                    {
                        UnaryPlus node = (UnaryPlus)this;
                        hash = 10;
                        hash = -1640531527 + (node.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 11:
                    {
                        Add node = (Add)this;
                        hash = 11;
                        // Right is folded in first and left second; because this mixing is not
                        // symmetric, Add(a, b) and Add(b, a) in general hash differently.
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 12:
                    {
                        Subtract node = (Subtract)this;
                        hash = 12;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 13:
                    {
                        Multiply node = (Multiply)this;
                        hash = 13;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 14:
                    {
                        Divide node = (Divide)this;
                        hash = 14;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 15:
                    {
                        Modulo node = (Modulo)this;
                        hash = 15;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 16:
                    {
                        Equal node = (Equal)this;
                        hash = 16;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 17:
                    {
                        NotEqual node = (NotEqual)this;
                        hash = 17;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 18:
                    {
                        LessThan node = (LessThan)this;
                        hash = 18;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 19:
                    {
                        LessOrEqual node = (LessOrEqual)this;
                        hash = 19;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 20:
                    {
                        GreaterThan node = (GreaterThan)this;
                        hash = 20;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 21:
                    {
                        GreaterOrEqual node = (GreaterOrEqual)this;
                        hash = 21;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 22:
                    {
                        And node = (And)this;
                        hash = 22;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 23:
                    {
                        Or node = (Or)this;
                        hash = 23;
                        hash = -1640531527 + (node.right.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.left.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 24:
                    {
                        MethodCall node = (MethodCall)this;
                        hash = 24;
                        // MethodCall folds in the arguments through the F# list's structural hash,
                        // then the name (null counts as 0), then the target.
                        hash = -1640531527 + (node.arguments.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + ((node.name?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.target.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                case 25:
                    {
                        MemberAccess node = (MemberAccess)this;
                        hash = 25;
                        // MemberAccess folds in the name first, then the target.
                        hash = -1640531527 + ((node.name?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (node.target.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
            }
        }

        /// <summary>
        /// The parameterless override goes through the F# generic equality comparer, so hash-based
        /// collections get the same structural hash; it is sealed, so case classes cannot replace
        /// it.
        /// </summary>
        public override sealed int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Accepts only Expr instances; anything else, null included, gives false.
        /// </summary>
        public override sealed bool Equals(object obj)
        {
            if (obj is Expr { } other)
            {
                // Passes the matched Expr on to the Expr-typed Equals overload.
                return Equals(other);
            }
            return false;
        }
    }
}
