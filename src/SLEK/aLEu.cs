/*
 * Holds an id, a pointer and a state word. Any nonzero state counts as set.
 */
namespace SLEK
{
	using gLER;
	using System;
	
	public struct aLEu
	{
		public uint Id;
	
		public nint Pointer;
	
		public uint State;
	
		public bool IsSet
		{
			get
			{
				return State != 0;
			}
		}
	}
}
