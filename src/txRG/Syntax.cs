/*
 * Defines an immutable expression tree as a tagged union, with the cases told apart by an integer
 * tag. An abstract Expr base holds the tag, and there is one nested subclass per case: names with
 * positions, literals, one-child nodes, two-child nodes, calls with an argument list, and member
 * access. Static New* factories build the cases, and the Tag and Is* properties test them.
 * CompareTo orders values by tag first; for equal tags it hands both values to
 * Syntax.CompareSameCase, which compares the case's fields in order and recurses into child
 * expressions. Hashing mixes a per-case seed with the field hashes, also recursively, and nested
 * proxy classes give the debugger a view of each case's fields.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using wxDc;
namespace txRG
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public abstract partial class Syntax
    {
        /// <summary>
        /// Orders two Expr values that the caller has already found to share a tag, so the result
        /// depends only on the case's fields. The only caller shown is Expr.CompareTo, which checks
        /// the tags first. The third parameter is never read. The result is negative, zero or
        /// positive; only some cases narrow it to -1, 0 or 1.
        /// </summary>
        internal static int CompareSameCase(object left, object right, object unused)
        {
            // Fetched once and passed to every nested structural comparison below. Positions,
            // child expressions and argument lists are therefore all compared with the same
            // generic comparer.
            IComparer comparer = LanguagePrimitives.GenericComparer;
            int result;
            // The switch reads only the left tag and casts the right value to the same case. If
            // the tags differed, the cast of right would throw InvalidCastException, so equal tags
            // are a hard precondition.
            switch (((Syntax.Expr)left).Tag)
            {
                case 1:
                    {
                        // Variable values are ordered by name first and by source position only to
                        // break ties. For example, "a" against "b" is decided by the name alone,
                        // and the positions are never read.
                        Syntax.Expr.Variable x = (Syntax.Expr.Variable)left;
                        Syntax.Expr.Variable y = (Syntax.Expr.Variable)right;
                        // Ordinal comparison works on UTF-16 code units, not culture rules. "B"
                        // (66) sorts before "a" (97), and a null name sorts before any non-null
                        // name.
                        result = string.CompareOrdinal(x.item1, y.item1);
                        if (result != 0)
                        {
                            return result;
                        }
                        // Reached only when both names are identical. Position comes from
                        // FSharp.Text.Lexing and is compared through its IStructuralComparable
                        // overload, using the shared comparer.
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 2:
                    {
                        // A Reference has the same name-then-position shape as Variable. Two
                        // references with the same name but different positions are therefore
                        // distinct in ordering.
                        Syntax.Expr.Reference x = (Syntax.Expr.Reference)left;
                        Syntax.Expr.Reference y = (Syntax.Expr.Reference)right;
                        result = string.CompareOrdinal(x.item1, y.item1);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 3:
                    {
                        // A StringLiteral has a single field, so the ordinal result is returned as
                        // it is. Its magnitude can be any int, not just -1, 0 or 1.
                        Syntax.Expr.StringLiteral x = (Syntax.Expr.StringLiteral)left;
                        Syntax.Expr.StringLiteral y = (Syntax.Expr.StringLiteral)right;
                        return string.CompareOrdinal(x.item, y.item);
                    }

                case 4:
                    {
                        // IntLiteral values are ranked by explicit tests rather than by
                        // subtraction, because subtraction could overflow. For example,
                        // int.MinValue minus 1 would wrap to a positive number and give the wrong
                        // sign. With x = -5 and y = 3 the result is -1.
                        int x = ((Syntax.Expr.IntLiteral)left).item;
                        int y = ((Syntax.Expr.IntLiteral)right).item;
                        if (x < y)
                        {
                            return -1;
                        }
                        return x > y ? 1 : 0;
                    }

                case 5:
                    {
                        // The three explicit tests cover every ordered pair of doubles, so the
                        // library fallback below is reached only when a NaN is involved.
                        double x = ((Syntax.Expr.FloatLiteral)left).item;
                        double y = ((Syntax.Expr.FloatLiteral)right).item;
                        if (x < y)
                        {
                            return -1;
                        }
                        if (x > y)
                        {
                            return 1;
                        }
                        // Equality here also treats 0.0 and -0.0 as equal, so those two literals
                        // compare as 0.
                        if (x == y)
                        {
                            return 0;
                        }
                        // Reached only when x < y, x > y and x == y are all false, which happens
                        // only if at least one side is NaN. The ordering of NaN is then left to
                        // the library's generic comparison with the shared comparer.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comparer, x, y);
                    }

                case 6:
                    {
                        // Booleans are mapped to 0 and 1 before comparing, so false sorts before
                        // true. For example, BoolLiteral(false) against BoolLiteral(true) gives
                        // -1.
                        int x = ((Syntax.Expr.BoolLiteral)left).item ? 1 : 0;
                        int y = ((Syntax.Expr.BoolLiteral)right).item ? 1 : 0;
                        if (x < y)
                        {
                            return -1;
                        }
                        return x > y ? 1 : 0;
                    }

                case 7:
                    // A one-child case returns its child's comparison result unchanged. Two Unary7
                    // nodes therefore order exactly as their operands do, and the recursion goes
                    // as deep as the nesting.
                    return ((Syntax.Expr.Unary7)left).item.CompareTo((object)((Syntax.Expr.Unary7)right).item, comparer);

                case 8:
                    // Same rule as tag 7, for Unary8. A Unary8 is never compared against a Unary7
                    // here, because CompareTo has already ranked differing tags by their
                    // difference.
                    return ((Syntax.Expr.Unary8)left).item.CompareTo((object)((Syntax.Expr.Unary8)right).item, comparer);

                case 9:
                    // Unary9 follows the same rule. Comparing deeply nested unary chains costs one
                    // call per level, so very deep trees recurse deeply.
                    return ((Syntax.Expr.Unary9)left).item.CompareTo((object)((Syntax.Expr.Unary9)right).item, comparer);

                case 10:
                    // Unary10 is the last one-child case. The cast of right is safe only because
                    // of the equal-tag precondition.
                    return ((Syntax.Expr.Unary10)left).item.CompareTo((object)((Syntax.Expr.Unary10)right).item, comparer);

                case 11:
                    {
                        // The two-child cases compare the first child fully and look at the second
                        // child only on a tie. For example, with equal first operands and second
                        // operands IntLiteral 1 and IntLiteral 2, the result is -1.
                        Syntax.Expr.Binary11 x = (Syntax.Expr.Binary11)left;
                        Syntax.Expr.Binary11 y = (Syntax.Expr.Binary11)right;
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 12:
                    {
                        Syntax.Expr.Binary12 x = (Syntax.Expr.Binary12)left;
                        Syntax.Expr.Binary12 y = (Syntax.Expr.Binary12)right;
                        // The first operands are compared recursively through their own CompareTo
                        // overload. For nested Binary12 trees, the left spine is examined before
                        // any second operand.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 13:
                    {
                        Syntax.Expr.Binary13 x = (Syntax.Expr.Binary13)left;
                        Syntax.Expr.Binary13 y = (Syntax.Expr.Binary13)right;
                        // The comparison is lexicographic over the pair, like tuple comparison. A
                        // larger second operand never outweighs a smaller first operand.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 14:
                    {
                        Syntax.Expr.Binary14 x = (Syntax.Expr.Binary14)left;
                        Syntax.Expr.Binary14 y = (Syntax.Expr.Binary14)right;
                        // Same first-then-second pair rule as the other two-child cases, applied
                        // to Binary14.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 15:
                    {
                        Syntax.Expr.Binary15 x = (Syntax.Expr.Binary15)left;
                        Syntax.Expr.Binary15 y = (Syntax.Expr.Binary15)right;
                        // A non-zero result from the first pair is returned at once, so the second
                        // operands of Binary15 are not visited in that case.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 16:
                    {
                        Syntax.Expr.Binary16 x = (Syntax.Expr.Binary16)left;
                        Syntax.Expr.Binary16 y = (Syntax.Expr.Binary16)right;
                        // The result carries whatever magnitude the child comparison produced. It
                        // is not normalized to -1, 0 or 1.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 17:
                    {
                        Syntax.Expr.Binary17 x = (Syntax.Expr.Binary17)left;
                        Syntax.Expr.Binary17 y = (Syntax.Expr.Binary17)right;
                        // Binary17 uses the same ordering, so sorting a list of these nodes groups
                        // them by their first operand.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 18:
                    {
                        Syntax.Expr.Binary18 x = (Syntax.Expr.Binary18)left;
                        Syntax.Expr.Binary18 y = (Syntax.Expr.Binary18)right;
                        // Binary18 follows the same rule. Its children may be of any case, and
                        // their own tags decide the ordering between unlike children.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 19:
                    {
                        Syntax.Expr.Binary19 x = (Syntax.Expr.Binary19)left;
                        Syntax.Expr.Binary19 y = (Syntax.Expr.Binary19)right;
                        // For example, the first operands IntLiteral 3 and StringLiteral "x" have
                        // different tags, so the nested CompareTo returns 4 - 3 = -1.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 20:
                    {
                        Syntax.Expr.Binary20 x = (Syntax.Expr.Binary20)left;
                        Syntax.Expr.Binary20 y = (Syntax.Expr.Binary20)right;
                        // Binary20 is compared field by field in the same order the fields are
                        // declared.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 21:
                    {
                        Syntax.Expr.Binary21 x = (Syntax.Expr.Binary21)left;
                        Syntax.Expr.Binary21 y = (Syntax.Expr.Binary21)right;
                        // Same pairwise rule for Binary21. Equal results on both operands yield 0,
                        // meaning the two subtrees rank equal.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 22:
                    {
                        Syntax.Expr.Binary22 x = (Syntax.Expr.Binary22)left;
                        Syntax.Expr.Binary22 y = (Syntax.Expr.Binary22)right;
                        // Binary22 follows the same first-then-second ordering as tags 11 to 21.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 23:
                    {
                        Syntax.Expr.Binary23 x = (Syntax.Expr.Binary23)left;
                        Syntax.Expr.Binary23 y = (Syntax.Expr.Binary23)right;
                        // Binary23 is the last two-child case. The next two cases mix child
                        // expressions with strings.
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }

                case 24:
                    {
                        // Call nodes are ordered by their target expression, then by their name,
                        // then by their argument list. Each step is consulted only if the earlier
                        // ones tie.
                        Syntax.Expr.Call x = (Syntax.Expr.Call)left;
                        Syntax.Expr.Call y = (Syntax.Expr.Call)right;
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        // The name is compared ordinally, just like the identifier names above.
                        result = string.CompareOrdinal(x.item2, y.item2);
                        if (result != 0)
                        {
                            return result;
                        }
                        // The argument lists are compared through the F# list's structural
                        // comparison with the shared comparer, which compares the elements in
                        // order.
                        return x.item3.CompareTo((object)y.item3, comparer);
                    }

                case 25:
                    {
                        // Member nodes are ordered by their target expression first and their
                        // member name second. For example, two accesses on equal targets with the
                        // names "x" and "y" give a negative result.
                        Syntax.Expr.Member x = (Syntax.Expr.Member)left;
                        Syntax.Expr.Member y = (Syntax.Expr.Member)right;
                        result = x.item1.CompareTo((object)y.item1, comparer);
                        if (result != 0)
                        {
                            return result;
                        }
                        // The ordinal string result is returned unchanged as the final tiebreaker.
                        return string.CompareOrdinal(x.item2, y.item2);
                    }

                case 0:
                // Tag 0 shares the default branch. Any tag outside 0 to 25 also lands here and is
                // cast to Identifier, which throws if the value is not one.
                default:
                    {
                        Syntax.Expr.Identifier x = (Syntax.Expr.Identifier)left;
                        Syntax.Expr.Identifier y = (Syntax.Expr.Identifier)right;
                        // Identifier uses the same name-then-position ordering as Variable and
                        // Reference.
                        result = string.CompareOrdinal(x.item1, y.item1);
                        if (result != 0)
                        {
                            return result;
                        }
                        return x.item2.CompareTo((object)y.item2, comparer);
                    }
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.SumType)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public abstract partial class Expr : IEquatable<Syntax.Expr>, IStructuralEquatable, IComparable<Syntax.Expr>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The case index of this node, fixed in the constructor. It drives CompareTo,
            /// GetHashCode and every Is* property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Each nested case passes its own constant index to this constructor through
            /// base(...). Because the constructor is internal, the tag set cannot be extended from
            /// outside the assembly.
            /// </summary>
            [DebuggerNonUserCode]
            internal Expr(int tag)
            {
                this._tag = tag;
            }

            /// <summary>
            /// Builds the tag-0 case. The name parameter is typed object and is cast to string, so
            /// a non-string argument throws InvalidCastException, while null passes through
            /// unchanged.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Syntax.Expr NewIdentifier(object item1, Position item2)
            {
                return new Syntax.Expr.Identifier((string)item1, item2);
            }

            /// <summary>
            /// True when Tag is 0. The Is* properties all read Tag, so each one is a single integer
            /// test.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsIdentifier
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 0;
                }
            }

            /// <summary>
            /// Builds the tag-1 case. It has the same name-and-Position shape and the same cast
            /// rule as NewIdentifier.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Syntax.Expr NewVariable(object item1, Position item2)
            {
                return new Syntax.Expr.Variable((string)item1, item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsVariable
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 1;
                }
            }

            /// <summary>
            /// Builds the tag-2 case with a name and a position. A non-string name throws on the
            /// cast.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Syntax.Expr NewReference(object item1, Position item2)
            {
                return new Syntax.Expr.Reference((string)item1, item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsReference
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 2;
                }
            }

            /// <summary>
            /// Builds the tag-3 case. Its only field is a string, passed as object and cast.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static Syntax.Expr NewStringLiteral(object item)
            {
                return new Syntax.Expr.StringLiteral((string)item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsStringLiteral
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 3;
                }
            }

            /// <summary>
            /// Takes a typed int, so no cast and no cast failure is possible, unlike the
            /// object-typed factories.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static Syntax.Expr NewIntLiteral(int item)
            {
                return new Syntax.Expr.IntLiteral(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsIntLiteral
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 4;
                }
            }

            /// <summary>
            /// Takes a typed double. NaN and negative zero are accepted and are handled specially
            /// by CompareSameCase.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static Syntax.Expr NewFloatLiteral(double item)
            {
                return new Syntax.Expr.FloatLiteral(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsFloatLiteral
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 5;
                }
            }

            /// <summary>
            /// Takes a typed bool. The two values later compare and hash as 0 and 1.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static Syntax.Expr NewBoolLiteral(bool item)
            {
                return new Syntax.Expr.BoolLiteral(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBoolLiteral
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 6;
                }
            }

            /// <summary>
            /// Wraps a single child. The object argument is cast to Expr, so passing a non-Expr
            /// throws, while null is stored as it is.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            public static Syntax.Expr NewUnary7(object item)
            {
                return new Syntax.Expr.Unary7((Syntax.Expr)item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsUnary7
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 7;
                }
            }

            /// <summary>
            /// Builds the tag-8 one-child case, with the same cast-to-Expr rule as NewUnary7.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            public static Syntax.Expr NewUnary8(object item)
            {
                return new Syntax.Expr.Unary8((Syntax.Expr)item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsUnary8
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 8;
                }
            }

            /// <summary>
            /// Builds the tag-9 one-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            public static Syntax.Expr NewUnary9(object item)
            {
                return new Syntax.Expr.Unary9((Syntax.Expr)item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsUnary9
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 9;
                }
            }

            /// <summary>
            /// Builds the tag-10 one-child case, the last of the four unary tags, 7 to 10.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            public static Syntax.Expr NewUnary10(object item)
            {
                return new Syntax.Expr.Unary10((Syntax.Expr)item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsUnary10
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 10;
                }
            }

            /// <summary>
            /// Builds a two-child node. The argument order is kept: item1 is compared first and
            /// mixed last into the hash.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            public static Syntax.Expr NewBinary11(object item1, object item2)
            {
                return new Syntax.Expr.Binary11((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary11
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 11;
                }
            }

            /// <summary>
            /// Builds the tag-12 two-child case. Both arguments are cast to Expr.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            public static Syntax.Expr NewBinary12(object item1, object item2)
            {
                return new Syntax.Expr.Binary12((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsBinary12
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 12;
                }
            }

            /// <summary>
            /// Builds the tag-13 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
            public static Syntax.Expr NewBinary13(object item1, object item2)
            {
                return new Syntax.Expr.Binary13((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary13
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 13;
                }
            }

            /// <summary>
            /// Builds the tag-14 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
            public static Syntax.Expr NewBinary14(object item1, object item2)
            {
                return new Syntax.Expr.Binary14((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsBinary14
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 14;
                }
            }

            /// <summary>
            /// Builds the tag-15 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
            public static Syntax.Expr NewBinary15(object item1, object item2)
            {
                return new Syntax.Expr.Binary15((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary15
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 15;
                }
            }

            /// <summary>
            /// Builds the tag-16 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
            public static Syntax.Expr NewBinary16(object item1, object item2)
            {
                return new Syntax.Expr.Binary16((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary16
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 16;
                }
            }

            /// <summary>
            /// Builds the tag-17 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
            public static Syntax.Expr NewBinary17(object item1, object item2)
            {
                return new Syntax.Expr.Binary17((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsBinary17
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 17;
                }
            }

            /// <summary>
            /// Builds the tag-18 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
            public static Syntax.Expr NewBinary18(object item1, object item2)
            {
                return new Syntax.Expr.Binary18((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary18
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 18;
                }
            }

            /// <summary>
            /// Builds the tag-19 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
            public static Syntax.Expr NewBinary19(object item1, object item2)
            {
                return new Syntax.Expr.Binary19((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary19
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 19;
                }
            }

            /// <summary>
            /// Builds the tag-20 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
            public static Syntax.Expr NewBinary20(object item1, object item2)
            {
                return new Syntax.Expr.Binary20((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary20
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 20;
                }
            }

            /// <summary>
            /// Builds the tag-21 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
            public static Syntax.Expr NewBinary21(object item1, object item2)
            {
                return new Syntax.Expr.Binary21((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary21
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 21;
                }
            }

            /// <summary>
            /// Builds the tag-22 two-child case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
            public static Syntax.Expr NewBinary22(object item1, object item2)
            {
                return new Syntax.Expr.Binary22((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsBinary22
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 22;
                }
            }

            /// <summary>
            /// Builds the tag-23 two-child case, the last of the thirteen two-child tags, 11 to 23.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
            public static Syntax.Expr NewBinary23(object item1, object item2)
            {
                return new Syntax.Expr.Binary23((Syntax.Expr)item1, (Syntax.Expr)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBinary23
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 23;
                }
            }

            /// <summary>
            /// Builds a call from a target expression, a name and an argument list. The list
            /// parameter is typed, so only the first two arguments are cast.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
            public static Syntax.Expr NewCall(object item1, object item2, FSharpList<Syntax.Expr> item3)
            {
                return new Syntax.Expr.Call((Syntax.Expr)item1, (string)item2, item3);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsCall
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 24;
                }
            }

            /// <summary>
            /// Builds a member access from a target expression and a member name string.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
            public static Syntax.Expr NewMember(object item1, object item2)
            {
                return new Syntax.Expr.Member((Syntax.Expr)item1, (string)item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsMember
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 25;
                }
            }

            /// <summary>
            /// Exposes the case index from 0 to 25, with Identifier lowest and Member highest,
            /// which also sets the cross-case sort order.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            /// <summary>
            /// Supplies the DebuggerDisplay text. It formats this node with F# printf-style
            /// formatting, using the format string returned by FxDB.bJku for the numeric argument
            /// shown.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // The format is turned into a one-argument function and applied to this node to
                // produce the string.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Syntax.Expr, string>>(
                        new PrintfFormat<FSharpFunc<Syntax.Expr, string>, Unit, string, string, string>(FxDB.bJku(565800))).Invoke(this);
            }

            /// <summary>
            /// Formats this node the same way as __DebugDisplay, but with a format string obtained
            /// from FxDB.bJku with a different numeric argument.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Syntax.Expr, string>>(
                      new PrintfFormat<FSharpFunc<Syntax.Expr, string>, Unit, string, string, Syntax.Expr>(FxDB.bJku(565816))).Invoke(this);
            }

            /// <summary>
            /// Total order over Expr values. A null other sorts before this, two nulls compare
            /// equal, and values of different cases are ranked by their tags.
            /// </summary>
            public int CompareTo(Syntax.Expr other)
            {
                if (this != null)
                {
                    if (other != null)
                    {
                        int thisTag = this._tag;
                        int otherTag = other._tag;
                        if (thisTag == otherTag)
                        {
                            // With equal tags, the decision is delegated to the field-by-field
                            // comparison, which is safe to call only because the tags match.
                            return Syntax.CompareSameCase(this, other, null);
                        }
                        // The tag difference is returned as it is. For example, IntLiteral (4)
                        // against Call (24) gives -20. The tags are within 0 to 25, so the
                        // subtraction cannot overflow.
                        return thisTag - otherTag;
                    }
                    // A non-null value ranks above a null other.
                    return 1;
                }
                if (other != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The untyped overload casts its argument, so a non-Expr throws InvalidCastException,
            /// while null takes the null path of the typed overload.
            /// </summary>
            public int CompareTo(object other)
            {
                return this.CompareTo((Syntax.Expr)other);
            }

            /// <summary>
            /// Structural hash. It starts from the case's tag as a seed, then folds each field in
            /// with the step hash = C + (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)), where
            /// C is the constant shown. Arithmetic wraps on overflow in an unchecked context.
            /// </summary>
            public int GetHashCode(IEqualityComparer comparer)
            {
                // A null receiver hashes to 0, matching how null string fields are treated below.
                if (this == null)
                {
                    return 0;
                }
                int hash = 0;
                // The switch mirrors CompareSameCase, so each case hashes exactly the fields it
                // compares.
                switch (this.Tag)
                {
                    case 1:
                        {
                            Syntax.Expr.Variable self = (Syntax.Expr.Variable)this;
                            // The seed equals the tag, so Variable and Reference nodes with
                            // identical fields still start from different values.
                            hash = 1;
                            // Fields are folded from last to first, so the position goes in before
                            // the name. Swapping this order would change every stored hash value.
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            // A null name contributes 0 instead of throwing. The >> on a negative
                            // hash is an arithmetic shift that keeps the sign bit.
                            hash = -1640531527 + ((self.item1 != null ? self.item1.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 2:
                        {
                            Syntax.Expr.Reference self = (Syntax.Expr.Reference)this;
                            hash = 2;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + ((self.item1 != null ? self.item1.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 3:
                        {
                            Syntax.Expr.StringLiteral self = (Syntax.Expr.StringLiteral)this;
                            hash = 3;
                            // Worked case for a null string: the seed is 3, 3 << 6 = 192 and 3 >>
                            // 2 = 0, so the hash is C + 192, which is -1640531335.
                            hash = -1640531527 + ((self.item != null ? self.item.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 4:
                        {
                            Syntax.Expr.IntLiteral self = (Syntax.Expr.IntLiteral)this;
                            hash = 4;
                            // The int itself is the field hash. For example, IntLiteral 7 gives 4
                            // << 6 = 256 and 4 >> 2 = 1, so the hash is C + (7 + 257), which is
                            // -1640531263.
                            hash = -1640531527 + (self.item + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 5:
                        {
                            Syntax.Expr.FloatLiteral self = (Syntax.Expr.FloatLiteral)this;
                            hash = 5;
                            // The double is hashed by the library's generic hash with the caller's
                            // comparer, rather than by double.GetHashCode directly.
                            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comparer, self.item) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 6:
                        {
                            Syntax.Expr.BoolLiteral self = (Syntax.Expr.BoolLiteral)this;
                            hash = 6;
                            // true adds 1 and false adds 0 to the seed 6 mix of 385. That gives
                            // -1640531141 for true and -1640531142 for false.
                            hash = -1640531527 + ((self.item ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 7:
                        {
                            Syntax.Expr.Unary7 self = (Syntax.Expr.Unary7)this;
                            hash = 7;
                            // A one-child node hashes its child recursively with the same
                            // comparer, so the cost grows with the size of the subtree.
                            hash = -1640531527 + (self.item.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 8:
                        {
                            Syntax.Expr.Unary8 self = (Syntax.Expr.Unary8)this;
                            hash = 8;
                            // Unary8 applies the same single-child mixing to seed 8.
                            hash = -1640531527 + (self.item.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 9:
                        {
                            Syntax.Expr.Unary9 self = (Syntax.Expr.Unary9)this;
                            hash = 9;
                            // Unary9 applies the same single-child mixing to seed 9.
                            hash = -1640531527 + (self.item.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 10:
                        {
                            Syntax.Expr.Unary10 self = (Syntax.Expr.Unary10)this;
                            hash = 10;
                            // Unary10 applies the same single-child mixing to seed 10.
                            hash = -1640531527 + (self.item.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 11:
                        {
                            Syntax.Expr.Binary11 self = (Syntax.Expr.Binary11)this;
                            hash = 11;
                            // For two-child nodes the second operand is folded in before the
                            // first, the reverse of the comparison order.
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 12:
                        {
                            Syntax.Expr.Binary12 self = (Syntax.Expr.Binary12)this;
                            hash = 12;
                            // Binary12 applies the same reversed-order mixing to seed 12. Both
                            // children are hashed recursively.
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 13:
                        {
                            Syntax.Expr.Binary13 self = (Syntax.Expr.Binary13)this;
                            hash = 13;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 14:
                        {
                            Syntax.Expr.Binary14 self = (Syntax.Expr.Binary14)this;
                            hash = 14;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 15:
                        {
                            Syntax.Expr.Binary15 self = (Syntax.Expr.Binary15)this;
                            hash = 15;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 16:
                        {
                            Syntax.Expr.Binary16 self = (Syntax.Expr.Binary16)this;
                            hash = 16;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 17:
                        {
                            Syntax.Expr.Binary17 self = (Syntax.Expr.Binary17)this;
                            hash = 17;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 18:
                        {
                            Syntax.Expr.Binary18 self = (Syntax.Expr.Binary18)this;
                            hash = 18;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 19:
                        {
                            Syntax.Expr.Binary19 self = (Syntax.Expr.Binary19)this;
                            hash = 19;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 20:
                        {
                            Syntax.Expr.Binary20 self = (Syntax.Expr.Binary20)this;
                            hash = 20;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 21:
                        {
                            Syntax.Expr.Binary21 self = (Syntax.Expr.Binary21)this;
                            hash = 21;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 22:
                        {
                            Syntax.Expr.Binary22 self = (Syntax.Expr.Binary22)this;
                            hash = 22;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 23:
                        {
                            Syntax.Expr.Binary23 self = (Syntax.Expr.Binary23)this;
                            hash = 23;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 24:
                        {
                            Syntax.Expr.Call self = (Syntax.Expr.Call)this;
                            hash = 24;
                            // The argument list is folded first, then the name with null mapped to
                            // 0, then the target expression.
                            hash = -1640531527 + (self.item3.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + ((self.item2 != null ? self.item2.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 25:
                        {
                            Syntax.Expr.Member self = (Syntax.Expr.Member)this;
                            hash = 25;
                            // The name is folded in before the target expression. A null name adds
                            // 0.
                            hash = -1640531527 + ((self.item2 != null ? self.item2.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (self.item1.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }

                    case 0:
                    default:
                        {
                            Syntax.Expr.Identifier self = (Syntax.Expr.Identifier)this;
                            // Seed 0 means the first step adds only the position hash, because 0
                            // << 6 and 0 >> 2 are both 0.
                            hash = 0;
                            hash = -1640531527 + (self.item2.GetHashCode(comparer) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + ((self.item1 != null ? self.item1.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                }
            }

            /// <summary>
            /// The parameterless hash delegates to the structural one with the library's generic
            /// equality comparer, so both overloads give the same value for that comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Returns false for null or for any non-Expr value. Otherwise it delegates to the
            /// typed Equals overload.
            /// </summary>
            public sealed override bool Equals(object other)
            {
                Syntax.Expr o = other as Syntax.Expr;
                if (o != null)
                {
                    return this.Equals(o);
                }
                return false;
            }

            /// <summary>
            /// Tag 0 case holding a name and the Position where it appears. Its fields are
            /// readonly, so an instance never changes after construction.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.IdentifierProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Identifier : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Position item2;

                /// <summary>
                /// Internal constructor, so instances come from NewIdentifier. It passes tag 0 to
                /// the base.
                /// </summary>
                [DebuggerNonUserCode]
                internal Identifier(string item1, Position item2)
                    : base(0)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                public Position Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 1 case holding a name and a Position. It has the same shape as Identifier but a
            /// distinct tag, so the two never compare equal.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.VariableProxy))]
            public class Variable : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Position item2;

                [DebuggerNonUserCode]
                internal Variable(string item1, Position item2)
                    : base(1)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public string Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public Position Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 2 case holding a name and a Position.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.ReferenceProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Reference : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Position item2;

                [DebuggerNonUserCode]
                internal Reference(string item1, Position item2)
                    : base(2)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public string Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                public Position Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 3 case holding a single string, which may be null.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.StringLiteralProxy))]
            public class StringLiteral : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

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
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Tag 4 case holding an int.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.IntLiteralProxy))]
            public class IntLiteral : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;

                [DebuggerNonUserCode]
                internal IntLiteral(int item)
                    : base(4)
                {
                    this.item = item;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Tag 5 case holding a double, which may be NaN.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.FloatLiteralProxy))]
            public class FloatLiteral : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly double item;

                [DebuggerNonUserCode]
                internal FloatLiteral(double item)
                    : base(5)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public double Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.BoolLiteralProxy))]
            public partial class BoolLiteral : Syntax.Expr
            {
                /// <summary>
                /// The stored boolean. It compares and hashes as 0 or 1.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly bool item;

                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Tag 7 case with exactly one child expression.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Unary7Proxy))]
            public class Unary7 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item;

                [DebuggerNonUserCode]
                internal Unary7(Syntax.Expr item)
                    : base(7)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Unary8Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public partial class Unary8 : Syntax.Expr
            {
                /// <summary>
                /// The single child of the tag-8 case, exposed by Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Tag 9 case with one child expression.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Unary9Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Unary9 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item;

                [DebuggerNonUserCode]
                internal Unary9(Syntax.Expr item)
                    : base(9)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Unary10Proxy))]
            public partial class Unary10 : Syntax.Expr
            {
                /// <summary>
                /// The single child of the tag-10 case.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item;

                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Tag 11 case with two ordered child expressions. item1 ranks ahead of item2 when
            /// comparing.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary11Proxy))]
            public class Binary11 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary11(Syntax.Expr item1, Syntax.Expr item2)
                    : base(11)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 12 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary12Proxy))]
            public class Binary12 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary12(Syntax.Expr item1, Syntax.Expr item2)
                    : base(12)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 13 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary13Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Binary13 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary13(Syntax.Expr item1, Syntax.Expr item2)
                    : base(13)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 14 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary14Proxy))]
            public class Binary14 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary14(Syntax.Expr item1, Syntax.Expr item2)
                    : base(14)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 15 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary15Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Binary15 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary15(Syntax.Expr item1, Syntax.Expr item2)
                    : base(15)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 16 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary16Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Binary16 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary16(Syntax.Expr item1, Syntax.Expr item2)
                    : base(16)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 17 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary17Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Binary17 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary17(Syntax.Expr item1, Syntax.Expr item2)
                    : base(17)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 18 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary18Proxy))]
            public class Binary18 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary18(Syntax.Expr item1, Syntax.Expr item2)
                    : base(18)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 19 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary19Proxy))]
            public class Binary19 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary19(Syntax.Expr item1, Syntax.Expr item2)
                    : base(19)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary20Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public partial class Binary20 : Syntax.Expr
            {
                /// <summary>
                /// The first child of the tag-20 case, compared before item2.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 21 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary21Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Binary21 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary21(Syntax.Expr item1, Syntax.Expr item2)
                    : base(21)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 22 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary22Proxy))]
            public class Binary22 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary22(Syntax.Expr item1, Syntax.Expr item2)
                    : base(22)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 23 two-child case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.Binary23Proxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Binary23 : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item2;

                [DebuggerNonUserCode]
                internal Binary23(Syntax.Expr item1, Syntax.Expr item2)
                    : base(23)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Tag 24 case holding a target expression, a name string and an F# list of argument
            /// expressions.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Syntax.Expr.CallProxy))]
            public class Call : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item2;

                /// <summary>
                /// An immutable F# list, so the argument sequence cannot change after the node is
                /// built.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<Syntax.Expr> item3;

                [DebuggerNonUserCode]
                internal Call(Syntax.Expr item1, string item2, FSharpList<Syntax.Expr> item3)
                    : base(24)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 1)]
                public string Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 2)]
                public FSharpList<Syntax.Expr> Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item3;
                    }
                }
            }

            /// <summary>
            /// Tag 25 case holding a target expression and a member name. It has the highest tag,
            /// so it sorts after every other case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(Syntax.Expr.MemberProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Member : Syntax.Expr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Syntax.Expr item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item2;

                [DebuggerNonUserCode]
                internal Member(Syntax.Expr item1, string item2)
                    : base(25)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 25, 1)]
                public string Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of an Identifier. The case's own fields are hidden with
            /// DebuggerBrowsable Never, so the debugger shows these properties instead.
            /// </summary>
            [SpecialName]
            internal class IdentifierProxy
            {
                /// <summary>
                /// The wrapped node. It is hidden itself, so only the Item properties appear in the
                /// debugger.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Identifier obj;

                /// <summary>
                /// Called by the debugger through DebuggerTypeProxy on Identifier, with the
                /// instance being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public IdentifierProxy(Syntax.Expr.Identifier obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                public Position Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Variable, exposing its name and Position.
            /// </summary>
            [SpecialName]
            internal class VariableProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Variable obj;

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public string Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                public Position Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Reference, exposing its name and Position.
            /// </summary>
            [SpecialName]
            internal class ReferenceProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Reference obj;

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                [DebuggerNonUserCode]
                public Position Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a StringLiteral, exposing its string.
            /// </summary>
            [SpecialName]
            internal class StringLiteralProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.StringLiteral obj;

                [DebuggerNonUserCode]
                public StringLiteralProxy(Syntax.Expr.StringLiteral obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of an IntLiteral.
            /// </summary>
            [SpecialName]
            internal class IntLiteralProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.IntLiteral obj;

                [DebuggerNonUserCode]
                public IntLiteralProxy(Syntax.Expr.IntLiteral obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a FloatLiteral.
            /// </summary>
            [SpecialName]
            internal class FloatLiteralProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.FloatLiteral obj;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public double Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a BoolLiteral.
            /// </summary>
            [SpecialName]
            internal class BoolLiteralProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.BoolLiteral obj;

                [DebuggerNonUserCode]
                public BoolLiteralProxy(Syntax.Expr.BoolLiteral obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Unary7, exposing its child, which the debugger can expand in
            /// turn.
            /// </summary>
            [SpecialName]
            internal class Unary7Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Unary7 obj;

                [DebuggerNonUserCode]
                public Unary7Proxy(Syntax.Expr.Unary7 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Unary8.
            /// </summary>
            [SpecialName]
            internal class Unary8Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Unary8 obj;

                [DebuggerNonUserCode]
                public Unary8Proxy(Syntax.Expr.Unary8 obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Unary9.
            /// </summary>
            [SpecialName]
            internal class Unary9Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Unary9 obj;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Unary10.
            /// </summary>
            [SpecialName]
            internal class Unary10Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Unary10 obj;

                [DebuggerNonUserCode]
                public Unary10Proxy(Syntax.Expr.Unary10 obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                public Syntax.Expr Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary11, exposing both children.
            /// </summary>
            [SpecialName]
            internal class Binary11Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary11 obj;

                [DebuggerNonUserCode]
                public Binary11Proxy(Syntax.Expr.Binary11 obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary12.
            /// </summary>
            [SpecialName]
            internal class Binary12Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary12 obj;

                [DebuggerNonUserCode]
                public Binary12Proxy(Syntax.Expr.Binary12 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary13.
            /// </summary>
            [SpecialName]
            internal class Binary13Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary13 obj;

                [DebuggerNonUserCode]
                public Binary13Proxy(Syntax.Expr.Binary13 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary14.
            /// </summary>
            [SpecialName]
            internal class Binary14Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary14 obj;

                [DebuggerNonUserCode]
                public Binary14Proxy(Syntax.Expr.Binary14 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary15.
            /// </summary>
            [SpecialName]
            internal class Binary15Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary15 obj;

                [DebuggerNonUserCode]
                public Binary15Proxy(Syntax.Expr.Binary15 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary16.
            /// </summary>
            [SpecialName]
            internal class Binary16Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary16 obj;

                [DebuggerNonUserCode]
                public Binary16Proxy(Syntax.Expr.Binary16 obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary17.
            /// </summary>
            [SpecialName]
            internal class Binary17Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary17 obj;

                [DebuggerNonUserCode]
                public Binary17Proxy(Syntax.Expr.Binary17 obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary18.
            /// </summary>
            [SpecialName]
            internal class Binary18Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary18 obj;

                [DebuggerNonUserCode]
                public Binary18Proxy(Syntax.Expr.Binary18 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary19.
            /// </summary>
            [SpecialName]
            internal class Binary19Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary19 obj;

                [DebuggerNonUserCode]
                public Binary19Proxy(Syntax.Expr.Binary19 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary20.
            /// </summary>
            [SpecialName]
            internal class Binary20Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary20 obj;

                [DebuggerNonUserCode]
                public Binary20Proxy(Syntax.Expr.Binary20 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary21.
            /// </summary>
            [SpecialName]
            internal class Binary21Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary21 obj;

                [DebuggerNonUserCode]
                public Binary21Proxy(Syntax.Expr.Binary21 obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary22.
            /// </summary>
            [SpecialName]
            internal class Binary22Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary22 obj;

                [DebuggerNonUserCode]
                public Binary22Proxy(Syntax.Expr.Binary22 obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Binary23.
            /// </summary>
            [SpecialName]
            internal class Binary23Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Binary23 obj;

                [DebuggerNonUserCode]
                public Binary23Proxy(Syntax.Expr.Binary23 obj)
                {
                    this.obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Call, exposing its target, name and argument list.
            /// </summary>
            [SpecialName]
            internal class CallProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Call obj;

                [DebuggerNonUserCode]
                public CallProxy(Syntax.Expr.Call obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 1)]
                public string Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }

                /// <summary>
                /// Exposes the argument list so the debugger can expand each argument expression.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 24, 2)]
                [DebuggerNonUserCode]
                public FSharpList<Syntax.Expr> Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item3;
                    }
                }
            }

            /// <summary>
            /// Debugger view of a Member, exposing its target expression and member name.
            /// </summary>
            [SpecialName]
            internal class MemberProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Syntax.Expr.Member obj;

                [DebuggerNonUserCode]
                public MemberProxy(Syntax.Expr.Member obj)
                {
                    this.obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                [DebuggerNonUserCode]
                public Syntax.Expr Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item1;
                    }
                }

                /// <summary>
                /// Returns the member name read straight from the wrapped node's field.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 25, 1)]
                public string Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.obj.item2;
                    }
                }
            }
        }
    }
}
