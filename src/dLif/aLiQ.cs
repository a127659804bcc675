namespace dLif
{
    /// <summary>
    /// A registered window class (User32Helper.TryGetClassInfo), with its window procedure as a
    /// delegate and its name as a string (build C: oxKM.WindowClassEx).
    /// </summary>
    public struct aLiQ
    {
        public uint PLiv;
        public Quaratia.Win32Wrapper.User32.WindowClassStyles nLiu;
        public ULiI.YLiV zLie;
        public int dLi0;
        public int GLiS;
        public nint sLiX;
        public nint VLin;
        public nint hLiZ;
        public nint qLia;
        public string iLil;
        public nint GLiW;
    }
}
