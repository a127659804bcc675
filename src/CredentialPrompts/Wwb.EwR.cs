/*
 * Passes credential requests to subscribers through one static handler store shared by the whole
 * process, so a handler added anywhere receives every request raised anywhere. All members are
 * static, so callers never create an instance.
 */
namespace CredentialPrompts
{
    using System;
    using System.Runtime.CompilerServices;
    using global::Events;
    using CredentialRequests;

    public abstract class CredentialRequestBroker
    {
        private static readonly global::Events.WeakEvent<CredentialRequestEventArgs> credentialRequestedHandlers = new global::Events.WeakEvent<CredentialRequestEventArgs>();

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

        public static void RaiseCredentialRequested(object args)
        {
            // The sender passed is null. args must be a CredentialRequestEventArgs or null; any
            // other type throws InvalidCastException before any handler runs.
            credentialRequestedHandlers.Raise(null, (CredentialRequestEventArgs)args);
        }
    }
}
