namespace NativeInterop
{
    public static partial class HResultExtensions
    {
        public static bool Succeeded(this Quaratia.Win32Wrapper.Core.HResult result)
        {
            // HRESULT convention: a negative value (severity bit set) means failure; zero and
            // positive codes such as S_FALSE count as success.
            return (int)result >= 0;
        }
        public static void ThrowIfFailed(this Quaratia.Win32Wrapper.Core.HResult result)
        {
            if (Succeeded(result))
            {
                return;
            }
            GetGuard();
            // The failing code becomes the exception's ErrorCode, so callers can inspect the
            // original result.
            throw new System.Runtime.InteropServices.ExternalException(StringResources.Strings.Get(568986), (int)result);
        }
        // Stand-ins for the obfuscator's runtime, not the program's logic: GetGuard is an
        // argument-less hook that does nothing, and guard is never set.
        private static object guard;
        private static void GetGuard()
        {
        }
        internal static bool IsGuardUnset()
        {
            return guard == null;
        }
    }
}
