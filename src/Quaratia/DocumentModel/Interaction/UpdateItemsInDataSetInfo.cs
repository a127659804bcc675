/*
 * Holds the edits of an update-repeater action as a two-column table whose rows pair a repeater
 * column caption with a replacement value. Two parallel lists, columnIds and columnNames, mirror
 * the repeater's columns. r1LL brings the lists and the table back in line whenever a repeater is
 * registered or passed to k1LF. Rows are matched by the caption text in column 0, so the table
 * rows and the tracked names must stay aligned. GetText summarizes the table, and UnaddedColumns
 * and UnaddedColumnIds list tracked columns that have no row yet.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using AIVB;

namespace Quaratia.DocumentModel.Interaction
{
    public class UpdateItemsInDataSetInfo : DataSetInfoWithRowSelection
    {
        private UJo.BJY updateItemsDataSet;
        /// <summary>
        /// Index i of columnIds and columnNames describes the same repeater column; every insert
        /// and removal touches both lists.
        /// </summary>
        private readonly List<Guid> columnIds = new List<Guid>();
        private readonly List<string> columnNames = new List<string>();
        
		public UpdateItemsInDataSetInfo(gzw.qzn a) : base(a)
        {
			// Only this constructor sets the default selection type.
			SelectionType = ItemSelectionType.This;
            InitializeUpdateItemsDataSet();
		}

		public UpdateItemsInDataSetInfo(gzw.qzn a, Guid b) : base(a, b)
        {
            InitializeUpdateItemsDataSet();
		}

		private void InitializeUpdateItemsDataSet()
		{
			UpdateItemsDataSet = new UJo.BJY(Vmsi());
			UpdateItemsDataSet.DTj5(UpdateItemsDataSet.dTj8(), true, null);
			UpdateItemsDataSet.fTj9(0).Name = (sIVi.UIVh("Column1"));
			UpdateItemsDataSet.fTj9(1).Name = (sIVi.UIVh("Replacement Value"));
		}

		public override void RegisterRepeaterScope(UJo.BJY a, UJo.BJY b)
		{
			base.RegisterRepeaterScope(a, b);
			if (b == null)
				return;
			r1LL(b);
		}

		public bool r1LL(UJo.BJY a)
		{
			bool changed = false;
			// Walks backwards so RemoveAt does not shift entries not yet visited. A column whose
			// id a.vTj2 reports as -1 loses its tracked entry and the first table row carrying its
			// caption.
			for (int i = columnIds.Count - 1; i >= 0; --i)
			{
				if (a.vTj2(columnIds[i]) != -1)
					continue;

				string columnCaption = columnNames[i];
				for (int row = 0; row < UpdateItemsDataSet.lTjr(); ++row)
				{
					NJk.BJN controlLable = UpdateItemsDataSet.eTLs(row, 0);
					if (controlLable.PTAL() == columnCaption)
					{
						UpdateItemsDataSet.DeleteRow(row, true);
						break;
					}
				}

				columnIds.RemoveAt(i);
				columnNames.RemoveAt(i);
			}

			// position counts the rows already placed in repeater column order. A matching row
			// found further down is moved up to it, so the rows end up ordered like the repeater's
			// columns. A renamed column gets its new caption written into column 0.
			int position = 0;
			for (int i = 0; i < a.dTj8(); ++i)
			{
				fJ1.EJ5 column = a.fTj9(i);
				int index = columnIds.IndexOf(column.RCFt());
				if (index != -1)
				{
					string oldName = columnNames[index];
					for (int row = position; row < UpdateItemsDataSet.lTjr(); ++row)
					{
						NJk.BJN controlLable = UpdateItemsDataSet.eTLs(row, 0);
						if (oldName != controlLable.PTAL())
							continue;

						if (row != position)
						{
							changed = true;
							UpdateItemsDataSet.MoveRow(row, position, true);
						}

						if (oldName != column.Name)
						{
							changed = true;
							UpdateItemsDataSet.yTLW(position, 0, new NJk.BJN(column.Name), true, true);
						}

						++position;
						break;
					}

					columnIds.RemoveAt(index);
					columnNames.RemoveAt(index);
				}

				// Re-inserting at i keeps the lists in the repeater's order. For example, tracked
				// [A,B] with columns [B,A]: B is found at 1, removed and inserted at 0, then A is
				// handled the same way, leaving [B,A].
				columnIds.Insert(i, column.RCFt());
				columnNames.Insert(i, column.Name);
			}
			// Only moves and renames set changed; removals in the first pass do not.
			return changed;
		}

		public override string GetText(CF6.oFZ a = null)
		{
			string text = "";
			for (int i = 0; i < UpdateItemsDataSet.lTjr(); ++i)
			{
				NJk.BJN valueView = UpdateItemsDataSet.DTLT(i, 0).lTAd();
				string value2 = valueView.PTAL();
				NJk.BJN controlLable = UpdateItemsDataSet.DTLT(i, 1).lTAd();
				string value3 = controlLable.PTAL();
				if (text.Length > 0)
				{
                    text += ", ";
                }
                text += sIVi.CIVm("[[{0}]]={1}", value2, value3);
				// Once the summary passes 30 characters it is cut to its first 27 and an ellipsis
				// is added, ending the loop.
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

		public override string GetInfoText(string a, CF6.oFZ b)
		{
			return a + ": " + sIVi.UIVh("Update Repeater ") + ": " + GetText();
		}

		public UJo.BJY UpdateItemsDataSet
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
		/// A tracked column counts as added when the column 0 text of some row equals its name.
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
					for (int index = 0; index < UpdateItemsDataSet.lTjr(); ++index)
					{
						if (item == UpdateItemsDataSet.DTLT(index, 0).lTAd().PTAL())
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
					for (int index = 0; index < UpdateItemsDataSet.lTjr(); ++index)
					{
						if (item == UpdateItemsDataSet.DTLT(index, 0).lTAd().PTAL())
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
			UJo.BJY data = a.Data;
			return this.r1LL(data);
		}

		public void O1Ls(Guid a)
		{
            // a must be a tracked id, because IndexOf returns -1 otherwise and columnNames[-1]
            // throws. The loop counts earlier tracked columns that already have rows, assuming the
            // rows follow tracked order, to find the insert row.
            int index1 = columnIds.IndexOf(a);
			string text = columnNames[index1];
			int row = 0;
			string objValue = UpdateItemsDataSet.eTLs(row, 0).PTAL();
			for (int index2 = 0; index2 < index1; ++index2)
			{
				if (objValue == columnNames[index2])
				{
					++row;
					objValue = UpdateItemsDataSet.eTLs(row, 0).PTAL();
				}
			}

			UpdateItemsDataSet.STjj(row, true);
			UpdateItemsDataSet.yTLW(row, 0, new NJk.BJN(text), true, true);
		}

		public void m1L9(int a)
		{
			UpdateItemsDataSet.DeleteRow(a, true);
		}

		public void m1LH(int a, int b, NJk.BJN c)
		{
			UpdateItemsDataSet.yTLW(a, b, c, true, true);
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
