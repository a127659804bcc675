using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using RIkh;
using RepeaterValues;
using CIaT;
using AIVB;
using c17M;
using iygO;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Action that updates chosen columns of a repeater; each row of the update table pairs a
    /// column caption with its replacement value.
    /// </summary>
    public class UpdateItemsInDataSetInfo : DataSetInfoWithRowSelection
    {
        private WIkm updateItemsDataSet;
        /// <summary>
        /// Kept parallel to columnNames: index i of each describes the same column, in the
        /// repeater's column order.
        /// </summary>
        private readonly List<Guid> columnIds = new List<Guid>();
        private readonly List<string> columnNames = new List<string>();
        
		public UpdateItemsInDataSetInfo(gzw.qzn a) : base(a)
        {
			SelectionType = ItemSelectionType.This;
            InitializeUpdateItemsDataSet();
		}

		public UpdateItemsInDataSetInfo(gzw.qzn a, Guid b) : base(a, b)
        {
            InitializeUpdateItemsDataSet();
		}

		private void InitializeUpdateItemsDataSet()
		{
			// The table starts with two columns: caption in column 0, replacement value in column
			// 1.
			UpdateItemsDataSet = new WIkm(Vmsi());
			UpdateItemsDataSet.jIk4();
			UpdateItemsDataSet.AIkC(0).Name = (sIVi.UIVh("Column1"));
			UpdateItemsDataSet.AIkC(1).Name = (sIVi.UIVh("Replacement Value"));
		}

		public override void WLPo(WIkm a, WIkm b)
		{
			base.WLPo(a, b);
			if (b == null)
				return;
			r1LL(b);
		}

		public bool r1LL(WIkm a)
		{
			bool changed = false;
			// Runs backwards so RemoveAt does not shift indices still to be visited.
			for (int i = columnIds.Count - 1; i >= 0; --i)
			{
				// Columns still present in the repeater are kept; only vanished ones lose their
				// row and entries.
				if (a.HIk5(columnIds[i]) != -1)
					continue;

				string columnCaption = columnNames[i];
				for (int row = 0; row < UpdateItemsDataSet.pI7c(); ++row)
				{
					CellValue controlLable = UpdateItemsDataSet.II7T(row, 0);
					if (controlLable.GetText() == columnCaption)
					{
						UpdateItemsDataSet.DeleteRow(row, true);
						break;
					}
				}

				columnIds.RemoveAt(i);
				columnNames.RemoveAt(i);
			}

			// Rows for known columns are packed from the top in repeater order; position is the
			// next slot to fill.
			int position = 0;
			for (int i = 0; i < a.GIk7(); ++i)
			{
				wIaH column = a.AIkC(i);
				int index = columnIds.IndexOf(column.bLCT());
				if (index != -1)
				{
					string oldName = columnNames[index];
					// Searching from position skips rows already placed, so a caption matched
					// earlier is not matched twice.
					for (int row = position; row < UpdateItemsDataSet.pI7c(); ++row)
					{
						CellValue controlLable = UpdateItemsDataSet.II7T(row, 0);
						if (oldName != controlLable.GetText())
							continue;

						if (row != position)
						{
							changed = true;
							UpdateItemsDataSet.uI7U(row, position, true);
						}

						if (oldName != column.Name)
						{
							changed = true;
							// Renames the row caption so it keeps matching the column after a
							// rename.
							UpdateItemsDataSet.pI7b(position, 0, new CellValue(column.Name), true, true);
						}

						++position;
						break;
					}

					// The old entry is removed and reinserted at i, so both lists end up in the
					// repeater's order.
					columnIds.RemoveAt(index);
					columnNames.RemoveAt(index);
				}

				columnIds.Insert(i, column.bLCT());
				columnNames.Insert(i, column.Name);
			}
			// True only when a row moved or was renamed; removals alone leave it false.
			return changed;
		}

		public override string GLPQ(AygU a = null)
		{
			string text = "";
			for (int i = 0; i < UpdateItemsDataSet.pI7c(); ++i)
			{
				CellValue valueView = UpdateItemsDataSet.SI7s(i, 0).XIaX();
				string value2 = valueView.GetText();
				CellValue controlLable = UpdateItemsDataSet.SI7s(i, 1).XIaX();
				string value3 = controlLable.GetText();
				if (text.Length > 0)
				{
                    text += ", ";
                }
                text += sIVi.CIVm("[[{0}]]={1}", value2, value3);
				// Past 30 characters the text is cut to 27 plus "...", e.g. a 40-character list
				// becomes 30 characters.
				if (text.Length > 30)
				{
					text = sIVi.CIVm("{0}...", text.Substring(0, 27));
					break;
				}
			}


			if (string.IsNullOrEmpty(text))
			{
				text = sIVi.UIVh("<none>");
			}

			switch (SelectionType)
			{
				case ItemSelectionType.This:
					return sIVi.CIVm("Update the column(s) of the {0} repeaters.", text);
				case ItemSelectionType.Rule:
					return sIVi.CIVm("{0} in the {1} repeaters.", text, RuleText);
				case ItemSelectionType.All:
					return sIVi.CIVm("Update the column(s) of all {0} repeaters.", text);
				case ItemSelectionType.Selected:
					return sIVi.CIVm("{0} in the {1} repeaters.", text, RowIndicesText);
				default:
					return text;
			}
		}

		public override string bLPf(string a, AygU b)
		{
			return a + ": " + sIVi.UIVh("Update Repeater ") + ": " + GLPQ();
		}

		public WIkm UpdateItemsDataSet
		{
			get
			{
				return updateItemsDataSet;
			}
			private set
			{
				updateItemsDataSet = value;
			}
		}

		/// <summary>
		/// Names of known columns that have no row in the update table yet.
		/// </summary>
		public List<string> UnaddedColumns
		{
			get
			{
				List<string> arrayList = new List<string>();
				for (int b = 0; b < columnIds.Count; ++b)
				{
					string item = columnNames[b];
					bool flag = false;
					for (int index = 0; index < UpdateItemsDataSet.pI7c(); ++index)
					{
						if (item == UpdateItemsDataSet.SI7s(index, 0).XIaX().GetText())
						{
							flag = true;
							break;
						}
					}
					if (!flag)
						arrayList.Add(item);
				}
				return arrayList;
			}
		}

		public List<Guid> UnaddedColumnIds
		{
			get
			{
                List<Guid> arrayList = new List<Guid>();
				for (int b = 0; b < columnIds.Count; ++b)
				{
					string item = columnNames[b];
					bool flag = false;
					for (int index = 0; index < UpdateItemsDataSet.pI7c(); ++index)
					{
						if (item == UpdateItemsDataSet.SI7s(index, 0).XIaX().GetText())
						{
							flag = true;
							break;
						}
					}
					if (!flag)
						arrayList.Add(columnIds[b]);
				}
				return arrayList;
			}
		}

		public bool k1LF(Objects.Repeater a)
		{
			WIkm data = a.Data;
			return this.r1LL(data);
		}

		public void O1Ls(Guid a)
		{
            // Counts the rows of columns that come before this one, so the new row is inserted in
            // column order.
            int index1 = columnIds.IndexOf(a);
			string text = columnNames[index1];
			int row = 0;
			string objValue = UpdateItemsDataSet.II7T(row, 0).GetText();
			for (int index2 = 0; index2 < index1; ++index2)
			{
				if (objValue == columnNames[index2])
				{
					++row;
					objValue = UpdateItemsDataSet.II7T(row, 0).GetText();
				}
			}

			UpdateItemsDataSet.fI71(row, true);
			UpdateItemsDataSet.pI7b(row, 0, new CellValue(text), true, true);
		}

		public void m1L9(int a)
		{
			UpdateItemsDataSet.DeleteRow(a, true);
		}

		public void m1LH(int a, int b, CellValue c)
		{
			UpdateItemsDataSet.pI7b(a, b, c, true, true);
		}

		public override string TypeName
		{
			get
			{
				return "Update Repeater";
			}
		}
	}
}
