/*
 * Defines an immutable tree-shaped value with 26 cases, told apart by an integer tag from 0 to 25.
 * Three cases carry a string and a lexer Position, one carries a string, one an int, one a double
 * and one a bool. Four wrap one nested value, thirteen pair two nested values, one holds a nested
 * value with a string and a list, and one holds a nested value with a string. Values are built
 * through static factory methods and classified through tag-test properties; the nested case
 * classes hold the readonly fields. CompareTo orders values by tag first and passes equal-tag
 * pairs to cIah for a field-by-field comparison, GetHashCode folds the tag and every field into
 * one int, and each case has a small proxy class that the debugger shows instead of the raw
 * instance.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using System.Collections.Generic;
using FSharp.Text.Lexing;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace rrsS
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public abstract partial class Ursn
    {
        internal static Ursn CMFc;

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract partial class brsg : IEquatable<Ursn.brsg>, IStructuralEquatable, IComparable<Ursn.brsg>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case tag, 0 through 25, set once by the base constructor and readonly afterwards, so
            /// a value never changes case. Every case class passes its own fixed number, KIHs
            /// exposes it, and CompareTo, GetHashCode and cIah switch on it to learn which subclass
            /// a value really is before they cast it. Keeping each tag matched to one class is what
            /// makes those casts succeed.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int QIVS;

            internal static Ursn.brsg VMFd;

            /// <summary>
            /// Each nested case class calls this with its own constant; for example Ursh passes 1
            /// and lrs3 passes 25. A value created with a tag that no branch lists would reach the
            /// default branches of GetHashCode and cIah, which cast to brsk and throw
            /// InvalidCastException for any other type.
            /// </summary>
            [DebuggerNonUserCode]
            internal brsg(int _tag)
            {
                this.QIVS = _tag;
            }

            /// <summary>
            /// Builds case 0. The first argument is typed object and cast to string, so passing a
            /// non-string throws InvalidCastException, while null passes the cast and is stored as
            /// the text. The Position is stored unchanged. The UnionCase mapping with index 0 ties
            /// this method to case 0 for F# reflection.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Ursn.brsg lIao(object item1, Position item2)
            {
                return new Ursn.brsg.brsk((string)item1, item2);
            }

            /// <summary>
            /// True only for tag 0. Like every other tag test it reads KIHs rather than checking
            /// the runtime type, so the answer rests only on the number the case passed to the base
            /// constructor. DebuggerBrowsable Never keeps these tests out of the debugger's member
            /// list.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool KIH9
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 0;
                }
            }

            /// <summary>
            /// Case 1 factory with the same argument shape as lIao: text cast from object, plus a
            /// Position. Cases 0, 1 and 2 differ only in tag, so two values with the same text and
            /// position still compare unequal and sort by tag, 0 before 1 before 2.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Ursn.brsg CIaf(object item1, Position item2)
            {
                return new Ursn.brsg.Ursh((string)item1, item2);
            }

            /// <summary>
            /// Tag 1 test. At most one of the twenty-six tests is true for any value, because each
            /// compares the same tag with a different constant.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool FIHU
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 1;
                }
            }

            /// <summary>
            /// Case 2 factory; it stores the cast string in vIVW and the Position in cIVw on an
            /// lrsv instance, and tags it 2 through the lrsv constructor.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Ursn.brsg BIaZ(object item1, Position item2)
            {
                return new Ursn.brsg.lrsv((string)item1, item2);
            }

            /// <summary>
            /// True for lrsv values; checking this before casting to lrsv to read hIVT or tIVP
            /// avoids an InvalidCastException.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool MIHL
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 2;
                }
            }

            /// <summary>
            /// Case 3 factory, the only text case without a Position. The object argument is cast
            /// to string, so null is accepted; a null text later adds 0 to the hash and sorts
            /// before any non-null text.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static Ursn.brsg qIaW(object item)
            {
                return new Ursn.brsg.crsT((string)item);
            }

            /// <summary>
            /// Tag 3 test; when true the value can be cast to crsT and its text read through Item.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool zIHo
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 3;
                }
            }

            /// <summary>
            /// Case 4 factory holding a plain int. Ordering compares the stored ints numerically
            /// and hashing adds the int itself, so the value 10 hashes to -1640531260, as traced in
            /// the tag 4 branch of GetHashCode.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static Ursn.brsg NIaM(int item)
            {
                return new Ursn.brsg.TrsE(item);
            }

            /// <summary>
            /// Tag 4 test; when true the value is a TrsE and Item returns its int.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool yIHf
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 4;
                }
            }

            /// <summary>
            /// Case 5 factory holding a double. NaN is accepted; when such values are later
            /// compared, the less, greater and equal tests all fail for NaN and the library
            /// comparer decides the order instead.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static Ursn.brsg uIaH(double item)
            {
                return new Ursn.brsg.Ers4(item);
            }

            /// <summary>
            /// Tag 5 test; when true the value is an Ers4 whose Item is the double.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool lIHZ
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 5;
                }
            }

            /// <summary>
            /// Case 6 factory holding a bool. Ordering and hashing count false as 0 and true as 1,
            /// so false sorts before true.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static Ursn.brsg GIaD(bool item)
            {
                return new Ursn.brsg.MrsP(item);
            }

            /// <summary>
            /// Tag 6 test; when true the value is an MrsP.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool iIHW
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 6;
                }
            }

            /// <summary>
            /// Case 7 factory, the first of four single-child cases (tags 7 to 10). The argument is
            /// cast to brsg, so any object of another type throws InvalidCastException. A null
            /// child passes the cast and is stored, but hashing and comparing call methods directly
            /// on the child and would then throw NullReferenceException.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            public static Ursn.brsg eIav(object item)
            {
                return new Ursn.brsg.rrss((Ursn.brsg)item);
            }

            /// <summary>
            /// Tag 7 test; when true, casting to rrss gives access to the one nested value through
            /// Item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool SIHM
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 7;
                }
            }

            /// <summary>
            /// Case 8 factory wrapping one child in SrsM. Because CompareTo compares tags first, an
            /// SrsM never ties with an rrss, Arsp or ursm built from the same child.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            public static Ursn.brsg IIaB(object item)
            {
                return new Ursn.brsg.SrsM((Ursn.brsg)item);
            }

            /// <summary>
            /// Tag 8 test, for SrsM values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool KIHH
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 8;
                }
            }

            /// <summary>
            /// Case 9 factory wrapping one child in Arsp; the child is stored in QIDO.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            public static Ursn.brsg cIaN(object item)
            {
                return new Ursn.brsg.Arsp((Ursn.brsg)item);
            }

            /// <summary>
            /// Tag 9 test, for Arsp values.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool UIHD
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 9;
                }
            }

            /// <summary>
            /// Case 10 factory wrapping one child in ursm, the last single-child case; the child
            /// ends up in OIDq, which Item returns.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            public static Ursn.brsg pIaC(object item)
            {
                return new Ursn.brsg.ursm((Ursn.brsg)item);
            }

            /// <summary>
            /// Tag 10 test, for ursm values.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool UIHv
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 10;
                }
            }

            /// <summary>
            /// Case 11 factory and the first of thirteen two-child cases (tags 11 to 23). Argument
            /// order matters: item1 becomes field 0, which cIah compares first, and item2 becomes
            /// field 1, used only to break ties. For qrsQ item1 goes to DID1 and item2 to iIDu.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            public static Ursn.brsg BIat(object item1, object item2)
            {
                return new Ursn.brsg.qrsQ((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 11 test, for qrsQ values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool yIHB
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 11;
                }
            }

            /// <summary>
            /// Case 12 factory; item1 lands in WID5 and item2 in iIDy on crs0, and cIah compares
            /// them in that order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            public static Ursn.brsg SIHr(object item1, object item2)
            {
                return new Ursn.brsg.crs0((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 12 test, for crs0 values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool rIHN
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 12;
                }
            }

            /// <summary>
            /// Case 13 factory; item1 lands in iIDs and item2 in OIDx on RrsB.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
            public static Ursn.brsg aIH7(object item1, object item2)
            {
                return new Ursn.brsg.RrsB((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 13 test, for RrsB values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool vIHC
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 13;
                }
            }

            /// <summary>
            /// Case 14 factory; item1 lands in cIDo and item2 in PIDK on rrsZ.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
            public static Ursn.brsg FIHO(object item1, object item2)
            {
                return new Ursn.brsg.rrsZ((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 14 test, for rrsZ values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool lIHt
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 14;
                }
            }

            /// <summary>
            /// Case 15 factory passing both children to the irsa constructor. Its properties map
            /// field 0 to GIDM and field 1 to DIDa, and cIah compares them in that order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
            public static Ursn.brsg bIHg(object item1, object item2)
            {
                return new Ursn.brsg.irsa((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 15 test, for irsa values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool PIVr
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 15;
                }
            }

            /// <summary>
            /// Case 16 factory for ers8, whose properties map field 0 to NIDB and field 1 to FIDb.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
            public static Ursn.brsg LIHY(object item1, object item2)
            {
                return new Ursn.brsg.ers8((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 16 test, for ers8 values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool eIV7
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 16;
                }
            }

            /// <summary>
            /// Case 17 factory for Orso, whose properties map field 0 to iIpr and field 1 to YIpj.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
            public static Ursn.brsg vIHc(object item1, object item2)
            {
                return new Ursn.brsg.Orso((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 17 test, for Orso values.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool BIVO
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 17;
                }
            }

            /// <summary>
            /// Case 18 factory; item1 lands in SIpY and item2 in kIpn on QrsJ.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
            public static Ursn.brsg IIHE(object item1, object item2)
            {
                return new Ursn.brsg.QrsJ((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 18 test, for QrsJ values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool NIVg
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 18;
                }
            }

            /// <summary>
            /// Case 19 factory; item1 lands in RIpl and item2 in PIpR on wrsU.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
            public static Ursn.brsg FIH1(object item1, object item2)
            {
                return new Ursn.brsg.wrsU((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 19 test, for wrsU values.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool TIVY
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 19;
                }
            }

            /// <summary>
            /// Case 20 factory; item1 lands in eIpJ and item2 in sIp4 on prsH.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
            public static Ursn.brsg gIHl(object item1, object item2)
            {
                return new Ursn.brsg.prsH((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 20 test, for prsH values.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool FIVc
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 20;
                }
            }

            /// <summary>
            /// Case 21 factory; item1 lands in VIp9 and item2 in YIpm on ars6.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
            public static Ursn.brsg NIHi(object item1, object item2)
            {
                return new Ursn.brsg.ars6((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 21 test, for ars6 values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool cIVE
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 21;
                }
            }

            /// <summary>
            /// Case 22 factory; item1 lands in sIpf and item2 in eIpT on Nrsu.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
            public static Ursn.brsg VIHF(object item1, object item2)
            {
                return new Ursn.brsg.Nrsu((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 22 test, for Nrsu values.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IIV1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 22;
                }
            }

            /// <summary>
            /// Case 23 factory and the last two-child case; item1 lands in yIpH and item2 in vIpV
            /// on orsq.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
            public static Ursn.brsg JIH5(object item1, object item2)
            {
                return new Ursn.brsg.orsq((Ursn.brsg)item1, (Ursn.brsg)item2);
            }

            /// <summary>
            /// Tag 23 test, for orsq values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool mIVl
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 23;
                }
            }

            /// <summary>
            /// Case 24 factory and the only three-field case: a child cast from object, a string
            /// cast from object, and an F# list of further children that is already typed and so is
            /// not cast. The list may be empty. Values of this case order by child, then string,
            /// then list.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
            public static Ursn.brsg iIHJ(object item1, object item2, FSharpList<Ursn.brsg> item3)
            {
                return new Ursn.brsg.RrsG((Ursn.brsg)item1, (string)item2, item3);
            }

            /// <summary>
            /// Tag 24 test; when true the value is an RrsG with a child, a string and a list.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool vIVi
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 24;
                }
            }

            /// <summary>
            /// Case 25 factory: a child first and a string second, in the same order that cIah
            /// compares them, so values with the same child are ordered by their text.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
            public static Ursn.brsg tIHd(object item1, object item2)
            {
                return new Ursn.brsg.lrs3((Ursn.brsg)item1, (string)item2);
            }

            /// <summary>
            /// Tag 25 test, the highest tag, for lrs3 values.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool rIVF
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.KIHs == 25;
                }
            }

            /// <summary>
            /// Public read of the tag. Every tag-test property goes through it, while CompareTo
            /// reads QIVS directly; both give the same number, so either can drive a switch over
            /// the cases.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int KIHs
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.QIVS;
                }
            }

            /// <summary>
            /// Called by the DebuggerDisplay attribute on every case; the nq in that attribute
            /// shows the returned string without quotes. The F# structured format %+0.8A renders
            /// the value with its fields.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Ursn.brsg, string>>(new PrintfFormat<FSharpFunc<Ursn.brsg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Uses the plain %A structured format, so the text names the union case and lists its
            /// field values; unlike __DebugDisplay it passes no flags or width.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Ursn.brsg, string>>(new PrintfFormat<FSharpFunc<Ursn.brsg, string>, Unit, string, string, Ursn.brsg>("%A")).Invoke(this);
            }

            /// <summary>
            /// Orders by tag first and by fields only when the tags match. Example: a tag 4 int
            /// against a tag 11 pair returns 4 - 11 = -7, so the int sorts first whatever it holds,
            /// and two tag 4 values go on to cIah. Tags lie in 0 to 25, so the subtraction cannot
            /// overflow. Callers should rely only on the sign, because a tag gap returns its size
            /// rather than -1 or 1.
            /// </summary>
            public int CompareTo(Ursn.brsg obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = this.QIVS;
                        int otherTag = obj.QIVS;
                        if (thisTag != otherTag)
                        {
                            return thisTag - otherTag;
                        }
                        // Equal tags mean both values are the same case class, which is what lets
                        // cIah cast obj to that class; the third argument is passed as null and
                        // cIah gets its own comparer.
                        return Ursn.cIah(this, obj, null);
                    }
                    // A non-null value sorts after null, so comparing against null returns 1.
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// Casts before comparing, so an argument of any other type throws
            /// InvalidCastException, while null casts cleanly and the typed overload returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Ursn.brsg)obj);
            }

            /// <summary>
            /// Seeds h with the tag, then for each field computes h = -1640531527 + (fieldHash +
            /// ((h &lt;&lt; 6) + (h &gt;&gt; 2))). Fields are folded last to first, the reverse of
            /// the order cIah compares them. Nested values, Positions and the double pass comp
            /// along; strings use their own GetHashCode with null counted as 0; ints and bools add
            /// their value directly. In C#'s default unchecked context the sums wrap on overflow
            /// instead of throwing.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                int h = 0;
                // The switch both selects which fields to fold and makes the cast in each branch
                // succeed, since each tag belongs to one case class.
                switch (this.KIHs)
                {
                    // Case 1 folds the Position first and the text second; its seed is 1 rather
                    // than the 0 of case 0, so equal text and position start from a different
                    // value.
                    case 1:
                    {
                        Ursn.brsg.Ursh self = (Ursn.brsg.Ursh)this;
                        h = 1;
                        // With the seed 1, h << 6 is 64 and h >> 2 is 0, so this step adds the
                        // Position's hash to 64 and then adds the constant.
                        h = -1640531527 + (self.oIVh.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        // A null text adds 0 here instead of calling GetHashCode on null.
                        h = -1640531527 + ((self.JIVL != null ? self.JIVL.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 2 mirrors case 1 with seed 2: Position first, then text.
                    case 2:
                    {
                        Ursn.brsg.lrsv self = (Ursn.brsg.lrsv)this;
                        h = 2;
                        h = -1640531527 + (self.cIVw.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + ((self.vIVW != null ? self.vIVW.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // A single text field. For null text the field adds 0, so h = -1640531527 + (0
                    // + 192 + 0) = -1640531335, since 3 << 6 is 192 and 3 >> 2 is 0.
                    case 3:
                    {
                        Ursn.brsg.crsT self = (Ursn.brsg.crsT)this;
                        h = 3;
                        h = -1640531527 + ((self.VIVH != null ? self.VIVH.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // The int is added unchanged. For xIVp = 10: h = 4, 4 << 6 = 256 and 4 >> 2 =
                    // 1, so 10 + 257 = 267 and h = -1640531527 + 267 = -1640531260.
                    case 4:
                    {
                        Ursn.brsg.TrsE self = (Ursn.brsg.TrsE)this;
                        h = 4;
                        h = -1640531527 + (self.xIVp + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // The double is hashed through F#'s generic hasher with comp rather than
                    // double.GetHashCode, so it follows the comparer the caller supplied.
                    case 5:
                    {
                        Ursn.brsg.Ers4 self = (Ursn.brsg.Ers4)this;
                        h = 5;
                        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, self.xIVB) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // True adds 1 and false adds 0. With seed 6, 6 << 6 = 384 and 6 >> 2 = 1, so
                    // true gives -1640531527 + 386 = -1640531141 and false gives one less.
                    case 6:
                    {
                        Ursn.brsg.MrsP self = (Ursn.brsg.MrsP)this;
                        h = 6;
                        h = -1640531527 + ((self.cIV0 ? 1 : 0) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // The child's own GetHashCode(comp) is called, so hashing recurses through the
                    // whole subtree and its cost grows with tree size; a null child would throw
                    // here.
                    case 7:
                    {
                        Ursn.brsg.rrss self = (Ursn.brsg.rrss)this;
                        h = 7;
                        h = -1640531527 + (self.dIVt.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 8 folds its single child over seed 8, the same recursive step as case
                    // 7.
                    case 8:
                    {
                        Ursn.brsg.SrsM self = (Ursn.brsg.SrsM)this;
                        h = 8;
                        h = -1640531527 + (self.MIDj.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 9 folds its single child over seed 9.
                    case 9:
                    {
                        Ursn.brsg.Arsp self = (Ursn.brsg.Arsp)this;
                        h = 9;
                        h = -1640531527 + (self.QIDO.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 10 folds its single child over seed 10.
                    case 10:
                    {
                        Ursn.brsg.ursm self = (Ursn.brsg.ursm)this;
                        h = 10;
                        h = -1640531527 + (self.OIDq.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Field 1 (iIDu) is folded before field 0 (DID1). Because each step scales the
                    // running h before adding, swapping the two children usually changes the hash.
                    case 11:
                    {
                        Ursn.brsg.qrsQ self = (Ursn.brsg.qrsQ)this;
                        h = 11;
                        h = -1640531527 + (self.iIDu.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.DID1.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 12 folds iIDy, its second child, then WID5, its first.
                    case 12:
                    {
                        Ursn.brsg.crs0 self = (Ursn.brsg.crs0)this;
                        h = 12;
                        h = -1640531527 + (self.iIDy.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.WID5.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 13 folds OIDx, its second child, then iIDs, its first.
                    case 13:
                    {
                        Ursn.brsg.RrsB self = (Ursn.brsg.RrsB)this;
                        h = 13;
                        h = -1640531527 + (self.OIDx.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.iIDs.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 14 folds PIDK, its second child, then cIDo, its first.
                    case 14:
                    {
                        Ursn.brsg.rrsZ self = (Ursn.brsg.rrsZ)this;
                        h = 14;
                        h = -1640531527 + (self.PIDK.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.cIDo.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 15 folds DIDa, its second child, then GIDM, its first.
                    case 15:
                    {
                        Ursn.brsg.irsa self = (Ursn.brsg.irsa)this;
                        h = 15;
                        h = -1640531527 + (self.DIDa.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.GIDM.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 16 folds FIDb, its second child, then NIDB, its first.
                    case 16:
                    {
                        Ursn.brsg.ers8 self = (Ursn.brsg.ers8)this;
                        h = 16;
                        h = -1640531527 + (self.FIDb.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.NIDB.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 17 folds YIpj, its second child, then iIpr, its first.
                    case 17:
                    {
                        Ursn.brsg.Orso self = (Ursn.brsg.Orso)this;
                        h = 17;
                        h = -1640531527 + (self.YIpj.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.iIpr.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 18 folds kIpn, its second child, then SIpY, its first.
                    case 18:
                    {
                        Ursn.brsg.QrsJ self = (Ursn.brsg.QrsJ)this;
                        h = 18;
                        h = -1640531527 + (self.kIpn.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.SIpY.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 19 folds PIpR, its second child, then RIpl, its first.
                    case 19:
                    {
                        Ursn.brsg.wrsU self = (Ursn.brsg.wrsU)this;
                        h = 19;
                        h = -1640531527 + (self.PIpR.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.RIpl.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 20 folds sIp4, its second child, then eIpJ, its first.
                    case 20:
                    {
                        Ursn.brsg.prsH self = (Ursn.brsg.prsH)this;
                        h = 20;
                        h = -1640531527 + (self.sIp4.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.eIpJ.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 21 folds YIpm, its second child, then VIp9, its first.
                    case 21:
                    {
                        Ursn.brsg.ars6 self = (Ursn.brsg.ars6)this;
                        h = 21;
                        h = -1640531527 + (self.YIpm.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.VIp9.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 22 folds eIpT, its second child, then sIpf, its first.
                    case 22:
                    {
                        Ursn.brsg.Nrsu self = (Ursn.brsg.Nrsu)this;
                        h = 22;
                        h = -1640531527 + (self.eIpT.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.sIpf.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Case 23 folds vIpV, its second child, then yIpH, its first.
                    case 23:
                    {
                        Ursn.brsg.orsq self = (Ursn.brsg.orsq)this;
                        h = 23;
                        h = -1640531527 + (self.vIpV.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.yIpH.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Three fields folded list first, then string, then child. The list's hash
                    // comes from FSharpList's GetHashCode(comp), which covers every element, and a
                    // null string adds 0 like the other text fields.
                    case 24:
                    {
                        Ursn.brsg.RrsG self = (Ursn.brsg.RrsG)this;
                        h = 24;
                        h = -1640531527 + (self.jIpz.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + ((self.nIpt != null ? self.nIpt.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.AIp8.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // The string dIvq is folded before the child TIvg, following the same
                    // last-field-first rule as every other case.
                    case 25:
                    {
                        Ursn.brsg.lrs3 self = (Ursn.brsg.lrs3)this;
                        h = 25;
                        h = -1640531527 + ((self.dIvq != null ? self.dIvq.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + (self.TIvg.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                    // Tag 0 shares its branch with default, so any tag not listed above is treated
                    // as brsk, and the cast throws InvalidCastException if the value is some other
                    // case class.
                    case 0:
                    default:
                    {
                        Ursn.brsg.brsk self = (Ursn.brsg.brsk)this;
                        h = 0;
                        h = -1640531527 + (self.lIV6.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                        h = -1640531527 + ((self.qIVA != null ? self.qIVA.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
                        return h;
                    }
                }
            }

            /// <summary>
            /// Uses F#'s GenericEqualityComparer, so object.GetHashCode, as used for example by
            /// Dictionary keys, gives the same result as calling the comparer overload with that
            /// comparer. Being sealed, no case class can replace it.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Anything that is not a brsg, including null, is unequal; a brsg argument is handed
            /// to the typed Equals overload.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Ursn.brsg y; y = obj as Ursn.brsg;
                if (y != null)
                {
                    return Equals(y);
                }
                else
                {
                    return false;
                }
            }

            internal static bool FMFP()
            {
                return VMFd == null;
            }

            internal static Ursn.brsg zMFE()
            {
                return VMFd;
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.Nrsd))]
            public partial class brsk : brsg
            {
                /// <summary>
                /// Case 0 keeps its text in qIVA and a lexer Position in lIV6, both readonly and
                /// exposed as BIV4 and fIVk; the debugger shows it through Nrsd.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string qIVA;

                /// <summary>
                /// The position is only consulted when comparing two case 0 values whose texts are
                /// ordinally equal.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Position lIV6;

                internal static Ursn.brsg.brsk oMFL;

                /// <summary>
                /// The Field mapping (case 0, field 0) marks this property as the first field of
                /// case 0 for F# reflection.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string BIV4
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.qIVA;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                public Position fIVk
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.lIV6;
                    }
                }

                internal static bool eMFT()
                {
                    return Ursn.brsg.brsk.oMFL == null;
                }

                internal static Ursn.brsg.brsk kMFF()
                {
                    return Ursn.brsg.brsk.oMFL;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.mrsf))]
            public class Ursh : brsg
            {
                /// <summary>
                /// Case 1 has the same layout as case 0: text in JIVL and Position in oIVh, exposed
                /// as UIVm and LIVQ and shown in the debugger through mrsf.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string JIVL;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Position oIVh;

                internal static Ursn.brsg.Ursh VMF7;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public string UIVm
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.JIVL;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                public Position LIVQ
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.oIVh;
                    }
                }

                /// <summary>
                /// Passes tag 1 to the base constructor and then stores both fields; CIaf is the
                /// factory that calls it.
                /// </summary>
                [DebuggerNonUserCode]
                internal Ursh(string item1, Position item2) : base(1)
                {
                    this.JIVL = item1;
                    this.oIVh = item2;
                }

                internal static bool BMF0()
                {
                    return Ursn.brsg.Ursh.VMF7 == null;
                }

                internal static Ursn.brsg.Ursh nMF5()
                {
                    return Ursn.brsg.Ursh.VMF7;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.rrsX))]
            public class lrsv : brsg
            {
                /// <summary>
                /// Case 2 keeps text in vIVW and a Position in cIVw, exposed as hIVT and tIVP; its
                /// debugger view is rrsX.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string vIVW;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Position cIVw;

                internal static Ursn.brsg.lrsv oMFZ;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public string hIVT
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.vIVW;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                public Position tIVP
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.cIVw;
                    }
                }

                /// <summary>
                /// Passes tag 2 to the base before storing the fields; BIaZ calls it.
                /// </summary>
                [DebuggerNonUserCode]
                internal lrsv(string item1, Position item2) : base(2)
                {
                    this.vIVW = item1;
                    this.cIVw = item2;
                }

                internal static bool MMFX()
                {
                    return Ursn.brsg.lrsv.oMFZ == null;
                }

                internal static Ursn.brsg.lrsv OMFI()
                {
                    return Ursn.brsg.lrsv.oMFZ;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.drsi))]
            public class crsT : brsg
            {
                /// <summary>
                /// Case 3 holds a single string, exposed as Item because it is the only field. Null
                /// is allowed and hashes to 0.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string VIVH;

                private static Ursn.brsg.crsT oMFy;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.VIVH;
                    }
                }

                /// <summary>
                /// Tag 3 is fixed here; qIaW is the factory.
                /// </summary>
                [DebuggerNonUserCode]
                internal crsT(string item) : base(3)
                {
                    this.VIVH = item;
                }

                internal static bool PMFe()
                {
                    return Ursn.brsg.crsT.oMFy == null;
                }

                internal static Ursn.brsg.crsT tMFh()
                {
                    return Ursn.brsg.crsT.oMFy;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.orsY))]
            public class TrsE : brsg
            {
                /// <summary>
                /// Case 4 holds one int, compared numerically and hashed by its own value.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int xIVp;

                private static Ursn.brsg.TrsE zMFu;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.xIVp;
                    }
                }

                /// <summary>
                /// Tag 4 is fixed here; NIaM is the factory.
                /// </summary>
                [DebuggerNonUserCode]
                internal TrsE(int item) : base(4)
                {
                    this.xIVp = item;
                }

                internal static bool IMFH()
                {
                    return Ursn.brsg.TrsE.zMFu == null;
                }

                internal static Ursn.brsg.TrsE dMFf()
                {
                    return Ursn.brsg.TrsE.zMFu;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.drsR))]
            public class Ers4 : brsg
            {
                /// <summary>
                /// Case 5 holds one double; where NaN is involved, cIah leaves the order to the
                /// library comparer rather than to &lt;, &gt; or ==.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly double xIVB;

                private static Ursn.brsg.Ers4 aMFO;

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public double Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.xIVB;
                    }
                }

                /// <summary>
                /// Tag 5 is fixed here; uIaH is the factory.
                /// </summary>
                [DebuggerNonUserCode]
                internal Ers4(double item) : base(5)
                {
                    this.xIVB = item;
                }

                internal static bool xMFY()
                {
                    return Ursn.brsg.Ers4.aMFO == null;
                }

                internal static Ursn.brsg.Ers4 dMFD()
                {
                    return Ursn.brsg.Ers4.aMFO;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.zrs9))]
            public class MrsP : brsg
            {
                /// <summary>
                /// Case 6 holds one bool, treated as 0 or 1 for ordering and hashing.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly bool cIV0;

                private static Ursn.brsg.MrsP UMFA;

                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.cIV0;
                    }
                }

                /// <summary>
                /// Tag 6 is fixed here; GIaD is the factory.
                /// </summary>
                [DebuggerNonUserCode]
                internal MrsP(bool item) : base(6)
                {
                    this.cIV0 = item;
                }

                internal static bool dMFn()
                {
                    return Ursn.brsg.MrsP.UMFA == null;
                }

                internal static Ursn.brsg.MrsP CMFW()
                {
                    return Ursn.brsg.MrsP.UMFA;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.trsI))]
            public class rrss : brsg
            {
                /// <summary>
                /// Case 7 holds one nested value. The single- and two-child cases are what make the
                /// type a tree; hashing and comparing recurse through dIVt.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg dIVt;
                private static Ursn.brsg.rrss CMFz;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.dIVt;
                    }
                }

                /// <summary>
                /// Tag 7 is fixed here; eIav casts its argument to brsg before calling this.
                /// </summary>
                [DebuggerNonUserCode]
                internal rrss(Ursn.brsg item) : base(7)
                {
                    this.dIVt = item;
                }

                internal static bool tM7v()
                {
                    return Ursn.brsg.rrss.CMFz == null;
                }

                internal static Ursn.brsg.rrss oM7t()
                {
                    return Ursn.brsg.rrss.CMFz;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.MrsD))]
            public class SrsM : brsg
            {
                /// <summary>
                /// Case 8 holds one nested value in MIDj, exposed as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg MIDj;

                internal static Ursn.brsg.SrsM tM7i;

                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.MIDj;
                    }
                }

                /// <summary>
                /// Tag 8 is fixed here; IIaB is the factory.
                /// </summary>
                [DebuggerNonUserCode]
                internal SrsM(Ursn.brsg item) : base(8)
                {
                    this.MIDj = item;
                }

                internal static bool nM7M()
                {
                    return Ursn.brsg.SrsM.tM7i == null;
                }

                internal static Ursn.brsg.SrsM vM7U()
                {
                    return Ursn.brsg.SrsM.tM7i;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.vrst))]
            public class Arsp : brsg
            {
                /// <summary>
                /// Case 9 holds one nested value in QIDO, exposed as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg QIDO;
                internal static Ursn.brsg.Arsp iM7V;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.QIDO;
                    }
                }

                /// <summary>
                /// Tag 9 is fixed here; cIaN is the factory.
                /// </summary>
                [DebuggerNonUserCode]
                internal Arsp(Ursn.brsg item) : base(9)
                {
                    this.QIDO = item;
                }

                internal static bool yM7o()
                {
                    return Ursn.brsg.Arsp.iM7V == null;
                }

                internal static Ursn.brsg.Arsp hM7w()
                {
                    return Ursn.brsg.Arsp.iM7V;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.hrsL))]
            public partial class ursm : brsg
            {
                /// <summary>
                /// Case 10 holds one nested value in OIDq, exposed as Item; pIaC builds it.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg OIDq;
                internal static Ursn.brsg.ursm DM71;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.OIDq;
                    }
                }

                internal static bool LM7q()
                {
                    return Ursn.brsg.ursm.DM71 == null;
                }

                internal static Ursn.brsg.ursm JM7k()
                {
                    return Ursn.brsg.ursm.DM71;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.orsc))]
            public class qrsQ : brsg
            {
                /// <summary>
                /// Case 11, field 0, exposed as uIDI: compared first in cIah and folded last into
                /// the hash.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg DID1;

                /// <summary>
                /// Field 1, exposed as GIDe: used in ordering only when the DID1 values tie, and
                /// folded into the hash before DID1.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg iIDu;
                internal static Ursn.brsg.qrsQ LM7C;

                [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg uIDI
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.DID1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg GIDe
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.iIDu;
                    }
                }

                /// <summary>
                /// item1 goes to DID1 and item2 to iIDu, matching the field indexes in the mapping
                /// attributes.
                /// </summary>
                [DebuggerNonUserCode]
                internal qrsQ(Ursn.brsg item1, Ursn.brsg item2) : base(11)
                {
                    this.DID1 = item1;
                    this.iIDu = item2;
                }

                internal static bool TM79()
                {
                    return Ursn.brsg.qrsQ.LM7C == null;
                }

                internal static Ursn.brsg.qrsQ aM7j()
                {
                    return Ursn.brsg.qrsQ.LM7C;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.Vrs1))]
            public class crs0 : brsg
            {
                /// <summary>
                /// Case 12, field 0, exposed as CID3; the first child compared.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg WID5;

                /// <summary>
                /// Field 1, exposed as nIDS; breaks ties between equal WID5 children.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg iIDy;

                private static Ursn.brsg.crs0 XM7Q;

                [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg CID3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.WID5;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg nIDS
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.iIDy;
                    }
                }

                /// <summary>
                /// Tag 12 is fixed here; item1 goes to WID5 and item2 to iIDy.
                /// </summary>
                [DebuggerNonUserCode]
                internal crs0(Ursn.brsg item1, Ursn.brsg item2) : base(12)
                {
                    this.WID5 = item1;
                    this.iIDy = item2;
                }

                internal static bool uM73()
                {
                    return Ursn.brsg.crs0.XM7Q == null;
                }

                internal static Ursn.brsg.crs0 OM7R()
                {
                    return Ursn.brsg.crs0.XM7Q;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.orsF))]
            public class RrsB : brsg
            {
                /// <summary>
                /// Case 13, field 0, exposed as oIDk; decides the order unless it ties.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg iIDs;

                /// <summary>
                /// Field 1, exposed as FID6; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg OIDx;

                internal static Ursn.brsg.RrsB MM7x;

                [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg oIDk
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.iIDs;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg FID6
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.OIDx;
                    }
                }

                /// <summary>
                /// Tag 13 is fixed here; item1 goes to iIDs and item2 to OIDx.
                /// </summary>
                [DebuggerNonUserCode]
                internal RrsB(Ursn.brsg item1, Ursn.brsg item2) : base(13)
                {
                    this.iIDs = item1;
                    this.OIDx = item2;
                }

                internal static bool VM7S()
                {
                    return Ursn.brsg.RrsB.MM7x == null;
                }

                internal static Ursn.brsg.RrsB DM78()
                {
                    return Ursn.brsg.RrsB.MM7x;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.Rrs5))]
            public class rrsZ : brsg
            {
                /// <summary>
                /// Case 14, field 0, exposed as wIDQ.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg cIDo;

                /// <summary>
                /// Field 1, exposed as kIDh; compared only after cIDo ties.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg PIDK;
                internal static Ursn.brsg.rrsZ gM7J;

                [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg wIDQ
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.cIDo;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg kIDh
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.PIDK;
                    }
                }

                /// <summary>
                /// Tag 14 is fixed here; item1 goes to cIDo and item2 to PIDK.
                /// </summary>
                [DebuggerNonUserCode]
                internal rrsZ(Ursn.brsg item1, Ursn.brsg item2) : base(14)
                {
                    this.cIDo = item1;
                    this.PIDK = item2;
                }

                internal static bool wM76()
                {
                    return Ursn.brsg.rrsZ.gM7J == null;
                }

                internal static Ursn.brsg.rrsZ AM72()
                {
                    return Ursn.brsg.rrsZ.gM7J;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.Trs7))]
            public partial class irsa : brsg
            {
                /// <summary>
                /// Case 15, field 0, exposed as JIDP; cIah compares it before DIDa.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg GIDM;

                /// <summary>
                /// Field 1, exposed as cIDw; folded into the hash before GIDM.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg DIDa;
                internal static Ursn.brsg.irsa DM7a;

                [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg JIDP
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.GIDM;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg cIDw
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.DIDa;
                    }
                }

                internal static bool fM7g()
                {
                    return Ursn.brsg.irsa.DM7a == null;
                }

                internal static Ursn.brsg.irsa jM7N()
                {
                    return Ursn.brsg.irsa.DM7a;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.ErsO))]
            public partial class ers8 : brsg
            {
                /// <summary>
                /// Case 16, field 0, exposed as fIDp; compared first.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg NIDB;

                /// <summary>
                /// Field 1, exposed as RIDX; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg FIDb;
                internal static Ursn.brsg.ers8 rM7K;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
                public Ursn.brsg fIDp
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.NIDB;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
                public Ursn.brsg RIDX
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.FIDb;
                    }
                }

                internal static bool zM7b()
                {
                    return Ursn.brsg.ers8.rM7K == null;
                }

                internal static Ursn.brsg.ers8 XM7s()
                {
                    return Ursn.brsg.ers8.rM7K;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.nrsC))]
            public partial class Orso : brsg
            {
                /// <summary>
                /// Case 17, field 0, exposed as QID8; compared first.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg iIpr;

                /// <summary>
                /// Field 1, exposed as oIDz; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg YIpj;
                internal static Ursn.brsg.Orso dM7p;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                public Ursn.brsg QID8
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.iIpr;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg oIDz
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.YIpj;
                    }
                }

                internal static bool TM7B()
                {
                    return Ursn.brsg.Orso.dM7p == null;
                }

                internal static Ursn.brsg.Orso GM7c()
                {
                    return Ursn.brsg.Orso.dM7p;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.Ers2))]
            public class QrsJ : brsg
            {
                /// <summary>
                /// Case 18, field 0, exposed as jIp2.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg SIpY;

                /// <summary>
                /// Field 1, exposed as qIpq; compared only when SIpY ties.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg kIpn;
                internal static Ursn.brsg.QrsJ XM7G;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                public Ursn.brsg jIp2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.SIpY;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg qIpq
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.kIpn;
                    }
                }

                /// <summary>
                /// Tag 18 is fixed here; item1 goes to SIpY and item2 to kIpn.
                /// </summary>
                [DebuggerNonUserCode]
                internal QrsJ(Ursn.brsg item1, Ursn.brsg item2) : base(18)
                {
                    this.SIpY = item1;
                    this.kIpn = item2;
                }

                internal static bool bM74()
                {
                    return Ursn.brsg.QrsJ.XM7G == null;
                }

                internal static Ursn.brsg.QrsJ AM7d()
                {
                    return Ursn.brsg.QrsJ.XM7G;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.BrsW))]
            public class wrsU : brsg
            {
                /// <summary>
                /// Case 19, field 0, exposed as cIpe.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg RIpl;

                /// <summary>
                /// Field 1, exposed as JIpu; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg PIpR;
                internal static Ursn.brsg.wrsU BM7P;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                public Ursn.brsg cIpe
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.RIpl;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg JIpu
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.PIpR;
                    }
                }

                /// <summary>
                /// Tag 19 is fixed here; item1 goes to RIpl and item2 to PIpR.
                /// </summary>
                [DebuggerNonUserCode]
                internal wrsU(Ursn.brsg item1, Ursn.brsg item2) : base(19)
                {
                    this.RIpl = item1;
                    this.PIpR = item2;
                }

                internal static bool QM7E()
                {
                    return Ursn.brsg.wrsU.BM7P == null;
                }

                internal static Ursn.brsg.wrsU sM7m()
                {
                    return Ursn.brsg.wrsU.BM7P;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.Qrsw))]
            public class prsH : brsg
            {
                /// <summary>
                /// Case 20, field 0, exposed as KIpS.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg eIpJ;

                /// <summary>
                /// Field 1, exposed as FIpy; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg sIp4;
                internal static Ursn.brsg.prsH dM7l;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                public Ursn.brsg KIpS
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.eIpJ;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg FIpy
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.sIp4;
                    }
                }

                /// <summary>
                /// Tag 20 is fixed here; item1 goes to eIpJ and item2 to sIp4.
                /// </summary>
                [DebuggerNonUserCode]
                internal prsH(Ursn.brsg item1, Ursn.brsg item2) : base(20)
                {
                    this.eIpJ = item1;
                    this.sIp4 = item2;
                }

                internal static bool oM7r()
                {
                    return Ursn.brsg.prsH.dM7l == null;
                }

                internal static Ursn.brsg.prsH dM7L()
                {
                    return Ursn.brsg.prsH.dM7l;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.ursj))]
            public class ars6 : brsg
            {
                /// <summary>
                /// Case 21, field 0, exposed as xIp6.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg VIp9;

                /// <summary>
                /// Field 1, exposed as oIpx; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg YIpm;
                internal static Ursn.brsg.ars6 cM7T;

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg xIp6
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.VIp9;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg oIpx
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.YIpm;
                    }
                }

                /// <summary>
                /// Tag 21 is fixed here; item1 goes to VIp9 and item2 to YIpm.
                /// </summary>
                [DebuggerNonUserCode]
                internal ars6(Ursn.brsg item1, Ursn.brsg item2) : base(21)
                {
                    this.VIp9 = item1;
                    this.YIpm = item2;
                }

                internal static bool oM7F()
                {
                    return Ursn.brsg.ars6.cM7T == null;
                }

                internal static Ursn.brsg.ars6 fM77()
                {
                    return Ursn.brsg.ars6.cM7T;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.hrsl))]
            public class Nrsu : brsg
            {
                /// <summary>
                /// Case 22, field 0, exposed as XIph.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg sIpf;

                /// <summary>
                /// Field 1, exposed as BIpK; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg eIpT;
                internal static Ursn.brsg.Nrsu PM70;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                public Ursn.brsg XIph
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.sIpf;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg BIpK
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.eIpT;
                    }
                }

                /// <summary>
                /// Tag 22 is fixed here; item1 goes to sIpf and item2 to eIpT.
                /// </summary>
                [DebuggerNonUserCode]
                internal Nrsu(Ursn.brsg item1, Ursn.brsg item2) : base(22)
                {
                    this.sIpf = item1;
                    this.eIpT = item2;
                }

                internal static bool QM75()
                {
                    return Ursn.brsg.Nrsu.PM70 == null;
                }

                internal static Ursn.brsg.Nrsu RM7Z()
                {
                    return Ursn.brsg.Nrsu.PM70;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.xrsz))]
            public class orsq : brsg
            {
                /// <summary>
                /// Case 23, field 0, exposed as aIpw.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg yIpH;

                /// <summary>
                /// Field 1, exposed as kIpa; the tie-breaker.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg vIpV;

                private static Ursn.brsg.orsq rM7X;

                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg aIpw
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.yIpH;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg kIpa
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.vIpV;
                    }
                }

                /// <summary>
                /// Tag 23 is fixed here; item1 goes to yIpH and item2 to vIpV.
                /// </summary>
                [DebuggerNonUserCode]
                internal orsq(Ursn.brsg item1, Ursn.brsg item2) : base(23)
                {
                    this.yIpH = item1;
                    this.vIpV = item2;
                }

                internal static bool FM7I()
                {
                    return Ursn.brsg.orsq.rM7X == null;
                }

                internal static Ursn.brsg.orsq HM7y()
                {
                    return Ursn.brsg.orsq.rM7X;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.drMy))]
            public class RrsG : brsg
            {
                /// <summary>
                /// Case 24, field 0, exposed as wIpB: the child compared first and folded into the
                /// hash last.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg AIp8;

                /// <summary>
                /// Field 1, exposed as bIpN: compared ordinally once the children tie, and may be
                /// null.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string nIpt;

                /// <summary>
                /// Field 2, exposed as JIpC: an immutable F# list of further children, compared
                /// only after both the child and the string tie; an empty list is a valid value.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<Ursn.brsg> jIpz;

                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg wIpB
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.AIp8;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 24, 1)]
                [DebuggerNonUserCode]
                public string bIpN
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.nIpt;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 2)]
                public FSharpList<Ursn.brsg> JIpC
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.jIpz;
                    }
                }

                /// <summary>
                /// Tag 24 is fixed here; iIHJ passes the child, the cast string and the list in
                /// field order.
                /// </summary>
                [DebuggerNonUserCode]
                internal RrsG(Ursn.brsg item1, string item2, FSharpList<Ursn.brsg> item3) : base(24)
                {
                    this.AIp8 = item1;
                    this.nIpt = item2;
                    this.jIpz = item3;
                }
            }

            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Ursn.brsg.ArMr))]
            public class lrs3 : brsg
            {
                /// <summary>
                /// Case 25, field 0, exposed as qIvG; the child compared before the text.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Ursn.brsg TIvg;

                /// <summary>
                /// Field 1, exposed as TIv2; text compared ordinally when the children tie.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string dIvq;
                private static Ursn.brsg.lrs3 VM7H;

                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg qIvG
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.TIvg;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 25, 1)]
                public string TIv2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.dIvq;
                    }
                }

                /// <summary>
                /// Tag 25 is fixed here; tIHd passes the child first and the text second.
                /// </summary>
                [DebuggerNonUserCode]
                internal lrs3(Ursn.brsg item1, string item2) : base(25)
                {
                    this.TIvg = item1;
                    this.dIvq = item2;
                }

                internal static bool SM7f()
                {
                    return Ursn.brsg.lrs3.VM7H == null;
                }

                internal static Ursn.brsg.lrs3 YM7O()
                {
                    return Ursn.brsg.lrs3.VM7H;
                }
            }

            [SpecialName]
            internal class Nrsd
            {
                /// <summary>
                /// Debugger view for case 0: holds the inspected brsk and re-exposes its two fields
                /// as VIvI and hIve, so the watch window lists them while the raw fields stay
                /// hidden by DebuggerBrowsable Never.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.brsk UIv1;

                private static Ursn.brsg.Nrsd MM7Y;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string VIvI
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads the internal field directly, so the proxy shows exactly what
                        // hashing and comparing see.
                        return this.UIv1.qIVA;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                public Position hIve
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.UIv1.lIV6;
                    }
                }

                internal static bool jM7D()
                {
                    return MM7Y == null;
                }

                internal static Ursn.brsg.Nrsd fM7A()
                {
                    return MM7Y;
                }
            }

            [SpecialName]
            internal class mrsf
            {
                /// <summary>
                /// Debugger view for case 1: re-exposes the text and Position of the wrapped Ursh
                /// as IIvi and LIvF.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.Ursh kIvS;

                internal static Ursn.brsg.mrsf DM7n;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public string IIvi
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.kIvS.JIVL;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public Position LIvF
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.kIvS.oIVh;
                    }
                }

                internal static bool uM7W()
                {
                    return DM7n == null;
                }

                internal static Ursn.brsg.mrsf zM7z()
                {
                    return DM7n;
                }
            }

            [SpecialName]
            internal class rrsX
            {
                /// <summary>
                /// Debugger view for case 2, wrapping an lrsv and showing its text and Position as
                /// bIv4 and HIvk.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.lrsv XIvA;

                internal static Ursn.brsg.rrsX IM0v;

                /// <summary>
                /// The debugger builds a type proxy by passing the value under inspection to a
                /// public constructor like this one.
                /// </summary>
                [DebuggerNonUserCode]
                public rrsX(Ursn.brsg.lrsv _obj)
                {
                    this.XIvA = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public string bIv4
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.XIvA.vIVW;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                public Position HIvk
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.XIvA.cIVw;
                    }
                }

                internal static bool rM0t()
                {
                    return IM0v == null;
                }

                internal static Ursn.brsg.rrsX WM0i()
                {
                    return IM0v;
                }
            }

            [SpecialName]
            internal class drsi
            {
                /// <summary>
                /// Debugger view for case 3, showing the single text of a crsT as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.crsT UIvx;

                private static Ursn.brsg.drsi yM0M;

                /// <summary>
                /// Receives the crsT being inspected from the debugger.
                /// </summary>
                [DebuggerNonUserCode]
                public drsi(Ursn.brsg.crsT _obj)
                {
                    this.UIvx = _obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.UIvx.VIVH;
                    }
                }

                internal static bool JM0U()
                {
                    return yM0M == null;
                }

                internal static Ursn.brsg.drsi mM0V()
                {
                    return yM0M;
                }
            }

            [SpecialName]
            internal class orsY
            {
                /// <summary>
                /// Debugger view for case 4, showing the int of a TrsE as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.TrsE YIvU;

                internal static Ursn.brsg.orsY SM0o;

                /// <summary>
                /// Receives the TrsE being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public orsY(Ursn.brsg.TrsE _obj)
                {
                    this.YIvU = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.YIvU.xIVp;
                    }
                }

                internal static bool SM0w()
                {
                    return SM0o == null;
                }

                internal static Ursn.brsg.orsY pM01()
                {
                    return SM0o;
                }
            }

            [SpecialName]
            internal class drsR
            {
                /// <summary>
                /// Debugger view for case 5, showing the double of an Ers4 as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.Ers4 oIvh;

                internal static Ursn.brsg.drsR HM0q;

                /// <summary>
                /// Receives the Ers4 being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public drsR(Ursn.brsg.Ers4 _obj)
                {
                    this.oIvh = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public double Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.oIvh.xIVB;
                    }
                }

                internal static bool vM0k()
                {
                    return HM0q == null;
                }

                internal static Ursn.brsg.drsR QM0C()
                {
                    return HM0q;
                }
            }

            [SpecialName]
            internal class zrs9
            {
                /// <summary>
                /// Debugger view for case 6, showing the bool of an MrsP as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.MrsP gIvf;

                internal static Ursn.brsg.zrs9 dM09;

                /// <summary>
                /// Receives the MrsP being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public zrs9(Ursn.brsg.MrsP _obj)
                {
                    this.gIvf = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                public bool Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.gIvf.cIV0;
                    }
                }

                internal static bool JM0j()
                {
                    return dM09 == null;
                }

                internal static Ursn.brsg.zrs9 hM0Q()
                {
                    return dM09;
                }
            }

            [SpecialName]
            internal class trsI
            {
                /// <summary>
                /// Debugger view for case 7, showing the nested value of an rrss as Item so it can
                /// be expanded in turn.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.rrss LIvP;

                internal static Ursn.brsg.trsI QM03;

                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.LIvP.dIVt;
                    }
                }

                internal static bool iM0R()
                {
                    return QM03 == null;
                }

                internal static Ursn.brsg.trsI yM0x()
                {
                    return QM03;
                }
            }

            [SpecialName]
            internal class MrsD
            {
                /// <summary>
                /// Debugger view for case 8, showing the nested value of an SrsM as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.SrsM KIvM;

                internal static Ursn.brsg.MrsD IM0S;

                /// <summary>
                /// Receives the SrsM being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public MrsD(Ursn.brsg.SrsM _obj)
                {
                    this.KIvM = _obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.KIvM.MIDj;
                    }
                }

                internal static bool pM08()
                {
                    return IM0S == null;
                }

                internal static Ursn.brsg.MrsD HM0J()
                {
                    return IM0S;
                }
            }

            [SpecialName]
            internal class vrst
            {
                /// <summary>
                /// Debugger view for case 9, showing the nested value of an Arsp as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.Arsp vIvV;

                internal static Ursn.brsg.vrst vM06;

                /// <summary>
                /// Receives the Arsp being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public vrst(Ursn.brsg.Arsp _obj)
                {
                    this.vIvV = _obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.vIvV.QIDO;
                    }
                }

                internal static bool DM02()
                {
                    return vM06 == null;
                }

                internal static Ursn.brsg.vrst bM0a()
                {
                    return vM06;
                }
            }

            [SpecialName]
            internal class hrsL
            {
                /// <summary>
                /// Debugger view for case 10, showing the nested value of an ursm as Item.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.ursm gIvv;

                internal static Ursn.brsg.hrsL KM0g;

                /// <summary>
                /// Receives the ursm being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public hrsL(Ursn.brsg.ursm _obj)
                {
                    this.gIvv = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                public Ursn.brsg Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.gIvv.OIDq;
                    }
                }

                internal static bool qM0N()
                {
                    return KM0g == null;
                }

                internal static Ursn.brsg.hrsL mM0K()
                {
                    return KM0g;
                }
            }

            [SpecialName]
            internal class orsc
            {
                /// <summary>
                /// Debugger view for case 11, listing the two children of a qrsQ as bIvN and QIvC
                /// in field order.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.qrsQ RIv8;

                internal static Ursn.brsg.orsc HM0b;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
                public Ursn.brsg bIvN
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.RIv8.DID1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg QIvC
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.RIv8.iIDu;
                    }
                }

                internal static bool IM0s()
                {
                    return HM0b == null;
                }

                internal static Ursn.brsg.orsc oM0p()
                {
                    return HM0b;
                }
            }

            [SpecialName]
            internal class Vrs1
            {
                /// <summary>
                /// Debugger view for case 12, listing the two children of a crs0 as sIXj and oIXG.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.crs0 qIXO;

                internal static Ursn.brsg.Vrs1 OM0B;

                /// <summary>
                /// Receives the crs0 being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public Vrs1(Ursn.brsg.crs0 _obj)
                {
                    this.qIXO = _obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg sIXj
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.qIXO.WID5;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
                public Ursn.brsg oIXG
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.qIXO.iIDy;
                    }
                }

                internal static bool tM0c()
                {
                    return OM0B == null;
                }

                internal static Ursn.brsg.Vrs1 mM0G()
                {
                    return OM0B;
                }
            }

            [SpecialName]
            internal class orsF
            {
                /// <summary>
                /// Debugger view for case 13, listing the two children of an RrsB as KIXY and MIXc.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.RrsB JIXI;

                internal static Ursn.brsg.orsF LM04;

                /// <summary>
                /// Receives the RrsB being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public orsF(Ursn.brsg.RrsB _obj)
                {
                    this.JIXI = _obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg KIXY
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.JIXI.iIDs;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
                public Ursn.brsg MIXc
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.JIXI.OIDx;
                    }
                }

                internal static bool OM0d()
                {
                    return LM04 == null;
                }

                internal static Ursn.brsg.orsF nM0P()
                {
                    return LM04;
                }
            }

            [SpecialName]
            internal class Rrs5
            {
                /// <summary>
                /// Debugger view for case 14, listing the two children of an rrsZ as SIXu and gIXR.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.rrsZ oIXi;

                private static Ursn.brsg.Rrs5 rM0E;

                /// <summary>
                /// Receives the rrsZ being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public Rrs5(Ursn.brsg.rrsZ _obj)
                {
                    this.oIXi = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
                public Ursn.brsg SIXu
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.oIXi.cIDo;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg gIXR
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.oIXi.PIDK;
                    }
                }

                internal static bool cM0m()
                {
                    return rM0E == null;
                }

                internal static Ursn.brsg.Rrs5 rM0l()
                {
                    return rM0E;
                }
            }

            [SpecialName]
            internal class Trs7
            {
                /// <summary>
                /// Debugger view for case 15, listing GIDM and DIDa of an irsa as fIX5 and jIXJ.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.irsa DIX4;

                private static Ursn.brsg.Trs7 OM0r;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
                public Ursn.brsg fIX5
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.DIX4.GIDM;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
                public Ursn.brsg jIXJ
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.DIX4.DIDa;
                    }
                }

                internal static bool eM0L()
                {
                    return OM0r == null;
                }

                internal static Ursn.brsg.Trs7 dM0T()
                {
                    return OM0r;
                }
            }

            [SpecialName]
            internal class ErsO
            {
                /// <summary>
                /// Debugger view for case 16, listing the two children of an ers8 as JIX6 and EIXx.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.ers8 UIX9;

                internal static Ursn.brsg.ErsO UM0F;

                /// <summary>
                /// Receives the ers8 being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public ErsO(Ursn.brsg.ers8 _obj)
                {
                    this.UIX9 = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
                public Ursn.brsg JIX6
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.UIX9.NIDB;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg EIXx
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.UIX9.FIDb;
                    }
                }

                internal static bool dM07()
                {
                    return UM0F == null;
                }

                internal static Ursn.brsg.ErsO NM00()
                {
                    return UM0F;
                }
            }

            [SpecialName]
            internal class nrsC
            {
                /// <summary>
                /// Debugger view for case 17, listing the two children of an Orso as rIXL and DIXo.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.Orso qIXK;

                internal static Ursn.brsg.nrsC MM05;

                /// <summary>
                /// Receives the Orso being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public nrsC(Ursn.brsg.Orso _obj)
                {
                    this.qIXK = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                public Ursn.brsg rIXL
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.qIXK.iIpr;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg DIXo
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.qIXK.YIpj;
                    }
                }

                internal static bool DM0Z()
                {
                    return MM05 == null;
                }

                internal static Ursn.brsg.nrsC LM0X()
                {
                    return MM05;
                }
            }

            [SpecialName]
            internal class Ers2
            {
                /// <summary>
                /// Debugger view for case 18, listing the two children of a QrsJ as cIXP and TIXw.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.QrsJ PIXM;

                private static Ursn.brsg.Ers2 kM0I;

                /// <summary>
                /// Receives the QrsJ being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public Ers2(Ursn.brsg.QrsJ _obj)
                {
                    this.PIXM = _obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg cIXP
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.PIXM.SIpY;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
                [DebuggerNonUserCode]
                public Ursn.brsg TIXw
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.PIXM.kIpn;
                    }
                }

                internal static bool FM0y()
                {
                    return kM0I == null;
                }

                internal static Ursn.brsg.Ers2 bM0e()
                {
                    return kM0I;
                }
            }

            [SpecialName]
            internal class BrsW
            {
                /// <summary>
                /// Debugger view for case 19, listing the two children of a wrsU as dIXD and jIXv.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.wrsU TIXX;

                private static Ursn.brsg.BrsW tM0h;

                /// <summary>
                /// Receives the wrsU being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public BrsW(Ursn.brsg.wrsU _obj)
                {
                    this.TIXX = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                public Ursn.brsg dIXD
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.TIXX.RIpl;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
                public Ursn.brsg jIXv
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.TIXX.PIpR;
                    }
                }

                internal static bool WM0u()
                {
                    return tM0h == null;
                }

                internal static Ursn.brsg.BrsW HM0H()
                {
                    return tM0h;
                }
            }

            [SpecialName]
            internal class Qrsw
            {
                /// <summary>
                /// Debugger view for case 20, listing the two children of a prsH as OIX0 and IIX8.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.prsH fIXt;

                private static Ursn.brsg.Qrsw lM0f;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                public Ursn.brsg OIX0
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.fIXt.eIpJ;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
                public Ursn.brsg IIX8
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.fIXt.sIp4;
                    }
                }

                internal static bool oM0O()
                {
                    return lM0f == null;
                }

                internal static Ursn.brsg.Qrsw YM0Y()
                {
                    return lM0f;
                }
            }

            [SpecialName]
            internal class ursj
            {
                /// <summary>
                /// Debugger view for case 21, listing the two children of an ars6 as SIB7 and MIBO.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.ars6 QIB2;

                private static Ursn.brsg.ursj yM0D;

                /// <summary>
                /// Receives the ars6 being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public ursj(Ursn.brsg.ars6 _obj)
                {
                    this.QIB2 = _obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                [DebuggerNonUserCode]
                public Ursn.brsg SIB7
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.QIB2.VIp9;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
                public Ursn.brsg MIBO
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.QIB2.YIpm;
                    }
                }

                internal static bool uM0A()
                {
                    return yM0D == null;
                }

                internal static Ursn.brsg.ursj uM0n()
                {
                    return yM0D;
                }
            }

            [SpecialName]
            internal class hrsl
            {
                /// <summary>
                /// Debugger view for case 22, listing the two children of an Nrsu as yIBn and EIBI.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.Nrsu BIBE;

                internal static Ursn.brsg.hrsl XM0W;

                /// <summary>
                /// Receives the Nrsu being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public hrsl(Ursn.brsg.Nrsu _obj)
                {
                    this.BIBE = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                public Ursn.brsg yIBn
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.BIBE.sIpf;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
                public Ursn.brsg EIBI
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.BIBE.eIpT;
                    }
                }

                internal static bool aM0z()
                {
                    return XM0W == null;
                }

                internal static Ursn.brsg.hrsl BM5v()
                {
                    return XM0W;
                }
            }

            [SpecialName]
            internal class xrsz
            {
                /// <summary>
                /// Debugger view for case 23, listing the two children of an orsq as tIBl and cIBi.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.orsq JIB3;

                private static Ursn.brsg.xrsz BM5t;

                /// <summary>
                /// Receives the orsq being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public xrsz(Ursn.brsg.orsq _obj)
                {
                    this.JIB3 = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                public Ursn.brsg tIBl
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.JIB3.yIpH;
                    }
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
                public Ursn.brsg cIBi
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.JIB3.vIpV;
                    }
                }

                internal static bool sM5i()
                {
                    return BM5t == null;
                }

                internal static Ursn.brsg.xrsz DM5M()
                {
                    return BM5t;
                }
            }

            [SpecialName]
            internal class drMy
            {
                /// <summary>
                /// Debugger view for case 24, showing the child, the string and the list of an RrsG
                /// as tIBJ, qIBd and MIBA.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.RrsG oIB6;

                private static Ursn.brsg.drMy hM5U;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                public Ursn.brsg tIBJ
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.oIB6.AIp8;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 24, 1)]
                [DebuggerNonUserCode]
                public string qIBd
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.oIB6.nIpt;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 24, 2)]
                [DebuggerNonUserCode]
                public FSharpList<Ursn.brsg> MIBA
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.oIB6.jIpz;
                    }
                }

                internal static bool oM5V()
                {
                    return hM5U == null;
                }

                internal static Ursn.brsg.drMy lM5o()
                {
                    return hM5U;
                }
            }

            [SpecialName]
            internal class ArMr
            {
                /// <summary>
                /// Debugger view for case 25, showing the child and the text of an lrs3 as QIBm and
                /// kIBQ.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Ursn.brsg.lrs3 sIBL;

                private static Ursn.brsg.ArMr rM5w;

                /// <summary>
                /// Receives the lrs3 being inspected.
                /// </summary>
                [DebuggerNonUserCode]
                public ArMr(Ursn.brsg.lrs3 _obj)
                {
                    this.sIBL = _obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                public Ursn.brsg QIBm
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.sIBL.TIvg;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 25, 1)]
                [DebuggerNonUserCode]
                public string kIBQ
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.sIBL.dIvq;
                    }
                }

                internal static bool NM51()
                {
                    return rM5w == null;
                }

                internal static Ursn.brsg.ArMr vM5q()
                {
                    return rM5w;
                }
            }
        }

        /// <summary>
        /// Field-by-field ordering for two values that CompareTo has already found to share a tag.
        /// Both are cast to the same case class, so a call with different tags throws
        /// InvalidCastException. Nested values, Positions and lists are compared with F#'s
        /// GenericComparer, text with string.CompareOrdinal, and numbers and bools directly. Fields
        /// are checked in field-index order and the first nonzero result is returned.
        /// </summary>
        internal static int cIah(object obj, object obj2, object comp)
        {
            IComparer comparer = LanguagePrimitives.GenericComparer;
            int result;
            // Switches on the first value's tag alone; the caller guarantees the second value
            // carries the same tag.
            switch (((Ursn.brsg)obj).KIHs)
            {
                case 1:
                {
                    Ursn.brsg.Ursh self = (Ursn.brsg.Ursh)obj;
                    Ursn.brsg.Ursh other = (Ursn.brsg.Ursh)obj2;
                    // Ordinal comparison works on UTF-16 code units, so "B" (66) sorts before "a"
                    // (97) and culture plays no part; a null string sorts before any non-null one.
                    result = string.CompareOrdinal(self.JIVL, other.JIVL);
                    if (result != 0)
                    {
                        return result;
                    }
                    // The Position is compared only when the texts are ordinally equal.
                    return self.oIVh.CompareTo((object)other.oIVh, comparer);
                }
                case 2:
                {
                    Ursn.brsg.lrsv self = (Ursn.brsg.lrsv)obj;
                    Ursn.brsg.lrsv other = (Ursn.brsg.lrsv)obj2;
                    result = string.CompareOrdinal(self.vIVW, other.vIVW);
                    if (result != 0)
                    {
                        return result;
                    }
                    // Same order as case 1: text first, Position on a tie.
                    return self.cIVw.CompareTo((object)other.cIVw, comparer);
                }
                case 3:
                {
                    Ursn.brsg.crsT self = (Ursn.brsg.crsT)obj;
                    Ursn.brsg.crsT other = (Ursn.brsg.crsT)obj2;
                    // The only field is the text, so the ordinal result is returned directly.
                    return string.CompareOrdinal(self.VIVH, other.VIVH);
                }
                case 4:
                {
                    Ursn.brsg.TrsE self = (Ursn.brsg.TrsE)obj;
                    Ursn.brsg.TrsE other = (Ursn.brsg.TrsE)obj2;
                    // Explicit tests return -1, 0 or 1 instead of x - y, which would overflow for
                    // extreme values: int.MinValue against 1 gives -1 here, while the subtraction
                    // would wrap to a positive number.
                    int x = self.xIVp;
                    int y = other.xIVp;
                    if (x < y)
                    {
                        return -1;
                    }
                    return x > y ? 1 : 0;
                }
                case 5:
                {
                    Ursn.brsg.Ers4 self = (Ursn.brsg.Ers4)obj;
                    Ursn.brsg.Ers4 other = (Ursn.brsg.Ers4)obj2;
                    double x = self.xIVB;
                    double y = other.xIVB;
                    if (x < y)
                    {
                        return -1;
                    }
                    if (x > y)
                    {
                        return 1;
                    }
                    // Reached only when neither < nor > held; equal numbers return 0 here,
                    // including 0.0 against -0.0.
                    if (x == y)
                    {
                        return 0;
                    }
                    // Only NaN gets this far, since every <, > and == test with NaN is false; the
                    // library comparer decides where NaN falls.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comparer, x, y);
                }
                case 6:
                {
                    Ursn.brsg.MrsP self = (Ursn.brsg.MrsP)obj;
                    Ursn.brsg.MrsP other = (Ursn.brsg.MrsP)obj2;
                    // false maps to 0 and true to 1, so false sorts before true.
                    int x = self.cIV0 ? 1 : 0;
                    int y = other.cIV0 ? 1 : 0;
                    if (x < y)
                    {
                        return -1;
                    }
                    return x > y ? 1 : 0;
                }
                case 7:
                {
                    Ursn.brsg.rrss self = (Ursn.brsg.rrss)obj;
                    Ursn.brsg.rrss other = (Ursn.brsg.rrss)obj2;
                    // Recurses into the children through their IStructuralComparable CompareTo
                    // with the generic comparer, so ordering walks down the tree until a
                    // difference is found.
                    return self.dIVt.CompareTo((object)other.dIVt, comparer);
                }
                case 8:
                {
                    Ursn.brsg.SrsM self = (Ursn.brsg.SrsM)obj;
                    Ursn.brsg.SrsM other = (Ursn.brsg.SrsM)obj2;
                    // Case 8 compares its single child recursively, as case 7 does.
                    return self.MIDj.CompareTo((object)other.MIDj, comparer);
                }
                case 9:
                {
                    Ursn.brsg.Arsp self = (Ursn.brsg.Arsp)obj;
                    Ursn.brsg.Arsp other = (Ursn.brsg.Arsp)obj2;
                    // Case 9 compares its single child recursively.
                    return self.QIDO.CompareTo((object)other.QIDO, comparer);
                }
                case 10:
                {
                    Ursn.brsg.ursm self = (Ursn.brsg.ursm)obj;
                    Ursn.brsg.ursm other = (Ursn.brsg.ursm)obj2;
                    // Case 10 compares its single child recursively.
                    return self.OIDq.CompareTo((object)other.OIDq, comparer);
                }
                case 11:
                {
                    Ursn.brsg.qrsQ self = (Ursn.brsg.qrsQ)obj;
                    Ursn.brsg.qrsQ other = (Ursn.brsg.qrsQ)obj2;
                    // The first child decides the order unless it ties; only then is the second
                    // child compared.
                    result = self.DID1.CompareTo((object)other.DID1, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.iIDu.CompareTo((object)other.iIDu, comparer);
                }
                case 12:
                {
                    Ursn.brsg.crs0 self = (Ursn.brsg.crs0)obj;
                    Ursn.brsg.crs0 other = (Ursn.brsg.crs0)obj2;
                    // Case 12: WID5 first, iIDy on a tie.
                    result = self.WID5.CompareTo((object)other.WID5, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.iIDy.CompareTo((object)other.iIDy, comparer);
                }
                case 13:
                {
                    Ursn.brsg.RrsB self = (Ursn.brsg.RrsB)obj;
                    Ursn.brsg.RrsB other = (Ursn.brsg.RrsB)obj2;
                    // Case 13: iIDs first, OIDx on a tie.
                    result = self.iIDs.CompareTo((object)other.iIDs, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.OIDx.CompareTo((object)other.OIDx, comparer);
                }
                case 14:
                {
                    Ursn.brsg.rrsZ self = (Ursn.brsg.rrsZ)obj;
                    Ursn.brsg.rrsZ other = (Ursn.brsg.rrsZ)obj2;
                    // Case 14: cIDo first, PIDK on a tie.
                    result = self.cIDo.CompareTo((object)other.cIDo, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.PIDK.CompareTo((object)other.PIDK, comparer);
                }
                case 15:
                {
                    Ursn.brsg.irsa self = (Ursn.brsg.irsa)obj;
                    Ursn.brsg.irsa other = (Ursn.brsg.irsa)obj2;
                    // Case 15: GIDM first, DIDa on a tie.
                    result = self.GIDM.CompareTo((object)other.GIDM, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.DIDa.CompareTo((object)other.DIDa, comparer);
                }
                case 16:
                {
                    Ursn.brsg.ers8 self = (Ursn.brsg.ers8)obj;
                    Ursn.brsg.ers8 other = (Ursn.brsg.ers8)obj2;
                    // Case 16: NIDB first, FIDb on a tie.
                    result = self.NIDB.CompareTo((object)other.NIDB, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.FIDb.CompareTo((object)other.FIDb, comparer);
                }
                case 17:
                {
                    Ursn.brsg.Orso self = (Ursn.brsg.Orso)obj;
                    Ursn.brsg.Orso other = (Ursn.brsg.Orso)obj2;
                    // Case 17: iIpr first, YIpj on a tie.
                    result = self.iIpr.CompareTo((object)other.iIpr, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.YIpj.CompareTo((object)other.YIpj, comparer);
                }
                case 18:
                {
                    Ursn.brsg.QrsJ self = (Ursn.brsg.QrsJ)obj;
                    Ursn.brsg.QrsJ other = (Ursn.brsg.QrsJ)obj2;
                    // Case 18: SIpY first, kIpn on a tie.
                    result = self.SIpY.CompareTo((object)other.SIpY, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.kIpn.CompareTo((object)other.kIpn, comparer);
                }
                case 19:
                {
                    Ursn.brsg.wrsU self = (Ursn.brsg.wrsU)obj;
                    Ursn.brsg.wrsU other = (Ursn.brsg.wrsU)obj2;
                    // Case 19: RIpl first, PIpR on a tie.
                    result = self.RIpl.CompareTo((object)other.RIpl, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.PIpR.CompareTo((object)other.PIpR, comparer);
                }
                case 20:
                {
                    Ursn.brsg.prsH self = (Ursn.brsg.prsH)obj;
                    Ursn.brsg.prsH other = (Ursn.brsg.prsH)obj2;
                    // Case 20: eIpJ first, sIp4 on a tie.
                    result = self.eIpJ.CompareTo((object)other.eIpJ, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.sIp4.CompareTo((object)other.sIp4, comparer);
                }
                case 21:
                {
                    Ursn.brsg.ars6 self = (Ursn.brsg.ars6)obj;
                    Ursn.brsg.ars6 other = (Ursn.brsg.ars6)obj2;
                    // Case 21: VIp9 first, YIpm on a tie.
                    result = self.VIp9.CompareTo((object)other.VIp9, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.YIpm.CompareTo((object)other.YIpm, comparer);
                }
                case 22:
                {
                    Ursn.brsg.Nrsu self = (Ursn.brsg.Nrsu)obj;
                    Ursn.brsg.Nrsu other = (Ursn.brsg.Nrsu)obj2;
                    // Case 22: sIpf first, eIpT on a tie.
                    result = self.sIpf.CompareTo((object)other.sIpf, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.eIpT.CompareTo((object)other.eIpT, comparer);
                }
                case 23:
                {
                    Ursn.brsg.orsq self = (Ursn.brsg.orsq)obj;
                    Ursn.brsg.orsq other = (Ursn.brsg.orsq)obj2;
                    // Case 23: yIpH first, vIpV on a tie.
                    result = self.yIpH.CompareTo((object)other.yIpH, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.vIpV.CompareTo((object)other.vIpV, comparer);
                }
                case 24:
                {
                    Ursn.brsg.RrsG self = (Ursn.brsg.RrsG)obj;
                    Ursn.brsg.RrsG other = (Ursn.brsg.RrsG)obj2;
                    // Three tie-breaks in a row: child, then string, then list.
                    result = self.AIp8.CompareTo((object)other.AIp8, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    // The string is compared ordinally, so null sorts before any text.
                    result = string.CompareOrdinal(self.nIpt, other.nIpt);
                    if (result != 0)
                    {
                        return result;
                    }
                    // F# lists compare element by element, and a list that is a prefix of another
                    // sorts first, so [a] comes before [a; b].
                    return self.jIpz.CompareTo((object)other.jIpz, comparer);
                }
                case 25:
                {
                    Ursn.brsg.lrs3 self = (Ursn.brsg.lrs3)obj;
                    Ursn.brsg.lrs3 other = (Ursn.brsg.lrs3)obj2;
                    // The child decides first and the text only breaks ties.
                    result = self.TIvg.CompareTo((object)other.TIvg, comparer);
                    if (result != 0)
                    {
                        return result;
                    }
                    return string.CompareOrdinal(self.dIvq, other.dIvq);
                }
                // Tag 0 shares this branch with default, so any tag not listed above is cast to
                // brsk and throws if the values are of another case class.
                case 0:
                default:
                {
                    Ursn.brsg.brsk self = (Ursn.brsg.brsk)obj;
                    Ursn.brsg.brsk other = (Ursn.brsg.brsk)obj2;
                    // Text first, as in cases 1 and 2, then the Position on a tie.
                    result = string.CompareOrdinal(self.qIVA, other.qIVA);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.lIV6.CompareTo((object)other.lIV6, comparer);
                }
            }
        }

        internal static bool fMFG()
        {
            return CMFc == null;
        }

        internal static Ursn tMF4()
        {
            return CMFc;
        }
    }
}
