/*
 * Keeps a row's cells as a list inside a SVST.kVS9 holder. Cells are looked up and removed by
 * column id, given directly or taken from a column object through bLCT(). Attach passes md to
 * every cell and then to the row's own holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RepeaterCells;

namespace RepeaterRows
{
	public class DataRow : wORE.RORG
	{
		private readonly SVST.kVS9<List<DataCell>> cells;

		[SpecialName]
		private List<DataCell> GetCells()
		{
			return cells.Value;
		}

		[SpecialName]
		private void SetCells(List<DataCell> value)
		{
			cells.Value = value;
		}

		public DataRow(cOam.GOad errInfo, Guid id)
			: base(errInfo, id)
		{
			dLvA.DLvO.MTTr();
			cells = new SVST.kVS9<List<DataCell>>(null, true);
		}

		public void Add(DataCell element)
		{
			GetCells().Add(element);
		}

		public DataCell GetCell(CIaT.wIaH col)
		{
			return GetCell(col.bLCT());
		}

		public DataCell GetCell(Guid colId)
		{
			// Returns the first cell whose column id matches, or null when none does.
			return GetCells().FirstOrDefault(cell => colId == cell.GetColumnId());
		}

		public void Remove(CIaT.wIaH col)
		{
			Remove(col.bLCT());
		}

		public void Remove(Guid colId)
		{
			// ToList takes a snapshot so that removing from the same list inside the loop does not
			// break enumeration; every matching cell is removed, duplicates included.
			foreach (DataCell element in GetCells().Where(cell => cell.GetColumnId() == colId).ToList())
			{
				GetCells().Remove(element);
			}
		}

		public void Attach(KVZ4.bVZ5 md)
		{
			foreach (DataCell element in GetCells())
			{
				element.Attach(md);
			}
			cells.TVSQ(md, null);
		}

		public override string TypeName
		{
			get
			{
				return lLQ0.ELQe.ULf1(298766);
			}
		}
	}
}
