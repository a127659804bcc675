/*
 * Defines union types nested in TqZh whose values carry only an integer tag, so comparison,
 * equality and hashing all come down to that tag. The Uqln part exposes case 27 through a static
 * property that returns a shared instance, plus a property that tests whether a value's tag is 27.
 * zq76 has eleven cases, tags 0 through 10; the shown code builds each one once, in a static
 * readonly field, and returns it from a matching static property. A matching boolean property
 * tests for each case by comparing the tag. Text for ToString and for the debugger view comes from
 * F# printf formatting with the %A specifier applied to the value itself.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace mqZo
{
    public abstract partial class TqZh
    {
        public sealed partial class Uqln : IEquatable<TqZh.Uqln>, IStructuralEquatable, IComparable<TqZh.Uqln>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Returns the shared case-27 value rather than allocating a new one. Every caller gets
            /// the same instance, although equality here compares tags, not references.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static TqZh.Uqln Hq7j
            {
                // Marks the getter as producing union case 27, which links it to the tag value
                // checked by Pq7i.
                [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
                get
                {
                    return TqZh.Uqln.Case27Instance;
                }
            }

            /// <summary>
            /// True only when this value's tag is 27, meaning it is the case returned by Hq7j.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool Pq7i
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.YqaQ == 27;
                }
            }

            /// <summary>
            /// Exposes the tag that all comparison, equality and hashing members in this part read.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int YqaQ
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag;
                }
            }

            /// <summary>
            /// Called by the debugger display attribute pattern to format the value with %+A. It is
            /// kept separate from ToString so the debugger view can use its own format.
            /// </summary>
            [DebuggerNonUserCode]
            [SpecialName]
            internal object __DebugDisplay()
            {
                return PrintFormatToString<FSharpFunc<Uqln, string>>(new PrintfFormat<FSharpFunc<Uqln, string>, Unit, string, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Formats the value through F# printf with %+0.8A; the result depends only on the
            /// case, since no other data is stored.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<Uqln, string>>(new PrintfFormat<FSharpFunc<Uqln, string>, Unit, string, string, TqZh.Uqln>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Orders values by tag, and a non-null value sorts after null. For example, tags 3 and
            /// 7 give 3 - 7 = -4, so the tag-3 value sorts first; equal tags give 0.
            /// </summary>
            public int CompareTo(Uqln other)
            {
                if (this != null)
                {
                    if (other != null)
                    {
                        int num = this.Tag;
                        int num2 = other.Tag;
                        // Returns the raw tag difference, so callers must check only the sign, not
                        // the size.
                        if (num != num2)
                            return num - num2;
                        return 0;
                    }
                    // A null argument counts as smaller than any value, so the result is 1.
                    return 1;
                }
                // This branch covers a null receiver: it is less than a non-null argument and
                // equal to null.
                if (other != null)
                    return -1;
                else
                    return 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object of another type. A null argument
            /// casts to null and then compares as smaller, returning 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Uqln)obj);
            }

            /// <summary>
            /// Gives the same ordering as the typed CompareTo: tag difference, with null sorting
            /// first. A non-Uqln argument throws at the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                TqZh.Uqln uqln2 = (TqZh.Uqln)obj;
                if (this != null)
                {
                    if (uqln2 != null)
                    {
                        int num1 = this.Tag;
                        int num2 = uqln2.Tag;
                        if (num1 != num2)
                            return num1 - num2;
                        return 0;
                    }
                    return 1;
                }
                // Tests the original object rather than the cast copy; both are null or non-null
                // together, because the cast succeeded.
                if (obj != null)
                    return -1;
                else
                    return 0;
            }

            /// <summary>
            /// Uses the tag as the hash, so two values that Equals treats as equal always hash the
            /// same. For example, any case-27 value hashes to 27.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                    return this.Tag;
                else
                    return 0;
            }

            /// <summary>
            /// Routes through the structural overload with F#'s generic equality comparer, so both
            /// hashing paths return the same tag-based number.
            /// </summary>
            public override sealed int GetHashCode()
            {
                return this.GetHashCode((IEqualityComparer)LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality: true when the other object is a Uqln with the same tag, and
            /// false for null or any other type.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    TqZh.Uqln uqln2 = obj as TqZh.Uqln;
                    if (uqln2 != null)
                        return this.Tag == uqln2.Tag;
                    return false;
                }
                // Only reached for a null receiver, which equals only null.
                return obj == null;
            }

            /// <summary>
            /// Typed equality by tag; a null argument is unequal to a non-null receiver.
            /// </summary>
            public bool Equals(TqZh.Uqln other)
            {
                int num;
                int num1;
                if (this != null)
                {
                    if (other != null)
                    {
                        num = this.Tag;
                        num1 = other.Tag;
                    }
                    else
                        return false;
                }
                else
                    return other == null;
                // Both tags are assigned on the only path that reaches here, so this compares case
                // against case.
                return num == num1;
            }

            /// <summary>
            /// Accepts any object, but only a non-null Uqln can be equal. Everything else returns
            /// false before the typed Equals runs.
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                TqZh.Uqln uqln2 = obj as TqZh.Uqln;
                if (uqln2 != null)
                    return this.Equals(uqln2);
                else
                    return false;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed partial class zq76 : IEquatable<TqZh.zq76>, IStructuralEquatable, IComparable<TqZh.zq76>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The case tag, fixed at construction; sqDs reads it and every case test and
            /// comparison depends on it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int yqDz;

            /// <summary>
            /// The eleven fields below each hold the single instance created for one tag, 0 through
            /// 10. The static properties hand these out, so the shown code never allocates a second
            /// value for the same case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 HqCx = new TqZh.zq76(0);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 pqCr = new TqZh.zq76(1);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 aqCg = new TqZh.zq76(2);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 sqCN = new TqZh.zq76(3);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 VqCc = new TqZh.zq76(4);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 XqCV = new TqZh.zq76(5);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 hqCI = new TqZh.zq76(6);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 LqCy = new TqZh.zq76(7);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 HqC1 = new TqZh.zq76(8);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 aqCU = new TqZh.zq76(9);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly TqZh.zq76 TqCO = new TqZh.zq76(10);

            /// <summary>
            /// Returns the tag-0 instance held in HqCx; the static properties that follow each
            /// return the instance for tags 1 to 10 in the same way.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static TqZh.zq76 mqDH
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get
                {
                    return TqZh.zq76.HqCx;
                }
            }

            /// <summary>
            /// True only for tag 0. Each of the following boolean properties checks one tag from 1
            /// to 10, paired with the static property that returns that case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool fqDj
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 0;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static TqZh.zq76 UqDi
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return TqZh.zq76.pqCr;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool yqDY
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 1;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static TqZh.zq76 hqDG
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                get
                {
                    return TqZh.zq76.aqCg;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool YqDw
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 2;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static TqZh.zq76 pqDd
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
                get
                {
                    return TqZh.zq76.sqCN;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool rqDh
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 3;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static TqZh.zq76 qqDQ
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                get
                {
                    return TqZh.zq76.VqCc;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool lqDv
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 4;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static TqZh.zq76 KqDe
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
                get
                {
                    return TqZh.zq76.XqCV;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool oqDW
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 5;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static TqZh.zq76 zqDZ
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                get
                {
                    return TqZh.zq76.hqCI;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool nqDu
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 6;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static TqZh.zq76 oqDl
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
                get
                {
                    return TqZh.zq76.LqCy;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool XqDk
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 7;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static TqZh.zq76 AqDD
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
                get
                {
                    return TqZh.zq76.HqC1;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool hqDR
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 8;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static TqZh.zq76 MqDP
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
                get
                {
                    return TqZh.zq76.aqCU;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool PqD4
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 9;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static TqZh.zq76 yqDJ
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
                get
                {
                    return TqZh.zq76.TqCO;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool JqDp
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sqDs == 10;
                }
            }

            /// <summary>
            /// Public read of the stored tag; the case-test properties compare against it, while
            /// the comparison code reads the field directly.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int sqDs
            {
                [DebuggerNonUserCode]
                get
                {
                    return yqDz;
                }
            }

            /// <summary>
            /// Internal, so only code in this assembly can create values; the static fields above
            /// use it once per tag.
            /// </summary>
            [DebuggerNonUserCode]
            internal zq76(int tag)
            {
                yqDz = tag;
            }

            /// <summary>
            /// Debugger display text, formatted with %+A through F# printf, separate from the
            /// ToString format.
            /// </summary>
            [DebuggerNonUserCode]
            [SpecialName]
            internal object __DebugDisplay()
            {
                return PrintFormatToString<FSharpFunc<TqZh.zq76, string>>(new PrintfFormat<FSharpFunc<TqZh.zq76, string>, Unit, string, string, string>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Formats the value with %+0.8A. Since only the tag is stored, two values with the
            /// same case print the same.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<TqZh.zq76, string>>(new PrintfFormat<FSharpFunc<TqZh.zq76, string>, Unit, string, string, TqZh.zq76>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Orders values by tag, with null sorting first. The tags run only from 0 to 10, so
            /// the difference stays between -10 and 10; for example, tag 2 against tag 9 gives -7.
            /// </summary>
            public int CompareTo(TqZh.zq76 other)
            {
                if (this != null)
                {
                    if (other != null)
                    {
                        int num1 = yqDz;
                        int num2 = other.yqDz;
                        if (num1 != num2)
                            return num1 - num2;
                        return 0;
                    }
                    // A null argument sorts before every value, so the result is 1.
                    return 1;
                }
                // Reached only for a null receiver: less than any value and equal to null.
                if (other != null)
                    return -1;
                else
                    return 0;
            }

            /// <summary>
            /// Casts and then defers to the typed overload. An object of another type throws
            /// InvalidCastException, and null compares as smaller, returning 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((TqZh.zq76)obj);
            }
        }
    }
}
