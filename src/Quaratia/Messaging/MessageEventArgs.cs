/*
 * Carries one message string to event handlers; it is set once in the constructor, exposed
 * read-only, and may be null.
 */
using System;
using VxDz;

namespace Quaratia.Messaging
{
    public class MessageEventArgs : EventArgs
    {
        private readonly string message;

        public MessageEventArgs(string message)
        {
            txDm.oWct5B();
            this.message = message;
        }

        public string Message
        {
            get
            {
                return message;
            }
        }
    }
}
