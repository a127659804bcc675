/*
 * Event data carrying a row index, a column index and the JRX.CellData for that cell, all fixed at
 * construction.
 */
using System;
namespace rvw
{
  public class AvW : EventArgs
  {
    private readonly int row;
    private readonly int column;
    private readonly JRX.CellData data;

    public int Row => row;

    public int Column => column;

    public JRX.CellData Data => data;

    public AvW(int row, int column, JRX.CellData data)
    {
      this.row = row;
      this.column = column;
      this.data = data;
    }
  }
}
