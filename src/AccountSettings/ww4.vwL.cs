/*
 * Holds one set of saved sign-in details: an authentication type, a user name and a password. Each
 * value sits in a private field and reads back exactly as last set, with no validation, trimming
 * or null checks.
 */
using System.Runtime.CompilerServices;

namespace AccountSettings
{
	public class StoredCredentials
    {
        /// <summary>
        /// Until SetAuthenticationType is called, this holds the enum's zero value.
        /// </summary>
        private Quaratia.Platform.Storage.RevisionTracking.AuthenticationType authenticationType;
        [SpecialName]
        public Quaratia.Platform.Storage.RevisionTracking.AuthenticationType GetAuthenticationType()
        {
            return authenticationType;
        }

        [SpecialName]
        public void SetAuthenticationType(Quaratia.Platform.Storage.RevisionTracking.AuthenticationType value)
        {
            authenticationType = value;
        }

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

        private string password;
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
    }
}
