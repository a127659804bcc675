namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Compiler support type for init-only setters, which .NET Framework 4.8 does not ship; not
    /// part of the program's logic.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
