/*
 * A native layout with a pointer, an integer enable field, lLhs data and 40 reserved bytes.
 */
namespace cLiY
{
	using gLh9;
	using System;
	
	public unsafe struct VLiB
	{
		public nint Pointer;
	
		public int EnabledValue;
	
		public lLhs Data;
	
		private int reserved1;
	
		private int reserved2;
	
		private fixed byte reserved3[32];
	
		/// <summary>
		/// Reads true for any positive value and writes exactly 1 or 0.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return EnabledValue > 0;
			}
			set
			{
				EnabledValue = value ? 1 : 0;
			}
		}
	}
}
