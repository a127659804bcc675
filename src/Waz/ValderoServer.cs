using System;
using Quaratia.International;

namespace Waz
{
    /// <summary>
    /// Client side of the account sign-in server: the parsed form of the server's reply to a
    /// sign-in or registration request. The stored login itself is build C's Hvl.kvr (build A's
    /// Accounts.LoginAccount, build B's Quaratia.User).
    /// ParseResponse and LoginRequest are not written: the reply's user id field, and the login
    /// path and the observer code and flag fields of the request, are hidden strings whose build C
    /// ids are not known (build B: qESJ(369316); qESJ(369332), qESJ(369382), qESJ(369408)).
    /// </summary>
    public static class ValderoServer
    {
        /// <summary>
        /// One reply of the server. On success Token and UserId hold the new session; on failure
        /// ErrorType and the error message say why, and Token stays null.
        /// </summary>
        public class ApiResponse
        {
            private string errorMessage;

            public bool Success { get; set; }

            public string Token { get; set; }

            public Guid UserId { get; set; }

            public ValderoErrorType ErrorType { get; set; }

            /// <summary>
            /// The message already passed through the error-type lookup, so it can be shown as it is.
            /// </summary>
            public string GetErrorMessage()
            {
                return errorMessage;
            }

            public void SetErrorMessage(string value)
            {
                errorMessage = value;
            }
        }
    }
}
