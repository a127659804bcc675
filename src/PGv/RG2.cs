using CF6;
namespace PGv;
using System;


/// <summary>
/// Event data that carries a single path value for its handlers.
/// </summary>
public class RG2 : EventArgs
{
    readonly oFZ path;

    /// <summary>
    /// The path picked (build B's twin tA7.fA5 has the same constructor; EGw.qGn calls it).
    /// </summary>
    public RG2(oFZ path)
    {
        this.path = path;
    }

    public oFZ Path => path;
}
