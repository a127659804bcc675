/*
 * Holds file attribute data: the attributes, three timestamps, and the size split into 32-bit
 * words.
 */
namespace zLwV
{
	using Quaratia;
	using gLER;
	
	public struct tLwc
	{
		public Quaratia.Win32Wrapper.Kernel32.FileAttributes Attributes;
	
		public FLEC CreationTime;
	
		public FLEC LastAccessTime;
	
		public FLEC LastWriteTime;
	
		public ulong FileSize
		{
			get
			{
				// The high word is shifted up 32 bits, so high 1 and low 5 give 4294967301.
				return ((ulong)FileSizeHigh << 32) | FileSizeLow;
			}
		}
	
		public uint FileSizeHigh;
	
		public uint FileSizeLow;
	}
}
