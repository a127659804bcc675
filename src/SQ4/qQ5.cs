using System;
using Quaratia.Constants;

namespace SQ4
{
    /// <summary>
    /// An editor of one style property: the property's name, its value (indeterminate when the
    /// selection holds several), a change event, and taking a property's state in.
    /// </summary>
    public interface qQ5
    {
        object Value { get; set; }

        bool Indeterminate { get; set; }

        PName Name { get; set; }

        event EventHandler ValueChanged;

        void ApplyDynamicPanelState(tA1v.lA1f dynamicPanelState);
    }
}
