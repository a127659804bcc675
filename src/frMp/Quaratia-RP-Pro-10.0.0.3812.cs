using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace frMp
{
    /// <summary>
    /// Shared static state for the parse callbacks below: a replaceable parser that every lookup
    /// goes through, an optional host that receives located references, and a flag that keeps fIBh
    /// from nesting.
    /// </summary>
    public abstract class SrMM
    {
        /// <summary>
        /// Replaced wholesale by pIBo and by the static constructor, so anything registered on an
        /// earlier instance is dropped on reset.
        /// </summary>
        private static irpB.grp0 parser;

        /// <summary>
        /// Set only through vIBK; while it is null, ID and Item skip location tracking and only
        /// return results.
        /// </summary>
        private static XrMz.MrMl host;

        /// <summary>
        /// True between a successful fIBh call and the run of the delegate it returns.
        /// </summary>
        private static bool isPending;

        /// <summary>
        /// Eight names; qIBv lowercases them and Item tests a member name against that lowercased
        /// set.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> VIB0;

        static SrMM()
        {
            VIB0 = new System.Collections.Generic.List<string>(new string[] { fraD.xraI.qESJ(71806), fraD.xraI.qESJ(565748), fraD.xraI.qESJ(565766), fraD.xraI.qESJ(565782), fraD.xraI.qESJ(565798), fraD.xraI.qESJ(565812), fraD.xraI.qESJ(565832), fraD.xraI.qESJ(334468) });
            parser = new irpB.grp0();
        }

        /// <summary>
        /// Returns null if a scope is already open, so a nested caller neither resets the parser
        /// nor ends the outer scope. Otherwise it resets the parser with a and returns a
        /// DisposableAction wrapping a delegate that calls yIBP and then clears isPending, so
        /// another scope can open only after that delegate runs.
        /// </summary>
        public static Disposal.DisposableAction fIBh(ArM4.XrME a = null)
        {
            if (isPending)
            {
                return null;
            }

            // The flag is set before the reset, so any re-entrant fIBh call made during pIBo gets
            // null.
            isPending = true;
            pIBo(a);
            return new Disposal.DisposableAction(new gHU.FHJ(() =>
            {
                yIBP();
                isPending = false;
            }), null);
        }

        /// <summary>
        /// Creates a fresh parser before applying a, so a is always applied to an empty instance.
        /// </summary>
        public static void pIBo(ArM4.XrME a = null)
        {
            parser = new irpB.grp0();
            if (a != null)
            {
                parser.IIN6(a);
            }
        }

        public static void vIBK(object a)
        {
            host = (XrMz.MrMl)a;
        }

        public static void CIBf()
        {
            host.mIbu();
        }

        public static void sIBT(BGc.IGt<srMT.irMv> a)
        {
            parser.GINm(a);
        }

        public static void BIBZ(object a)
        {
            parser.IIN6((ArM4.XrME)a);
        }

        public static void yIBP()
        {
            parser.gINs();
        }

        /// <summary>
        /// loc is taken as the offset just past the identifier; with loc 10 and id "abc", Location
        /// becomes 7.
        /// </summary>
        public static erpN.orpe ID(object id, int loc)
        {
            erpN.orpe orpe = parser.IINx((string)id);
            if (host != null)
            {
                orpe.Location = loc - ((string)id).Length;
                host.HIb1(orpe);
            }

            return orpe;
        }

        /// <summary>
        /// Strips the first and last character as delimiters, then copies the text between
        /// backslashes and decodes each escape. Unescaped runs are appended as they are. An escape
        /// character that matches no branch adds nothing, so it and its backslash are both dropped.
        /// </summary>
        public static erpN.orpe String(object str)
        {
            // Input shorter than two characters makes Substring throw.
            string source = ((string)str).Substring(1, ((string)str).Length - 2);
            string text = "";
            int num = 0;
            while (true)
            {
                // num is where copying resumes; each pass finds the next backslash at or after it.
                int num2 = source.IndexOf('\\', num);
                if (num2 == -1)
                {
                    text = text + source.Substring(num);
                    return new OrpV.yrpK(Quaratia.StringFunctionsParser.Type.String, text);
                }

                text = text + source.Substring(num, num2 - num);
                // Skips the backslash and its one escape character; the hex branch moves num
                // further.
                num = num2 + 2;
                // A backslash as the last character of source makes this Substring throw.
                string text2 = source.Substring(num2 + 1, 1);
                // These eight escape characters are appended unchanged, without the backslash.
                if (text2 == fraD.xraI.qESJ(565860) || text2 == fraD.xraI.qESJ(565854) || text2 == fraD.xraI.qESJ(565872) || text2 == fraD.xraI.qESJ(565866) || text2 == fraD.xraI.qESJ(92696) || text2 == fraD.xraI.qESJ(37912) || text2 == fraD.xraI.qESJ(29808) || text2 == fraD.xraI.qESJ(29814))
                {
                    text = text + text2;
                }
                else if (text2 == fraD.xraI.qESJ(565878))
                {
                    text = text + fraD.xraI.qESJ(395202);
                }
                else if (text2 == fraD.xraI.qESJ(28308))
                {
                    text = text + fraD.xraI.qESJ(395196);
                }
                else if (text2 == fraD.xraI.qESJ(74370))
                {
                    text = text + fraD.xraI.qESJ(2700);
                }
                else if (text2 == fraD.xraI.qESJ(270924))
                {
                    text = text + fraD.xraI.qESJ(208264);
                }
                else if (text2 == fraD.xraI.qESJ(270480))
                {
                    text = text + fraD.xraI.qESJ(7580);
                }
                else if (text2 == fraD.xraI.qESJ(271024))
                {
                    // Reads exactly four hex digits after the escape character; for a backslash at
                    // index 3 the digits are indices 5 to 8 and scanning resumes at 9. Non-hex
                    // digits make int.Parse throw, and ConvertFromUtf32 throws for surrogate
                    // values.
                    int codePoint = int.Parse(source.Substring(num2 + 2, 4), NumberStyles.HexNumber);
                    text = text + char.ConvertFromUtf32(codePoint);
                    num = num2 + 6;
                }
            }
        }

        [SpecialName]
        public static System.Collections.Generic.IEnumerable<string> qIBv()
        {
            // Builds a new lowercased sequence on every call rather than caching it.
            return FHt.jHD.Select<string, string>(VIB0, new kHp.VHP<string, string>(item => item.ToLower()));
        }

        /// <summary>
        /// name must start with a prefix built from the scope, the separator and, for targets, an
        /// extra leading part. Only its length is used: the prefix is cut off without checking its
        /// content, and a shorter name makes Substring throw.
        /// </summary>
        public static erpN.orpe Item(object id, int loc, bool isTarget)
        {
            string name = (string)id;
            string scope = fraD.xraI.qESJ(289218);
            if (isTarget)
            {
                scope = fraD.xraI.qESJ(283688) + scope;
            }

            string prefix = scope + fraD.xraI.qESJ(1512);
            // Lowercased only for the membership test; the value passed at 167 keeps its original
            // case.
            string member = name.Substring(prefix.Length).ToLower();
            if (FHt.jHD.D21i<string>(qIBv(), member))
            {
                // The cast throws if RINQ returns anything other than rrpk.
                Brph.rrpk target = (Brph.rrpk)irpB.grp0.RINQ(member);
                return new crp4.WrpE(fraD.xraI.qESJ(289398), target.Type, "", parser.IINx(scope), target);
            }

            // This lookup only feeds the host; the node returned at 167 is built separately.
            erpN.orpe reference = parser.IINx(name);
            if (host != null)
            {
                reference.Location = loc - name.Length;
                host.HIb1(reference);
            }

            return new UrpS.Prpn(name, name.Substring(prefix.Length), isTarget);
        }

        public static erpN.orpe fIBW(object a)
        {
            return new OrpA.mrpg((erpN.orpe)a);
        }

        public static erpN.orpe cIBw(object a)
        {
            return irpB.grp0.eINU(a);
        }

        public static erpN.orpe gIBM(object a)
        {
            return irpB.grp0.RINQ(a);
        }

        public static string sIBa(object a)
        {
            return host.uIbl((string)a);
        }

        /// <summary>
        /// Error nodes propagate: if either operand is already a crpm it is returned unchanged,
        /// with a checked first. An operand with a null Value becomes a new error node under its
        /// own Name.
        /// </summary>
        public static erpN.orpe YIBH(object a, object b)
        {
            if (a is WrpQ.crpm)
            {
                return (erpN.orpe)a;
            }

            if (b is WrpQ.crpm)
            {
                return (erpN.orpe)b;
            }

            if (((erpN.orpe)a).Value == null)
            {
                return new WrpQ.crpm(((erpN.orpe)a).Name, Quaratia.StringFunctionsParser.Type.Error, fraD.xraI.qESJ(565884));
            }

            Brph.rrpk target = (Brph.rrpk)b;
            ((erpN.orpe)a).iIby(target.YIbN());
            return new crp4.WrpE(fraD.xraI.qESJ(289398), target.Type, "", (erpN.orpe)a, target);
        }

        /// <summary>
        /// Same checks and update as YIBH, but the node it builds also carries the sequence c.
        /// </summary>
        public static erpN.orpe sIBV(object a, object b, System.Collections.Generic.IEnumerable<erpN.orpe> c)
        {
            if (a is WrpQ.crpm)
            {
                return (erpN.orpe)a;
            }

            if (b is WrpQ.crpm)
            {
                return (erpN.orpe)b;
            }

            if (((erpN.orpe)a).Value == null)
            {
                return new WrpQ.crpm(((erpN.orpe)a).Name, Quaratia.StringFunctionsParser.Type.Error, fraD.xraI.qESJ(565884));
            }

            Brph.rrpk target = (Brph.rrpk)b;
            ((erpN.orpe)a).iIby(target.YIbN());
            return new jrpT.trpv(fraD.xraI.qESJ(289284), target.Type, "", (erpN.orpe)a, target, c);
        }

        /// <summary>
        /// c is cast both to MrMm, for its ToString name, and to orM0, so it must be an orM0
        /// instance.
        /// </summary>
        public static erpN.orpe IIBD(object a, object b, object c)
        {
            if (a is WrpQ.crpm)
            {
                return (erpN.orpe)a;
            }

            if (b is WrpQ.crpm)
            {
                return (erpN.orpe)b;
            }

            return new Krps.rrpP(((krMQ.MrMm)c).ToString(), "", (prMB.orM0)c, (erpN.orpe)a, (erpN.orpe)b);
        }

        /// <summary>
        /// Only the operand is checked for errors; b must be both an MrMm and a FrM5.
        /// </summary>
        public static erpN.orpe qIBp(object a, object b)
        {
            if (a is WrpQ.crpm)
            {
                return (erpN.orpe)a;
            }

            return new urpp.WrpM(((krMQ.MrMm)b).ToString(), "", (zrM7.FrM5)b, (erpN.orpe)a);
        }
    }
}
namespace krMQ
{
    /// <summary>
    /// Forces every subclass to supply ToString, which IIBD and qIBp use as the node name.
    /// </summary>
    public abstract class MrMm
    {
        protected MrMm()
        {
        }

