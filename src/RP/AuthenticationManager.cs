/*
 * Holds an authentication type, user name and password as plain settable properties, with no
 * validation or logic of its own.
 */
using System.Security;
using System.Net;
using System.Windows.Forms;
using Quaratia.Platform.Storage.RevisionTracking;

namespace RP {
    public class AuthenticationManager {
        #region Properties
        private AuthenticationType _authenticationType;
        /// <summary>
        /// Both getter and setter go straight to the backing field, so any value, including the
        /// default, is returned unchanged.
        /// </summary>
        public AuthenticationType AuthenticationType { get { return _authenticationType; } set { _authenticationType = value; } }

        /// <summary>
        /// Authentication user name
        /// </summary>
        private string _username;
        public string Username { get { return _username; } set { _username= value; } }

        /// <summary>
        /// Authentication password
        /// </summary>
        private string _password;
        public string Password { get { return _password; } set { _password = value; } }
        #endregion
    }
}
