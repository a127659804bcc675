namespace YMFo
{
    /// <summary>
    /// Build A's layout of the values sampled by WMsD.pMs7; written from that caller alone (no file
    /// of the tree declares it), so only the members it reads are here.
    /// </summary>
    public class bMF9
    {
        /// <summary>Copied into pMs7.EM9H.</summary>
        public int OMFY;

        /// <summary>Copied into pMs7.dM99.</summary>
        public int sMFj;

        /// <summary>
        /// When false, a sample set made with this layout always takes the wide rows (its flag is
        /// forced to true).
        /// </summary>
        public bool fMFw;

        /// <summary>Values in a row when the sample set is made with its flag set.</summary>
        public int iMFd;

        /// <summary>Values in a row when the sample set is made with its flag clear.</summary>
        public int eMFm;
    }
}
