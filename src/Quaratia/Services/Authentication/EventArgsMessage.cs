/*
 * Wraps an RP.Message as event data; the message is set once in the constructor and can only be
 * read afterwards.
 */
using System;
using System.Xml.Serialization;

namespace Quaratia.Services.Authentication {

    public class EventArgsMessage : EventArgs {
        public EventArgsMessage(RP.Message message) {
            _message = message;
        }

        private readonly RP.Message _message;
        public RP.Message Message {
            get { return _message; }
        }
    }
}
