using System.Collections.Generic;

namespace Jzy
{
    /// <summary>
    /// Reads lists of stored objects written in the older form: a list of references, one for
    /// each object (DalvoBex.LxHj reads link styles of sources older than xTbD through it).
    /// </summary>
    public static class mzb
    {
        /// <summary>The objects the references of the stored list a point to, in list order.</summary>
        public static List<T> smwX<T>(object a) where T : pxsC.gxsT
        {
            var list = new List<T>();
            foreach (QxsL.kxsj reference in (yz5.Azg)a)
            {
                list.Add(reference.rmso<T>());
            }
            return list;
        }
    }
}
