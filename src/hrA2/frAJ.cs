/*
 * Event arguments carrying one ugrv.zgrf value, returned by prAp, plus a static shared instance.
 */
using System;

namespace hrA2
{
    public class frAJ : EventArgs
    {
        public ugrv.zgrf prAp()
        { return this.data; }

        private readonly ugrv.zgrf data;
        public frAJ(ugrv.zgrf data
        )
        { this.data = data; }
        private static frAJ current { get; set; }

        /// <summary>
        /// True when no shared instance is held; tFTK returns that instance.
        /// </summary>
        internal static bool eFTu()
        { return (object)current == null; }

        internal static frAJ tFTK()
        { return current; }
    }

}
