using System;

namespace HLA
{
    /// <summary>
    /// Build B's base of a stored definition kept in a document's package (IconInstanceDefinition);
    /// like JLV.oLK, a new one gets a fresh id inside the given document's package.
    /// </summary>
    public abstract class PLg : SzW.rz2
    {
        protected PLg(mryS.bryn context) : base(Guid.NewGuid(), context.PackageId)
        {
        }

        protected PLg(Guid id, Guid packageId) : base(id, packageId)
        {
        }
    }
}
