/*
 * Event arguments that carry one read-only message string, set at construction.
 */
using System;

namespace HD0
{
	public class vDQ : EventArgs
	{
		private readonly string _message;

		public string Message => _message;

		public vDQ(string Message)
		{
			Lraj.eraw.uYtZJ6();
			
			_message = Message;
		}
	}
}
