using System.Collections.Generic;
using MelsaVanLib.Edits;

namespace uhN
{
    /// <summary>
    /// A paste of a block of cells into a repeater data table (build C; build B's pcf.Wcd). The
    /// constructor works out how many columns (UvME) and rows (VvMI) the block runs past the
    /// table, checks pasted header names, and keeps renames for existing columns whose names the
    /// header takes over (EvMG). The grid then builds the group of edits and hands it over with
    /// uvMq; commit and rollback run that group.
    /// </summary>
    public class Yh3 : CommandEditBase, VhG.ph8
    {
        /// <summary>New names for existing columns, keyed by column index.</summary>
        public readonly Dictionary<int, NJk.BJN> EvMG;
        /// <summary>How many columns the paste adds.</summary>
        public readonly int UvME;
        /// <summary>How many rows the paste adds.</summary>
        public readonly int VvMI;

        private readonly UJo.BJY data;
        private bool cancelled;
        private AhV.ohP groupEdit;
        private readonly int firstRow;
        private readonly int firstColumn;
        private readonly int rowCount;
        private readonly int columnCount;

        public Yh3(UJo.BJY data, NJk.BJN[][] cells, int startColumn, int startRow, bool addColumns)
        {
            this.data = data;
            EvMG = new Dictionary<int, NJk.BJN>();
            firstColumn = startColumn;
            firstRow = startRow;
            // Rows of the block that fit below the start row; the rest are rows to add. With 10
            // rows, start 7 and 5 pasted rows, 3 fit and VvMI is 2.
            int availableRows = data.lTjr() - evMO();
            rowCount = cells.Length;
            VvMI = System.Math.Max(0, rowCount - availableRows);
            int availableColumns = data.dTj8() - tvMx();
            columnCount = cells[0].Length;
            UvME = System.Math.Max(0, columnCount - availableColumns);
            int trimCount = 0;
            // Where columns may not be added, the overflow is cut from every pasted row below.
            if (!addColumns)
            {
                trimCount = UvME;
                UvME = 0;
            }
            // A start row of -1 means the first pasted row holds column names.
            if (startRow == -1)
            {
                NJk.BJN[] header = cells[0];
                List<string> remainingNames = new List<string>(data.ITLI());
                // The names of the columns the header overwrites may be reused by the pasted names.
                remainingNames.RemoveRange(startColumn, System.Math.Max(0, System.Math.Min(header.Length, remainingNames.Count - startColumn)));
                List<string> allNames = new List<string>(data.ITLI());
                List<string> duplicates = new List<string>();
                for (int o = 0; o < header.Length; ++o)
                {
                    NJk.BJN cell = header[o];
                    string name = cell.PTAL();
                    string error;
                    // The first name that fails stops the paste with its message.
                    if (!UJo.BJY.ColumnName(ref name, remainingNames, out error))
                    {
                        ShowError(error);
                        return;
                    }
                    cell.qTAr(name);
                    remainingNames.Add(name);
                    // A name another column still holds stays with the pasted column; the other
                    // column is renamed below.
                    if (allNames.Contains(name))
                    {
                        duplicates.Add(name);
                    }
                    allNames.Add(name);
                    header[o] = cell;
                }
                foreach (string duplicate in duplicates)
                {
                    fJ1.EJ5 column = data.hTjH(duplicate);
                    int index = column != null ? data.vTj2(column.RCFt()) : -1;
                    // Only a column outside the pasted header keeps a clash to resolve.
                    if (index == -1 || (index >= startColumn && index < startColumn + header.Length))
                    {
                        continue;
                    }
                    string name = duplicate;
                    string error;
                    if (!UJo.BJY.ColumnName(ref name, allNames, out error))
                    {
                        ShowError(error);
                        return;
                    }
                    allNames.Add(name);
                    EvMG[index] = new NJk.BJN(name);
                }
            }
            if (trimCount > 0)
            {
                for (int t = 0; t < cells.Length; ++t)
                {
                    NJk.BJN[] rowCells = cells[t];
                    NJk.BJN[] trimmed = new NJk.BJN[System.Math.Max(0, rowCells.Length - trimCount)];
                    for (int n = 0; n < trimmed.Length; ++n)
                    {
                        trimmed[n] = rowCells[n];
                    }
                    cells[t] = trimmed;
                }
            }
        }

        public UJo.BJY Data => data;

        private void ShowError(string message)
        {
            AppRuntime.AppHost.ShowInformationMessage(message);
            cancelled = true;
        }

        /// <summary>True when a pasted column name was refused and the paste stopped.</summary>
        public bool cvMW()
        {
            return cancelled;
        }

        /// <summary>Hands over the group of edits the paste runs; it must be set before commit.</summary>
        public void uvMq(AhV.ohP value)
        {
            groupEdit = value;
        }

        public override void Commit()
        {
            groupEdit.Commit();
            base.Commit();
        }

        public override void RollBack()
        {
            groupEdit.RollBack();
            base.RollBack();
        }

        /// <summary>The first row the paste writes (-1 for the header).</summary>
        public int evMO()
        {
            return firstRow;
        }

        /// <summary>The first column the paste writes.</summary>
        public int tvMx()
        {
            return firstColumn;
        }

        /// <summary>The last row the paste touches, capped at the table's last row.</summary>
        public int SvM3()
        {
            return System.Math.Min(Data.lTjr(), evMO() + rowCount) - 1;
        }

        /// <summary>The last column the paste touches, capped at the table's last column.</summary>
        public int ovMK()
        {
            return System.Math.Min(Data.dTj8(), tvMx() + columnCount) - 1;
        }
    }
}
