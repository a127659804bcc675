/*
 * The static constructor first calls VxDz.txDm.oWct5B(), then fills the shared read-only list VWuG
 * with four strings fetched from wxDc.FxDB.bJku by number.
 */
using System.Collections.Generic;

namespace Nxue
{
    public abstract class HxuK
    {
        public static readonly List<string> VWuG;

        static HxuK()
        {
            VxDz.txDm.oWct5B();
            List<string> list = new List<string>();
            list.Add(wxDc.FxDB.bJku(526982));
            list.Add(wxDc.FxDB.bJku(527414));
            list.Add(wxDc.FxDB.bJku(527886));
            list.Add(wxDc.FxDB.bJku(528374));
            VWuG = list;
        }
    }
}
