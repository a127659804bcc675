using System;
using System.Collections.Generic;

namespace QxsQ
{
    /// <summary>
    /// Build C's sub-package record: the entry a package keeps for a nested diagram (a panel
    /// state, a repeater's base), with its name, its sub-package id and the set (UmU.ConnectionSet)
    /// that holds it. Build A holds it as HO7S.oO7Z, build B as KryN.Jrye, the readable files as
    /// Quaratia.Components.Admin.SubPackage.
    /// </summary>
    public sealed class uxsA : pxsC.gxsT, MmN.Em3
    {
        private UmU.ConnectionSet owningSet;

        private Guid subPackageId;

        private string name;

        private rVz.qVm nameChanged;

        public uxsA(gzw.qzn owner) : base(owner)
        {
        }

        public uxsA(gzw.qzn owner, Guid objectId) : base(owner, objectId)
        {
        }

        /// <summary>The set that holds this record (build A: oO7Z.EO7k).</summary>
        public UmU.ConnectionSet QmTK() => owningSet;

        /// <summary>Points the record at the set that holds it (build A: oO7Z.xO77).</summary>
        public void xmTQ(UmU.ConnectionSet set) => owningSet = set;

        /// <summary>The id of the nested diagram the record stands for; wzO.mmhi finds it by this.</summary>
        public Guid SubPackageId
        {
            get => subPackageId;
            set => subPackageId = value;
        }

        /// <summary>
        /// The handler list is created on first registration only, so removing or raising before
        /// that does nothing.
        /// </summary>
        public void uCa3(EventHandler handler)
        {
            if (nameChanged == null)
            {
                nameChanged = new rVz.qVm();
            }
            nameChanged.Add(handler, true);
        }

        public void rCam(EventHandler handler)
        {
            if (nameChanged != null)
            {
                nameChanged.Remove(handler);
            }
        }

        public string Name
        {
            get => name;
            set
            {
                // Listeners are told on every assignment, even when the name does not change.
                name = value;
                if (nameChanged != null)
                {
                    nameChanged.Raise(this, EventArgs.Empty);
                }
            }
        }

        // The stored type name is a hidden string whose build C id is not known (A: ULf1(308252));
        // the class name stands in until it is found.
        public override string TypeName => nameof(uxsA);

        /// <summary>
        /// Records match on name and sub-package id. A null other throws.
        /// </summary>
        private bool IsSameAs(uxsA other)
        {
            return Name == other.Name && SubPackageId == other.SubPackageId;
        }

        /// <summary>
        /// Both sides are ordered by sub-package id, then compared pair by pair, so input order does
        /// not matter; lists of different length never match (build A: oO7Z.bO7a).
        /// </summary>
        public static bool ymT1(IEnumerable<uxsA> first, IEnumerable<uxsA> second)
        {
            List<uxsA> sortedFirst = Wgh.zgc.ITqD<uxsA>(Wgh.zgc.XTqv<uxsA, Guid>(first, new YgM.igb<uxsA, Guid>(item => item.SubPackageId)));
            List<uxsA> sortedSecond = Wgh.zgc.ITqD<uxsA>(Wgh.zgc.XTqv<uxsA, Guid>(second, new YgM.igb<uxsA, Guid>(item => item.SubPackageId)));
            if (sortedFirst.Count != sortedSecond.Count)
            {
                return false;
            }
            for (int i = 0; i < sortedFirst.Count; i++)
            {
                if (!sortedFirst[i].IsSameAs(sortedSecond[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
