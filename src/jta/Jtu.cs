namespace jta
{
    /// <summary>
    /// The program's storage (build C): the folders and built-in files it reads and writes, as
    /// the platform services hand them out (PtI.Ft1.eCt4, AppRuntime.AppHost.Storage). P9N.f93 is
    /// its file-system implementation and wxjk.vxjN the Windows one.
    /// </summary>
    public interface Jtu
    {
        /// <summary>The folder of the program's installed files (adaptive views, product files, the shared key file).</summary>
        string bCY4();

        /// <summary>The user's data folder (assets, logs); it is held locked while the program runs.</summary>
        string WCYU();

        /// <summary>The first built-in document (it skips the location check and changes the editor layout).</summary>
        string VCYn();

        /// <summary>The second built-in document.</summary>
        string BCYi();

        /// <summary>The third built-in document.</summary>
        string UCYe();

        /// <summary>The folder of the program's fonts.</summary>
        string rCYa();

        /// <summary>The folder of the built-in libraries.</summary>
        string nCYY();

        /// <summary>The folder of document backups.</summary>
        string yCY5();

        /// <summary>The folder of the help files, one subfolder a culture.</summary>
        string SCYc();

        /// <summary>The folder new documents are saved to by default.</summary>
        string DCYF();

        /// <summary>The folder of the user's stored logins.</summary>
        string DCY1();

        /// <summary>The local application data folder.</summary>
        string NCYl();

        /// <summary>The folder of the program's temporary files.</summary>
        string AppTemporaryPath { get; }

        /// <summary>Releases the lock on the data folder (paired with gCYE).</summary>
        void tCYG();

        /// <summary>Takes the lock on the data folder.</summary>
        void gCYE();

        /// <summary>Removes the temporary files.</summary>
        void FCYd();

        /// <summary>Prepares the folders when the program starts.</summary>
        void Start();

        /// <summary>Loads the stored content ahead of use; runs in the background.</summary>
        void Preload();
    }
}
