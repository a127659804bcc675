/*
 * Supplies ordering, hashing and equality for values of the nested union type XrPK.WrPx by
 * switching on one operand's Tag over cases 19 to 25, whose payloads read here are a bool, a
 * double, an int and, in four cases, a string. UIKY and PIKn give a three-way order (PIKn takes
 * its IComparer as the first argument), AIKc gives a hash with an IEqualityComparer first, and
 * UIKI and MIKE test equality, differing only in how NaN doubles compare. Each method casts the
 * second operand to the first operand's case type, so callers must pass two values with the same
 * Tag. Tags outside 19 to 25 compare as 0 or equal without reading the payload, and hash to the
 * value's iITN field. No method touches shared state, so calls can come in any order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace QrPV
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public abstract partial class XrPK
    {
        private static XrPK vMrs = null;

        /// <summary>
        /// Three-way compare of a and b, returning -1, 0 or 1 for the bool, double and int cases
        /// and the sign of an ordinal compare for the string cases. The case comes from a's Tag,
        /// and b is cast to that case's type, so a b with a different Tag throws
        /// InvalidCastException. Tags outside 19 to 25 return 0 without looking at b.
        /// </summary>
        internal static int UIKY(object a, object b, object c)
        {
            IComparer comparer;
            switch (((XrPK.WrPx)a).Tag)
            {
                case 19:
                {
                    XrPK.WrPx.rrPS left = (XrPK.WrPx.rrPS)a;
                    XrPK.WrPx.rrPS right = (XrPK.WrPx.rrPS)b;
                    comparer = LanguagePrimitives.GenericComparer;
                    // false maps to 0 and true to 1, so false orders before true.
                    int leftValue = left.gIZl ? 1 : 0;
                    int rightValue = right.gIZl ? 1 : 0;
                    if (leftValue < rightValue)
                    {
                        return -1;
                    }
                    return leftValue > rightValue ? 1 : 0;
                }
                case 20:
                {
                    XrPK.WrPx.IrPg left = (XrPK.WrPx.IrPg)a;
                    XrPK.WrPx.IrPg right = (XrPK.WrPx.IrPg)b;
                    comparer = LanguagePrimitives.GenericComparer;
                    double leftValue = left.rIZ3;
                    double rightValue = right.rIZ3;
                    if (leftValue < rightValue)
                    {
                        return -1;
                    }
                    if (leftValue > rightValue)
                    {
                        return 1;
                    }
                    // A pair that is neither less nor greater is equal unless either value is NaN,
                    // since every comparison with NaN is false.
                    if (leftValue == rightValue)
                    {
                        return 0;
                    }
                    // Reached only when at least one value is NaN, because the three tests above
                    // settle every other pair; the NaN ordering is then left to the generic
                    // comparer.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comparer, leftValue, rightValue);
                }
                case 21:
                {
                    XrPK.WrPx.srPA left = (XrPK.WrPx.srPA)a;
                    XrPK.WrPx.srPA right = (XrPK.WrPx.srPA)b;
                    comparer = LanguagePrimitives.GenericComparer;
                    int leftValue = left.iIZ5;
                    int rightValue = right.iIZ5;
                    if (leftValue < rightValue)
                    {
                        return -1;
                    }
                    return leftValue > rightValue ? 1 : 0;
                }
                case 22:
                {
                    XrPK.WrPx.erPk left = (XrPK.WrPx.erPk)a;
                    XrPK.WrPx.erPk right = (XrPK.WrPx.erPk)b;
                    comparer = LanguagePrimitives.GenericComparer;
                    // Ordinal compare goes by UTF-16 code units with no culture rules, and a null
                    // string orders before any non-null one.
                    return string.CompareOrdinal(left.gIZ4, right.gIZ4);
                }
                case 23:
                {
                    XrPK.WrPx.mrPh left = (XrPK.WrPx.mrPh)a;
                    XrPK.WrPx.mrPh right = (XrPK.WrPx.mrPh)b;
                    comparer = LanguagePrimitives.GenericComparer;
                    return string.CompareOrdinal(left.vIZA, right.vIZA);
                }
                case 24:
                {
                    XrPK.WrPx.UrPv left = (XrPK.WrPx.UrPv)a;
                    XrPK.WrPx.UrPv right = (XrPK.WrPx.UrPv)b;
                    comparer = LanguagePrimitives.GenericComparer;
                    return string.CompareOrdinal(left.BIZx, right.BIZx);
                }
                case 25:
                {
                    XrPK.WrPx.QrPT left = (XrPK.WrPx.QrPT)a;
                    XrPK.WrPx.QrPT right = (XrPK.WrPx.QrPT)b;
                    comparer = LanguagePrimitives.GenericComparer;
                    return string.CompareOrdinal(left.gIZU, right.gIZU);
                }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same ordering as UIKY with the arguments moved one place: a is the comparer, b and c are
        /// the operands, and the case comes from b's Tag. Only the NaN branch of the double case
        /// consults a, so the comparer passed in changes nothing but how pairs involving NaN order;
        /// the cast of a to IComparer happens only there.
        /// </summary>
        internal static int PIKn(object a, object b, object c, object d)
        {
            switch (((XrPK.WrPx)b).Tag)
            {
                case 19:
                {
                    XrPK.WrPx.rrPS left = (XrPK.WrPx.rrPS)b;
                    XrPK.WrPx.rrPS right = (XrPK.WrPx.rrPS)c;
                    int leftValue = left.gIZl ? 1 : 0;
                    int rightValue = right.gIZl ? 1 : 0;
                    if (leftValue < rightValue)
                    {
                        return -1;
                    }
                    return leftValue > rightValue ? 1 : 0;
                }
                case 20:
                {
                    XrPK.WrPx.IrPg left = (XrPK.WrPx.IrPg)b;
                    XrPK.WrPx.IrPg right = (XrPK.WrPx.IrPg)c;
                    double leftValue = left.rIZ3;
                    double rightValue = right.rIZ3;
                    if (leftValue < rightValue)
                    {
                        return -1;
                    }
                    if (leftValue > rightValue)
                    {
                        return 1;
                    }
                    if (leftValue == rightValue)
                    {
                        return 0;
                    }
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>((IComparer)a, leftValue, rightValue);
                }
                case 21:
                {
                    XrPK.WrPx.srPA left = (XrPK.WrPx.srPA)b;
                    XrPK.WrPx.srPA right = (XrPK.WrPx.srPA)c;
                    int leftValue = left.iIZ5;
                    int rightValue = right.iIZ5;
                    if (leftValue < rightValue)
                    {
                        return -1;
                    }
                    return leftValue > rightValue ? 1 : 0;
                }
                case 22:
                {
                    XrPK.WrPx.erPk left = (XrPK.WrPx.erPk)b;
                    XrPK.WrPx.erPk right = (XrPK.WrPx.erPk)c;
                    return string.CompareOrdinal(left.gIZ4, right.gIZ4);
                }
                case 23:
                {
                    XrPK.WrPx.mrPh left = (XrPK.WrPx.mrPh)b;
                    XrPK.WrPx.mrPh right = (XrPK.WrPx.mrPh)c;
                    return string.CompareOrdinal(left.vIZA, right.vIZA);
                }
                case 24:
                {
                    XrPK.WrPx.UrPv left = (XrPK.WrPx.UrPv)b;
                    XrPK.WrPx.UrPv right = (XrPK.WrPx.UrPv)c;
                    return string.CompareOrdinal(left.BIZx, right.BIZx);
                }
                case 25:
                {
                    XrPK.WrPx.QrPT left = (XrPK.WrPx.QrPT)b;
                    XrPK.WrPx.QrPT right = (XrPK.WrPx.QrPT)c;
                    return string.CompareOrdinal(left.gIZU, right.gIZU);
                }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Hash of b, seeded with its Tag so that equal payloads in different cases usually hash
        /// apart, then mixed as -1640531527 + (payload hash + (seed &lt;&lt; 6) + (seed &gt;&gt;
        /// 2)). For tag 21 with iIZ5 = 5: 21 &lt;&lt; 6 = 1344, 21 &gt;&gt; 2 = 5, 1344 + 5 + 5 =
        /// 1354, and -1640531527 + 1354 = -1640530173. In the default unchecked context the sums
        /// wrap on overflow instead of throwing.
        /// </summary>
        internal static int AIKc(object a, object b, object c)
        {
            int hash = 0;
            string text;
            switch (((XrPK.WrPx)b).Tag)
            {
                case 19:
                {
                    XrPK.WrPx.rrPS value = (XrPK.WrPx.rrPS)b;
                    hash = 19;
                    // Tag 19 gives 1216 + 4 = 1220 before the payload, so true hashes to
                    // -1640530306 and false to -1640530307.
                    hash = -1640531527 + ((value.gIZl ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case 20:
                {
                    XrPK.WrPx.IrPg value = (XrPK.WrPx.IrPg)b;
                    hash = 20;
                    // Only this case uses a, casting it to IEqualityComparer to hash the double,
                    // so a must implement that interface when b is in case 20.
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>((IEqualityComparer)a, value.rIZ3) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case 21:
                {
                    XrPK.WrPx.srPA value = (XrPK.WrPx.srPA)b;
                    hash = 21;
                    hash = -1640531527 + (value.iIZ5 + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case 22:
                {
                    XrPK.WrPx.erPk value = (XrPK.WrPx.erPk)b;
                    hash = 22;
                    text = value.gIZ4;
                    // A null string adds 0 instead of throwing. string.GetHashCode is not
                    // guaranteed to be the same across processes, so these hashes should not be
                    // stored or sent elsewhere.
                    int textHash = text != null ? text.GetHashCode() : 0;
                    hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case 23:
                {
                    XrPK.WrPx.mrPh value = (XrPK.WrPx.mrPh)b;
                    hash = 23;
                    text = value.vIZA;
                    int textHash = text != null ? text.GetHashCode() : 0;
                    hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case 24:
                {
                    XrPK.WrPx.UrPv value = (XrPK.WrPx.UrPv)b;
                    hash = 24;
                    text = value.BIZx;
                    int textHash = text != null ? text.GetHashCode() : 0;
                    hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case 25:
                {
                    XrPK.WrPx.QrPT value = (XrPK.WrPx.QrPT)b;
                    hash = 25;
                    text = value.gIZU;
                    int textHash = text != null ? text.GetHashCode() : 0;
                    hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                default:
                    // Any other Tag uses b's iITN field as the hash, with no payload mixed in.
                    return ((XrPK.WrPx)b).iITN;
            }
        }

        /// <summary>
        /// Equality keyed on a's Tag, with b cast to the same case type. Doubles use ==, so two NaN
        /// payloads are unequal here, unlike in MIKE. Strings use the static ordinal string.Equals,
        /// under which two nulls are equal and null never equals a non-null string. Tags outside 19
        /// to 25 return true for any b.
        /// </summary>
        internal static bool UIKI(object a, object b, object c)
        {
            switch (((XrPK.WrPx)a).Tag)
            {
                case 19:
                    return ((XrPK.WrPx.rrPS)a).gIZl == ((XrPK.WrPx.rrPS)b).gIZl;
                case 20:
                    return ((XrPK.WrPx.IrPg)a).rIZ3 == ((XrPK.WrPx.IrPg)b).rIZ3;
                case 21:
                    return ((XrPK.WrPx.srPA)a).iIZ5 == ((XrPK.WrPx.srPA)b).iIZ5;
                case 22:
                    return string.Equals(((XrPK.WrPx.erPk)a).gIZ4, ((XrPK.WrPx.erPk)b).gIZ4);
                case 23:
                    return string.Equals(((XrPK.WrPx.mrPh)a).vIZA, ((XrPK.WrPx.mrPh)b).vIZA);
                case 24:
                    return string.Equals(((XrPK.WrPx.UrPv)a).BIZx, ((XrPK.WrPx.UrPv)b).BIZx);
                case 25:
                    return string.Equals(((XrPK.WrPx.QrPT)a).gIZU, ((XrPK.WrPx.QrPT)b).gIZU);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Equality that matches UIKI in every case except the double case, where NaN is treated as
        /// equal to NaN and to nothing else.
        /// </summary>
        internal static bool MIKE(object a, object b, object c)
        {
            switch (((XrPK.WrPx)a).Tag)
            {
                case 19:
                    return ((XrPK.WrPx.rrPS)a).gIZl == ((XrPK.WrPx.rrPS)b).gIZl;
                case 20:
                {
                    double leftValue = ((XrPK.WrPx.IrPg)a).rIZ3;
                    double rightValue = ((XrPK.WrPx.IrPg)b).rIZ3;
                    if (leftValue == rightValue)
                    {
                        return true;
                    }
                    // x == x is false only for NaN, so a non-NaN left here means the values really
                    // differ and the result is false.
                    if (leftValue == leftValue)
                    {
                        return false;
                    }
                    // Left is NaN at this point, so the result is true only if right is NaN too:
                    // left NaN with right 1.0 gives !(true) = false, and both NaN give !(false) =
                    // true.
                    return !(rightValue == rightValue);
                }
                case 21:
                    return ((XrPK.WrPx.srPA)a).iIZ5 == ((XrPK.WrPx.srPA)b).iIZ5;
                case 22:
                    return string.Equals(((XrPK.WrPx.erPk)a).gIZ4, ((XrPK.WrPx.erPk)b).gIZ4);
                case 23:
                    return string.Equals(((XrPK.WrPx.mrPh)a).vIZA, ((XrPK.WrPx.mrPh)b).vIZA);
                case 24:
                    return string.Equals(((XrPK.WrPx.UrPv)a).BIZx, ((XrPK.WrPx.UrPv)b).BIZx);
                case 25:
                    return string.Equals(((XrPK.WrPx.QrPT)a).gIZU, ((XrPK.WrPx.QrPT)b).gIZU);
                default:
                    return true;
            }
        }
    }
}
