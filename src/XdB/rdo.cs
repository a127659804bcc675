using System;

namespace XdB
{
    /// <summary>
    /// An operation the desktop client keeps pending while it runs (build C; build A's twin is
    /// mLf.sLQ): startup disposes whatever is still pending once the load sequence has finished.
    /// </summary>
    public interface rdo : IDisposable
    {
    }
}
