/*
 * Carries the old and new CellValue of a changed cell, together with its row and column index, in
 * readonly fields exposed only through getters.
 */
using System;
using System.Runtime.CompilerServices;
using RepeaterValues;

namespace RepeaterEvents
{
	public class CellValueChangedEventArgs : EventArgs
	{
		private readonly CellValue oldValue;

		private readonly CellValue newValue;

		private readonly int row;

		private readonly int column;

		[SpecialName]
		public CellValue GetOldValue()
		{
			return oldValue;
		}

		[SpecialName]
		public CellValue GetNewValue()
		{
			return newValue;
		}

		public int Row
		{
			get
			{
				return row;
			}
		}

		public int Column
		{
			get
			{
				return column;
			}
		}
	}
}
