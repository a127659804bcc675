namespace NativeUI.Runtime
{
    /// <summary>
    /// Stand-in for the obfuscator's runtime hook that the constructors of this layer call first
    /// (like build C's VxDz.txDm.oWct5B, here under a readable name); it is not the program's logic
    /// and does nothing.
    /// </summary>
    public sealed class RuntimeSetup
    {
        public static readonly RuntimeSetup Current = new RuntimeSetup();

        public void Initialize()
        {
        }
    }
}
