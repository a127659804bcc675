using System;
using NativeMessages;
using Quaratia.Win32Wrapper;

namespace Mercury.Common.Operation
{
	/// <summary>
	/// Base of a window that receives its messages as packets: the window procedure wraps each
	/// message in a packet, hands it to HandlePacket and returns the packet's result. Once the
	/// window is gone (WM_NCDESTROY, its last message) the exit handlers run; DispatchObject.Run
	/// uses them to end its loop with the window. Build A's twin is VLLa.wLLl (window procedure
	/// cFy3, packet handler iFIk, exit handlers pLLp/VLLz), whose packet is the same
	/// NativeMessages.WindowMessage; build B's NativeWindows.SubclassedWindow raises its Destroyed
	/// on WM_NCDESTROY the same way.
	/// </summary>
	public abstract class FuncPacketAbhor
	{
		private Action exitHandlers;

		/// <summary>
		/// Adds a handler run once the window has been destroyed.
		/// </summary>
		public void AddExitHandler(Action handler)
		{
			exitHandlers += handler;
		}

		/// <summary>
		/// Removes a handler added with AddExitHandler; one not added is ignored.
		/// </summary>
		public void RemoveExitHandler(Action handler)
		{
			exitHandlers -= handler;
		}

		/// <summary>
		/// Handles one message; the handler writes the window procedure's result into the packet.
		/// </summary>
		protected abstract void HandlePacket(ref WindowMessage packet);

		/// <summary>
		/// The window procedure: the result is the packet's, zero unless the handler set it.
		/// </summary>
		public nint WindowProc(nint handle, uint msg, nint wParam, nint lParam)
		{
			var packet = new WindowMessage
			{
				Handle = handle,
				Msg = (User32.WM) msg,
				WParam = wParam,
				LParam = lParam
			};
			HandlePacket(ref packet);
			// The exit handlers run after the handler has seen the window's last message.
			if (packet.Msg == User32.WM.NCDESTROY)
				exitHandlers?.Invoke();
			return packet.Result;
		}
	}
}
