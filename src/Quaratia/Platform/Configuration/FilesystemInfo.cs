/*
 * Mutable record describing one filesystem: its name, id, owner, creation time, sharing lists and
 * access flags. Every property gets and sets a private field directly with no validation, so the
 * lists start null and are handed out by reference. Users appear twice: as plain strings in
 * invitedUsers and sharedUsers, and as SharedFilesystemMappingJs entries in the properties ending
 * in 2, which also carry a viewer flag. Nothing here keeps the two forms in step.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Platform.Configuration
{
    public class FilesystemInfo
    {
        #region Fields

        private string _displayName;
        private bool _isDefaultFs;
        private Guid _filesystemId;
        private string _owner;
        private List<string> _invitedUsers;
        private List<string> _sharedUsers;
        /// <summary>
        /// Each entry pairs an SsoResponse user with an isViewer flag.
        /// </summary>
        private List<SharedFilesystemMappingJs> _invitedUsers2;
        private List<SharedFilesystemMappingJs> _sharedUsers2;
        private bool _viewerFs;
        private bool _httpsOnly;
        private bool _userViewOnly;
        /// <summary>
        /// No initializer, so this stays DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _createdOn;
        #endregion

        #region Properties
        public string displayName
        {
            get
            {
                return this._displayName;
            }

            set
            {
                this._displayName = value;
            }
        }

        public bool isDefaultFs
        {
            get
            {
                return this._isDefaultFs;
            }

            set
            {
                this._isDefaultFs = value;
            }
        }

        public Guid filesystemId
        {
            get
            {
                return this._filesystemId;
            }

            set
            {
                this._filesystemId = value;
            }
        }

        public string owner
        {
            get
            {
                return this._owner;
            }

            set
            {
                this._owner = value;
            }
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so a caller adding to it changes this
        /// object; the same holds for the other three lists.
        /// </summary>
        public List<string> invitedUsers
        {
            get
            {
                return this._invitedUsers;
            }

            set
            {
                this._invitedUsers = value;
            }
        }

        public List<string> sharedUsers
        {
            get
            {
                return this._sharedUsers;
            }

            set
            {
                this._sharedUsers = value;
            }
        }

        public List<SharedFilesystemMappingJs> invitedUsers2
        {
            get
            {
                return this._invitedUsers2;
            }

            set
            {
                this._invitedUsers2 = value;
            }
        }

        public List<SharedFilesystemMappingJs> sharedUsers2
        {
            get
            {
                return this._sharedUsers2;
            }

            set
            {
                this._sharedUsers2 = value;
            }
        }

        public bool viewerFs
        {
            get
            {
                return this._viewerFs;
            }

            set
            {
                this._viewerFs = value;
            }
        }

        public bool httpsOnly
        {
            get
            {
                return this._httpsOnly;
            }

            set
            {
                this._httpsOnly = value;
            }
        }

        public bool userViewOnly
        {
            get
            {
                return this._userViewOnly;
            }

            set
            {
                this._userViewOnly = value;
            }
        }

        public DateTime createdOn
        {
            get
            {
                return this._createdOn;
            }

            set
            {
                this._createdOn = value;
            }
        }
        #endregion
    }
}
