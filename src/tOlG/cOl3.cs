using System;

namespace tOlG
{
    /// <summary>
    /// A stored object that refers to another package by its id, as a screenshot or a reference
    /// object does (the readable build's twin is IPackageReference).
    /// </summary>
    public interface cOl3
    {
        Guid ReferredPackageId { get; }

        string TypeName { get; }
    }
}
