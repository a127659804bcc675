/*
 * Orders two Expr nodes of the same case by their fields, for Expr.CompareTo once it has found
 * equal tags. Leaf cases compare names ordinally and literal values by size, with source positions
 * as the tie-breaker for names. Composite cases compare child expressions through their
 * IStructuralComparable CompareTo with the F# generic comparer. Fields are checked in declaration
 * order, and the first non-zero result is returned.
 */
using Microsoft.FSharp.Core;
using System.Collections;

namespace Expressions;

[CompilationMapping(SourceConstructFlags.Module)]
public abstract partial class Ast
{
    /// <summary>
    /// Precondition: both arguments are Expr nodes with the same Tag. The second is cast to the
    /// case type of the first, so a mismatched pair throws InvalidCastException.
    /// </summary>
    internal static int CompareSameCase(object first, object second, object comparer)
    {
        // Every comparison of child nodes, positions and argument lists below uses this F# generic
        // comparer.
        IComparer comp = LanguagePrimitives.GenericComparer;
        int result;
        // Switches on the first node's tag; tag 0 and any unknown tag fall to the Identifier
        // branch.
        switch (((Expr)first).Tag)
        {
            case 0:
            default:
                {
                    Expr.Identifier x = (Expr.Identifier)first;
                    Expr.Identifier y = (Expr.Identifier)second;
                    // Ordinal, case-sensitive name comparison: "Abc" sorts before "abc" because
                    // 'A' (65) is less than 'a' (97). Only equal names go on to compare positions.
                    result = string.CompareOrdinal(x.name, y.name);
                    if (result != 0)
                    {
                        return result;
                    }
                    // Positions break ties through their structural comparison, so two equal names
                    // at different places still get a definite order.
                    return x.position.CompareTo((object)y.position, comp);
                }
            case 1:
                {
                    Expr.Variable x = (Expr.Variable)first;
                    Expr.Variable y = (Expr.Variable)second;
                    // Variable uses the same name-then-position rule as Identifier.
                    result = string.CompareOrdinal(x.name, y.name);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.position.CompareTo((object)y.position, comp);
                }
            case 2:
                {
                    Expr.Reference x = (Expr.Reference)first;
                    Expr.Reference y = (Expr.Reference)second;
                    // Reference follows the same rule as well.
                    result = string.CompareOrdinal(x.name, y.name);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.position.CompareTo((object)y.position, comp);
                }
            case 3:
                {
                    Expr.StringLiteral x = (Expr.StringLiteral)first;
                    Expr.StringLiteral y = (Expr.StringLiteral)second;
                    // Literal text is compared ordinally; string.CompareOrdinal treats null as
                    // less than any non-null string.
                    return string.CompareOrdinal(x.item, y.item);
                }
            case 4:
                {
                    int x = ((Expr.IntegerLiteral)first).item;
                    int y = ((Expr.IntegerLiteral)second).item;
                    // Returns exactly -1, 0 or 1 rather than x - y, which would overflow for pairs
                    // such as int.MinValue and 1; for 3 against 7 the result is -1.
                    if (x < y)
                    {
                        return -1;
                    }
                    return (x > y) ? 1 : 0;
                }
            case 5:
                {
                    double x = ((Expr.NumberLiteral)first).item;
                    double y = ((Expr.NumberLiteral)second).item;
                    // Plain < and > handle ordinary numbers; for example, 1.5 against 2.0 returns
                    // -1.
                    if (x < y)
                    {
                        return -1;
                    }
                    if (x > y)
                    {
                        return 1;
                    }
                    // == also matches 0.0 with -0.0, so those two compare equal here.
                    if (x == y)
                    {
                        return 0;
                    }
                    // Reached only when x or y is NaN, since then all three tests above are false;
                    // the result is left to F# generic comparison.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, x, y);
                }
            case 6:
                {
                    // false maps to 0 and true maps to 1, so false sorts before true.
                    int x = ((Expr.BooleanLiteral)first).item ? 1 : 0;
                    int y = ((Expr.BooleanLiteral)second).item ? 1 : 0;
                    if (x < y)
                    {
                        return -1;
                    }
                    return (x > y) ? 1 : 0;
                }
            case 7:
                // Unary cases (7 to 10) compare only their single child, through its structural
                // CompareTo.
                return ((Expr.Negate)first).item.CompareTo((object)((Expr.Negate)second).item, comp);
            case 8:
                return ((Expr.Not)first).item.CompareTo((object)((Expr.Not)second).item, comp);
            case 9:
                return ((Expr.Parenthesized)first).item.CompareTo((object)((Expr.Parenthesized)second).item, comp);
            case 10:
                return ((Expr.UnaryPlus)first).item.CompareTo((object)((Expr.UnaryPlus)second).item, comp);
            case 11:
                {
                    Expr.Add x = (Expr.Add)first;
                    Expr.Add y = (Expr.Add)second;
                    // Binary cases compare the left operands first: Add(IntegerLiteral 1, x)
                    // against Add(IntegerLiteral 2, y) gives -1 from 1 < 2 and never looks at x or
                    // y.
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    // Right operands are compared only when the left ones tie, and that result is
                    // returned as it is.
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 12:
                {
                    Expr.Subtract x = (Expr.Subtract)first;
                    Expr.Subtract y = (Expr.Subtract)second;
                    // Subtract through Or repeat Add's left-then-right rule with their own case
                    // classes.
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 13:
                {
                    Expr.Multiply x = (Expr.Multiply)first;
                    Expr.Multiply y = (Expr.Multiply)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 14:
                {
                    Expr.Divide x = (Expr.Divide)first;
                    Expr.Divide y = (Expr.Divide)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 15:
                {
                    Expr.Modulo x = (Expr.Modulo)first;
                    Expr.Modulo y = (Expr.Modulo)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 16:
                {
                    Expr.Equal x = (Expr.Equal)first;
                    Expr.Equal y = (Expr.Equal)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 17:
                {
                    Expr.NotEqual x = (Expr.NotEqual)first;
                    Expr.NotEqual y = (Expr.NotEqual)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 18:
                {
                    Expr.LessThan x = (Expr.LessThan)first;
                    Expr.LessThan y = (Expr.LessThan)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 19:
                {
                    Expr.LessOrEqual x = (Expr.LessOrEqual)first;
                    Expr.LessOrEqual y = (Expr.LessOrEqual)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 20:
                {
                    Expr.GreaterThan x = (Expr.GreaterThan)first;
                    Expr.GreaterThan y = (Expr.GreaterThan)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 21:
                {
                    Expr.GreaterOrEqual x = (Expr.GreaterOrEqual)first;
                    Expr.GreaterOrEqual y = (Expr.GreaterOrEqual)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 22:
                {
                    Expr.And x = (Expr.And)first;
                    Expr.And y = (Expr.And)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 23:
                {
                    Expr.Or x = (Expr.Or)first;
                    Expr.Or y = (Expr.Or)second;
                    result = x.left.CompareTo((object)y.left, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return x.right.CompareTo((object)y.right, comp);
                }
            case 24:
                {
                    Expr.MethodCall x = (Expr.MethodCall)first;
                    Expr.MethodCall y = (Expr.MethodCall)second;
                    // MethodCall orders by target first, then by ordinal name, then by argument
                    // list.
                    result = x.target.CompareTo((object)y.target, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    // The name is compared ordinally, and only after the targets tie.
                    result = string.CompareOrdinal(x.name, y.name);
                    if (result != 0)
                    {
                        return result;
                    }
                    // Argument lists are compared as F# lists, element by element in order; when
                    // one list is a prefix of the other, the shorter one sorts first.
                    return x.arguments.CompareTo((object)y.arguments, comp);
                }
            case 25:
                {
                    Expr.MemberAccess x = (Expr.MemberAccess)first;
                    Expr.MemberAccess y = (Expr.MemberAccess)second;
                    // MemberAccess orders by target first and only then by name.
                    result = x.target.CompareTo((object)y.target, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    // Ordinal comparison of member names settles any remaining tie.
                    return string.CompareOrdinal(x.name, y.name);
                }
        }
    }
}
