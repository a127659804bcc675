using System;

namespace LMTN
{
    /// <summary>
    /// Build A's error for a request the sampled-data code does not support, e.g. a sample type
    /// other than the default (int) one or BYTE (see WMsD.pMs7). Written from that caller: no file
    /// of the tree declares it.
    /// </summary>
    [Serializable]
    public class tMTg : Exception
    {
        public tMTg(string message) : base(message)
        {
            dLvA.DLvO.MTTr();
        }
    }
}
