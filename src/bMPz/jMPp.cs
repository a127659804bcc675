namespace bMPz
{
    /// <summary>
    /// Options of a file or folder dialog that the platform's dialog host (C123.O127().KL2P) shows;
    /// the readable twin is Quaratia.Platform.UI.FileDialogRequest.
    /// </summary>
    public abstract class jMPp
    {
        private int filterIndex;

        public string Title { get; set; }

        public string Filter { get; private set; }

        public int MM51()
        {
            return filterIndex;
        }

        public void fM5U(int value)
        {
            filterIndex = value;
        }

        /// <summary>
        /// Arguments alternate name, pattern, name, pattern, e.g. "Images", "*.png;*.jpg".
        /// </summary>
        public void mM5x(params string[] namesAndExts)
        {
            Filter = string.Join("|", namesAndExts);
        }

        public Quaratia.Platform.AxDialogResult rM5N()
        {
            return B12G.C123.O127().KL2P(this);
        }
    }
}
