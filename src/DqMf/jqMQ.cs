/*
 * Implements three interfaces with a hook that always returns false and leaves the item list
 * untouched. Construction only calls dLvA.DLvO.MTTr.
 */
using System.Collections.Generic;

namespace DqMf
{
    public class jqMQ : xLVQ.tLVo, wqMo.tqMh, BLVh.pLVm
    {
        public virtual bool OFVQ(xAkU.PAk1 element, List<global::Geometry.Rect> items)
        {
            return false;
        }

        public jqMQ()
        {
            dLvA.DLvO.MTTr();
        }
    }

}
