/*
 * Exception type whose only constructor takes a message and an inner cause.
 */
using System;

namespace XVK
{
	public class XVKResourceNotFoundException : Exception
	{
		public XVKResourceNotFoundException(string message, Exception e) : base(message, e) { }
	}
}
