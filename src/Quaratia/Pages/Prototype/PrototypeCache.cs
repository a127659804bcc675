/*
 * Sets up and maintains the on-disk folders of a prototype cache. A per-user root is created once
 * by the static constructor, and Reset chooses a version-named working folder, migrating it from a
 * legacy root where possible. Reset then creates the template and resources subfolders, publishes
 * the temporary and resources paths through DataController, and calls the subclass's Initialize
 * last. Derived classes supply the root and legacy locations, content cleanup and initialization.
 * Both cleanup methods read paths assigned by Reset, so Reset must run first.
 */
using System;
using System.IO;
using System.Diagnostics;
namespace Quaratia.Pages.Prototype
{
    public abstract class PrototypeCache : IPrototypeCache
    {
        internal static readonly string AppFolderPath;
        private string appResourcesPath;
        private string appTemplatePath;
        private string templateRootPath;

        public abstract string Name { get; }

        public abstract string StartPage { get; }

        public abstract void CleanupContent();

        public abstract void Initialize();

        protected abstract string GetLegacyRootPath();

        protected abstract string GetRootPath();

        static PrototypeCache()
        {
            // DoNotVerify returns the path even when the folder does not exist yet; the folder is
            // then created below.
            AppFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Quaratia RP 10 Prototype Cache");
            if (!Directory.Exists(AppFolderPath))
            {
                Directory.CreateDirectory(AppFolderPath);
            }
        }

        protected PrototypeCache()
        {
        }

        /// <summary>
        /// CurrentAppFolder is set only by subclasses and is null until then. While it is null,
        /// FilesPath, TempPath and the Default paths throw, because Path.Combine rejects null.
        /// </summary>
        public string CurrentAppFolder
        {
            get { return appResourcesPath; }
            protected set { appResourcesPath = value; }
        }

        public string AppTemplatePath
        {
            get { return this.appTemplatePath; }
            private set { this.appTemplatePath = value; }
        }

        /// <summary>
        /// The value lives on DataController, not on this instance, so it is shared with every
        /// other reader of DataController.AppTemporaryPath.
        /// </summary>
        public string AppTemporaryPath
        {
            get
            {
                return DataController.AppTemporaryPath;
            }
            protected set
            {
                DataController.AppTemporaryPath = value;
            }
        }

        public string SessionResourcesPath
        {
            get { return DataController.SessionResourcesPath; }
            protected set { DataController.SessionResourcesPath = value; }
        }

        private string TemplateRootPath
        {
            get { return templateRootPath; }
            set { templateRootPath = value; }
        }

        public string CacheFolderPath
        {
            get { return AppFolderPath; }
        }

        public string FilesPath
        {
            get { return Path.Combine(CurrentAppFolder, "files"); }
        }

        public string TempPath
        {
            get { return Path.Combine(CurrentAppFolder, "temp"); }
        }

        public string DefaultPath
        {
            get { return Path.Combine(FilesPath, "draft"); }
        }

        public string DefaultPathMobile
        {
            get { return Path.Combine(FilesPath, "draft", "mobile.html"); }
        }

        public string DefaultPathTablet
        {
            get { return Path.Combine(FilesPath, "draft", "tablet.html"); }
        }
        
        public string DefaultPathTemp
        {
            get { return Path.Combine(FilesPath, "draft", "temp"); }
        }

        public virtual string IsoPath => CurrentAppFolder;

