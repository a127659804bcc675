/*
 * Declares a YAA2.NAAJ node that exposes its panel state ids as Guids and its panel state objects.
 */
using System;
using System.Collections.Generic;

namespace Diagrams {
    public interface IDynamicPanel : YAA2.NAAJ
    {
        IEnumerable<Guid> PanelStateIds { get; }
        [System.Runtime.CompilerServices.SpecialName] IEnumerable<fAA5.KAAP> GetPanelStates();
    }
}
