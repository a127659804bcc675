using System;

namespace Wwb
{
    /// <summary>
    /// Build C's credentials prompt: Jscz hands a Cw6.NwZ to whoever shows the sign-in prompt
    /// (the user interface subscribes to CredentialsRequested) and returns once it has been filled
    /// in or cancelled. Build B calls the same prompt through hjP.aj4.yYaS.
    /// </summary>
    public static class EwR
    {
        /// <summary>
        /// Raised on every request; a handler fills in the user name and password or sets Cancel.
        /// </summary>
        public static event EventHandler<Cw6.NwZ> CredentialsRequested;

        /// <summary>
        /// Asks for credentials. With no prompt attached nobody can answer, so the request counts
        /// as cancelled and callers fall back to what they had.
        /// </summary>
        public static void Jscz(Cw6.NwZ login)
        {
            EventHandler<Cw6.NwZ> handler = CredentialsRequested;
            if (handler == null)
            {
                login.Cancel = true;
                return;
            }
            handler(null, login);
        }
    }
}
