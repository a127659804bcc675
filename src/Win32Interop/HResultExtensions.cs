/*
 * Extension methods treat an HResult as success when it is non-negative, and turn a failure into
 * an ExternalException that carries the code.
 */
using Quaratia.Win32Wrapper.Core;
using System.Runtime.InteropServices;
#nullable disable
namespace Win32Interop
{


    public static class HResultExtensions
    {
        public static bool IsSuccess(this HResult a) {
            // Zero and any positive code count as success, so only negative values fail.
            return a >= 0;
        }

        public static void ThrowIfFailed(this HResult a)
        {
            if (a.IsSuccess()) return;
            // The HResult's integer value becomes the exception's ErrorCode.
            throw new ExternalException(lLQ0.ELQe.ULf1(558058), (int)a);
        }
    }
}
