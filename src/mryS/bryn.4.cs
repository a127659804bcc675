namespace mryS
{
    /// <summary>
    /// Build B's document page style sheet and global variables, as build A's uODH.DOD9 and build
    /// C's wxsG.ixs8 hold them; B's callers (gD8.eDa, hxG.Vxq, ihC.rhO, sQP.HQ4, CRD.DesignDocument)
    /// read them on the document. Their types, Nryr.kryy and glq.ylu, are not written yet, so this
    /// half stays out of the build until they are; A and C make both parts in the new-document
    /// constructor (new ...(this)), which CreateParts in bryn.2.cs should then do as well.
    /// </summary>
    public abstract partial class bryn
    {
        /// <summary>The page styles (build A's UO7f.QO7Q, build C's exsH.dxsd).</summary>
        public Nryr.kryy PageStyleSheet { get; set; }

        /// <summary>The project's global variables (build A's QOW3.iOWY, build C's dml.smr).</summary>
        public glq.ylu GlobalVariableSet { get; set; }
    }
}