        public abstract override string ToString();
    }
}
namespace prMB
{
    /// <summary>
    /// Holds one shared instance of each shown subclass; the subclasses shown have internal
    /// constructors, so code outside the assembly cannot create more.
    /// </summary>
    public abstract class orM0 : krMQ.MrMm
    {
        public static readonly yrMa.RrMZ mIBC = new yrMa.RrMZ();

        public static readonly wrMo.yrM8 qIB8 = new wrMo.yrM8();

        public static readonly drMU.trMJ rIBt = new drMU.trMJ();

        public static readonly RrM6.JrMH NIBz = new RrM6.JrMH();

        public static readonly CrMq.KrMu eIbr = new CrMq.KrMu();

        public static readonly FrM3.srMG fIbj = new FrM3.srMG();

        public static readonly erMf.RrMd eIb7 = new erMf.RrMd();

        public static readonly wrMi.drMX VIbG = new wrMi.drMX();

        public static readonly FrMR.PrMY eIbO = new FrMR.PrMY();

        public static readonly frMI.ArM9 bIb2 = new frMI.ArM9();

        public static readonly CrMt.prMD XIbg = new CrMt.prMD();

        public static readonly LrMc.erML hIbq = new LrMc.erML();

        public static readonly KrMF.jrM1 QIbY = new KrMF.jrM1();

