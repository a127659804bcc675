/*
 * Non-blocking pump: PeekMessage with PM_REMOVE takes any pending message, which is translated and
 * dispatched, and the loop spins without waiting until a WM_QUIT has been taken, then returns 0.
 */
using System;
using System.Threading;
using Quaratia.Win32Wrapper;
using Mercury.Common.Operation;

namespace Quaratia.Core.Thread
{
	public class ThreadContext : DispatchObject
	{
		public ThreadContext(object context = null) : base(context)
		{
		}

		public override int ProcessNewMessages()
		{
			User32.MSG message;
			do
			{
				if (User32.PeekMessage(out message, IntPtr.Zero, 0, 0, User32.PeekMessageFlags.PM_REMOVE))
				{
					User32.TranslateMessage(ref message);
					User32.DispatchMessage(ref message);
				}
			} while (message.message != (uint)User32.WM.QUIT);
			return 0;
		}
	}
}
