using Quaratia.Constants;

namespace jrrm
{
    /// <summary>
    /// Build B's holder of style settings by name, with the capabilities that say which of them
    /// apply: a style (Vrr4.GroupElement) or a chain of styles. A style merges another holder's
    /// settings through it (GroupElement.Merge).
    /// </summary>
    public interface Nrrp
    {
        Quaratia.Platform.Controls.Capabilities Capabilities { get; }

        /// <summary>The setting of the name; null when there is none.</summary>
        qreK.PropertyValue this[PName name] { get; }
    }
}
