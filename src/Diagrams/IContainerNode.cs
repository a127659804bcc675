/*
 * Declares a YAA2.NAAJ node that can list child nodes of that same type.
 */
using System.Collections.Generic;

namespace Diagrams {
    public interface IContainerNode : YAA2.NAAJ
    {
        [System.Runtime.CompilerServices.SpecialName] IEnumerable<YAA2.NAAJ> GetChildren();
    }
}
