/*
 * Holds two kinds of parser support code. The nested class XrPB is a union whose cases carry no
 * data: equality, ordering and hashing depend only on the integer tag, and one case is exposed
 * through a static property. The other nested classes are reduction actions of the
 * FSharp.Text.Parsing kind, each an FSharpFunc that the parser calls with its IParseState when it
 * reduces a production. Each action reads right-hand-side values with GetInput, which counts from
 * 1. Some actions pass the first symbol's value through unchanged, some combine the first and
 * third values through a static method of brsg, and one ends the parse by throwing Accept.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;

namespace QrPV
{
    public abstract partial class XrPK
    {
        public sealed partial class XrPB : IEquatable<XrPB>, IStructuralEquatable, IComparable<XrPB>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Gives case 10 as the stored UniqueCase10 value, so callers get that instance without
            /// allocating.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static XrPB hIaE
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
                get
                {
                    return UniqueCase10;
                }
            }

            /// <summary>
            /// True only for the case whose tag is 10, the same case that hIaE returns.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool eIa1
            {
                [DebuggerNonUserCode]
                get
                {
                    return EIM9 == 10;
                }
            }

            /// <summary>
            /// The raw tag that every comparison, equality and hash member below reads.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int EIM9
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag;
                }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Formats this instance for the debugger with a format string looked up by a
                // numeric key.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<XrPB, string>, Unit, string, string, string>(fraD.xraI.qESJ(565722))).Invoke(this);
            }

            public override string ToString()
            {
                // Uses the same lookup with a different key, so ToString and the debugger display
                // can give different text.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<XrPB, string>, Unit, string, string, XrPB>(fraD.xraI.qESJ(565738))).Invoke(this);
            }

            /// <summary>
            /// A null argument sorts below any case, so the result is 1.
            /// </summary>
            public int CompareTo(XrPB other)
            {
                if (other == null)
                {
                    return 1;
                }
                // Orders cases by tag alone, and only the sign of the result counts. For example,
                // tag 10 against tag 3 gives 7, so tag 10 sorts after tag 3.
                return _tag - other._tag;
            }

            public int CompareTo(object other)
            {
                // The cast throws InvalidCastException for an object that is not an XrPB; a null
                // argument reaches the null branch above and gives 1.
                return CompareTo((XrPB)other);
            }

            public int CompareTo(object other, IComparer comparer)
            {
                // The comparer is not used, because a case without fields has nothing to compare
                // beyond its tag.
                XrPB otherCase = (XrPB)other;
                if (otherCase == null)
                {
                    return 1;
                }
                return _tag - otherCase._tag;
            }

            /// <summary>
            /// Returns the tag as the hash, so cases that are equal by tag always get equal hashes,
            /// which keeps it consistent with every Equals overload here.
            /// </summary>
            public int GetHashCode(IEqualityComparer comparer)
            {
                return _tag;
            }

            public sealed override int GetHashCode()
            {
                // The comparer passed here has no effect, since the overload above ignores it.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object other, IEqualityComparer comparer)
            {
                // Uses as instead of a cast, so an object of another type gives false rather than
                // an exception.
                XrPB otherCase = other as XrPB;
                if (otherCase == null)
                {
                    return false;
                }
                return _tag == otherCase._tag;
            }

            public bool Equals(XrPB other)
            {
                if (other == null)
                {
                    return false;
                }
                return _tag == other._tag;
            }

            /// <summary>
            /// Sends any XrPB to the typed Equals, so all three equality paths compare by tag
            /// alone.
            /// </summary>
            public sealed override bool Equals(object other)
            {
                XrPB otherCase = other as XrPB;
                if (otherCase == null)
                {
                    return false;
                }
                return Equals(otherCase);
            }
        }

        /// <summary>
        /// This action ends the parse: it takes the value of the first right-hand-side symbol and
        /// throws it inside Accept, which the parser runtime treats as the final result instead of
        /// pushing a value.
        /// </summary>
        [Serializable]
        internal sealed class irPa : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal irPa()
            {
                Lraj.eraw.uYtZJ6();
            }

            /// <summary>
            /// Because of the throw, the method never returns normally; the object return type only
            /// meets the FSharpFunc signature.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                rrsS.Ursn.brsg result = (rrsS.Ursn.brsg)parseState.GetInput(1);
                throw new Accept(result);
            }
        }

        /// <summary>
        /// This is the first of several actions (JrP8, urPo, KrPH, brPq, ArPX) that return symbol
        /// 1's value unchanged, so a production with one meaningful child passes that child's brsg
        /// up as its own value.
        /// </summary>
        [Serializable]
        internal sealed class JrP8 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal JrP8()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // The cast checks at reduce time that the symbol holds a brsg; any other value
                // throws InvalidCastException.
                return (rrsS.Ursn.brsg)parseState.GetInput(1);
            }
        }

        [Serializable]
        internal sealed class urPo : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal urPo()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                return (rrsS.Ursn.brsg)parseState.GetInput(1);
            }
        }

        /// <summary>
        /// This starts the actions that combine two operands: symbols 1 and 3 are read, and symbol
        /// 2, which sits between them in the production, is not used. Each such class differs only
        /// in which static brsg method builds the result.
        /// </summary>
        [Serializable]
        internal sealed class HrPJ : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal HrPJ()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Both operands are cast to brsg before VIHF is called, so the order of the
                // arguments follows their left-to-right order in the input.
                return rrsS.Ursn.brsg.VIHF((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class QrPU : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal QrPU()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Same form as HrPJ, but the operands go to JIH5.
                return rrsS.Ursn.brsg.JIH5((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class KrPH : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal KrPH()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                return (rrsS.Ursn.brsg)parseState.GetInput(1);
            }
        }

        [Serializable]
        internal sealed class QrP6 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal QrP6()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Same form, combining symbols 1 and 3 with LIHY.
                return rrsS.Ursn.brsg.LIHY((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class GrPu : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal GrPu()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Same form, combining symbols 1 and 3 with vIHc.
                return rrsS.Ursn.brsg.vIHc((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class brPq : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal brPq()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                return (rrsS.Ursn.brsg)parseState.GetInput(1);
            }
        }

        [Serializable]
        internal sealed class JrPG : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal JrPG()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Same form, combining symbols 1 and 3 with IIHE.
                return rrsS.Ursn.brsg.IIHE((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class ErP3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ErP3()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Same form, combining symbols 1 and 3 with FIH1.
                return rrsS.Ursn.brsg.FIH1((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class urPd : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal urPd()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Same form, combining symbols 1 and 3 with gIHl.
                return rrsS.Ursn.brsg.gIHl((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class IrPf : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal IrPf()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                // Same form, combining symbols 1 and 3 with NIHi.
                return rrsS.Ursn.brsg.NIHi((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }

        [Serializable]
        internal sealed class ArPX : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ArPX()
            {
                Lraj.eraw.uYtZJ6();
            }

            public override object Invoke(IParseState parseState)
            {
                return (rrsS.Ursn.brsg)parseState.GetInput(1);
            }
        }

        [Serializable]
        internal sealed partial class NrPi : FSharpFunc<IParseState, object>
        {
            internal static NrPi vMTq;

            [DebuggerNonUserCode]
            internal NrPi()
            {
                Lraj.eraw.uYtZJ6();
            }

            /// <summary>
            /// Production 14, the sum of the two operands either side of the operator (tag 11).
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // Reads operands 1 and 3 like the other binary actions and hands them to BIat in
                // source order.
                return rrsS.Ursn.brsg.BIat((rrsS.Ursn.brsg)parseState.GetInput(1), (rrsS.Ursn.brsg)parseState.GetInput(3));
            }
        }
    }
}
