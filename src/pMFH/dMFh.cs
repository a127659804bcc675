using YMFo;

namespace pMFH
{
    /// <summary>
    /// Build A's single row of sampled values: its layout, sample type, flag and either an int row
    /// (default sample type) or a byte row (BYTE), stamped with the position it was sampled at.
    /// Written from its one caller, WMsD.pMs7.TMsP (no file of the tree declares it); the row arrays
    /// are shared with the caller, not copied.
    /// </summary>
    public class dMFh
    {
        /// <summary>
        /// The default value (0) stands for int samples; BYTE for byte samples.
        /// </summary>
        public enum ESampleType
        {
            BYTE = 1
        }

        private readonly bMF9 format;

        private readonly ESampleType sampleType;

        private readonly bool flag;

        private readonly int[] intSamples;

        private readonly byte[] byteSamples;

        private int position;

        public dMFh(bMF9 format, ESampleType sampleType, bool flag, int[] intSamples, byte[] byteSamples)
        {
            dLvA.DLvO.MTTr();
            this.format = format;
            this.sampleType = sampleType;
            this.flag = flag;
            this.intSamples = intSamples;
            this.byteSamples = byteSamples;
        }

        /// <summary>Sets the position this row was sampled at.</summary>
        public void SMFJ(int value)
        {
            position = value;
        }
    }
}
