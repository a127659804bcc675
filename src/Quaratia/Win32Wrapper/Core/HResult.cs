namespace Quaratia.Win32Wrapper.Core
{
    /// <summary>
    /// A COM/Win32 HRESULT as the native calls return it: negative values are failures, zero and
    /// positive values successes (see HresultExtensions).
    /// </summary>
    public enum HResult
    {
    }
}
