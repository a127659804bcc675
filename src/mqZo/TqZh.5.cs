/*
 * Supplies parser reduction actions that turn matched grammar symbols into expression tree nodes,
 * and gives the nested zq76 type equality and ordering by value. Each action class wraps one rule
 * body as an F# function over the parser state. It reads the semantic values at fixed rule
 * positions and unboxes them as Expr. It then passes one value through, combines two into an And,
 * Or, Equal, NotEqual, LessThan, LessOrEqual or GreaterThan node, or ends parsing by raising
 * Accept. Each action class with a static constructor here builds one shared instance there, and
 * callers use that instance rather than new ones.
 */
using System;
using System.Collections;
using System.Diagnostics;
using dLvA;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;

#nullable disable

namespace mqZo
{
    public abstract partial class TqZh
    {
        public sealed partial class zq76 : IEquatable<zq76>, IStructuralEquatable, IComparable<zq76>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Reports whether the static OHR3 field is null; kHRE returns that same field
            /// unchanged.
            /// </summary>
            internal static bool pHRG()
            {
                return OHR3 == null;
            }

            internal static zq76 kHRE()
            {
                return OHR3;
            }

            /// <summary>
            /// Orders by yqDz through subtraction, so only the sign matters. With yqDz 7 against 4
            /// the result is 3, so this instance sorts after the other, and equal keys give 0. A
            /// null argument sorts below this instance. An argument that is not a zq76 makes the
            /// cast throw. comp is never consulted.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                if (this == null)
                    return !((zq76)obj != null) ? 0 : -1;
                if ((zq76)obj == null)
                    return 1;
                return yqDz - ((zq76)obj).yqDz;
            }

