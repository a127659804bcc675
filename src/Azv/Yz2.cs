using System;

namespace Azv
{
    /// <summary>Something that holds widgets and names the package they belong to.</summary>
    public interface Yz2
    {
        Guid PackageId { get; }
    }
}
