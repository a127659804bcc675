namespace CredentialPrompts
{
    using System;
    using System.Runtime.CompilerServices;
    using M3A;
    using CredentialRequests;

    /// <summary>
    /// Static broker, so every subscriber in the process shares one handler list for credential
    /// requests.
    /// </summary>
    public abstract class CredentialRequestBroker
    {
        private static readonly G3d<CredentialRequestEventArgs> credentialRequestedHandlers = new G3d<CredentialRequestEventArgs>();

        [SpecialName]
        public static void AddCredentialRequested(EventHandler<CredentialRequestEventArgs> handler)
        {
            credentialRequestedHandlers.Add(handler, true);
        }

        [SpecialName]
        public static void RemoveCredentialRequested(EventHandler<CredentialRequestEventArgs> handler)
        {
            credentialRequestedHandlers.Remove(handler);
        }

        /// <summary>
        /// The argument is cast, so anything other than CredentialRequestEventArgs throws
        /// InvalidCastException before any handler runs; null passes the cast.
        /// </summary>
        public static void RaiseCredentialRequested(object args)
        {
            // Handlers are invoked with a null sender.
            credentialRequestedHandlers.QTKX(null, (CredentialRequestEventArgs)args);
        }
    }
}
