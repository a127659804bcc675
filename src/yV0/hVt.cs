using System;

namespace yV0
{
    /// <summary>
    /// Build C's fixed texts and web addresses, the twin of build A's <c>GIVS.SharedStrings</c> (the
    /// readable files know the addresses as AppConstants/ProductInfo: HomeUrl, ReleaseNotesUrl,
    /// DocumentationUrl, ForumUrl, DontShowAgainText, Version). Build A fills each entry once from a
    /// hidden string passed through the translation lookup. Build C's ids of those hidden strings are not
    /// known, so each entry here is read once from the translation table under its own member name
    /// (a translation table can supply it) and stays that name where the table has none.
    /// </summary>
    public static class hVt
    {
        // Web addresses opened through the shell (dClV) or shown as links.
        public static readonly string BT1Y;
        public static readonly string JT1n;
        public static readonly string eT1U;
        public static readonly string IT1e;
        public static readonly string jTKy;
        public static readonly string pTKT;
        public static readonly string XTKM;
        public static readonly string RT1N;
        public static readonly string iT1p;
        public static readonly string ETKG;
        public static readonly string RT1X;
        public static readonly string bT1A;
        public static readonly string xT1j;

        // Texts shown in the interface.
        /// <summary>The text of a selected row's first cell (toggles with <see cref="qT1V"/>).</summary>
        public static readonly string ST1F;
        /// <summary>The text of an unselected row's first cell.</summary>
        public static readonly string qT1V;
        /// <summary>The word for a newer version in the version comparison messages.</summary>
        public static readonly string aT1r;
        /// <summary>The word for an older version in the version comparison messages.</summary>
        public static readonly string aT16;
        public static readonly string PTKg;
        public static readonly string xT1H;
        public static readonly string oT12;
        public static readonly string VTKv;
        /// <summary>The feedback dialog's include-notes box, its title, and its title when it reports an error.</summary>
        public static readonly string IncludeNotesLabel;
        public static readonly string FeedbackTitle;
        public static readonly string ErrorReportTitle;

        /// <summary>The program's version as shown to the user.</summary>
        public static readonly string hT1f;

        static hVt()
        {
            BT1Y = Lookup(nameof(BT1Y));
            JT1n = Lookup(nameof(JT1n));
            eT1U = Lookup(nameof(eT1U));
            IT1e = Lookup(nameof(IT1e));
            jTKy = Lookup(nameof(jTKy));
            pTKT = Lookup(nameof(pTKT));
            XTKM = Lookup(nameof(XTKM));
            RT1N = Lookup(nameof(RT1N));
            iT1p = Lookup(nameof(iT1p));
            ETKG = Lookup(nameof(ETKG));
            RT1X = Lookup(nameof(RT1X));
            bT1A = Lookup(nameof(bT1A));
            xT1j = Lookup(nameof(xT1j));
            ST1F = Lookup(nameof(ST1F));
            qT1V = Lookup(nameof(qT1V));
            aT1r = Lookup(nameof(aT1r));
            aT16 = Lookup(nameof(aT16));
            PTKg = Lookup(nameof(PTKg));
            xT1H = Lookup(nameof(xT1H));
            oT12 = Lookup(nameof(oT12));
            VTKv = Lookup(nameof(VTKv));
            IncludeNotesLabel = Lookup(nameof(IncludeNotesLabel));
            FeedbackTitle = Lookup(nameof(FeedbackTitle));
            ErrorReportTitle = Lookup(nameof(ErrorReportTitle));
            Version version = typeof(hVt).Assembly.GetName().Version;
            hT1f = version == null ? "" : version.ToString(version.Build >= 0 ? 3 : 2);
        }

        private static string Lookup(string key)
        {
            return hVv.VV2.DT1g(key);
        }

        /// <summary>
        /// True while the translation table leaves its probe entry as it is, i.e. no translation
        /// overrides it (build A: the probe key compared with its own lookup).
        /// </summary>
        public static bool sT1o()
        {
            return hVv.VV2.DT1g(nameof(sT1o)) == nameof(sT1o);
        }

        /// <summary>
        /// Joins the items with a separator and puts the same text on both ends (build A:
        /// JoinEnclosed); the end and separator texts are hidden in build C, so they are read from
        /// the translation table under this member's name like the entries above.
        /// </summary>
        public static string IT1l(params string[] items)
        {
            string end = Lookup(nameof(IT1l));
            return end + string.Join(Lookup(nameof(IT1l) + ".Separator"), items) + end;
        }

        /// <summary>
        /// Formats the value into the translated "about" text (build A: FormatDefault), e.g. the
        /// About menu item for the product name.
        /// </summary>
        public static string lT1b(object value)
        {
            // The table's format for this entry takes the value as {0}; without an entry the key and
            // the value are both shown.
            return hVv.VV2.IT1i(nameof(lT1b) + " {0}", new object[] { value });
        }
    }
}
