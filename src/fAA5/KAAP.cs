using System;

namespace fAA5
{
    /// <summary>
    /// A package holding one diagram, known by its package id and name (a page or a panel state).
    /// </summary>
    public interface KAAP
    {
        Guid PackageId { get; }

        HAA8.XAA4 Diagram { get; }

        string Name { get; }
    }
}
