/*
 * Sequential device-mode record. CharSet.Auto marshals the two 32-character strings as UTF-16 on
 * current Windows, so each takes 64 bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct DevMode
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string DeviceName;

		public short SpecVersion;

		public short DriverVersion;

		/// <summary>
		/// Size must hold the byte size of this struct before a Win32 call, and DriverExtra gives
		/// the count of driver bytes that follow it, normally 0 for this managed copy.
		/// </summary>
		public short Size;

		public short DriverExtra;

		/// <summary>
		/// Fields is a bitmask that marks which of the following members hold meaningful values.
		/// </summary>
		public int Fields;

		/// <summary>
		/// PositionX through DisplayFixedOutput fill the slot that Windows shares with printer
		/// settings, so those settings are not readable here.
		/// </summary>
		public int PositionX;

		public int PositionY;

		public int DisplayOrientation;

		public int DisplayFixedOutput;

		public short Color;

		public short Duplex;

		public short YResolution;

		public short TTOption;

		public short Collate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string FormName;

		public short LogPixels;

		public int BitsPerPel;

		public int PelsWidth;

		public int PelsHeight;

		public int DisplayFlags;

		public int DisplayFrequency;

		public int ICMMethod;

		public int ICMIntent;

		public int MediaType;

		public int DitherType;

		public int Reserved1;

		public int Reserved2;

		public int PanningWidth;

		public int PanningHeight;
	}
}
