/*
 * Eight ushort date and time fields, with DayOfWeek placed between Month and Day and counting from
 * Sunday as 0.
 */
using System;

namespace Interop.Native
{
	public struct SystemTime
	{
		public ushort Year;

		public ushort Month;

		public ushort DayOfWeek;

		public ushort Day;

		public ushort Hour;

		public ushort Minute;

		public ushort Second;

		public ushort Milliseconds;
	}
}
