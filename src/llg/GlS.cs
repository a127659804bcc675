/*
 * Builds string lookup tables once, in static constructors, and exposes them through small
 * accessors. The outer class fills a two-way dictionary: keys come from fraD.xraI.qESJ, and each
 * value also passes through DfF.nf1.i2JE. RYNU answers forward lookups and TYNQ answers reverse
 * lookups. AYNh holds four strings, each with the oYN9 substring removed by rYNm. The nested yrhl
 * keeps a separate nine-entry table read through eIre, BrhW returns one fixed string, and trhz
 * only calls Lraj.eraw.uYtZJ6 when constructed.
 */
namespace llg;

public static class GlS
{
    /// <summary>
    /// Shared by RYNU and TYNQ, and assigned once, after the static constructor has added every
    /// entry.
    /// </summary>
    private readonly static TwoWayCollections.TwoWayDictionary<string, string> entries;

    public readonly static BGc.IGt<string> AYNh;

    public static string oYN9() => fraD.xraI.qESJ(364264);

    /// <summary>
    /// A non-string argument throws InvalidCastException, and null throws NullReferenceException at
    /// Replace. Otherwise it returns the text with every occurrence of oYN9() removed.
    /// </summary>
    public static string rYNm(object text) => ((string)text).Replace(oYN9(), "");

