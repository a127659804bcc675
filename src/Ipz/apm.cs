using System;

namespace Ipz
{
    /// <summary>
    /// A component of the desktop client (build C) that keeps its own undo and redo history: the
    /// client's edit history is keyed by <see cref="ECQn"/>.
    /// </summary>
    public interface apm
    {
        Ppf.opO Client { get; set; }

        oxTW.exTD JCQv();

        /// <summary>True when there is an edit to undo.</summary>
        bool wCQi();

        /// <summary>True when there is an edit to redo.</summary>
        bool HCQe();

        /// <summary>The key of this component's history.</summary>
        Guid ECQn();
    }
}
