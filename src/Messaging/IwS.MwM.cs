/*
 * Wraps one Dwr.ProviderMessage as event arguments; the reference is fixed by the constructor.
 */
using System;

namespace Messaging
{
    public class MessageEventArgs : EventArgs
    {
		private readonly Dwr.ProviderMessage message;
		public MessageEventArgs(Dwr.ProviderMessage message)
		{
			this.message = message;
		}

		public Dwr.ProviderMessage Message
		{
			get
			{
			return message;
			}
		}
    }
}
