/*
 * Holds a read-only page record (id, name, size) and converts pages to and from keyed maps under
 * the keys PageId, Name and Size. Save builds the three-entry map from a Pma and To builds the
 * same map from an lmQ. Load reads such a map back into an lmQ, and SaveAll and LoadAll apply Save
 * and Load across a sequence wrapped in yz5.Azg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UxuM = global::Quaratia.SizeD;
using Jm8;

namespace am7
{
    /// <summary>
    /// 页面信息。
    /// </summary>
    public partial class lmQ
    {
        public readonly Guid Id;
        public readonly string Name;
        public readonly UxuM Size;

        public lmQ(Guid id, string name, UxuM size)
        {
            Id = id;
            Name = name;
            Size = size;
        }

        /// <summary>
        /// Reads back one entry written by Save or To.
        /// </summary>
        public static lmQ Load(QxsL.kxsj viewInfo)
        {
            var map = (CmB.kmo)viewInfo;
            // Size goes through DalvoBex.LxHj.BmGT on write and DmQS on read, so the two must stay
            // paired, and these keys must match the ones Save and To write.
            return new lmQ((Guid)map.Vszu("PageId"), (string)map.Vszu("Name"), DalvoBex.LxHj.DmQS<UxuM>(map.Vszu("Size"), null));
        }

        public static yz5.Azg SaveAll(IEnumerable<Pma> pages)
        {
            return new yz5.Azg((IEnumerable<QxsL.kxsj>)pages.Select(Save));
        }

        public static CmB.kmo Save(object view)
        {
            var result = new CmB.kmo();
            result.Add("PageId", (QxsL.kxsj)((Pma)view).Id);
            result.Add("Name", (QxsL.kxsj)((Pma)view).Name);
            result.Add("Size", (QxsL.kxsj)DalvoBex.LxHj.BmGT(((Pma)view).Size));
            return result;
        }

        public static CmB.kmo To(object viewInfo)
        {
            var result = new CmB.kmo();
            result.Add("PageId", (QxsL.kxsj)((lmQ)viewInfo).Id);
            result.Add("Name", (QxsL.kxsj)((lmQ)viewInfo).Name);
            result.Add("Size", (QxsL.kxsj)DalvoBex.LxHj.BmGT(((lmQ)viewInfo).Size));
            return result;
        }

        public static IEnumerable<lmQ> LoadAll(object viewInfoList)
        {
            // Select is deferred, so each enumeration of the result runs Load again on every
            // entry.
            return ((IEnumerable<QxsL.kxsj>)(yz5.Azg)viewInfoList).Select(Load);
        }
    }
}
