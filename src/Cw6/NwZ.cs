using System;

namespace Cw6
{
    /// <summary>
    /// Build C's sign-in details handed to the credentials prompt (Wwb.EwR.Jscz) and read back after
    /// it: the server or proxy realm, the user name, the password, and whether the prompt was
    /// cancelled. Build B's twin is cjE.CredentialsEventArgs.
    /// </summary>
    public class NwZ : EventArgs
    {
        private string userName;

        private string server;

        /// <summary>
        /// Held as plain text for as long as this object lives.
        /// </summary>
        private string password;

        private bool rememberMe;

        private bool autoSignIn;

        private bool cancel;

        /// <summary>
        /// The account the details belong to, when the prompt signs in an existing account.
        /// </summary>
        private Hvl.kvr account;

        /// <summary>The user name entered (B's GetUserName).</summary>
        public string PscD()
        {
            return userName;
        }

        /// <summary>Sets the user name shown in the prompt (B's SetUserName).</summary>
        public void Hsc7(string value)
        {
            userName = value;
        }

        /// <summary>Sets the server or proxy realm the prompt names (B's SetServer).</summary>
        public void pscC(string value)
        {
            server = value;
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>Sets whether the entered values are remembered (B's SetRememberMe).</summary>
        public void osc2(bool value)
        {
            rememberMe = value;
        }

        /// <summary>Sets whether the prompt signs in without waiting for input (B's SetAutoSignIn).</summary>
        public void iscH(bool value)
        {
            autoSignIn = value;
        }

        /// <summary>True when the prompt was cancelled; callers then keep their old credentials.</summary>
        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }

        /// <summary>Sets the account being signed in (B's SetAccountType).</summary>
        public void rscn(Hvl.kvr value)
        {
            account = value;
        }
    }
}
