using System;

namespace Pwu
{
    /// <summary>
    /// Gives the image of a library item by its id (a widget tile asks its library for its icon).
    /// </summary>
    public interface ewq
    {
        ox7b.IImage dC6l(Guid id, bool flag = false);
    }
}
