/*
 * Holds the state of one credential request handed to event handlers: a user name and server, a
 * password, remember, save and cancel flags, a browser-login flag and a context object. Nothing is
 * validated or defaulted beyond the type defaults, so the strings start null and the flags false
 * until something sets them.
 */
using System;
using System.Runtime.CompilerServices;

namespace CredentialRequests
{
    public class CredentialRequestEventArgs : EventArgs
    {
		/// <summary>
		/// Reached only through GetUserName and SetUserName, which are plain methods, not a
		/// property.
		/// </summary>
		private string userName;
        [SpecialName]
        public string GetUserName()
        {
            return userName;
        }

        [SpecialName]
        public void SetUserName(string value)
        {
			userName = value;
        }

		private string server;
		[SpecialName]
		public string GetServer()
		{
			return server;
		}

		[SpecialName]
		public void SetServer(string value)
		{
			server = value;
		}

        private string password;
        /// <summary>
        /// Stored as given, so a null or empty password is accepted.
        /// </summary>
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
			password = value;
            }
        }

		private bool rememberPassword;
		[SpecialName]
		public bool GetRememberPassword()
		{
			return rememberPassword;
		}

		[SpecialName]
		public void SetRememberPassword(bool value)
		{
			rememberPassword = value;
		}
		/// <summary>
		/// Set for the sign-in of a stored login (the context): the handler then shows the login's
		/// sign-in dialog instead of the user name and password form.
		/// </summary>
		private bool useBrowserLogin;
		[SpecialName]
		public bool UseBrowserLogin()
		{
			return useBrowserLogin;
		}

		[SpecialName]
		public void SetUseBrowserLogin(bool value)
		{
			useBrowserLogin = value;
		}

        private bool save;
        public bool Save
        {
            get
            {
                return save;
            }
            set
            {
			save = value;
            }
        }

        private bool cancel;
        /// <summary>
        /// Only stored here and starts false; nothing in this class acts on it.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
			cancel = value;
            }
        }

        /// <summary>
        /// Returned exactly as set by SetContext; no other member reads it.
        /// </summary>
        private Hvl.kvr context;
        [SpecialName]
        public Hvl.kvr GetContext()
        {
            return context;
        }

        [SpecialName]
        public void SetContext(Hvl.kvr value)
        {
            context = value;
        }
    }
}
