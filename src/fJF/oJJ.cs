/*
 * Event data that carries two BJN values and a row and column, all fixed at construction.
 */
namespace fJF
{
	using System;

	public class oJJ : EventArgs
	{
		private readonly NJk.BJN firstValue;

		private readonly NJk.BJN secondValue;

		private readonly int row;

		private readonly int column;

		[System.Runtime.CompilerServices.SpecialName]
		public NJk.BJN jTjJ() => firstValue;

		[System.Runtime.CompilerServices.SpecialName]
		public NJk.BJN vTjq() => secondValue;

		public int Row => row;

		public int Column => column;

		/// <summary>
		/// The values are stored as given, with no range check on row or column.
		/// </summary>
		public oJJ(NJk.BJN firstValue, NJk.BJN secondValue, int row, int column)
		{
			VxDz.txDm.oWct5B();
			this.firstValue = firstValue;
			this.secondValue = secondValue;
			this.row = row;
			this.column = column;
		}
	}
}
