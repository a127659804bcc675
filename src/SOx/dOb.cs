namespace SOx
{
    /// <summary>
    /// The program's storage (build B): the folders and built-in files it reads and writes, as the
    /// services hand them out (B7o.O78.Dq5B(), OO6.OOH.CFRU()). Build C's twin is jta.Jtu.
    /// </summary>
    public interface dOb
    {
        /// <summary>The folder of the program's installed files.</summary>
        string IFsA();

        /// <summary>The user's data folder; it is held locked while the program runs.</summary>
        string GFs7();

        /// <summary>The folder of the program's fonts.</summary>
        string VFsQ();

        /// <summary>The first built-in document.</summary>
        string SFsy();

        /// <summary>The folder of document backups.</summary>
        string AFsx();

        /// <summary>The folder of the help files, one subfolder a culture.</summary>
        string aFs5();

        /// <summary>The folder of the built-in libraries.</summary>
        string YFsW();

        /// <summary>The program's executable file.</summary>
        string vFsR();

        /// <summary>The local application data folder.</summary>
        string yFsf();

        /// <summary>The folder of the program's temporary files.</summary>
        string AppTemporaryPath { get; }

        /// <summary>Releases the lock on the data folder (paired with KFst).</summary>
        void YFs2();

        /// <summary>Takes the lock on the data folder.</summary>
        void KFst();

        /// <summary>Removes the temporary files.</summary>
        void MFko();
    }
}
