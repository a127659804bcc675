/*
 * A token-like tagged union whose cases are told apart by the integer tag `vqKi`. Tags 4 to 18 are
 * shared, value-less operator instances (COMMA through MODULO). Tags 19 to 25 wrap a payload:
 * bool, double, int, or a string in one of four separate cases. Equality, ordering and hashing
 * check tags first and pass same-tag pairs to static helpers on `TqZh`. Text output goes through
 * F# printf formatting.
 */
#nullable enable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.FSharp.Core;

namespace mqZo
{
    public abstract partial class TqZh
    {
        public partial class wqST : IEquatable<wqST>, IComparable<wqST>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Every `is`-style case property below compares this tag against its case number.
            /// </summary>
            public int yquM => vqKi;

            /// <summary>
            /// The printf format string is fetched by number from `lLQ0.ELQe.ULf1` and applied to
            /// this instance.
            /// </summary>
            public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<wqST, string>>(new PrintfFormat<FSharpFunc<wqST, string>, Unit, string, string, wqST>(lLQ0.ELQe.ULf1(554888))).Invoke(this); }
            public int CompareTo(wqST? other)
            {
                // A null argument sorts before any instance.
                if (other == null) return 1;
                int thisTag = this.vqKi;
                int otherTag = other.vqKi;
                // Different cases order by tag number alone; for example NOT (5) against EQ (6)
                // returns -1. Since tags are small, the subtraction cannot overflow.
                if (thisTag != otherTag) return thisTag - otherTag;
                // Only same-tag pairs reach `kqZQ`, so it compares payloads within one case.
                return TqZh.kqZQ(this, other, null);
            }
            /// <summary>
            /// A non-null argument that is not a `wqST` makes this cast throw InvalidCastException.
            /// </summary>
            public int CompareTo(object? obj) {return this.CompareTo((wqST?)obj);}
            public int CompareTo(object? obj, System.Collections.IComparer comparer)
            {
                wqST? other = (wqST?)obj;
                if (other == null) return 1;
                int thisTag = this.vqKi;
                int otherTag = other.vqKi;
                if (thisTag != otherTag) return thisTag - otherTag;
                // Same as `CompareTo(wqST?)`, but the caller's comparer is forwarded to `uqZf` for
                // the payload comparison.
                return TqZh.uqZf(comparer, this, other, null);
            }
            public int GetHashCode(System.Collections.IEqualityComparer comparer) {return TqZh.uqZv(comparer, this, null);}
            /// <summary>
            /// The default hash routes through the comparer overload, using F#'s generic equality
            /// comparer.
            /// </summary>
            public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            public bool Equals(object? obj, System.Collections.IEqualityComparer comparer)
            {
                // Unlike `CompareTo(object)`, this uses `as`, so an argument of another type
                // yields false instead of throwing.
                wqST? other = obj as wqST;
                if (other == null) return false;
                if (this.vqKi != other.vqKi) return false;
                return TqZh.gqZn(this, other, null);
            }
            public bool Equals(wqST? other)
            {
                if (other == null) return false;
                if (this.vqKi != other.vqKi) return false;
                // Structural equality with a comparer goes to `gqZn`; this typed overload goes to
                // `GqZe`.
                return TqZh.GqZe(this, other, null);
            }
            public sealed override bool Equals(object? obj)
            {
                wqST? other = obj as wqST;
                if (other == null) return false;
                // Both object overloads are sealed and funnel into the typed `Equals`.
                return this.Equals(other);
            }
            /// <summary>
            /// Each operator case is one shared instance, so reference equality also holds between
            /// equal operator values.
            /// </summary>
            public static wqST COMMA => _uniqueTag4;
            public bool mquE => yquM == 4;
            public static wqST NOT => _uniqueTag5;
            public bool nqud => yquM == 5;
            public static wqST EQ => _uniqueTag6;
            public bool yquo => yquM == 6;
            public static wqST NEQ => _uniqueTag7;
            public bool Wquv => yquM == 7;
            public static wqST LT => _uniqueTag8;
            public bool Nqu0 => yquM == 8;
            public static wqST LTE => _uniqueTag9;
            public bool HquZ => yquM == 9;
            public static wqST GT => _uniqueTag10;
            public bool zquK => yquM == 10;
            public static wqST GTE => _uniqueTag11;
            public bool vquk => yquM == 11;
            public static wqST AND => _uniqueTag12;
            public bool CquC => yquM == 12;
            public static wqST OR => _uniqueTag13;
            public bool equP => yquM == 13;
            public static wqST PLUS => _uniqueTag14;
            public bool wqu8 => yquM == 14;
            public static wqST MINUS => _uniqueTag15;
            public bool Wqup => yquM == 15;
            public static wqST TIMES => _uniqueTag16;
            public bool LqKr => yquM == 16;
            public static wqST DIVIDE => _uniqueTag17;
            public bool vqKc => yquM == 17;
            public static wqST MODULO => _uniqueTag18;
            public bool kqKy => yquM == 18;

            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [Serializable]
            public partial class IqKS : wqST
            {
                /// <summary>
                /// Passing 19 to the base constructor fixes this case's tag; the bool payload is
                /// stored read-only in `oqKl`.
                /// </summary>
                internal IqKS(bool value) : base(19) {this.oqKl = value;}
                
                internal readonly bool oqKl;
            }
            public static wqST MqSJ(bool value){return new IqKS(value);}
            public bool hqKU => yquM == 19;

            /// <summary>
            /// The double and int factories build cases with tags 20 and 21, matching `oqKA` and
            /// `oqKq`.
            /// </summary>
            public static wqST GqSp(double value){return new DoubleCase(value);}
            public bool oqKA => yquM == 20;

            public static wqST fqux(int value){return new IntCase(value);}
            public bool oqKq => yquM == 21;

            /// <summary>
            /// The four string factories take `object` and cast it to string, so a non-string
            /// argument throws InvalidCastException.
            /// </summary>
            public static wqST Aqug(object value){return new StringCase22((string)value);}
            public bool aqKF => yquM == 22;

            public static wqST nquc(object value){return new StringCase23((string)value);}
            public bool XqK9 => yquM == 23;

            public static wqST qquI(object value){return new StringCase24((string)value);}
            public bool aqKT => yquM == 24;

            public static wqST Equ1(object value){return new StringCase25((string)value);}
            public bool lqKb => yquM == 25;

            /// <summary>
            /// The debugger shows the instance in F#'s structured "%+A" layout rather than through
            /// `ToString`.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<wqST, string>>((PrintfFormat<FSharpFunc<wqST, string>, Unit, string, string, string>) new PrintfFormat<FSharpFunc<wqST, string>, Unit, string, string, string>("%+A")).Invoke(this);
        }

    }
}
