using System;
using System.IO;

namespace P9N
{
    /// <summary>
    /// The program's storage on the file system (build C): the install folder it is given, the
    /// data, temporary and backup folders it prepares when the program starts, and the built-in
    /// files under the install folder. wxjk.vxjN is the Windows one; it names the system folders.
    /// </summary>
    public abstract class f93 : jta.Jtu
    {
        private string installFolder;

        private string dataFolder;

        private string backupFolder;

        /// <summary>The program's executable file.</summary>
        public abstract string ACYs();

        /// <summary>The folder the temporary folder is made in.</summary>
        protected abstract string YCYy();

        /// <summary>The user's data folder, before it is prepared.</summary>
        protected abstract string pCYx();

        /// <summary>The program's folder under the local application data folder.</summary>
        public abstract string uCYt();

        public abstract string NCYl();

        public abstract string DCY1();

        public abstract void gCYE();

        public abstract void tCYG();

        public string AppTemporaryPath { get; protected set; }

        /// <summary>Sets the install folder (the folder the program started from).</summary>
        protected void gvuR(string folder)
        {
            installFolder = folder;
        }

        /// <summary>Sets the backup folder (the Windows storage gives its short form).</summary>
        protected void uvui(string folder)
        {
            backupFolder = folder;
        }

        /// <summary>
        /// Prepares the folders: the data folder, a temporary folder named after the executable
        /// and the backup folder are made where missing.
        /// </summary>
        public virtual void uCMR()
        {
            dataFolder = pCYx();
            Directory.CreateDirectory(dataFolder);
            AppTemporaryPath = Path.Combine(YCYy(), Path.GetFileNameWithoutExtension(ACYs()));
            Directory.CreateDirectory(AppTemporaryPath);
            // The folder's name is a hidden string whose build C id is not known; the member's name stands in.
            backupFolder = Path.Combine(uCYt(), nameof(yCY5));
            Directory.CreateDirectory(backupFolder);
        }

        public string bCY4()
        {
            return installFolder;
        }

        public string WCYU()
        {
            return dataFolder;
        }

        // The built-in files ship with the program, under its Resources folder (as the built-in
        // libraries do).
        private string ResourcesFolder()
        {
            return Path.Combine(bCY4(), "Resources");
        }

        // The built-in files' names are hidden strings whose build C ids are not known; each member's
        // name stands in, so the three paths stay apart.
        public string VCYn()
        {
            return Path.Combine(ResourcesFolder(), nameof(VCYn));
        }

        public string BCYi()
        {
            return Path.Combine(ResourcesFolder(), nameof(BCYi));
        }

        public string UCYe()
        {
            return Path.Combine(ResourcesFolder(), nameof(UCYe));
        }

        // The fonts' and the help's folder names are hidden strings whose build C ids are not known, so they are left out.
        public string rCYa()
        {
            return ResourcesFolder();
        }

        public string nCYY()
        {
            return Path.Combine(ResourcesFolder(), "Libraries");
        }

        public string yCY5()
        {
            return backupFolder;
        }

        public string SCYc()
        {
            return bCY4();
        }

        public string DCYF()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// Removes what the temporary folder holds; files still open elsewhere are left for the
        /// next time.
        /// </summary>
        public void FCYd()
        {
            if (string.IsNullOrEmpty(AppTemporaryPath) || !Directory.Exists(AppTemporaryPath))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(AppTemporaryPath))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            foreach (string folder in Directory.GetDirectories(AppTemporaryPath))
            {
                try
                {
                    Directory.Delete(folder, true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>Prepares the folders, then holds the data folder locked while the program runs.</summary>
        public void Start()
        {
            uCMR();
            gCYE();
        }

        /// <summary>The file system storage has nothing to load ahead; a storage that caches can.</summary>
        public virtual void Preload()
        {
        }
    }
}
