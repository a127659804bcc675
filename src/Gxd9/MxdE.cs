using System;
using System.Collections.Generic;

namespace Gxd9
{
    /// <summary>
    /// An object of a diagram as its readers see it (the readable Quaratia.Abstractions.IDiagramObject).
    /// </summary>
    public interface MxdE
    {
        Guid UniqueIdentifier { get; }

        string TypeName { get; }

        string FriendlyTypeName { get; }

        string Name { get; }

        string DisplayName { get; }

        IEnumerable<MxdE> SubObjects { get; }

        bool Placed { get; }

        /// <summary>The interaction events the object can raise.</summary>
        IEnumerable<global::Quaratia.Constants.IxEventType> SupportedIxEventTypes { get; }

        /// <summary>The owner of the object.</summary>
        dxdh.jxdc VCau();
    }
}
