/*
 * Keeps a list of ruler guides and saves them as one flat scalar list under a single key, four
 * values per guide; loading reads the list back in groups of four and rebuilds the guides.
 */
using System;
using System.Collections.Generic;
using yz5;
using VxDz;
using Scalars;
using gzw;
using pxsC;
using rYS;
using wxDc;
using Quaratia.Platform;

namespace PFS
{
    public class QFM : pxsC.gxsT
    {
        private readonly List<rYS.RulerGuideInfo> _items;

        public override string TypeName => wxDc.FxDB.bJku(296016);

        public QFM(qzn context) : base(context)
        {
            VxDz.txDm.oWct5B();
            _items = new List<rYS.RulerGuideInfo>();
        }

        public QFM(qzn context, Guid id) : base(context, id)
        {
            VxDz.txDm.oWct5B();
            _items = new List<rYS.RulerGuideInfo>();
        }

        public List<rYS.RulerGuideInfo> Items => _items;

        public override void CommitObjectData()
        {
            Azg data = new Azg();
            Lmsk().CszB(FxDB.bJku(296060), data);
            // Each guide writes its orientation as an int, its value, then the locked and global
            // flags as text, in the fixed order LoadObjectData expects.
            foreach (rYS.RulerGuideInfo item in Items)
            {
                data.kmt0(global::Scalars.ScalarValue.Create((int)item.Orientation));
                data.kmt0(global::Scalars.ScalarValue.Create(item.Value));
                data.kmt0(global::Scalars.ScalarValue.prv(item.Locked.ToString()));
                data.kmt0(global::Scalars.ScalarValue.prv(item.IsGlobal().ToString()));
            }
        }

        public override void LoadObjectData()
        {
            Azg data = (Azg)Lmsk().Vszu(FxDB.bJku(296060));
            // Steps by four, so eight stored values yield two guides, read from index 0 and index
            // 4.
            for (int index = 0; index < data.Count; index += 4)
            {
                Quaratia.Platform.Orientation orientation = (Quaratia.Platform.Orientation)(int)data[index];
                int value = (int)data[index + 1];
                bool locked = bool.Parse((string)data[index + 2]);
                bool flag = bool.Parse((string)data[index + 3]);
                // Rebuilt guides get an empty Guid and null for two arguments, and are appended to
                // whatever Items already holds.
                Items.Add(new rYS.RulerGuideInfo(Guid.Empty, null, null, orientation, value, locked, flag));
            }
        }

        public void AddItems(List<rYS.RulerGuideInfo> items)
        {
            // Appends after existing guides without checking for duplicates.
            Items.AddRange(items);
        }
    }
}
