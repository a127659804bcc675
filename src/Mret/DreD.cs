using System;
using System.Collections.Generic;

namespace Mret
{
    /// <summary>
    /// Build B's diagram as design objects and packages hand it out (build A's HAA8.XAA4); mRL.NRt
    /// implements it.
    /// </summary>
    public interface DreD
    {
        IEnumerable<Nrec.ereL> DiagramObjects { get; }

        Guid JFZt();
    }
}