        /// <summary>
        /// A subclass that overrides this to false makes the default mFXX always return Boolean.
        /// </summary>
        protected virtual bool Numeric { get; } = true;

        /// <summary>
        /// For numeric kinds the result is Float if either operand is Float, otherwise Int; Int
        /// with Float gives Float, Int with Int gives Int. Operand types are not consulted for
        /// non-numeric kinds.
        /// </summary>
        public virtual Quaratia.StringFunctionsParser.Type mFXX(erpN.orpe a, erpN.orpe b)
        {
            if (Numeric)
            {
                if (a.Type == Quaratia.StringFunctionsParser.Type.Float)
                {
                    return Quaratia.StringFunctionsParser.Type.Float;
                }
            }

            if (Numeric)
            {
                if (b.Type == Quaratia.StringFunctionsParser.Type.Float)
                {
                    return Quaratia.StringFunctionsParser.Type.Float;
                }
            }

            if (Numeric)
            {
                return Quaratia.StringFunctionsParser.Type.Int;
            }

            return Quaratia.StringFunctionsParser.Type.Boolean;
        }
    }
}
namespace yrMa
{
    public class RrMZ : prMB.orM0
    {
        internal RrMZ()
        {
        }

        /// <summary>
        /// Always Unknown, whatever the operand types.
        /// </summary>
        public override Quaratia.StringFunctionsParser.Type mFXX(erpN.orpe a, erpN.orpe b)
        {
            return Quaratia.StringFunctionsParser.Type.Unknown;
        }

        public override string ToString()
        {
            return fraD.xraI.qESJ(81492);
        }
    }
}
namespace wrMo
{
    /// <summary>
    /// Keeps the inherited mFXX, so it yields Int or Float.
    /// </summary>
    public class yrM8 : prMB.orM0
    {
        internal yrM8()
        {
        }

        public override string ToString()
        {
            return fraD.xraI.qESJ(19750);
        }
    }
}
namespace drMU
{
    public class trMJ : prMB.orM0
    {
        internal trMJ()
        {
        }

        public override string ToString()
        {
            return fraD.xraI.qESJ(81498);
        }
    }
}
namespace RrM6
{
    public class JrMH : prMB.orM0
    {
        internal JrMH()
        {
        }

        public override string ToString()
        {
            return fraD.xraI.qESJ(29808);
        }
    }
}
namespace CrMq
{
    public class KrMu : prMB.orM0
    {
        internal KrMu()
        {
        }

        public override string ToString()
        {
            return fraD.xraI.qESJ(19288);
        }
    }
}
