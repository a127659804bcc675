namespace Sf7
{
    /// <summary>
    /// Build B's named text resources. Their texts are not in the tree: each is the translation
    /// lookup of a key made from its own name, so an untranslated resource shows its key.
    /// </summary>
    public static class Kf5
    {
        /// <summary>The translated "about" menu text with the product name in its placeholder.</summary>
        public static string m2J4(object productName)
        {
            return DfF.nf1.K2JI(nameof(m2J4), productName);
        }

        /// <summary>The beta download page address with the page path in its placeholder.</summary>
        public static string Q2Jy(object path)
        {
            return DfF.nf1.K2JI(nameof(Q2Jy), path);
        }

        /// <summary>The release download page address with the page path in its placeholder.</summary>
        public static string C2JJ(object path)
        {
            return DfF.nf1.K2JI(nameof(C2JJ), path);
        }

        public static string F2JV => DfF.nf1.i2JE(nameof(F2JV));
        public static string F2JW => DfF.nf1.i2JE(nameof(F2JW));
        public static string G2J9 => DfF.nf1.i2JE(nameof(G2J9));
        public static string H2Jp => DfF.nf1.i2JE(nameof(H2Jp));
        public static string P2Jt => DfF.nf1.i2JE(nameof(P2Jt));
        public static string Q2J0 => DfF.nf1.i2JE(nameof(Q2J0));
        public static string S2JD => DfF.nf1.i2JE(nameof(S2JD));
        public static string S2Jf => DfF.nf1.i2JE(nameof(S2Jf));
        public static string X2JM => DfF.nf1.i2JE(nameof(X2JM));
        public static string Y2JP => DfF.nf1.i2JE(nameof(Y2JP));
        public static string b2JC => DfF.nf1.i2JE(nameof(b2JC));
        public static string g2Jx => DfF.nf1.i2JE(nameof(g2Jx));
        public static string h2JZ => DfF.nf1.i2JE(nameof(h2JZ));
        public static string i24J => DfF.nf1.i2JE(nameof(i24J));
        public static string n2JL => DfF.nf1.i2JE(nameof(n2JL));
        public static string s2Jo => DfF.nf1.i2JE(nameof(s2Jo));
        public static string v2Jw => DfF.nf1.i2JE(nameof(v2Jw));
        public static string w2Jm => DfF.nf1.i2JE(nameof(w2Jm));
        public static string x2JH => DfF.nf1.i2JE(nameof(x2JH));
        public static string x2JU => DfF.nf1.i2JE(nameof(x2JU));
        public static string z243 => DfF.nf1.i2JE(nameof(z243));
    }
}
