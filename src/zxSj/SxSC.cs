namespace zxSj
{
    /// <summary>
    /// A window message as it arrives, before it is turned into a typed message (build C).
    /// </summary>
    public struct SxSC
    {
        public nint mJvy;
        public Quaratia.Win32Wrapper.User32.WM kJvT;
        public nint GJv0;
        public nint wJvv;
        /// <summary>The result returned to the sender.</summary>
        public nint qJvs;

        public void WJvh(nint result)
        {
            qJvs = result;
        }
    }
}
