/*
 * Sets up the parse tables for the WrPx token type and runs the FsYacc table interpreter over the
 * tokens a lexer produces. uIK3 puts together three things into a new Tables instance on every
 * call: the reduction closures from DIKi, the ushort arrays exposed from brsb, and the token
 * helper objects. start and YIKF pass it the lexer and buffer, and Interpret then drives shifts
 * and reductions from the given start state. Token tags 0 to 25 are handled by BIKe and VIKl. Tag
 * 26 serves as the error terminal and tag 28 as end of input. HIK1, sIKu, VIKl and GIKR turn tags
 * and production numbers into enum cases, display names and payloads.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using fraD;
using rrsS;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Arsx;
using Microsoft.FSharp.Core;

namespace QrPV
{
  public abstract partial class XrPK
  {
    /// <summary>
    /// Returns the tag unchanged when it lies in 0 to 25, and 0 for any other value. A non-WrPx
    /// argument makes the cast throw InvalidCastException.
    /// </summary>
    public static int BIKe(object a)
    {
      int tag = ((XrPK.WrPx) a).Tag;
      if (tag >= 0 && tag <= 25)
        return tag;
      return 0;
    }

    /// <summary>
    /// Maps a terminal tag to its frPQ case. Tags 0 to 26 map to the case with the same number, and
    /// 28, the end-of-input tag, maps to case27. Any other value, 27 included, throws with a
    /// message read through xraI.qESJ.
    /// </summary>
    public static XrPK.frPQ HIK1(int a)
    {
      switch (a)
      {
        case 0:
          return frPQ.case0;
        case 1:
          return frPQ.case1;
        case 2:
          return frPQ.case2;
        case 3:
          return frPQ.case3;
        case 4:
          return frPQ.case4;
        case 5:
          return frPQ.case5;
        case 6:
          return frPQ.case6;
        case 7:
          return frPQ.case7;
        case 8:
          return frPQ.case8;
        case 9:
          return frPQ.case9;
        case 10:
          return frPQ.case10;
        case 11:
          return frPQ.case11;
        case 12:
          return frPQ.case12;
        case 13:
          return frPQ.case13;
        case 14:
          return frPQ.case14;
        case 15:
          return frPQ.case15;
        case 16:
          return frPQ.case16;
        case 17:
          return frPQ.case17;
        case 18:
          return frPQ.case18;
        case 19:
          return frPQ.case19;
        case 20:
          return frPQ.case20;
        case 21:
          return frPQ.case21;
        case 22:
          return frPQ.case22;
        case 23:
          return frPQ.case23;
        case 24:
          return frPQ.case24;
        case 25:
          return frPQ.case25;
        case 26:
          return frPQ.case26;
        case 28:
          return frPQ.case27;
        default:
          throw new Exception(xraI.qESJ(565258));
      }
    }

    /// <summary>
    /// Maps each production index 0 to 37 (one per closure from DIKi) to its nonterminal case.
    /// Neighbouring productions share a case, so index 9 falls in the 8 to 12 group and gives
    /// Case4. Indices outside 0 to 37 throw.
    /// </summary>
    public static XrPK.XrPB sIKu(int a)
    {
      switch (a)
      {
        case 0:
          return XrPK.XrPB.Case0;
        case 1:
          return XrPK.XrPB.Case1;
        case 2:
        case 3:
        case 4:
          return XrPK.XrPB.Case2;
        case 5:
        case 6:
        case 7:
          return XrPK.XrPB.Case3;
        case 8:
        case 9:
        case 10:
        case 11:
        case 12:
          return XrPK.XrPB.Case4;
        case 13:
        case 14:
        case 15:
          return XrPK.XrPB.Case5;
        case 16:
        case 17:
        case 18:
        case 19:
          return XrPK.XrPB.Case6;
        case 20:
        case 21:
        case 22:
        case 23:
          return XrPK.XrPB.Case7;
        case 24:
        case 25:
        case 26:
          return XrPK.XrPB.Case8;
        case 27:
        case 28:
        case 29:
        case 30:
        case 31:
        case 32:
        case 33:
        case 34:
          return XrPK.XrPB.Case9;
        case 35:
        case 36:
        case 37:
          return XrPK.XrPB.hIaE;
        default:
          throw new Exception(xraI.qESJ(565318));
      }
    }

    /// <summary>
    /// End-of-input tag. The same 28 is passed to Tables in uIK3 and is the value HIK1 maps to
    /// case27.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    public static int EIKS()
    {
      return 28;
    }

    /// <summary>
    /// Error terminal tag, matching the last argument passed to Tables in uIK3 and the case26 entry
    /// in HIK1.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    public static int kIKy()
    {
      return 26;
    }

    /// <summary>
    /// Gives a token's display name by its tag, each name read through xraI.qESJ. Tag 0 and any tag
    /// outside 1 to 25 fall to the default name.
    /// </summary>
    public static string VIKl(object a)
    {
      switch (((XrPK.WrPx) a).Tag)
      {
        case 1:
          return xraI.qESJ(565416);
        case 2:
          return xraI.qESJ(565432);
        case 3:
          return xraI.qESJ(565448);
        case 4:
          return xraI.qESJ(565458);
        case 5:
          return xraI.qESJ(565472);
        case 6:
          return xraI.qESJ(565482);
        case 7:
          return xraI.qESJ(565490);
        case 8:
          return xraI.qESJ(565500);
        case 9:
          return xraI.qESJ(565508);
        case 10:
          return xraI.qESJ(565518);
        case 11:
          return xraI.qESJ(565526);
        case 12:
          return xraI.qESJ(565536);
        case 13:
          return xraI.qESJ(565546);
        case 14:
          return xraI.qESJ(565554);
        case 15:
          return xraI.qESJ(565566);
        case 16:
          return xraI.qESJ(565580);
        case 17:
          return xraI.qESJ(565594);
        case 18:
          return xraI.qESJ(565610);
        case 19:
          return xraI.qESJ(565626);
        case 20:
          return xraI.qESJ(565644);
        case 21:
          return xraI.qESJ(565658);
        case 22:
          return xraI.qESJ(109440);
        case 23:
          return xraI.qESJ(565668);
        case 24:
          return xraI.qESJ(565680);
        case 25:
          return xraI.qESJ(565706);
        default:
          return xraI.qESJ(565406);
      }
    }

    /// <summary>
    /// Returns the value a token carries. Only tags 19 to 25 are nested subclasses with a field, so
    /// those return that field as an object. Every other tag, including the payload-free tokens 0
    /// to 18, returns null.
    /// </summary>
    public static object GIKR(object a)
    {
      switch (((XrPK.WrPx) a).Tag)
      {
        case 19:
          return ((XrPK.WrPx.rrPS) a).gIZl;
        case 20:
          return ((XrPK.WrPx.IrPg) a).rIZ3;
        case 21:
          return ((XrPK.WrPx.srPA) a).iIZ5;
        case 22:
          return ((XrPK.WrPx.erPk) a).gIZ4;
        case 23:
          return ((XrPK.WrPx.mrPh) a).vIZA;
        case 24:
          return ((XrPK.WrPx.UrPv) a).BIZx;
        case 25:
          return ((XrPK.WrPx.QrPT) a).gIZU;
        default:
          return null;
      }
    }

    /// <summary>
    /// Each ushort[] property here returns one array held by brsb. uIK3 passes them to Tables by
    /// position, and this one fills the gotos slot.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] kIKd
    {
      get
      {
        return brsb.HIak;
      }
    }

    /// <summary>
    /// Fills the sparse goto row offsets slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] xIKA
    {
      get
      {
        return brsb.dIaA;
      }
    }

    /// <summary>
    /// Fills the state-to-production elements slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] vIKs
    {
      get
      {
        return brsb.FIa6;
      }
    }

    /// <summary>
    /// Fills the state-to-production row offsets slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] TIK9
    {
      get
      {
        return brsb.oIas;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    public static int iIKm()
    {
      return 60;
    }

    /// <summary>
    /// Fills the action table elements slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] iIKL
    {
      get
      {
        return brsb.LIax;
      }
    }

    /// <summary>
    /// Fills the action table row offsets slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] BIKo
    {
      get
      {
        return brsb.JIa9;
      }
    }

    /// <summary>
    /// Fills the reduction symbol counts slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] wIKf
    {
      get
      {
        return brsb.PIam;
      }
    }

    /// <summary>
    /// Fills the production-to-nonterminal slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] GIKZ
    {
      get
      {
        return brsb.KIaU;
      }
    }

    /// <summary>
    /// Fills the immediate actions slot in uIK3.
    /// </summary>
    [CompilationMapping((SourceConstructFlags)9)]
    public static ushort[] YIKW
    {
      get
      {
        return brsb.vIaQ;
      }
    }

    /// <summary>
    /// Builds a new array of 38 reduction closures, one per production in sIKu's numbering.
    /// Interpret calls the closure at a production's index with the parse state when it reduces.
    /// This order must therefore stay aligned with the brsb tables.
    /// </summary>
    public static FSharpFunc<IParseState, object>[] DIKi()
    {
      return new FSharpFunc<IParseState, object>[]
      {
        new XrPK.irPa(),
        new XrPK.JrP8(),
        new XrPK.urPo(),
        new XrPK.HrPJ(),
        new XrPK.QrPU(),
        new XrPK.KrPH(),
        new XrPK.QrP6(),
        new XrPK.GrPu(),
        new XrPK.brPq(),
        new XrPK.JrPG(),
        new XrPK.ErP3(),
        new XrPK.urPd(),
        new XrPK.IrPf(),
        new XrPK.ArPX(),
        new XrPK.NrPi(),
        new XrPK.SrPY(),
        new XrPK.ArPR(),
        new XrPK.irP9(),
        new XrPK.DrPI(),
        new XrPK.QrPD(),
        new XrPK.ErPt(),
        new XrPK.DrPL(),
        new XrPK.WrPc(),
        new XrPK.yrP1(),
        new XrPK.UrPF(),
        new XrPK.RrP5(),
        new XrPK.OrP7(),
        new XrPK.prPO(),
        new XrPK.arPC(),
        new XrPK.QrP2(),
        new XrPK.urPW(),
        new XrPK.ArPw(),
        new XrPK.qrPj(),
        new XrPK.OrPl(),
        new XrPK.trPz(),
        new XrPK.Xrsy(),
        new XrPK.jrsr(),
        new XrPK.Mrse()
      };
    }

    /// <summary>
    /// Allocates a new Tables on each call, with a fresh DIKi array and fresh helper objects.
    /// Arguments follow the FsYacc Tables field order: reductions; end-of-input tag 28; the tag and
    /// data functions for tokens; action elements and offsets; reduction symbol counts; immediate
    /// actions; gotos and their offsets; state-to-production elements and offsets; the
    /// production-to-nonterminal table; the parse-error handler; 29 terminals; and error tag 26.
    /// </summary>
    public static Tables<XrPK.WrPx> uIK3()
    {
      return new Tables<XrPK.WrPx>(XrPK.DIKi(), 28, new XrPK.PrsN(), new XrPK.drsK(), XrPK.iIKL, XrPK.BIKo, XrPK.wIKf, XrPK.YIKW, XrPK.kIKd, XrPK.xIKA, XrPK.vIKs, XrPK.TIK9, XrPK.GIKZ, new XrPK.qrsV(), 29, 26);
    }

    /// <summary>
    /// Parses from start state c and leaves the result as object. The tables are rebuilt for each
    /// call through uIK3.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1, 1})]
    public static object YIKF<lrPb>(FSharpFunc<LexBuffer<lrPb>, XrPK.WrPx> a, LexBuffer<lrPb> b, int c)
    {
      return XrPK.uIK3().Interpret<lrPb>(a, b, c);
    }

    /// <summary>
    /// Parses from state 0 and unboxes the result to Ursn.brsg. A result of any other type makes
    /// the unbox throw.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    public static Ursn.brsg start<a>(FSharpFunc<LexBuffer<a>, XrPK.WrPx> lexer, LexBuffer<a> lexbuf)
    {
      return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Ursn.brsg>(XrPK.uIK3().Interpret<a>(lexer, lexbuf, 0));
    }

    /// <summary>
    /// Runs Lraj.eraw.uYtZJ6 once, before any static member of XrPK is used, then sets brsb.IIaL to
    /// zero and reads it back.
    /// </summary>
    static XrPK()
    {
      Lraj.eraw.uYtZJ6();
      brsb.IIaL = 0;
      _ = brsb.IIaL;
    }

    /// <summary>
    /// True while the static vMrs is unset. IMrB returns the same field, so it gives null in that
    /// case.
    /// </summary>
    internal static bool wMrp()
    {
      return XrPK.vMrs == null;
    }

    internal static XrPK IMrB()
    {
      return XrPK.vMrs;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping((SourceConstructFlags)1)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public partial class WrPx : IEquatable<XrPK.WrPx>, IStructuralEquatable, IComparable<XrPK.WrPx>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Tag stored by the constructor. The shared instances below are built with 0 to 18.
      /// </summary>
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal readonly int iITN;
      /// <summary>
      /// One shared instance per payload-free tag, created once in the static constructor so these
      /// tokens need no allocation for each use.
      /// </summary>
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx tIT0;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx VITC;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx uIT8;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx dITt;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx tITz;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx XIZr;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx MIZj;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx EIZ7;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx SIZG;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx lIZO;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx mIZ2;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx WIZg;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx wIZq;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx MIZY;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx VIZn;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx PIZc;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx xIZI;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx qIZE;
      [DebuggerBrowsable((DebuggerBrowsableState)0)]
      internal static readonly XrPK.WrPx UIZe;
      internal static XrPK.WrPx uMrc;

      /// <summary>
      /// Creates the payload-free tokens with tags 0 to 18, in order. Tags 19 to 25 are subclasses
      /// carrying data, so they get no shared instance here.
      /// </summary>
      static WrPx()
      {
        Lraj.eraw.uYtZJ6();
        XrPK.WrPx.tIT0 = new XrPK.WrPx(0);
        XrPK.WrPx.VITC = new XrPK.WrPx(1);
        XrPK.WrPx.uIT8 = new XrPK.WrPx(2);
        XrPK.WrPx.dITt = new XrPK.WrPx(3);
        XrPK.WrPx.tITz = new XrPK.WrPx(4);
        XrPK.WrPx.XIZr = new XrPK.WrPx(5);
        XrPK.WrPx.MIZj = new XrPK.WrPx(6);
        XrPK.WrPx.EIZ7 = new XrPK.WrPx(7);
        XrPK.WrPx.SIZG = new XrPK.WrPx(8);
        XrPK.WrPx.lIZO = new XrPK.WrPx(9);
        XrPK.WrPx.mIZ2 = new XrPK.WrPx(10);
        XrPK.WrPx.WIZg = new XrPK.WrPx(11);
        XrPK.WrPx.wIZq = new XrPK.WrPx(12);
        XrPK.WrPx.MIZY = new XrPK.WrPx(13);
        XrPK.WrPx.VIZn = new XrPK.WrPx(14);
        XrPK.WrPx.PIZc = new XrPK.WrPx(15);
        XrPK.WrPx.xIZI = new XrPK.WrPx(16);
        XrPK.WrPx.qIZE = new XrPK.WrPx(17);
        XrPK.WrPx.UIZe = new XrPK.WrPx(18);
      }

      /// <summary>
      /// Calls Lraj.eraw.uYtZJ6 and then stores the tag as given, with no range check. Range
      /// handling is left to BIKe, HIK1 and VIKl.
      /// </summary>
      [DebuggerNonUserCode]
      internal WrPx(int a)
      {
        Lraj.eraw.uYtZJ6();
        this.iITN = a;
      }
    }
  }
}
