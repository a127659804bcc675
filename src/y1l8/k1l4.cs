using System;
using System.IO;

namespace y1l8
{
    /// <summary>
    /// The program's storage on the file system (build A): the install folder it is given, the
    /// data and temporary folders it prepares when the program starts, handed out by
    /// B12G.C123.n12P() and lUbR.LUbC.HL2Q(). zqVb.TqVj is the Windows one; it names the system
    /// folders. Build C's twin is P9N.f93.
    /// </summary>
    public abstract class k1l4
    {
        private string installFolder;

        private string dataFolder;

        private string backupFolder;

        /// <summary>The program's executable file.</summary>
        public abstract string WL5f();

        /// <summary>The folder the temporary folder is made in.</summary>
        protected abstract string dL5k();

        /// <summary>The user's data folder, before it is prepared.</summary>
        protected abstract string tL57();

        /// <summary>The program's folder under the local application data folder.</summary>
        public abstract string LL5S();

        /// <summary>The local application data folder.</summary>
        public abstract string kL5u();

        /// <summary>The folder of the user's stored logins.</summary>
        public abstract string mL5K();

        /// <summary>Takes the lock on the data folder.</summary>
        public abstract void EL5a();

        /// <summary>The folder of the program's temporary files.</summary>
        public string AppTemporaryPath { get; protected set; }

        /// <summary>Sets the install folder (the folder the program started from).</summary>
        protected void c1lp(string folder)
        {
            installFolder = folder;
        }

        /// <summary>Sets the backup folder (the Windows storage gives its short form).</summary>
        protected void u1ar(string folder)
        {
            backupFolder = folder;
        }

        /// <summary>
        /// Prepares the folders when the program starts: the data folder, a temporary folder
        /// named after the executable and the backup folder are made where missing, then the data
        /// folder is held locked while the program runs.
        /// </summary>
        public virtual void FL0X()
        {
            dataFolder = tL57();
            Directory.CreateDirectory(dataFolder);
            AppTemporaryPath = Path.Combine(dL5k(), Path.GetFileNameWithoutExtension(WL5f()));
            Directory.CreateDirectory(AppTemporaryPath);
            // The folder's name is a hidden string whose build A id is not known; the member's name stands in.
            backupFolder = Path.Combine(LL5S(), nameof(oL5e));
            Directory.CreateDirectory(backupFolder);
            EL5a();
        }

        /// <summary>The folder of the program's installed files.</summary>
        public string oL5Q()
        {
            return installFolder;
        }

        /// <summary>The user's data folder; it is held locked while the program runs.</summary>
        public string hL5v()
        {
            return dataFolder;
        }

        /// <summary>The folder of the backup copies, as u1ar set it (build C's twin: P9N.f93.yCY5).</summary>
        public string oL5e()
        {
            return backupFolder;
        }

        /// <summary>The folder the user's settings files are kept in.</summary>
        public string VL50()
        {
            return LL5S();
        }

        /// <summary>
        /// Removes what the temporary folder holds; files still open elsewhere are left for the
        /// next time.
        /// </summary>
        public void fL5C()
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

        /// <summary>Loads the stored content ahead of use; runs in the background. The file system storage has nothing to load ahead.</summary>
        public virtual void uL5D()
        {
        }
    }
}
