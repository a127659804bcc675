namespace Quaratia.DocumentModel
{
    /// <summary>
    /// The saved versions DocumentObjectBase.OnLoadComplete upgrades against, joined to build C's
    /// version list iNq.lN7 (no numbers of its own). Build A holds the same load steps in
    /// oyUQ.gyUo.yLCi, comparing against xIFu.xIFS members; those were matched to lN7 by the order
    /// of A's obfuscated names, which follows the order of the version list. Only the names whose
    /// step A holds are here.
    /// </summary>
    public static class ProjectVersions
    {
        /// <summary>A: xIFS.EIsL (7.0.1).</summary>
        public static fXY.SXF NullAdaptiveStyleCleanup => iNq.lN7.UTb7;

        /// <summary>A: xIFS.gIsG (9.0).</summary>
        public static fXY.SXF ImageAlignmentMigration => iNq.lN7.LTbc;

        /// <summary>A: xIFS.rIst (10.0).</summary>
        public static fXY.SXF RepeaterActionConversion => iNq.lN7.CTbn;

        /// <summary>A: xIFS.aIsq (7.0).</summary>
        public static fXY.SXF InteractionMapCleanup => iNq.lN7.xTbD;

        /// <summary>A: xIFS.rIFl(), the version this program writes.</summary>
        public static fXY.SXF CacheReset()
        {
            return iNq.lN7.TTb0();
        }
    }
}
