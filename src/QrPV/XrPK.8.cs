using System;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using rrsS;

namespace QrPV
{
    /// <summary>
    /// The reductions of productions 15 to 37 and the token functions of the parser tables (see
    /// DIKi, sIKu and uIK3), with the right-hand sides of those tables: 15 subtract; 16 to 19 the
    /// multiplicative level; 20 to 23 the unary level (operand is symbol 2; MINUS, NOT and PLUS
    /// build tags 9, 8 and 10, as build A's reductions for those tokens do and its evaluator reads
    /// them); 24 to 26 call, member access, atom; 27 to 34 the atoms (the three names, then int,
    /// float, bool, string and the grouping, tag 7 as in build A); 35 to 37 the argument list,
    /// built right-recursively.
    /// </summary>
    public abstract partial class XrPK
    {
        private static Ursn.brsg In(IParseState s, int i) => (Ursn.brsg)s.GetInput(i);

        [Serializable] internal sealed class SrPY : FSharpFunc<IParseState, object> { internal SrPY() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.SIHr(In(s, 1), In(s, 3)); }
        [Serializable] internal sealed class ArPR : FSharpFunc<IParseState, object> { internal ArPR() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => In(s, 1); }
        [Serializable] internal sealed class irP9 : FSharpFunc<IParseState, object> { internal irP9() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.aIH7(In(s, 1), In(s, 3)); }
        [Serializable] internal sealed class DrPI : FSharpFunc<IParseState, object> { internal DrPI() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.FIHO(In(s, 1), In(s, 3)); }
        [Serializable] internal sealed class QrPD : FSharpFunc<IParseState, object> { internal QrPD() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.bIHg(In(s, 1), In(s, 3)); }
        [Serializable] internal sealed class ErPt : FSharpFunc<IParseState, object> { internal ErPt() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => In(s, 1); }
        [Serializable] internal sealed class DrPL : FSharpFunc<IParseState, object> { internal DrPL() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.cIaN(In(s, 2)); }
        [Serializable] internal sealed class WrPc : FSharpFunc<IParseState, object> { internal WrPc() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.IIaB(In(s, 2)); }
        [Serializable] internal sealed class yrP1 : FSharpFunc<IParseState, object> { internal yrP1() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.pIaC(In(s, 2)); }
        /// <summary>target DOT name LPAREN arguments RPAREN: a method call; then target DOT name.</summary>
        [Serializable] internal sealed class UrPF : FSharpFunc<IParseState, object> { internal UrPF() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.iIHJ(In(s, 1), (string)s.GetInput(3), (FSharpList<Ursn.brsg>)s.GetInput(5)); }
        [Serializable] internal sealed class RrP5 : FSharpFunc<IParseState, object> { internal RrP5() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.tIHd(In(s, 1), (string)s.GetInput(3)); }
        [Serializable] internal sealed class OrP7 : FSharpFunc<IParseState, object> { internal OrP7() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => In(s, 1); }

        /// <summary>Names keep where their token ends, for the evaluator's error offsets.</summary>
        [Serializable] internal sealed class prPO : FSharpFunc<IParseState, object> { internal prPO() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.lIao((string)s.GetInput(1), s.InputEndPosition(1)); }
        [Serializable] internal sealed class arPC : FSharpFunc<IParseState, object> { internal arPC() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.CIaf((string)s.GetInput(1), s.InputEndPosition(1)); }
        [Serializable] internal sealed class QrP2 : FSharpFunc<IParseState, object> { internal QrP2() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.BIaZ((string)s.GetInput(1), s.InputEndPosition(1)); }
        [Serializable] internal sealed class urPW : FSharpFunc<IParseState, object> { internal urPW() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.NIaM((int)s.GetInput(1)); }
        [Serializable] internal sealed class ArPw : FSharpFunc<IParseState, object> { internal ArPw() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.uIaH((double)s.GetInput(1)); }
        [Serializable] internal sealed class qrPj : FSharpFunc<IParseState, object> { internal qrPj() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.GIaD((bool)s.GetInput(1)); }
        [Serializable] internal sealed class OrPl : FSharpFunc<IParseState, object> { internal OrPl() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.qIaW((string)s.GetInput(1)); }

        /// <summary>LPAREN expr RPAREN: the grouping keeps its own node (tag 7, as build A's grouping reduction builds it).</summary>
        [Serializable] internal sealed class trPz : FSharpFunc<IParseState, object> { internal trPz() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => Ursn.brsg.eIav(In(s, 2)); }
        [Serializable] internal sealed class Xrsy : FSharpFunc<IParseState, object> { internal Xrsy() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => FSharpList<Ursn.brsg>.Empty; }
        [Serializable] internal sealed class jrsr : FSharpFunc<IParseState, object> { internal jrsr() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => FSharpList<Ursn.brsg>.Cons(In(s, 1), FSharpList<Ursn.brsg>.Empty); }
        [Serializable] internal sealed class Mrse : FSharpFunc<IParseState, object> { internal Mrse() { Lraj.eraw.uYtZJ6(); } public override object Invoke(IParseState s) => FSharpList<Ursn.brsg>.Cons(In(s, 1), (FSharpList<Ursn.brsg>)s.GetInput(3)); }

        /// <summary>The tag the tables index a token by.</summary>
        [Serializable] internal sealed class PrsN : FSharpFunc<WrPx, int> { internal PrsN() { Lraj.eraw.uYtZJ6(); } public override int Invoke(WrPx token) => BIKe(token); }

        /// <summary>The value a token carries into the reductions, or null.</summary>
        [Serializable] internal sealed class drsK : FSharpFunc<WrPx, object> { internal drsK() { Lraj.eraw.uYtZJ6(); } public override object Invoke(WrPx token) => GIKR(token); }

        /// <summary>Syntax errors are left to the engine's recovery, as in build A's parser.</summary>
        [Serializable] internal sealed class qrsV : FSharpFunc<ParseErrorContext<WrPx>, Unit> { internal qrsV() { Lraj.eraw.uYtZJ6(); } public override Unit Invoke(ParseErrorContext<WrPx> context) => null; }

        public sealed partial class XrPB
        {
            /// <summary>One shared instance per nonterminal, tags 0 to 10.</summary>
            static XrPB()
            {
                Lraj.eraw.uYtZJ6();
                UniqueCase0 = new XrPB(0);
                UniqueCase1 = new XrPB(1);
                UniqueCase2 = new XrPB(2);
                UniqueCase3 = new XrPB(3);
                UniqueCase4 = new XrPB(4);
                UniqueCase5 = new XrPB(5);
                UniqueCase6 = new XrPB(6);
                UniqueCase7 = new XrPB(7);
                UniqueCase8 = new XrPB(8);
                UniqueCase9 = new XrPB(9);
                UniqueCase10 = new XrPB(10);
            }
        }
    }
}
