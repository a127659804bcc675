using System;

namespace Gei
{
    public static partial class deX
    {
        /// <summary>
        /// The folder last used to save a document of the type, falling back when none is
        /// stored: the default prototype or library path, or the user's Documents folder for team
        /// project exports and any other type.
        /// </summary>
        public static string FYM(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type)
        {
            switch (type)
            {
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Prototype:
                    if (!string.IsNullOrEmpty(lastPrototypeSaveFolder))
                    {
                        return lastPrototypeSaveFolder;
                    }
                    return B76.u7H.DefaultPrototypePath;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Library:
                    if (!string.IsNullOrEmpty(lastLibrarySaveFolder))
                    {
                        return lastLibrarySaveFolder;
                    }
                    return B76.u7H.DefaultLibraryPath;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.TeamProjectExport:
                    if (!string.IsNullOrEmpty(lastTeamProjectExportSaveFolder))
                    {
                        return lastTeamProjectExportSaveFolder;
                    }
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                default:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
        }
    }
}
