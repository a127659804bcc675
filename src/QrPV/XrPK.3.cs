/*
 * Defines a tagged union of tokens. Cases 0 to 18 (EOF, brackets, dot, comma, comparison, logical
 * and arithmetic operators) take no data and are returned from stored fields. Cases 19 to 25 carry
 * a bool, double, int or string and are built by NewXxx factory methods as nested subclasses.
 * Every Is-property, and the first step of each comparison, reads the integer Tag, so each case's
 * number must match across its property, its CompilationMapping attribute and its Is-check.
 * Ordering and hashing check tags first and hand same-case payload work to the helpers UIKY, PIKn
 * and AIKc.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace QrPV
{
    public abstract partial class XrPK
    {
        public partial class WrPx : IEquatable<WrPx>, System.Collections.IStructuralEquatable, IComparable<WrPx>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// The getter returns the field tIT0 rather than building a new object, so each read of
            /// EOF gives whatever that field holds. The attribute's 0 must equal the value IsEOF
            /// tests against.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx EOF { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => tIT0; }
            /// <summary>
            /// Each IsXxx property compares Tag with its case's number. If a case is renumbered,
            /// its attribute and this check must change together, or the check will match the wrong
            /// case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsEOF { [DebuggerNonUserCode] get => Tag == 0; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx LPAREN { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => VITC; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsLPAREN { [DebuggerNonUserCode] get => Tag == 1; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static WrPx RPAREN { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => uIT8; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsRPAREN { [DebuggerNonUserCode] get => Tag == 2; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx DOT { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => dITt; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDOT { [DebuggerNonUserCode] get => Tag == 3; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx COMMA { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get => tITz; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsCOMMA { [DebuggerNonUserCode] get => Tag == 4; }
            /// <summary>
            /// NOT is case 5 and sits before every comparison operator. CompareTo orders by tag
            /// first, so sorting puts NOT ahead of EQ through GTE.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static WrPx NOT { [CompilationMapping(SourceConstructFlags.UnionCase, 5)] get => XIZr; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNOT { [DebuggerNonUserCode] get => Tag == 5; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx EQ { [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get => MIZj; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsEQ { [DebuggerNonUserCode] get => Tag == 6; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static WrPx NEQ { [CompilationMapping(SourceConstructFlags.UnionCase, 7)] get => EIZ7; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNEQ { [DebuggerNonUserCode] get => Tag == 7; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx LT { [CompilationMapping(SourceConstructFlags.UnionCase, 8)] get => SIZG; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsLT { [DebuggerNonUserCode] get => Tag == 8; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx LTE { [CompilationMapping(SourceConstructFlags.UnionCase, 9)] get => lIZO; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsLTE { [DebuggerNonUserCode] get => Tag == 9; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx GT { [CompilationMapping(SourceConstructFlags.UnionCase, 10)] get => mIZ2; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsGT { [DebuggerNonUserCode] get => Tag == 10; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static WrPx GTE { [CompilationMapping(SourceConstructFlags.UnionCase, 11)] get => WIZg; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsGTE { [DebuggerNonUserCode] get => Tag == 11; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx AND { [CompilationMapping(SourceConstructFlags.UnionCase, 12)] get => wIZq; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAND { [DebuggerNonUserCode] get => Tag == 12; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx OR { [CompilationMapping(SourceConstructFlags.UnionCase, 13)] get => MIZY; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsOR { [DebuggerNonUserCode] get => Tag == 13; }
            /// <summary>
            /// The arithmetic operators take tags 14 to 18 in order PLUS, MINUS, TIMES, DIVIDE,
            /// MODULO. Tag-based ordering therefore sorts them in that sequence, after the logical
            /// operators AND (12) and OR (13).
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx PLUS { [CompilationMapping(SourceConstructFlags.UnionCase, 14)] get => VIZn; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsPLUS { [DebuggerNonUserCode] get => Tag == 14; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static WrPx MINUS { [CompilationMapping(SourceConstructFlags.UnionCase, 15)] get => PIZc; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsMINUS { [DebuggerNonUserCode] get => Tag == 15; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx TIMES { [CompilationMapping(SourceConstructFlags.UnionCase, 16)] get => xIZI; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTIMES { [DebuggerNonUserCode] get => Tag == 16; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static WrPx DIVIDE { [CompilationMapping(SourceConstructFlags.UnionCase, 17)] get => qIZE; }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsDIVIDE { [DebuggerNonUserCode] get => Tag == 17; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static WrPx MODULO { [CompilationMapping(SourceConstructFlags.UnionCase, 18)] get => UIZe; }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsMODULO { [DebuggerNonUserCode] get => Tag == 18; }
            /// <summary>
            /// The first case with data. Each call builds a new rrPS holding the bool, unlike the
            /// nullary cases, which come from stored fields.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
            public static WrPx NewConstBool(bool value)
            {
                return new WrPx.rrPS(value);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsConstBool { [DebuggerNonUserCode] get => Tag == 19; }
            /// <summary>
            /// Wraps the double in a new IrPg. The int case below (tag 21) is a separate case, so a
            /// 2.0 from here and a 2 from NewConstInt have different tags and never compare equal
            /// by tag.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
            public static WrPx NewConstNum(double value)
            {
                return new WrPx.IrPg(value);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsConstNum { [DebuggerNonUserCode] get => Tag == 20; }
            [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
            public static WrPx NewConstInt(int value)
            {
                return new WrPx.srPA(value);
            }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsConstInt { [DebuggerNonUserCode] get => Tag == 21; }
            /// <summary>
            /// Takes object but casts to string before building erPk. A non-string argument throws
            /// InvalidCastException; a null passes the cast and is stored as a null string.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
            public static WrPx NewID(object value)
            {
                return new WrPx.erPk((string)value);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsID { [DebuggerNonUserCode] get => Tag == 22; }
            /// <summary>
            /// Same cast-to-string pattern as NewID. ConstStr, ConstPath and ConstColor all carry
            /// one string but are different cases (23, 24, 25), so equal text under different cases
            /// still differs by tag.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
            public static WrPx NewConstStr(object value)
            {
                return new WrPx.mrPh((string)value);
            }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsConstStr { [DebuggerNonUserCode] get => Tag == 23; }
            [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
            public static WrPx NewConstPath(object value)
            {
                return new WrPx.UrPv((string)value);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsConstPath { [DebuggerNonUserCode] get => Tag == 24; }
            [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
            public static WrPx NewConstColor(object value)
            {
                return new WrPx.QrPT((string)value);
            }
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsConstColor { [DebuggerNonUserCode] get => Tag == 25; }
            /// <summary>
            /// Tag is stored in iITN and is the single source for every Is-property and the first
            /// step of ordering. Valid values run from 0 to 25.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag { [DebuggerNonUserCode] get => iITN; }
            /// <summary>
            /// Renders the value through F# printf structured formatting ("%+0.8A") for the
            /// debugger display. ToString below uses the plainer "%+A" specifier.
            /// </summary>
            [DebuggerNonUserCode]
            [System.Runtime.CompilerServices.SpecialName]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WrPx, string>>(new PrintfFormat<FSharpFunc<WrPx, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }
            /// <summary>
            /// Uses F# "%+A" formatting, which prints the case name together with any payload.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WrPx, string>>(new PrintfFormat<FSharpFunc<WrPx, string>, Unit, string, string, WrPx>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Orders by tag first, then by payload within the same case. Example: LPAREN (tag 1)
            /// against COMMA (tag 4) returns 1 - 4 = -3. Tags are at most 25, so the subtraction
            /// cannot overflow.
            /// </summary>
            public int CompareTo(WrPx other)
            {
                if (this != null)
                {
                    if (other != null)
                    {
                        int thisTag = iITN;
                        int otherTag = other.iITN;
                        if (thisTag != otherTag)
                            return thisTag - otherTag;
                        // Tags are equal here, so the choice rests on the payload. The work is
                        // handed to UIKY with a null third argument.
                        return UIKY(this, other, null);
                    }
                    // A non-null value sorts after a null one.
                    return 1;
                }
                // Two nulls compare equal (0). A null sorts before a non-null value (-1).
                return other != null ? -1 : 0;
            }
            /// <summary>
            /// The cast throws InvalidCastException for an argument that is not a WrPx. A null
            /// argument passes the cast and yields 1 through the typed overload.
            /// </summary>
            public int CompareTo(object other)
            {
                return CompareTo((WrPx)other);
            }
            /// <summary>
            /// The structural version follows the same steps as the typed CompareTo: cast, null
            /// checks, then tag difference. The supplied comparer is used only for same-tag
            /// payloads.
            /// </summary>
            public int CompareTo(object other, System.Collections.IComparer comparer)
            {
                WrPx that = (WrPx)other;
                if (this != null)
                {
                    if (that != null)
                    {
                        int thisTag = iITN;
                        int otherTag = that.iITN;
                        if (thisTag != otherTag)
                            return thisTag - otherTag;
                        // Same-tag payload comparison goes to PIKn, which receives the caller's
                        // comparer so nested values follow that comparer's rules.
                        return PIKn(comparer, this, that, null);
                    }
                    return 1;
                }
                return that != null ? -1 : 0;
            }
            /// <summary>
            /// Hashing is handed to AIKc with the given comparer. A null receiver hashes to 0.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comparer)
            {
                if (this != null)
                    return AIKc(comparer, this, null);
                return 0;
            }

            /// <summary>
            /// Uses F#'s generic equality comparer, so the default hash is consistent with F#
            /// structural equality.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
        }
    }
}
