using System;
using System.Collections.Generic;

namespace Nrec
{
    /// <summary>
    /// Build B's view of a diagram object. SubObjects lets callers walk the object tree
    /// recursively; Placed says whether the object's size belongs to a position on the page.
    /// </summary>
    public interface ereL
    {
        Guid UniqueIdentifier { get; }

        string TypeName { get; }

        string FriendlyTypeName { get; }

        string Name { get; }

        string DisplayName { get; }

        IEnumerable<ereL> SubObjects { get; }

        xrnm.wrnp Size { get; }

        bool Placed { get; }
    }
}
