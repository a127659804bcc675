using System;

namespace rVz
{
    /// <summary>
    /// The non-generic weak event of build C, for handlers that take plain EventArgs.
    /// </summary>
    public class qVm : global::Events.WeakEvent<EventArgs>
    {
    }
}
