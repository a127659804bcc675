/*
 * Read-only view of a package: two Guid accessors, a diagram and name.
 */
using System;

namespace pxdB
{
    public interface IPackage
    {
        Guid PackageId { get; }
        Guid GetId();
        dxdh.jxdc Diagram { get; }
        string Name { get; }
    }
}
