/*
 * Keeps a resizable two-dimensional grid on a rectangular array, where rows and columns can be
 * inserted, removed or moved as blocks. Each structural change allocates a new array of the target
 * size and calls Copy with a private index transform. The transform maps every old cell position
 * to its new one, or to a negative position when the cell is dropped, and the field then points at
 * the new array. Cells that no transform maps to keep default(T), which is how inserted rows and
 * columns come out empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuaratiaClass
{
    public class Array2D<T> : ICloneable, IEnumerable<T>
    {
        /// <summary>
        /// Replaced, not resized, by every insert, remove and move; the other members read it
        /// afresh each time, so they always see the current array.
        /// </summary>
        private T[,] items;
        public Array2D(int rows, int columns)
        {
            items = new T[rows, columns];
        }
        public T this[int row, int column]
        {
            get
            {
                return items[row, column];
            }
            set
            {
                items[row, column] = value;
            }
        }
        public object Clone()
        {
            Array2D<T> copy = (Array2D<T>)MemberwiseClone();
            // Array.Clone is shallow, so reference-type elements are shared between the two grids,
            // but inserting, removing or moving cells in one leaves the other's layout unchanged.
            copy.items = (T[,])items.Clone();
            return copy;
        }
        public int Rows
        {
            get
            {
                return items.GetLength(0);
            }
        }
        public int Columns
        {
            get
            {
                return items.GetLength(1);
            }
        }
        public void InsertRow(int index)
        {
            // The new row at index gets no source cell and so holds default(T); an index equal to
            // Rows appends a row at the bottom.
            T[,] newItems = new T[items.GetLength(0) + 1, items.GetLength(1)];
            Copy(items, newItems, new RowInserter(index));
            items = newItems;
        }
        private class RowInserter : IIndexTransform
        {
            private readonly int index;
            public RowInserter(int a)
            {
                index = a;
            }
            /// <summary>
            /// Rows above index keep their number and the rest shift down one, e.g. with index 2,
            /// old rows 0,1,2,3 go to 0,1,3,4, leaving row 2 free.
            /// </summary>
            public void Map(int a, int b, out int c, out int d)
            {
                d = b;
                if (a < index)
                    c = a;
                else
                    c = a + 1;
            }
        }
        private class RowRemover : IIndexTransform
        {
            private readonly int index;
            public RowRemover(int a)
            {
                index = a;
            }
            /// <summary>
            /// The removed row maps to (-1,-1), which Copy skips; rows after it move up one, so
            /// with index 1, old rows 0,1,2 go to 0, dropped, 1.
            /// </summary>
            public void Map(int a, int b, out int c, out int d)
            {
                d = b;
                if (a < index)
                    c = a;
                else
                    if (a == index)
                {
                    c = -1;
                    d = -1;
                }
                else
                    c = a - 1;
            }
        }
        public void InsertColumn(int index)
        {
            int columns = items.GetLength(1);
            T[,] newItems = new T[items.GetLength(0), columns + 1];
            Copy(items, newItems, new ColumnInserter(index));
            items = newItems;
        }
        private class ColumnInserter : IIndexTransform
        {
            private readonly int index;
            public ColumnInserter(int a)
            {
                index = a;
            }
            /// <summary>
            /// Same shift as RowInserter, applied to the column coordinate while the row is kept.
            /// </summary>
            public void Map(int a, int b, out int c, out int d)
            {
                c = a;
                if (b < index)
                    d = b;
                else
                    d = b + 1;
            }
        }
        /// <summary>
        /// Lazy: cells are read only when enumerated, from whatever array the field holds then, and
        /// Columns is rechecked on every step.
        /// </summary>
        public IEnumerable<T> GetRow(int index)
        {
            for (var i = 0; i < Columns; i++)
                yield return this[index, i];
        }
        public IEnumerable<T> GetColumn(int index)
        {
            for (var i = 0; i < Rows; i++)
                yield return this[i, index];
        }
        public void RemoveRow(int a)
        {
            T[,] newItems = new T[items.GetLength(0) - 1, items.GetLength(1)];
            Copy(items, newItems, new RowRemover(a));
            items = newItems;
        }
        public void RemoveColumn(int a)
        {
            T[,] newItems = new T[items.GetLength(0), items.GetLength(1) - 1];
            Copy(items, newItems, new ColumnRemover(a));
            items = newItems;
        }
        private class ColumnRemover : IIndexTransform
        {
            private readonly int index;
            public ColumnRemover(int a)
            {
                index = a;
            }
            /// <summary>
            /// Same as RowRemover, applied to the column coordinate; both outputs are set to -1 for
            /// the removed column so Copy skips it.
            /// </summary>
            public void Map(int a, int b, out int c, out int d)
            {
                c = a;
                if (b < index)
                    d = b;
                else
                    if (b == index)
                {
                    d = -1;
                    c = -1;
                }
                else
                    d = b - 1;
            }
        }
        /// <summary>
        /// Walks every source cell once and writes it where the transform says; the caller must
        /// allocate the target at the size the transform produces.
        /// </summary>
        private static void Copy(T[,] from, T[,] to, IIndexTransform transform)
        {
            for (int y = 0; y < from.GetLength(0); y++)
                for (int x = 0; x < from.GetLength(1); x++)
                {
                    int xn, yn;
                    // The first out value is the new row and the second the new column, despite
                    // the local names.
                    transform.Map(y, x, out xn, out yn);
                    if (xn >= 0 && yn >= 0)
                        to[xn, yn] = from[y, x];
                }
        }
        /// <summary>
        /// Moves the block of n rows starting at flyRow so it sits just before old row dstRow; the
        /// row count does not change.
        /// </summary>
        public void MoveRows(int flyRow, int n, int dstRow)
        {
            T[,] newItems = new T[items.GetLength(0), items.GetLength(1)];
            Copy(items, newItems, new RowMover(flyRow, n, dstRow));
            items = newItems;
        }
        private class RowMover : IIndexTransform
        {
            private readonly int start;
            private readonly int count;
            private readonly int end;
            /// <summary>
            /// Both directions become a rotation of the range [start, end) in which the first count
            /// rows go to the back: moving down, the block itself is that first part and end is
            /// dstRow; moving up, the rows from dstRow to flyRow are the first part and end is just
            /// past the block.
            /// </summary>
            public RowMover(int flyRow, int n, int dstRow)
            {
                if (dstRow >= flyRow)
                {
                    start = flyRow;
                    count = n;
                    end = dstRow;
                }
                else
                {
                    start = dstRow;
                    count = flyRow - dstRow;
                    end = flyRow + n;
                }
            }
            /// <summary>
            /// With flyRow 1, n 2, dstRow 5 this gives start 1, count 2, end 5, so rows 1,2 go to
            /// 3,4 and rows 3,4 go to 1,2. With flyRow 4, n 2, dstRow 1 it gives start 1, count 3,
            /// end 6, so rows 1,2,3 go to 3,4,5 and rows 4,5 go to 1,2.
            /// </summary>
            public void Map(int a, int b, out int c, out int d)
            {
                d = b;
                if (a < start || a >= end)
                    c = a;
                else
                    if (a >= start + count)
                    c = a - count;
                else
                    c = a + (end - start - count);
            }
        }
        public void MoveColumns(int flyCol, int n, int dstCol)
        {
            T[,] newItems = new T[items.GetLength(0), items.GetLength(1)];
            Copy(items, newItems, new ColumnMover(flyCol, n, dstCol));
            items = newItems;
        }
        private class ColumnMover : IIndexTransform
        {
            private readonly int start;
            private readonly int count;
            private readonly int end;
            /// <summary>
            /// Same rotation setup as RowMover, with columns in place of rows.
            /// </summary>
            public ColumnMover(int flyCol, int n, int dstCol)
            {
                if (dstCol >= flyCol)
                {
                    start = flyCol;
                    count = n;
                    end = dstCol;
                }
                else
                {
                    start = dstCol;
                    count = flyCol - dstCol;
                    end = flyCol + n;
                }
            }
            public void Map(int a, int b, out int c, out int d)
            {
                c = a;
                if (b < start || b >= end)
                    d = b;
                else
                    if (b >= start + count)
                    d = b - count;
                else
                    d = b + (end - start - count);
            }
        }
        /// <summary>
        /// Yields cells row by row, each row from left to right.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            for (var i = 0; i < Rows; i++)
                for (var j = 0; j < Columns; j++)
                    yield return items[i, j];
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        /// <summary>
        /// Implementations map an old (row, column) to its new position; a negative output tells
        /// Copy to drop the cell.
        /// </summary>
        private interface IIndexTransform
        {
            void Map(int baseRow, int baseCol, out int calcRow, out int calcCol);
        }
    }
}
