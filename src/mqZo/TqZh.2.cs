/*
 * Defines the data-carrying cases of the union type wqST, each a subclass holding one readonly
 * value of type bool, double, int or string, along with debugger proxy classes and the Uqln sum
 * type with its tag and per-case shared instances. Each case constructor shown passes its case
 * number (20 to 25) to the wqST base, and the CompilationMapping attribute on each Item repeats
 * that number so F# tooling can map the property to field 0 of that case. DebuggerTypeProxy
 * attributes point the debugger from a case object to its proxy, whose Item reads the case's
 * internal field directly. Every case and proxy class keeps a static spareInstance that HasNoSpare
 * tests against null and GetSpare hands back unchanged.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace mqZo
{
    public abstract partial class TqZh
    {
        public partial class wqST : IEquatable<wqST>, IStructuralEquatable, IComparable<wqST>, IComparable, IStructuralComparable
        {
            public partial class IqKS : wqST
            {
                /// <summary>
                /// CompilationMapping(Field, 19, 0) marks this property as field 0 of union case
                /// 19, the bool case; BoolCaseProxy carries the same mapping so both views line up.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads oqKl, the stored bool, which BoolCaseProxy also reads directly.
                        return this.oqKl;
                    }
                }

                /// <summary>
                /// True while the static yHC0 is null, so callers can check this before relying on
                /// GetSpare.
                /// </summary>
                internal static bool HasNoSpare()
                {
                    return (yHC0 == null);
                }

                /// <summary>
                /// Returns yHC0 as it is, which may be null; it neither creates nor clears an
                /// instance, so calling HasNoSpare first is how a caller avoids a null result.
                /// </summary>
                internal static IqKS GetSpare()
                {
                    return yHC0;
                }
            }

            /// <summary>
            /// DebuggerDisplay makes the debugger call __DebugDisplay and show its text without
            /// quotes ("nq"), while DebuggerTypeProxy makes the expanded view come from
            /// DoubleCaseProxy instead of this object's own members.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(DoubleCaseProxy)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class DoubleCase : wqST
            {
                /// <summary>
                /// Hidden from the debugger so the value appears only once, through Item or the
                /// proxy; internal so DoubleCaseProxy can read it.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly double number;

                /// <summary>
                /// Shared by all DoubleCase objects rather than stored per value; HasNoSpare and
                /// GetSpare are the only members here that touch it.
                /// </summary>
                private static DoubleCase spareInstance;

                /// <summary>
                /// Passes 20 to the wqST base as the case number, the same number the Item mapping
                /// uses; changing one without the other would misreport which case this is.
                /// </summary>
                [DebuggerNonUserCode]
                internal DoubleCase(double item)
                    : base(20)
                {
                     // Assigned once here and readonly afterwards, so a DoubleCase never changes
                     // after construction; any double, including NaN or infinities, is stored as
                     // given.
                     this.number = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                [DebuggerNonUserCode]
                public double Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.number;
                    }
                }

                /// <summary>
                /// Gives true only while spareInstance is null; a non-null spare makes it false.
                /// </summary>
                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                /// <summary>
                /// Returns the shared spareInstance unchanged, including null.
                /// </summary>
                internal static DoubleCase GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Attribute order differs from DoubleCase, but the effect is the same: IntCaseProxy
            /// supplies the expanded debugger view and __DebugDisplay the one-line text.
            /// </summary>
            [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(IntCaseProxy))]
            public class IntCase : wqST
            {
                /// <summary>
                /// Hidden from the debugger and internal so IntCaseProxy can read it without going
                /// through Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int integer;

                /// <summary>
                /// Internal, unlike DoubleCase's private spare, so other types in the assembly can
                /// read or set it directly as well as through GetSpare.
                /// </summary>
                internal static IntCase spareInstance;

                /// <summary>
                /// Case number 21 goes to the wqST base and must match the CompilationMapping on
                /// Item below.
                /// </summary>
                [DebuggerNonUserCode]
                internal IntCase(int item)
                    : base(21)
                {
                     // Stored once and readonly; every int, negatives and zero included, is kept
                     // exactly as given.
                     this.integer = item;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.integer;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static IntCase GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// First of four string cases (22 to 25) that have the same shape and differ only in
            /// their case number, so two objects with the same text still belong to different
            /// cases.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(StringCase22Proxy)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StringCase22 : wqST
            {
                /// <summary>
                /// Stores the string reference as given; nothing in this class rejects null or
                /// empty text.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string text;

                internal static StringCase22 spareInstance;

                /// <summary>
                /// Passes 22 to the wqST base; the Item mapping below repeats 22.
                /// </summary>
                [DebuggerNonUserCode]
                internal StringCase22(string item)
                    : base(22)
                {
                     this.text = item;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.text;
                    }
                }

                /// <summary>
                /// As with the other cases, the test only checks spareInstance against null.
                /// </summary>
                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase22 GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Case 23 of the string family, with a private spare field, so outside this class it
            /// can be reached only through GetSpare.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(StringCase23Proxy)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StringCase23 : wqST
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string text;

                private static StringCase23 spareInstance;

                /// <summary>
                /// Case number 23 goes to the base and matches the Item mapping.
                /// </summary>
                [DebuggerNonUserCode]
                internal StringCase23(string item)
                    : base(23)
                {
                     this.text = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.text;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase23 GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Case 24 of the string family, laid out like StringCase23, with its own private spare
            /// field.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(StringCase24Proxy)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StringCase24 : wqST
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string text;

                private static StringCase24 spareInstance;

                /// <summary>
                /// Case number 24 goes to the base and matches the Item mapping.
                /// </summary>
                [DebuggerNonUserCode]
                internal StringCase24(string item)
                    : base(24)
                {
                     this.text = item;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.text;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase24 GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Case 25, the last string case; its spare field is internal, like StringCase22's.
            /// </summary>
            [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(StringCase25Proxy))]
            public class StringCase25 : wqST
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string text;

                internal static StringCase25 spareInstance;

                /// <summary>
                /// Case number 25 goes to the base and matches the Item mapping.
                /// </summary>
                [DebuggerNonUserCode]
                internal StringCase25(string item)
                    : base(25)
                {
                     this.text = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.text;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase25 GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Proxy type the debugger builds around an IqKS so the expanded view shows just Item
            /// instead of the object's internals.
            /// </summary>
            [SpecialName]
            internal class BoolCaseProxy
            {
                /// <summary>
                /// Holds the wrapped case object; hidden so the debugger lists only Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal wqST.IqKS caseValue;

                /// <summary>
                /// A static spare proxy, separate from IqKS's own spare field yHC0.
                /// </summary>
                internal static BoolCaseProxy spareInstance;

                /// <summary>
                /// The debugger passes the inspected IqKS here; the reference is stored without a
                /// null check, so Item would throw on a null argument.
                /// </summary>
                [DebuggerNonUserCode]
                public BoolCaseProxy(wqST.IqKS obj)
                {
                     this.caseValue = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                [DebuggerNonUserCode]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads oqKl on the wrapped object directly, giving the same value as
                        // IqKS.Item.
                        return this.caseValue.oqKl;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static BoolCaseProxy GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Proxy for DoubleCase views; its Item carries the same (Field, 20, 0) mapping as
            /// DoubleCase.Item.
            /// </summary>
            [SpecialName]
            internal class DoubleCaseProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal wqST.DoubleCase caseValue;

                internal static DoubleCaseProxy spareInstance;

                [DebuggerNonUserCode]
                public DoubleCaseProxy(wqST.DoubleCase obj)
                {
                     // Keeps the reference without copying or checking it.
                     this.caseValue = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                [DebuggerNonUserCode]
                public double Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads the internal number field directly, which is why DoubleCase keeps
                        // that field internal rather than private.
                        return this.caseValue.number;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static DoubleCaseProxy GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Proxy for IntCase views, mapped to field 0 of case 21.
            /// </summary>
            [SpecialName]
            internal class IntCaseProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal wqST.IntCase caseValue;

                internal static IntCaseProxy spareInstance;

                [DebuggerNonUserCode]
                public IntCaseProxy(wqST.IntCase obj)
                {
                     this.caseValue = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                [DebuggerNonUserCode]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads the internal integer field directly, the same value IntCase.Item
                        // returns.
                        return this.caseValue.integer;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static IntCaseProxy GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Proxy for StringCase22; each string case has its own proxy so the mapping number
            /// matches that case.
            /// </summary>
            [SpecialName]
            internal class StringCase22Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal wqST.StringCase22 caseValue;

                internal static StringCase22Proxy spareInstance;

                [DebuggerNonUserCode]
                public StringCase22Proxy(wqST.StringCase22 obj)
                {
                     this.caseValue = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Returns the wrapped case's text as is, null included.
                        return this.caseValue.text;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase22Proxy GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Proxy for StringCase23, mapped to case 23.
            /// </summary>
            [SpecialName]
            internal class StringCase23Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal wqST.StringCase23 caseValue;

                internal static StringCase23Proxy spareInstance;

                [DebuggerNonUserCode]
                public StringCase23Proxy(wqST.StringCase23 obj)
                {
                     this.caseValue = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.caseValue.text;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase23Proxy GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Proxy for StringCase24; its spare field is private, unlike the internal ones in most
            /// other proxies.
            /// </summary>
            [SpecialName]
            internal class StringCase24Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal wqST.StringCase24 caseValue;

                private static StringCase24Proxy spareInstance;

                [DebuggerNonUserCode]
                public StringCase24Proxy(wqST.StringCase24 obj)
                {
                    // Stores the wrapped StringCase24 for Item to read.
                    this.caseValue = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.caseValue.text;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase24Proxy GetSpare()
                {
                    return spareInstance;
                }
            }

            /// <summary>
            /// Proxy for StringCase25, mapped to case 25.
            /// </summary>
            [SpecialName]
            internal class StringCase25Proxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal wqST.StringCase25 caseValue;

                private static StringCase25Proxy spareInstance;

                /// <summary>
                /// Dereferences caseValue, so Item throws a NullReferenceException while caseValue
                /// is still null.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.caseValue.text;
                    }
                }

                internal static bool HasNoSpare()
                {
                    return (spareInstance == null);
                }

                internal static StringCase25Proxy GetSpare()
                {
                    return spareInstance;
                }
            }
        }

        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed partial class Uqln : IEquatable<Uqln>, IStructuralEquatable, IComparable<Uqln>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case number of this value; together with the 28 static instances below it identifies
            /// which case a Uqln represents.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int Tag;
            /// <summary>
            /// One shared instance per case number, Case0Instance through Case27Instance, 28 in
            /// all; being static readonly, each is set once during type initialization and then
            /// reused.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case0Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case1Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case2Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case3Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case4Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case5Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case6Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case7Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case8Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case9Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case10Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case11Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case12Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case13Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case14Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case15Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case16Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case17Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case18Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case19Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case20Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case21Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case22Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case23Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case24Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case25Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case26Instance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Uqln Case27Instance;
            /// <summary>
            /// Not readonly, unlike the case instances above, so it can be reassigned after type
            /// initialization.
            /// </summary>
            internal static Uqln spareInstance;
        }
    }
}