        public virtual void Reset()
        {
            var rootPath = GetRootPath();
            if (!Directory.Exists(rootPath))
                Directory.CreateDirectory(rootPath);

            // Only the major and minor version form the name: 10.2 gives Version-10.2, so builds
            // that share major.minor share one folder.
            var directoryName = String.Format("Version-{0}.{1}",
                Quaratia.Global.Info.Version.Major, Quaratia.Global.Info.Version.Minor);

            var currentDir = new DirectoryInfo(Path.Combine(rootPath, directoryName));

            if (!currentDir.Exists)
            {
                // When the versioned folder is missing under the new root, the same name is looked
                // for under the legacy root.
                var sourcePath = Path.Combine(GetLegacyRootPath(), directoryName);

                if (Directory.Exists(sourcePath))
                {
                    bool isDuplicateProcess = false;

                    var process = Process.GetCurrentProcess();
                    var processList = Process.GetProcessesByName(process.ProcessName);

                    // Another running process with the same name counts as a duplicate, and the
                    // legacy folder is then used where it is rather than moved.
                    for (var i = 0; i < processList.Length; i++)
                    {
                        if (processList[i].Id != process.Id)
                        {
                            isDuplicateProcess = true;
                            break;
                        }
                    }

                    if (isDuplicateProcess || SessionFolders.PreferLegacyLocation)
                    {
                        currentDir = new DirectoryInfo(sourcePath);
                    }
                    else
                    {
                        try
                        {
                            // The legacy folder is moved to the new root. If the move throws for
                            // any reason, the legacy folder is used in place.
                            Directory.Move(sourcePath, currentDir.FullName);
                        }
                        catch
                        {
                            currentDir = new DirectoryInfo(sourcePath);
                        }
                    }
                }
                else
                {
                    // When neither location has the folder, a fresh one is created under the new
                    // root.
                    currentDir.Create();
                }
            }

            AppTemporaryPath = currentDir.FullName;

            var templateDir = new DirectoryInfo(Path.Combine(currentDir.FullName, "RPTemp"));
            if (!templateDir.Exists)
                templateDir.Create();
            TemplateRootPath = templateDir.FullName;
            // AppTemplatePath is derived from TemplateRootPath before the trailing separator is
            // added to it below.
            AppTemplatePath = SessionFolders.GetSessionPath(TemplateRootPath);

            var resourcesDir = new DirectoryInfo(Path.Combine(currentDir.FullName, "resources"));
            if (!resourcesDir.Exists)
                resourcesDir.Create();
            SessionResourcesPath = resourcesDir.FullName;

            // Each path is normalized to end with a separator, so ...\Version-10.2 becomes
            // ...\Version-10.2\.
            if (!AppTemporaryPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                AppTemporaryPath = AppTemporaryPath + Path.DirectorySeparatorChar;

            if (!SessionResourcesPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                SessionResourcesPath = SessionResourcesPath + Path.DirectorySeparatorChar;

            if (!TemplateRootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                TemplateRootPath = TemplateRootPath + Path.DirectorySeparatorChar;

            // Initialize runs only after every path above has been assigned and normalized.
            Initialize();
        }

        // Removes cached files older than 30 days
        public void CleanupExpiredFiles()
        { 
            // Only an IOException is caught, and it skips all remaining deletions; any other
            // exception propagates.
            try
            {
                // The template root is visited and then pruned with the same 30-day limit, after
                // which the other three roots are pruned in turn.
                DiskCleanUp.VisitObjectPath(TemplateRootPath, 30d);
                DiskCleanUp.DeleteExpiredObjects(TemplateRootPath, 30d);
                DiskCleanUp.DeleteExpiredObjects(DataController.AppRootTempPath(), 30d);
                DiskCleanUp.DeleteExpiredObjects(SessionResourcesPath, 30d);
                DiskCleanUp.DeleteExpiredObjects(AppTemporaryPath, 30d);
            }
            catch (IOException ex)
            {
                DataController.HandleExceptionSafely(ex);
            }
        }

        // Iso folder to be cleand up on exit
        public void Cleanup()
        {
            try
            {
                // Subclass content is cleaned first, then the session's template folder is
                // deleted.
                CleanupContent();
                DiskCleanUp.DeleteObjectPath(AppTemplatePath);

                // The temporary folder is deleted only when it is empty, so a folder that still
                // holds any entry is kept.
                if (Directory.GetFileSystemEntries(AppTemporaryPath).Length == 0)
                {
                    DiskCleanUp.DeleteObjectPath(AppTemporaryPath);
                }
            }
            catch (IOException ex)
            {
                DataController.HandleExceptionSafely(ex);
            }
        }
    }
}
