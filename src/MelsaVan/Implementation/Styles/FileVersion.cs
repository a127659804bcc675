namespace MelsaVan.Implementation.Styles
{
    /// <summary>
    /// The file versions StyleStore.OnLoadComplete upgrades against, joined to build C's version
    /// list iNq.lN7 (no numbers of its own). Build A holds the same upgrade as vAUD.LAU7.yLCi, one
    /// step for each revision, comparing against xIFu.xIFS members; those were matched to lN7 by
    /// the order of A's obfuscated names, which follows the order of the version list.
    /// </summary>
    public static class FileVersion
    {
        /// <summary>A: xIFS.mIsx (4.5).</summary>
        public static fXY.SXF StyleRevision1 => iNq.lN7.bTbP;

        /// <summary>A: xIFS.FIsc (5.2).</summary>
        public static fXY.SXF StyleRevision2 => iNq.lN7.UTbK;

        /// <summary>A: xIFS.RIsI (6.0).</summary>
        public static fXY.SXF StyleRevision3 => iNq.lN7.wTbG;

        /// <summary>A: xIFS.TIsO (6.5).</summary>
        public static fXY.SXF StyleRevision4 => iNq.lN7.STbZ;

        /// <summary>A: xIFS.JIss (7.0.3).</summary>
        public static fXY.SXF StyleRevision5 => iNq.lN7.rTb8;

        /// <summary>A: xIFS.aIsq (7.0).</summary>
        public static fXY.SXF StyleRevision6 => iNq.lN7.xTbD;

        /// <summary>A: xIFS.HIs3, the placeholder before 9.0.</summary>
        public static fXY.SXF StyleRevision7 => iNq.lN7.aTbe;

        /// <summary>A: xIFS.LIsH (8.0).</summary>
        public static fXY.SXF StyleRevision8 => iNq.lN7.eTb9;

        /// <summary>A: xIFS.gIsG (9.0).</summary>
        public static fXY.SXF StyleRevision9 => iNq.lN7.LTbc;

        /// <summary>A: xIFS.pIsw, the placeholder before 10.0.</summary>
        public static fXY.SXF StyleRevision10 => iNq.lN7.UTbS;
    }
}