    /// <summary>
    /// The key is cast to string, so a non-string key throws, while a key that is not in the table
    /// yields null instead of an exception.
    /// </summary>
    public static string RYNU(this object key)
    {
        if (entries.TryGetValue((string)key, out var value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Reverse lookup from a stored value back to its key. Unlike RYNU, it has no TryGetValue
    /// guard.
    /// </summary>
    public static string TYNQ(this object value) => entries.GetKeyFromValue((string)value);

    /// <summary>
    /// Runs once before GlS is first used, and calls Lraj.eraw.uYtZJ6 before any entry is built.
    /// </summary>
    static GlS()
    {
        Lraj.eraw.uYtZJ6();
        TwoWayCollections.TwoWayDictionary<string, string> dictionary = new TwoWayCollections.TwoWayDictionary<string, string>();
        // Only the values pass through i2JE, so TYNQ must be given a value in its i2JE form, not
        // the raw qESJ string.
        dictionary.Add(fraD.xraI.qESJ(17722), DfF.nf1.i2JE(fraD.xraI.qESJ(85278)));
        dictionary.Add(fraD.xraI.qESJ(208290), DfF.nf1.i2JE(fraD.xraI.qESJ(239574)));
        dictionary.Add(fraD.xraI.qESJ(301558), DfF.nf1.i2JE(fraD.xraI.qESJ(156262)));
        dictionary.Add(fraD.xraI.qESJ(301606), DfF.nf1.i2JE(fraD.xraI.qESJ(156284)));
        dictionary.Add(fraD.xraI.qESJ(301654), DfF.nf1.i2JE(fraD.xraI.qESJ(156306)));
        dictionary.Add(fraD.xraI.qESJ(301702), DfF.nf1.i2JE(fraD.xraI.qESJ(156328)));
        dictionary.Add(fraD.xraI.qESJ(301750), DfF.nf1.i2JE(fraD.xraI.qESJ(157070)));
        dictionary.Add(fraD.xraI.qESJ(301798), DfF.nf1.i2JE(fraD.xraI.qESJ(368070)));
        dictionary.Add(fraD.xraI.qESJ(16738), DfF.nf1.i2JE(fraD.xraI.qESJ(85234)));
        dictionary.Add(fraD.xraI.qESJ(16612), DfF.nf1.i2JE(fraD.xraI.qESJ(85092)));
        dictionary.Add(fraD.xraI.qESJ(17778), DfF.nf1.i2JE(fraD.xraI.qESJ(31306)));
        dictionary.Add(fraD.xraI.qESJ(300074), DfF.nf1.i2JE(fraD.xraI.qESJ(404426)));
        dictionary.Add(fraD.xraI.qESJ(16486), DfF.nf1.i2JE(fraD.xraI.qESJ(84774)));
        dictionary.Add(fraD.xraI.qESJ(17900), DfF.nf1.i2JE(fraD.xraI.qESJ(84804)));
        dictionary.Add(fraD.xraI.qESJ(301398), DfF.nf1.i2JE(fraD.xraI.qESJ(404464)));
        dictionary.Add(fraD.xraI.qESJ(301478), DfF.nf1.i2JE(fraD.xraI.qESJ(404508)));
        dictionary.Add(fraD.xraI.qESJ(294394), DfF.nf1.i2JE(fraD.xraI.qESJ(404552)));
        dictionary.Add(fraD.xraI.qESJ(294326), DfF.nf1.i2JE(fraD.xraI.qESJ(404574)));
        dictionary.Add(fraD.xraI.qESJ(17840), DfF.nf1.i2JE(fraD.xraI.qESJ(84760)));
        dictionary.Add(fraD.xraI.qESJ(16288), DfF.nf1.i2JE(fraD.xraI.qESJ(84850)));
        dictionary.Add(fraD.xraI.qESJ(16360), DfF.nf1.i2JE(fraD.xraI.qESJ(90510)));
        dictionary.Add(fraD.xraI.qESJ(18186), DfF.nf1.i2JE(fraD.xraI.qESJ(84700)));
        dictionary.Add(fraD.xraI.qESJ(16554), DfF.nf1.i2JE(fraD.xraI.qESJ(85134)));
        dictionary.Add(fraD.xraI.qESJ(17962), DfF.nf1.i2JE(fraD.xraI.qESJ(404604)));
        dictionary.Add(fraD.xraI.qESJ(83638), DfF.nf1.i2JE(fraD.xraI.qESJ(85382)));
        dictionary.Add(fraD.xraI.qESJ(16672), DfF.nf1.i2JE(fraD.xraI.qESJ(85178)));
        dictionary.Add(fraD.xraI.qESJ(299126), DfF.nf1.i2JE(fraD.xraI.qESJ(238408)));
        dictionary.Add(fraD.xraI.qESJ(18026), DfF.nf1.i2JE(fraD.xraI.qESJ(36326)));
        dictionary.Add(fraD.xraI.qESJ(16426), DfF.nf1.i2JE(fraD.xraI.qESJ(36280)));
        dictionary.Add(fraD.xraI.qESJ(299056), DfF.nf1.i2JE(fraD.xraI.qESJ(404616)));
        dictionary.Add(fraD.xraI.qESJ(16224), DfF.nf1.i2JE(fraD.xraI.qESJ(179740)));
        dictionary.Add(fraD.xraI.qESJ(209008), DfF.nf1.i2JE(fraD.xraI.qESJ(156380)));
        dictionary.Add(fraD.xraI.qESJ(83576), DfF.nf1.i2JE(fraD.xraI.qESJ(85332)));
        dictionary.Add(fraD.xraI.qESJ(16166), DfF.nf1.i2JE(fraD.xraI.qESJ(84996)));
        dictionary.Add(fraD.xraI.qESJ(16798), DfF.nf1.i2JE(fraD.xraI.qESJ(85046)));
        dictionary.Add(fraD.xraI.qESJ(18114), DfF.nf1.i2JE(fraD.xraI.qESJ(85428)));
        dictionary.Add(fraD.xraI.qESJ(209062), DfF.nf1.i2JE(fraD.xraI.qESJ(245608)));
        dictionary.Add(fraD.xraI.qESJ(17656), DfF.nf1.i2JE(fraD.xraI.qESJ(84730)));
        dictionary.Add(fraD.xraI.qESJ(299686), DfF.nf1.i2JE(fraD.xraI.qESJ(130848)));
        dictionary.Add(fraD.xraI.qESJ(299618), DfF.nf1.i2JE(fraD.xraI.qESJ(241640)));
        dictionary.Add(fraD.xraI.qESJ(299758), DfF.nf1.i2JE(fraD.xraI.qESJ(404640)));
        dictionary.Add(fraD.xraI.qESJ(29440), DfF.nf1.i2JE(fraD.xraI.qESJ(404664)));
        dictionary.Add(fraD.xraI.qESJ(29354), DfF.nf1.i2JE(fraD.xraI.qESJ(4142)));
        dictionary.Add(fraD.xraI.qESJ(29256), DfF.nf1.i2JE(fraD.xraI.qESJ(404714)));
        dictionary.Add(fraD.xraI.qESJ(29542), DfF.nf1.i2JE(fraD.xraI.qESJ(404740)));
        dictionary.Add(fraD.xraI.qESJ(29644), DfF.nf1.i2JE(fraD.xraI.qESJ(158264)));
        dictionary.Add(fraD.xraI.qESJ(13500), DfF.nf1.i2JE(fraD.xraI.qESJ(36348)));
        entries = dictionary;
        // Built after entries. Each item goes through rYNm, so the oYN9 substring is stripped
        // before it is stored.
        BGc.IGt<string> iGt = new BGc.IGt<string>();
        iGt.Add(rYNm(fraD.xraI.qESJ(296756)));
        iGt.Add(rYNm(fraD.xraI.qESJ(296808)));
        iGt.Add(rYNm(fraD.xraI.qESJ(301154)));
        iGt.Add(rYNm(fraD.xraI.qESJ(296844)));
        AYNh = iGt;
    }

    public static class BrhW
    {
        public static string kIrE() => fraD.xraI.qESJ(558080);
    }

    /// <summary>
    /// Holds its own table, separate from the outer entries and filled the same way in its static
    /// constructor.
    /// </summary>
    public abstract class yrhl
    {
        private readonly static TwoWayCollections.TwoWayDictionary<string, string> entries;

        /// <summary>
        /// A plain indexer lookup with no null fallback, unlike RYNU. A non-string key throws
        /// InvalidCastException.
        /// </summary>
        public static string eIre(object key) => entries[(string)key];

        static yrhl()
        {
            Lraj.eraw.uYtZJ6();
            TwoWayCollections.TwoWayDictionary<string, string> dictionary = new TwoWayCollections.TwoWayDictionary<string, string>();
            dictionary.Add(fraD.xraI.qESJ(58088), DfF.nf1.i2JE(fraD.xraI.qESJ(90298)));
            dictionary.Add(fraD.xraI.qESJ(4638), DfF.nf1.i2JE(fraD.xraI.qESJ(558124)));
            dictionary.Add(fraD.xraI.qESJ(58988), DfF.nf1.i2JE(fraD.xraI.qESJ(91002)));
            dictionary.Add(fraD.xraI.qESJ(58920), DfF.nf1.i2JE(fraD.xraI.qESJ(90990)));
            dictionary.Add(fraD.xraI.qESJ(57952), DfF.nf1.i2JE(fraD.xraI.qESJ(558156)));
            dictionary.Add(fraD.xraI.qESJ(58744), DfF.nf1.i2JE(fraD.xraI.qESJ(558192)));
            dictionary.Add(fraD.xraI.qESJ(58828), DfF.nf1.i2JE(fraD.xraI.qESJ(558224)));
            dictionary.Add(fraD.xraI.qESJ(61152), DfF.nf1.i2JE(fraD.xraI.qESJ(558264)));
            dictionary.Add(fraD.xraI.qESJ(60966), DfF.nf1.i2JE(fraD.xraI.qESJ(558288)));
            entries = dictionary;
        }
    }

    public class trhz
    {
        /// <summary>
        /// Does nothing but the Lraj.eraw.uYtZJ6 call that the static constructors also make first.
        /// </summary>
        public trhz()
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
