/*
 * Holds a gesture record with its size, flags, gesture id, target window, location, two integer
 * ids, a 64-bit argument and an extra-argument size.
 */
namespace gLYl
{
	using aLGi;
	using BLBX;
	using cLiY;
	using Wintellect.PowerCollections;
	using System;
	using System.Collections.Concurrent;
	using System.Drawing;
	using System.Net.Sockets;
	using System.Runtime.InteropServices;
	using WLEd;
	using zLwV;
	
	public struct OLYK
	{
		public int Size;
	
		public Quaratia.Win32Wrapper.User32.GestureFlags Flags;
	
		public Quaratia.Win32Wrapper.User32.GestureId Id;
	
		public nint TargetWindow;
	
		/// <summary>
		/// The location is marshaled inline as an embedded struct.
		/// </summary>
		[MarshalAs(UnmanagedType.Struct)]
		public sLhV.hLhc Location;
	
		public int InstanceId;
	
		public int SequenceId;
	
		public long Arguments;
	
		public int ExtraArgumentsSize;
	
		/// <summary>
		/// Builds a one-line diagnostic from the flags, id, X and Y, InstanceId and SequenceId, and
		/// Arguments in hexadecimal. A text fetched from lLQ0.ELQe.ULf1 sits between Arguments and
		/// ExtraArgumentsSize.
		/// </summary>
		public override string ToString()
		{
			return "flags:" + Flags.ToString() + ",id:" + Id.ToString() + ",X:" + Location.ILh1.ToString() + ",Y:" + Location.WLhU.ToString() + ",cbArguments:" + InstanceId.ToString() + ",ibArguments:" + SequenceId.ToString() + ",Arguments:" + $"{Arguments.ToString("X")}" + lLQ0.ELQe.ULf1(557790) + ExtraArgumentsSize.ToString();
		}
	}
	
}
