/*
 * Works out, at construction, how a grid of cells pastes into repeater data from a start row and
 * column. It finds how many rows and columns overflow the data and, when the first row is titles,
 * which column names to use. Naming failures show a message and set HasFailed. Applying and
 * undoing go through EditGroup, which must be assigned first.
 */
using System.Collections.Generic;
using fJ1;
using NJk;
using RepeaterEdits.Repeaters;
using RepeaterDataEdits;
using UJo;
using Wgh;
using Shared.Numerics;

namespace RepeaterEdits.Rows
{
    public class PasteDataEdit : RepeaterDataEdit
    {
        public readonly Dictionary<int, BJN> ColumnsIndicesToAdd = new Dictionary<int, BJN>();
        public readonly int AddedColumnCount;
        public readonly int AddedRowCount;
        public readonly bool IncludesTitles;

        private bool hasFailed;
        private RepeaterEditGroup editGroup;
        private readonly int rowIndex;
        private readonly int columnIndex;
        private readonly int rowCount;
        private readonly int columnCount;

        public PasteDataEdit(BJY data, BJN[][] dataToPaste, int columnIndex, int rowIndex, bool canAddColumns) : base(data, false)
        {
            this.columnIndex = columnIndex;
            this.rowIndex = rowIndex;

            // Rows past the end become added rows: with lTjr() at 10, RowIndex 8 and 5 pasted
            // rows, 2 fit and AddedRowCount is 3.
            int availableRows = data.lTjr() - RowIndex;
            rowCount = dataToPaste.Length;
            AddedRowCount = NumberExtensions.Max(0, rowCount - availableRows);

            int availableColumns = data.Columns.Count - ColumnIndex;
            // Width comes from the first pasted row only, and the overflow follows the same rule
            // as rows.
            columnCount = dataToPaste[0].Length;
            AddedColumnCount = NumberExtensions.Max(0, columnCount - availableColumns);

            int columnsToCut = 0;
            // Without permission to add columns, the overflow is trimmed from every row at the end
            // instead.
            if (!canAddColumns)
            {
                columnsToCut = AddedColumnCount;
                AddedColumnCount = 0;
            }

            // A row index of -1 marks the first pasted row as column titles.
            IncludesTitles = rowIndex == -1;

            if (IncludesTitles)
            {
                BJN[] titles = dataToPaste[0];

                var currentColumns = new List<string>(data.ITLI());
                // Drops the names the titles will overwrite, so titles are checked only against
                // columns that stay: A,B,C,D at index 1 with two titles leaves A,D.
                currentColumns.RemoveRange(columnIndex, NumberExtensions.Min(dataToPaste[0].Length, currentColumns.Count - columnIndex));

                var allColumns = new List<string>(data.ITLI());
                // allColumns also gets the names wTj6 returns for the titles reaching past dTj8():
                // 2 titles at index 3 with dTj8() at 4 ask for 1.
                List<string> newColumns = zgc.ITqD<string>(data.wTj6(dataToPaste[0].Length + columnIndex - data.dTj8()));
                allColumns.AddRange(newColumns);

                var duplicates = new List<string>();

                for (int i = 0; i < titles.Length; i++)
                {
                    BJN title = titles[i];
                    string name = title.PTAL();
                    // ColumnName can change name through ref. On failure construction stops here,
                    // which skips the trimming below.
                    if (!BJY.ColumnName(ref name, currentColumns, out string error))
                    {
                        ShowError(error);
                        return;
                    }

                    title.qTAr(name);
                    currentColumns.Add(name);
                    // A title that matches an existing name, a name from wTj6 or an earlier title
                    // is queued for a second naming pass.
                    if (allColumns.Contains(name))
                    {
                        duplicates.Add(name);
                    }
                    allColumns.Add(name);
                    titles[i] = title;
                }

                foreach (string duplicate in duplicates)
                {
                    string name = duplicate;
                    EJ5 existing = data.hTjH(name);
                    // The index is the duplicate's existing column. Failing that, it is the name's
                    // position among newColumns counted from dTj8(). If neither matches, the key
                    // stays -1.
                    int index = existing != null ? data.vTj2(existing.RCFt()) : -1;

                    if (index == -1)
                    {
                        int newIndex = data.dTj8();
                        foreach (string newColumn in newColumns)
                        {
                            if (newColumn == name)
                            {
                                index = newIndex;
                                break;
                            }
                            newIndex++;
                        }
                    }

                    if (!BJY.ColumnName(ref name, allColumns, out string error))
                    {
                        ShowError(error);
                        return;
                    }

                    // Adding the chosen name makes later duplicates avoid it. A second duplicate
                    // with the same index overwrites the dictionary entry.
                    allColumns.Add(name);
                    ColumnsIndicesToAdd[index] = new BJN(name);
                }
            }

            if (columnsToCut <= 0)
            {
                return;
            }

            for (int i = 0; i < dataToPaste.Length; i++)
            {
                BJN[] dataRow = dataToPaste[i];
                // Keeps the leading cells: a 5-cell row with 2 columns to cut becomes its first 3
                // cells.
                BJN[] rowToAdd = new BJN[dataRow.Length - columnsToCut];

                for (int j = 0; j < rowToAdd.Length; j++)
                {
                    rowToAdd[j] = dataRow[j];
                }

                dataToPaste[i] = rowToAdd;
            }
        }

        private void ShowError(string message)
        {
            AppRuntime.AppHost.Services.dCth(message, AppRuntime.AppHost.InformationTitle, Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.None);
            HasFailed = true;
        }

        public bool HasFailed { get => hasFailed; set => hasFailed = value; }
        public RepeaterEditGroup EditGroup { private get => editGroup; set => editGroup = value; }

        /// <summary>
        /// The constructor leaves EditGroup null, so the caller must set it before Commit or
        /// RollBack.
        /// </summary>
        public override void Commit()
        {
            EditGroup.Commit();
            base.Commit();
        }

        public override void RollBack()
        {
            EditGroup.RollBack();
            base.RollBack();
        }

        public int RowIndex => rowIndex;
        public int ColumnIndex => columnIndex;
        public int RowCount => rowCount;
        public int ColumnCount => columnCount;
        /// <summary>
        /// Clamped to the data's rows: lTjr() at 10, RowIndex 8 and RowCount 5 give min(10, 13) - 1
        /// = 9.
        /// </summary>
        public int LastRowIndex => NumberExtensions.Min(Data.lTjr(), RowIndex + RowCount) - 1;
        public int LastColumnIndex => NumberExtensions.Min(Data.dTj8(), ColumnIndex + ColumnCount) - 1;
    }
}
