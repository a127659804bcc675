using System;
using System.Collections.Generic;

namespace dxdh
{
    /// <summary>
    /// A diagram as its readers see it (build C): the objects it holds and the id of the
    /// diagram's package.
    /// </summary>
    public interface jxdc
    {
        IEnumerable<Gxd9.MxdE> DiagramObjects { get; }

        Guid RCFy();
    }
}
