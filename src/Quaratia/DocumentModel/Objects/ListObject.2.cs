using System.Collections.Generic;
using Quaratia.Platform.ObjectExchange;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The members of ListObject that wait on the lost persist pass (PersistWriter, ObjectIdClone,
    /// and the PersistProperties/OnPostPersistEnd/GetTreePath hooks of the object base).
    /// </summary>
    public abstract partial class ListObject
    {
        public override void PersistProperties(PersistWriter aPersistWriter)
        {
            base.PersistProperties(aPersistWriter);
            // Options are written after the base properties, in list order, so readers that expect
            // this layout depend on the order being kept.
            foreach (var option in this.Options)
            {
                option.PersistProperties(aPersistWriter);
            }
        }

        public override void OnPostPersistEnd()
        {
            base.OnPostPersistEnd();
            foreach (var option in this.Options)
            {
                // Each option is given a cloned object id once persisting has ended; the base step
                // runs first.
                option.FinalizePersistResolve(ObjectIdClone.Instance.CloneObjectId(option));
            }
        }

        /// <summary>
        /// The path is the option names in list order; a name shared by two options appears twice.
        /// </summary>
        public override IEnumerable<string> GetTreePath()
        {
            foreach (var selectObject in this.Options)
            {
                yield return selectObject.lmmb();
            }
        }
    }
}
