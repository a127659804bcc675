using System;

namespace Bxsq
{
    /// <summary>
    /// Event data naming the package info that a document has just removed (see wxsG.ixs8.im0x).
    /// </summary>
    public class vxs7 : EventArgs
    {
        public vxs7(vzf.wzO info)
        {
            Info = info;
        }

        public vzf.wzO Info { get; }
    }
}
