using System.Collections.Generic;

namespace YCq
{
    /// <summary>
    /// An action whose target is either the default one or one picked by name (edited by
    /// Lir.NamedItemScopeEditor).
    /// </summary>
    public interface nC7
    {
        /// <summary>The names the target can be picked from.</summary>
        IEnumerable<string> Chu5();

        /// <summary>Whether the action applies to the default target.</summary>
        bool ghuN();

        void ChuS(bool value);

        /// <summary>The name of the picked target (empty for none).</summary>
        string EhuU();

        void WhuY(string value);
    }
}