            /// <summary>
            /// The hash is yqDz itself, and both Equals overloads also compare only yqDz, so equal
            /// instances always hash alike. comp is unused.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return this == null ? 0 : yqDz;
            }

            /// <summary>
            /// Passes F#'s generic equality comparer to the overload above, which ignores it, so
            /// the result is still yqDz.
            /// </summary>
            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Unlike CompareTo, this returns false for null or for any object that is not a zq76
            /// instead of throwing. Otherwise it compares yqDz.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this == null)
                    return !(obj != null);
                if (!(obj is zq76 other))
                    return false;
                return yqDz == other.yqDz;
            }

            /// <summary>
            /// A null argument is never equal to this instance. Otherwise two instances with the
            /// same yqDz are equal even if they are different objects.
            /// </summary>
            public bool Equals(zq76 obj)
            {
                if (!(this != null))
                    return !(obj != null);
                if (obj == null)
                    return false;
                return yqDz == obj.yqDz;
            }

            /// <summary>
            /// The as-cast turns both null and foreign types into a null other, which yields false
            /// before the typed overload is reached.
            /// </summary>
            public override bool Equals(object obj)
            {
                zq76 other = obj as zq76;
                if (other == null)
                    return false;
                return Equals(other);
            }
        }

        /// <summary>
        /// Action for a start rule. Instead of returning, it throws Accept carrying the Expr at
        /// position 1, which is how the FSharp.Text.Parsing engine stops and hands back the
        /// finished tree.
        /// </summary>
        [Serializable]
        internal sealed class QqCM : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Shared instance built by the static constructor.
            /// </summary>
            internal static readonly QqCM jqCq;
            /// <summary>
            /// Read only by NHRh, which tests it for null, and QHRo, which returns it as is.
            /// </summary>
            private static QqCM QHRm;

            [DebuggerNonUserCode]
            internal QqCM() => DLvO.MTTr();

            /// <summary>
            /// GetInput counts rule positions from 1, so position 1 is the first symbol on the
            /// rule's right-hand side. UnboxGeneric fails if that value is not an Expr.
            /// </summary>
            public override object Invoke(IParseState _parseState) => throw new Accept((object)LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)));

            static QqCM()
            {
                // MTTr is called before the instance is created, so it always runs before jqCq can
                // be read.
                DLvO.MTTr();
                jqCq = new QqCM();
            }

            internal static bool NHRh()
            {
                return QHRm == null;
            }

            internal static QqCM QHRo()
            {
                return QHRm;
            }
        }

        /// <summary>
        /// Pass-through action: the rule's value is the Expr from its first symbol. Unboxing and
        /// then casting back to object only adds a type check, so a value that is not an Expr fails
        /// at this point.
        /// </summary>
        [Serializable]
        internal sealed class DqCL : FSharpFunc<IParseState, object>
        {
            internal static readonly DqCL OqCF;
            private static DqCL iHRQ;

            [DebuggerNonUserCode]
            internal DqCL() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState)
            {
                return (object)LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1));
            }

            static DqCL()
            {
                DLvO.MTTr();
                OqCF = new DqCL();
            }

            /// <summary>
            /// True while iHRQ is null; SHRv returns the same field.
            /// </summary>
            internal static bool eHRf()
            {
                return iHRQ == null;
            }

            internal static DqCL SHRv()
            {
                return iHRQ;
            }
        }

        /// <summary>
        /// Same pass-through as DqCL, but here the second static field RHRn is internal rather than
        /// private.
        /// </summary>
        [Serializable]
        internal sealed class TqCs : FSharpFunc<IParseState, object>
        {
            internal static readonly TqCs LqC9;
            internal static TqCs RHRn;

            [DebuggerNonUserCode]
            internal TqCs() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState)
            {
                return (object)LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1));
            }

            static TqCs()
            {
                DLvO.MTTr();
                LqC9 = new TqCs();
            }

            internal static bool tHRe()
            {
                return RHRn == null;
            }

            internal static TqCs kHR0()
            {
                return RHRn;
            }
        }

        /// <summary>
        /// Builds an And node from the Exprs at positions 1 and 3. Position 2, the symbol between
        /// the operands, is never read. For a three-symbol match a, op, b the result is And(a, b),
        /// with a as the left operand.
        /// </summary>
        [Serializable]
        internal sealed class nqCH : FSharpFunc<IParseState, object>
        {
            internal static readonly nqCH LqCT;
            internal static nqCH SHRW;

            [DebuggerNonUserCode]
            internal nqCH() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState) => (object)Expressions.Ast.Expr.NewAnd(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(3)));

            static nqCH()
            {
                DLvO.MTTr();
                LqCT = new nqCH();
            }

            /// <summary>
            /// True while SHRW is null; NHRZ returns that field.
            /// </summary>
            internal static bool OHRX() => SHRW == null;

            internal static nqCH NHRZ()
            {
                return SHRW;
            }
        }

        /// <summary>
        /// Builds an Or node with the same layout: left operand from position 1, right from
        /// position 3, and position 2 skipped.
        /// </summary>
        [Serializable]
        internal sealed class lqCj : FSharpFunc<IParseState, object>
        {
            internal static readonly lqCj UqCb;
            private static lqCj aHRS;
            [DebuggerNonUserCode]
            internal lqCj() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState) => (object)Expressions.Ast.Expr.NewOr(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(3)));

            static lqCj()
            {
                DLvO.MTTr();
                UqCb = new lqCj();
            }

            internal static bool LHRu()
            {
                return aHRS == null;
            }

            internal static lqCj nHRK()
            {
                return aHRS;
            }
        }

        /// <summary>
        /// Another pass-through of the Expr at position 1, used where a rule wraps a single
        /// sub-expression.
        /// </summary>
        [Serializable]
        internal sealed class qqCi : FSharpFunc<IParseState, object>
        {
            internal static readonly qqCi rqCB;
            internal static qqCi FHRl;

            [DebuggerNonUserCode]
            internal qqCi() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState)
            {
                return (object)LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1));
            }

            static qqCi()
            {
                DLvO.MTTr();
                rqCB = new qqCi();
            }

            internal static bool FHRa()
            {
                return FHRl == null;
            }

            internal static qqCi QHRk()
            {
                return FHRl;
            }
        }

        /// <summary>
        /// Builds an Equal node from positions 1 and 3. Operand order follows the source, so the
        /// left side always comes from position 1.
        /// </summary>
        [Serializable]
        internal sealed class RqCY : FSharpFunc<IParseState, object>
        {
            internal static readonly RqCY bqC3;
            private static RqCY hHR7;
            [DebuggerNonUserCode]
            internal RqCY() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState) => (object)Expressions.Ast.Expr.NewEqual(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(3)));

            static RqCY()
            {
                DLvO.MTTr();
                bqC3 = new RqCY();
            }

            /// <summary>
            /// True while hHR7 is null; fHRC returns that field.
            /// </summary>
            internal static bool oHRD() => hHR7 == null;

            internal static RqCY fHRC()
            {
                return hHR7;
            }
        }

        /// <summary>
        /// Builds a NotEqual node from positions 1 and 3 and ignores the symbol at position 2.
        /// </summary>
        [Serializable]
        internal sealed class gqCG : FSharpFunc<IParseState, object>
        {
            internal static readonly gqCG wqCE;
            internal static gqCG dHRR;

            [DebuggerNonUserCode]
            internal gqCG() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState) => (object)Expressions.Ast.Expr.NewNotEqual(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(3)));

            static gqCG()
            {
                DLvO.MTTr();
                wqCE = new gqCG();
            }

            internal static bool PHR6() => dHRR == null;

            internal static gqCG wHRP()
            {
                return dHRR;
            }
        }

        /// <summary>
        /// Pass-through action like DqCL and qqCi; the Expr at position 1 becomes the rule's value.
        /// </summary>
        [Serializable]
        internal sealed class eqCw : FSharpFunc<IParseState, object>
        {
            internal static readonly eqCw SqCt;
            internal static eqCw gHR5;

            [DebuggerNonUserCode]
            internal eqCw() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState)
            {
                return (object)LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1));
            }

            static eqCw()
            {
                DLvO.MTTr();
                SqCt = new eqCw();
            }

            internal static bool yHR4()
            {
                return gHR5 == null;
            }

            internal static eqCw tHR8()
            {
                return gHR5;
            }
        }

        /// <summary>
        /// Builds a LessThan node. Order matters here: the left operand comes from position 1 and
        /// the right from position 3, so a &lt; b keeps a on the left.
        /// </summary>
        [Serializable]
        internal sealed class rqCd : FSharpFunc<IParseState, object>
        {
            internal static readonly rqCd CqCm;
            internal static rqCd SHRJ;
            [DebuggerNonUserCode]
            internal rqCd() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState) => (object)Expressions.Ast.Expr.NewLessThan(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(3)));

            static rqCd()
            {
                DLvO.MTTr();
                CqCm = new rqCd();
            }

            internal static bool VHR2() => SHRJ == null;

            internal static rqCd YHRp()
            {
                return SHRJ;
            }
        }

        /// <summary>
        /// Builds a LessOrEqual node from positions 1 and 3, with the left operand first.
        /// </summary>
        [Serializable]
        internal sealed class AqCh : FSharpFunc<IParseState, object>
        {
            internal static readonly AqCh hqCo;
            internal static AqCh OHRz;

            [DebuggerNonUserCode]
            internal AqCh() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState) => (object)Expressions.Ast.Expr.NewLessOrEqual(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(3)));

            static AqCh()
            {
                DLvO.MTTr();
                hqCo = new AqCh();
            }

            internal static bool MH6x() => OHRz == null;

            internal static AqCh AH6r()
            {
                return OHRz;
            }
        }

        /// <summary>
        /// Builds a GreaterThan node from positions 1 and 3. For a &gt; b the node holds a then b,
        /// so a comparison is not rewritten as its reverse.
        /// </summary>
        [Serializable]
        internal sealed class MqCQ : FSharpFunc<IParseState, object>
        {
            internal static readonly MqCQ TqCf;
            internal static MqCQ lH6g;

            [DebuggerNonUserCode]
            internal MqCQ() => DLvO.MTTr();

            public override object Invoke(IParseState _parseState) => (object)Expressions.Ast.Expr.NewGreaterThan(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expressions.Ast.Expr>(_parseState.GetInput(3)));

            static MqCQ()
            {
                DLvO.MTTr();
                TqCf = new MqCQ();
            }

            /// <summary>
            /// True while lH6g is null; hH6c returns that field.
            /// </summary>
            internal static bool tH6N()
            {
                return lH6g == null;
            }

            internal static MqCQ hH6c()
            {
                return lH6g;
            }
        }

        internal sealed partial class aqCv : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Shared instance of this action, the same kind of field as the singletons of the
            /// other action classes.
            /// </summary>
            internal static readonly aqCv GqCn;
            private static aqCv IH6V;

            [DebuggerNonUserCode]
            internal aqCv() => DLvO.MTTr();
        }
    }
}
