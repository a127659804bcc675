using System;

namespace uze
{
    /// <summary>
    /// The design document's entry for a master package: a package entry that also keeps the
    /// master's mode (normal, background or custom widget) (build C: czA.DzH).
    /// </summary>
    public class pzr : MzC.xzO
    {
        private Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode;

        public pzr(SzW.rz2 document, Guid id) : base(document, id)
        {
            Lraj.eraw.uYtZJ6();
        }

        public override string TypeName => fraD.xraI.qESJ(299924);

        public Quaratia.Platform.ObjectPersistanceContext.MasterMode HYte() => masterMode;

        public void KYt1(Quaratia.Platform.ObjectPersistanceContext.MasterMode value) => masterMode = value;
    }
}
