/*
 * Base for message-pump runners: Run optionally hooks a quit-posting handler onto the window's
 * exit, runs the subclass's ProcessNewMessages loop, then unhooks the same delegate and returns
 * the loop's result.
 */
using System;
using Quaratia.Win32Wrapper;

namespace Mercury.Common.Operation
{
	public abstract class DispatchObject
	{
		protected object Context;

		protected DispatchObject(object context)
		{
			Context = context;
		}

		public abstract int ProcessNewMessages();

	    public int Run(FuncPacketAbhor window = null)
	    {
	        Action quit = () => User32.PostQuitMessage(0);
	        if (window != null)
	            window.AddExitHandler(quit);
            var res = ProcessNewMessages();
	        if (window != null)
	            window.RemoveExitHandler(quit);
            return res;
	    }
	}
}
