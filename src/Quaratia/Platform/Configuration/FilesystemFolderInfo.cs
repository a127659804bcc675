/*
 * Pairs a root folder Guid with the FilesystemInfo it belongs to. Both properties pass straight
 * through to private fields with no checks, so rootFolderId is Guid.Empty and filesystemInfo is
 * null until assigned.
 */
using System;

namespace Quaratia.Platform.Configuration
{
    public class FilesystemFolderInfo
    {
        #region Fields

        private Guid _rootFolderId;
        private FilesystemInfo _filesystemInfo;

        #endregion

        #region Properties

        public Guid rootFolderId
        {
            get
            {
                return this._rootFolderId;
            }

            set
            {
                this._rootFolderId = value;
            }
        }

        public FilesystemInfo filesystemInfo
        {
            get
            {
                return this._filesystemInfo;
            }

            set
            {
                this._filesystemInfo = value;
            }
        }
        #endregion
    }
}
