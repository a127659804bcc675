using System;

namespace tOu
{
    /// <summary>
    /// Combines several base contracts and IDisposable with get and set pairs for the cached and
    /// compressed flags.
    /// </summary>
    public interface ICachedVectorSource : JOT.cOG, VOA.JOH, IDisposable, vxTb.INamespaceContainer
    {

        bool GetIsCached();
        void SetIsCached(bool isCached);
        bool GetCompressed();
        void SetCompressed(bool compressed);

    }
}
