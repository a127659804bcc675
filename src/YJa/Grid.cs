/*
 * Holds a rectangular grid of values in a two-dimensional array and supports cloning, row-major
 * enumeration and structural edits. Each insert, remove or move builds a fresh array of the new
 * size and fills it through the shared Copy routine. Copy asks a small index-map object where each
 * old cell lands, and the new array then replaces the field. An insert leaves its new row or
 * column at the default value of T, and a remove drops the cells that map to -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace YJa
{
   public class Grid<T> : ICloneable, IEnumerable<T>
   {
      /// <summary>
      /// Replaced wholesale by every structural edit, so any enumeration still running reads the
      /// new array from then on.
      /// </summary>
      private T[,] cells;

      public Grid(int rows, int columns)
      {
         cells = new T[rows, columns];
      }

      public T this[int row, int column] { get { return cells[row, column]; } set { cells[row, column] = value; } }

      public object Clone()
      {
         // MemberwiseClone alone would make both grids share one array, so the copy gets its own
         // array on the next line. The elements are still copied shallowly, so reference-type
         // values stay shared.
         Grid<T> copy = (Grid<T>)base.MemberwiseClone();
         copy.cells = (T[,])cells.Clone();
         return copy;
      }

      public int Rows { get { return cells.GetLength(0); } }

      public int Columns { get { return cells.GetLength(1); } }

      public void InsertRow(int index)
      {
         int rows = cells.GetLength(0) + 1;
         int columns = cells.GetLength(1);
         var result = new T[rows, columns];
         // Every old row at or after index moves down by one, which leaves row index as default
         // values in the new array.
         Copy(cells, result, new RowInsertion(index));
         cells = result;
      }

      public void InsertColumn(int index)
      {
         int columns = cells.GetLength(1);
         int rows = cells.GetLength(0);
         int newColumns = columns + 1;
         var result = new T[rows, newColumns];
         Copy(cells, result, new ColumnInsertion(index));
         cells = result;
      }

      /// <summary>
      /// The loop runs lazily, so the row is read when the caller enumerates it, not when this is
      /// called.
      /// </summary>
      public IEnumerable<T> GetRow(int row)
      {
         for (int i = 0; i < this.Columns; i = i + 1)
         {
            yield return this[row, i];
         }
      }

      public IEnumerable<T> GetColumn(int column)
      {
         for (int i = 0; i < this.Rows; i++)
         {
            yield return this[i, column];
         }
      }

      public void RemoveRow(int row)
      {
         // The new array has one row fewer. RowRemoval maps the removed row to -1, so Copy skips
         // it and the rows below move up into the gap.
         int delta = cells.GetLength(0) - 1;
         int axis = cells.GetLength(1);
         var result = new T[delta, axis];
         Copy(cells, result, new RowRemoval(row));
         cells = result;
      }

      public void RemoveColumn(int column)
      {
         int columns1 = cells.GetLength(1);
         int num = columns1 - 1;
         int rows = cells.GetLength(0);
         var result = new T[rows, num];
         Copy(cells, result, new ColumnRemoval(column));
         cells = result;
      }

      public void MoveRows(int from, int count, int to)
      {
         var result = new T[cells.GetLength(0), cells.GetLength(1)];
         // The array keeps its size; only positions change. For the exact placement of the moved
         // block, see RowMove.
         Copy(cells, result, new RowMove(from, count, to));
         cells = result;
      }

      public void MoveColumns(int from, int count, int to)
      {
         var result = new T[cells.GetLength(0), cells.GetLength(1)];
         Copy(cells, result, new ColumnMove(from, count, to));
         cells = result;
      }

      /// <summary>
      /// Loops over the source bounds, not the destination. The map must therefore give an in-range
      /// target, or a negative one to drop the cell.
      /// </summary>
      private static void Copy(T[,] from, T[,] to, IIndexMap transform)
      {
         for (int i = 0; i < from.GetLength(0); i = i + 1)
         {
            for (int j = 0; j < from.GetLength(1); j = j + 1)
            {
               transform.Map(i, j, out int newRow, out int newColumn);
               if (newRow >= 0 && newColumn >= 0)
               {
                  to[newRow, newColumn] = from[i, j];
               }
            }
         }
      }

      /// <summary>
      /// Yields cells row by row, left to right within each row.
      /// </summary>
      public IEnumerator<T> GetEnumerator()
      {
         for (int i = 0; i < this.Rows; i = i + 1)
         {
            for (int j = 0; j < this.Columns; j = j + 1)
            {
               yield return this[i, j];
            }
         }
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      /// <summary>
      /// Maps an old cell position to its position in the rebuilt array. A negative result means
      /// the cell is dropped.
      /// </summary>
      private interface IIndexMap { void Map(int row, int column, out int newRow, out int newColumn); }

      private class RowInsertion : IIndexMap
      {
         private readonly int index;

         public RowInsertion(int index) { this.index = index; }

         public void Map(int row, int column, out int newRow, out int newColumn)
         {
            newRow = row >= index ? row + 1 : row;
            newColumn = column;
         }
      }

      private class RowRemoval : IIndexMap
      {
         private readonly int index;

         public RowRemoval(int index) { this.index = index; }

         public void Map(int row, int column, out int newRow, out int newColumn)
         {
            if (row >= index)
            {
               if (row == index)
               {
                  // Both coordinates are set to -1 because Copy only checks that neither is
                  // negative before writing.
                  newRow = -1;
                  newColumn = -1;
               }
               else
               {
                  newRow = row - 1;
                  newColumn = column;
               }
            }
            else
            {
               newRow = row;
               newColumn = column;
            }
         }
      }

      private class RowMove : IIndexMap
      {
         private readonly int start;
         private readonly int length;
         private readonly int target;

         /// <summary>
         /// A move toward a lower index is rewritten as its mirror: the rows between to and from
         /// move forward past the block. After that, Map needs just one rule for both directions.
         /// </summary>
         public RowMove(int from, int count, int to)
         {
            if (to >= from)
            {
               start = from;
               length = count;
               target = to;
            }
            else
            {
               start = to;
               length = from - to;
               // For example, from=4, count=2, to=1 gives start=1, length=3 and target=6. Rows 1
               // to 3 go to 3 to 5, and rows 4 and 5 go to 1 and 2.
               target = from + count;
            }
         }

         public void Map(int row, int column, out int newRow, out int newColumn)
         {
            // Rows before start and rows at or after target keep their place. Only the span from
            // start to target is shuffled.
            if (row >= start)
            {
               if (row >= target)
               {
                  newRow = row;
               }
               else if (row >= start + length)
               {
                  newRow = row - length;
               }
               else
               {
                  // The block shifts so that its last row lands just before target. For example,
                  // from=1, count=2, to=5 sends rows 1 and 2 to 3 and 4, and rows 3 and 4 to 1 and
                  // 2.
                  newRow = row + (target - start - length);
               }
               newColumn = column;
            }
            else
            {
               newRow = row;
               newColumn = column;
            }
         }
      }

      private class ColumnMove : IIndexMap
      {
         private readonly int start;
         private readonly int length;
         private readonly int target;

         public ColumnMove(int from, int count, int to)
         {
            // This mirrors RowMove's constructor with the branches swapped. The same from/count/to
            // values give the same layout on columns.
            if (to < from)
            {
               start = to;
               length = from - to;
               target = from + count;
            }
            else
            {
               start = from;
               length = count;
               target = to;
            }
         }

         public void Map(int row, int column, out int newRow, out int newColumn)
         {
            // This nests the checks differently from RowMove.Map but gives the same mapping.
            // Columns outside the range from start to target stay put.
            if (column < target)
            {
               if (column >= start)
               {
                  if (column < start + length)
                  {
                     newColumn = column + (target - start - length);
                  }
                  else
                  {
                     newColumn = column - length;
                  }
                  newRow = row;
               }
               else
               {
                  newColumn = column;
                  newRow = row;
               }
            }
            else
            {
               newColumn = column;
               newRow = row;
            }
         }
      }

      private class ColumnInsertion : IIndexMap
      {
         private readonly int index;

         public ColumnInsertion(int index) { this.index = index; }

         public void Map(int row, int column, out int newRow, out int newColumn)
         {
            newRow = row;
            if (column >= index)
            {
               int num2 = column + 1;
               newColumn = num2;
            }
            else
            {
               newColumn = column;
            }
         }
      }

      private class ColumnRemoval : IIndexMap
      {
         private readonly int index;

         public ColumnRemoval(int index) { this.index = index; }

         public void Map(int row, int column, out int newRow, out int newColumn)
         {
            // The row is set first because the removal branch overwrites it with -1.
            newRow = row;
            if (column >= index)
            {
               if (column == index)
               {
                  newColumn = -1;
                  newRow = -1;
               }
               else
               {
                  newColumn = column - 1;
               }
            }
            else
            {
               newColumn = column;
            }
         }
      }
   }
}
