/*
 * Reads a non-negative HRESULT as success and turns a failing one into an ExternalException
 * carrying the code as ErrorCode.
 */
using System.Runtime.InteropServices;

namespace Quaratia.Win32Wrapper.Core
{
    public static class HresultExtensions
    {
        public static bool IsSuccess(this HResult result)
        {
            return (int)result >= 0;
        }

        public static void EnsureSuccess(this HResult result)
        {
            if (!result.IsSuccess())
                throw new ExternalException("WTFError", (int)result);
        }
    }
}
