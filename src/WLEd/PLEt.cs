/*
 * Mirrors a system-information layout: processor architecture, page size, address range, processor
 * mask, processor counts and levels. OemId recombines the architecture with the reserved word
 * after it.
 */
namespace WLEd
{
	using System;
	
	public struct PLEt
	{
		public ushort ProcessorArchitecture;
	
		private ushort reserved;
	
		public uint PageSize;
	
		public nint MinimumApplicationAddress;
	
		public nint MaximumApplicationAddress;
	
		public nint ActiveProcessorMask;
	
		public uint NumberOfProcessors;
	
		public uint ProcessorType;
	
		public uint AllocationGranularity;
	
		public ushort ProcessorLevel;
	
		public ushort ProcessorRevision;
	
		public uint OemId
		{
			get
			{
				// The architecture is shifted left 8 bits and ORed with the reserved word.
				// Architecture 9 with reserved 0 gives 0x900.
				return (uint)(ProcessorArchitecture << 8) | reserved;
			}
		}
	}
}
