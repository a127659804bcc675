/*
 * Passes a credential request through a static event: the caller fills an
 * EventArgsUserCredentials, raises it through evOnAuthenticateCaller, and then reads back whatever
 * the subscribed handlers wrote into it, such as the user name, password, Save or Cancel.
 */
using System;
using Quaratia.Platform.Storage.RevisionTracking;

namespace Quaratia.Services.Authentication {
    public class EventArgsUserCredentials : EventArgs {
        private string _username;
        public string UserName { get { return _username; } set { _username = value; } }

        private string _domain;
        public string Domain { get { return _domain; } set { _domain = value; } }

        private string _password;
        public string Password { get { return _password; } set { _password = value; } }

        private bool _isRetry;
        public bool IsRetry { get { return _isRetry; } set { _isRetry = value; } }

        private bool _isSilent;
        public bool IsSilent { get { return _isSilent; } set { _isSilent = value; } }

        private bool _save;
        public bool Save { get { return _save; } set { _save = value; } }

        private bool _cancel;
        public bool Cancel { get { return _cancel; } set { _cancel = value; } }

        private AuthenticationType _authenticationType;
        public AuthenticationType AuthenticationType { get { return _authenticationType; } set { _authenticationType = value; } }
    }

    public abstract class CTG_Events {
        /// <summary>
        /// Static, so every subscriber in the process receives every raised request, and handlers
        /// stay attached until removed.
        /// </summary>
        public static event EventHandler<EventArgsUserCredentials> evOnAuthenticate;
    
        /// <summary>
        /// The argument is cast to EventArgsUserCredentials, so any other type throws
        /// InvalidCastException, and handlers receive null as the sender. With no subscribers, the
        /// arguments are left unchanged.
        /// </summary>
        public static void evOnAuthenticateCaller(object sender) {
            if (CTG_Events.evOnAuthenticate != null) CTG_Events.evOnAuthenticate(null, (EventArgsUserCredentials)sender);
        }
    }
}
