using Quaratia.Constants;
using Quaratia.Platform.Controls;

namespace fO8A
{
    /// <summary>
    /// A set of style properties that can be read by name, with the capabilities it covers.
    /// </summary>
    public interface cO8O
    {
        Capabilities Capabilities { get; }

        tA1v.lA1f this[PName name] { get; }
    }
}
