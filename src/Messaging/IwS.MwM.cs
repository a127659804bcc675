using System;

namespace Messaging
{
    /// <summary>
    /// Immutable wrapper: the message is fixed at construction and exposed read-only.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
		private readonly Dwr.lwI message;
		public MessageEventArgs(Dwr.lwI message)
		{
			this.message = message;
		}

		public Dwr.lwI Message
		{
			get
			{
			return message;
			}
		}
    }
}
