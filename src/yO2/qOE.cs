using System.Collections.Generic;

namespace yO2
{
    /// <summary>
    /// A list control seen through its items; T is covariant so a list of a control subtype can be
    /// read as a list of GnV.JnP.
    /// </summary>
    public interface qOE<out T>
    {
        IEnumerable<T> Items { get; }
    }
}
