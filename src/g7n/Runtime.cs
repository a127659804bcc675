namespace g7n
{
    /// <summary>
    /// Command lines P7f hands to TdI.AppEngine.MainWindow.TCvs, which runs the program again as a
    /// child process with them as its arguments.
    /// </summary>
    public static class Runtime
    {
        public static class sl_SourceSafe
        {
            /// <summary>
            /// The command that converts the libraries waiting in the temp folder and refreshes the
            /// cache (build A's LibraryManager.RefreshKey, read by SOp.RO2; build B's Abw.NbW forks
            /// the same command). Its text is a hidden string whose build C id is not known (A and B
            /// use 3354); as the child needs a command, the field's own name stands in.
            /// </summary>
            public static readonly string[] x4f = { nameof(x4f) };
        }
    }
}
