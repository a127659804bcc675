/*
 * Links one user, given as an SsoResponse, to a shared filesystem with an isViewer flag;
 * FilesystemInfo keeps lists of these. Both properties are plain pass-throughs, so user is null
 * and isViewer false until set.
 */
namespace Quaratia.Platform.Configuration
{
    public class SharedFilesystemMappingJs
    {
        #region Fields

        private SsoResponse _user;
        private bool _isViewer;
        #endregion

        #region Properties

        public SsoResponse user
        {
            get
            {
                return this._user;
            }

            set
            {
                this._user = value;
            }
        }

        public bool isViewer
        {
            get
            {
                return this._isViewer;
            }

            set
            {
                this._isViewer = value;
            }
        }
        #endregion
    }
}
