using System;
using System.Collections.Generic;

namespace Tzh
{
    /// <summary>An object that holds diagrams of its own (repeaters, dynamic panels).</summary>
    public interface kzc
    {
        IEnumerable<Guid> AllContainedDiagramIds { get; }

        /// <summary>The diagrams it holds: panel states, or the pages of a repeater.</summary>
        IEnumerable<Azv.Yz2> SubDiagrams { get; }
    }
}
