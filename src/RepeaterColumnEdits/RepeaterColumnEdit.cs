/*
 * Base for repeater edits tied to one column index, with helpers that insert or delete that column
 * in the repeater data using the edit's major flag.
 */
using UJo;
using RepeaterDataEdits;

namespace RepeaterColumnEdits
{
	public abstract class RepeaterColumnEdit : RepeaterDataEdit
	{
		private readonly int column;
		public int Column
		{
			get
			{
				return column;
			}
		}
		protected RepeaterColumnEdit(BJY data, int column, bool major = true)
			: base(data, major)
		{
			this.column = column;
		}
		protected void InsertColumn()
		{
			Data.DTj5(Column, isMajor, null);
		}
		protected void DeleteColumn()
		{
			Data.DeleteColumn(Column, isMajor);
		}
	}
}
