using System;
using Accounts;

namespace OOwz
{
    /// <summary>
    /// Build A's credential request (the readable CredentialRequests.CredentialRequestEventArgs):
    /// filled by whoever raises the request; handlers write back the user name, Password, Save and
    /// Cancel, which the raiser reads after the call returns.
    /// </summary>
    public class eOwp : EventArgs
    {
        private string userName;

        private string server;

        private bool rememberPassword;

        private bool useBrowserLogin;

        private LoginAccount context;

        public string XOtN() => userName;

        public void xOtc(string value)
        {
            userName = value;
        }

        public string wOtx() => server;

        public void VOtr(string value)
        {
            server = value;
        }

        public string Password { get; set; }

        public bool SOtA() => rememberPassword;

        public void POtM(bool value)
        {
            rememberPassword = value;
        }

        /// <summary>
        /// Set for the sign-in of a stored login (the context): the handler then shows the login's
        /// sign-in dialog instead of the user name and password form.
        /// </summary>
        public bool LOt1() => useBrowserLogin;

        public void COtU(bool value)
        {
            useBrowserLogin = value;
        }

        public bool Save { get; set; }

        public bool Cancel { get; set; }

        public LoginAccount DOtH() => context;

        public void DOtT(LoginAccount value)
        {
            context = value;
        }
    }
}
