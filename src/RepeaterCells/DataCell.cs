/*
 * Holds one cell: a column id, plus a CellValue kept inside an SVST.kVS9 container that Attach
 * links to a KVZ4.bVZ5 object. The payload is read and written through Value, which turns incoming
 * objects into typed CellValues. GetKey pairs the column id with the result of bORZ().
 */
using System;
using System.Runtime.CompilerServices;
using RepeaterValues;

namespace RepeaterCells
{
	public class DataCell : wORE.RORG
	{
		private Guid columnId;

		private readonly SVST.kVS9<CellValue> cellValue;

		public DataCell(cOam.GOad errInfo, Guid id)
			: base(errInfo, id)
		{
			dLvA.DLvO.MTTr();
			cellValue = new SVST.kVS9<CellValue>(default(CellValue), true);
		}

		public DataCell(Guid id, string name, cOam.GOad errInfo)
			: base(errInfo)
		{
			dLvA.DLvO.MTTr();
			cellValue = new SVST.kVS9<CellValue>(default(CellValue), true);
			SetColumnId(id);
			// A string name goes through CellValue.SetValue, so the cell starts out typed as Text.
			Value = name;
		}

		[SpecialName]
		public Guid GetColumnId()
		{
			return columnId;
		}

		[SpecialName]
		public void SetColumnId(Guid value)
		{
			columnId = value;
		}

		[SpecialName]
		public CellValue GetCellValue()
		{
			return cellValue.Value;
		}

		[SpecialName]
		private void SetCellValue(CellValue value)
		{
			cellValue.Value = value;
		}

		public object Value
		{
			get
			{
				CellValue value = GetCellValue();
				return value.Value;
			}
			set
			{
				// CellValue is a struct, so this is a copy; without the SetCellValue write-back
				// the change would be lost.
				CellValue current = GetCellValue();
				current.SetValue(value);
				SetCellValue(current);
			}
		}

		public Quaratia.DocumentModel.DataType Type
		{
			get
			{
				return GetCellValue().Type;
			}
		}

		public ValueTypes.ValuePair<Guid, Guid> GetKey()
		{
			return new ValueTypes.ValuePair<Guid, Guid>(GetColumnId(), bORZ());
		}

		public void Attach(KVZ4.bVZ5 md)
		{
			cellValue.TVSQ(md, null);
		}

		public override string TypeName
		{
			get
			{
				return lLQ0.ELQe.ULf1(298620);
			}
		}
	}
}
