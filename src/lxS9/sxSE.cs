namespace lxS9
{
    public struct sxSE
    {
        /// <summary>
        /// Masking with uint.MaxValue leaves the value unchanged; all 32 bits are kept.
        /// </summary>
        public sxSE(uint HandleDDEAcknowledgment) => PJsr = HandleDDEAcknowledgment & uint.MaxValue;

        /// <summary>
        /// 第24位是否为1
        /// </summary>
        public bool LJse() => (byte)((PJsr >> 24) & 1U) == 1;
        /// <summary>
        /// 第29位是否为1
        /// </summary>
        public bool NJsN() => (byte)((PJsr >> 29) & 1U) == 1;
        /// <summary>
        /// 第30位是否为1
        /// </summary>
        public bool YJsn() => (byte)((PJsr >> 30) & 1U) == 1;
        /// <summary>
        /// 第31位是否为1
        /// </summary>
        public bool GJsY() => (byte)((PJsr >> 31) & 1U) == 1;

        /// <summary>
        /// 低16位的值
        /// </summary>
        public uint hJsV() => PJsr % 65536U;

        /// <summary>
        /// 第16至23位的值
        /// </summary>
        public uint HJsf() => PJsr >> 16 & 255;

        /// <summary>
        /// 原始的32位值
        /// </summary>
        public uint PJsr;
    }
}
