using Quaratia.Constants;

namespace VxxS
{
    /// <summary>
    /// Build C's holder of style settings by name, with the capabilities that say which of them
    /// apply: a chain of styles (nxxY.StyleStack). Build B's twin is jrrm.Nrrp.
    /// </summary>
    public interface SxxM
    {
        Quaratia.Platform.Controls.Capabilities Capabilities { get; }

        /// <summary>The setting of the name; null when there is none.</summary>
        dxd7.PropertyValue this[PName name] { get; }
    }
}
