using System.Collections.Generic;

namespace dCa
{
    /// <summary>
    /// An action whose target is either the default one or one picked by its label (edited by
    /// xi3.LabeledItemScopeEditor).
    /// </summary>
    public interface oCu
    {
        /// <summary>The labels the target can be picked from.</summary>
        IEnumerable<string> Thur();

        /// <summary>Whether the action applies to the default target.</summary>
        bool BhuA();

        void Dhuj(bool value);

        /// <summary>The label of the picked target (empty for none).</summary>
        string Label { get; set; }
    }
}
