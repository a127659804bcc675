using System;
using System.Collections;
using System.Collections.Generic;

namespace PelveTorLib.Collections
{
	#pragma warning disable CS1591

	/// <summary>
	/// Represents a 2-dimensional array.
	/// </summary>
	public partial class Array2d<T> : ICloneable, IEnumerable<T>
	{
		private T[,] _items;

		public Array2d(int rows, int columns)
		{
			_items = new T[rows, columns];
		}

		/// <summary>
		/// Gets or sets a value inside the array.
		/// </summary>
		public T this[int row, int column] {
			get {
				return _items[row, column];
			}
			set {
				_items[row, column] = value;
			}
		}

		/// <summary>
		/// Clones the array.
		/// </summary>
		/// <returns>The clone.</returns>
		public object Clone()
		{
			// MemberwiseClone would share _items, so the array is cloned too. Elements are copied
			// shallowly, so reference-type values stay shared between the two instances.
			Array2d<T> clone = (Array2d<T>)MemberwiseClone();
			clone._items = (T[,])_items.Clone();
			return clone;
		}

		/// <summary>
		/// Gets the row count of the array.
		/// </summary>
		public int Rows { get { return _items.GetLength(0); } }

		/// <summary>
		/// Gets the column count of the array.
		/// </summary>
		public int Columns { get { return _items.GetLength(1); } }

		/// <summary>
		/// Adds a row, preserving the existing rows. Shifts everything after to the next row.
		/// </summary>
		/// <param name="index">The index to add the row.</param>
		public void InsertRow(int index)
		{
			// Every structural change builds a new array and swaps it in, so Rows and Columns
			// always reflect the current shape.
			T[,] result = new T[_items.GetLength(0) + 1, _items.GetLength(1)];
			Copy(_items, result, new RowInsertTransform(index));
			_items = result;
		}

		/// <summary>
		/// Adds a column, preserving the existing columns. Shifts everything after to the next column.
		/// </summary>
		/// <param name="index">The index to add the column.</param>
		public void InsertColumn(int index)
		{
			int columns = _items.GetLength(1);
			T[,] result = new T[_items.GetLength(0), columns + 1];
			Copy(_items, result, new ColumnInsertTransform(index));
			_items = result;
		}

		/// <summary>
		/// Gets an enumerable for the row at <paramref name="index"/>.
		/// </summary>
		/// <param name="index">The index of the row.</param>
		/// <returns>The enumerable.</returns>
		public IEnumerable<T> GetRow(int index)
		{
			// Columns is re-read on each step, so a row enumerated during an insert or remove
			// reads from the new array.
			for (int i = 0; i < Columns; i++) {
				yield return this[index, i];
			}
		}

		/// <summary>
		/// Gets an enumerable for the column at <paramref name="index"/>
		/// </summary>
		/// <param name="index">The index of the column.</param>
		/// <returns>The enumerable.</returns>
		public IEnumerable<T> GetColumn(int index)
		{
			for (int i = 0; i < Rows; i++) {
				yield return this[i, index];
			}
		}

		/// <summary>
		/// Removes a row.
		/// </summary>
		/// <param name="index">The index of the row to remove.</param>
		public void RemoveRow(int index)
		{
			// With zero rows the new length is -1, and array creation throws before anything
			// changes.
			T[,] result = new T[_items.GetLength(0) - 1, _items.GetLength(1)];
			Copy(_items, result, new RowRemoveTransform(index));
			_items = result;
		}

		/// <summary>
		/// Removes a column.
		/// </summary>
		/// <param name="index">The index of the column to remove.</param>
		public void RemoveColumn(int index)
		{
			int columns = _items.GetLength(1);  // Cached number of columns.
			T[,] result = new T[_items.GetLength(0), columns - 1];
			Copy(_items, result, new ColumnRemoveTransform(index));
			_items = result;
		}

		/// <summary>
		/// Swaps 2 rows.
		/// </summary>
		/// <param name="indexA">The index of the first row.</param>
		/// <param name="indexB">The index of the second row.</param>
		/// <param name="count">The count of the number of rows to swap.</param>
		public void SwapRows(int indexA, int indexB, int count)
		{
			// Swaps keep the same shape. Only cell positions change.
			T[,] result = new T[_items.GetLength(0), _items.GetLength(1)];
			Copy(_items, result, new RowSwapTransform(indexA, indexB, count));
			_items = result;
		}

		/// <summary>
		/// Swaps 2 columns.
		/// </summary>
		/// <param name="indexA">The index of the first column.</param>
		/// <param name="indexB">The index of the second column.</param>
		/// <param name="count">The count of the number of columns to swap.</param>
		public void SwapColumns(int indexA, int indexB, int count)
		{
			T[,] result = new T[_items.GetLength(0), _items.GetLength(1)];
			Copy(_items, result, new ColumnSwapTransform(indexA, indexB, count));
			_items = result;
		}

		/// <summary>
		/// Walks every source cell once and writes it where the transform says. A negative row or
		/// column from the transform means the cell is dropped, which is how removals discard their
		/// row or column. Target cells that no source maps to keep default(T).
		/// </summary>
		private static void Copy(T[,] from, T[,] to, IIndexTransform transform)
		{
			for (int i = 0; i < from.GetLength(0); i++) {
				for (int j = 0; j < from.GetLength(1); j++) {
					transform.Transform(i, j, out int row, out int column);
					if (row >= 0 && column >= 0) {
						to[row, column] = from[i, j];
					}
				}
			}
		}

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns>The enumerator.</returns>
		public IEnumerator<T> GetEnumerator()
		{
			// Yields cells row by row, in row-major order.
			for (int i = 0; i < _items.GetLength(0); i++) {
				for (int j = 0; j < _items.GetLength(1); j++) {
					yield return _items[i, j];
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		private interface IIndexTransform
		{
			void Transform(int row, int column, out int newRow, out int newColumn);
		}

		private class RowInsertTransform : IIndexTransform
		{
			private readonly int _index;
			public RowInsertTransform(int index)
			{
				_index = index;
			}

			public void Transform(int row, int column, out int newRow, out int newColumn)
			{
				newColumn = column;
				// Rows at or after the index move down one, which leaves row _index at default(T).
				// An index equal to Rows appends a row at the end.
				if (row >= _index) {
					newRow = row + 1;
				} else {
					newRow = row;
				}
			}
		}

		private class RowRemoveTransform : IIndexTransform
		{
			private readonly int _index;
			public RowRemoveTransform(int index)
			{
				_index = index;
			}

			public void Transform(int row, int column, out int newRow, out int newColumn)
			{
				if (row < _index) {
					// Both outputs are -1 for the removed row, so Copy skips it. Rows after it
					// move up by one.
					newRow = row;
				} else if (row == _index) {
					newRow = -1;
					newColumn = -1;
					return;
				} else {
					newRow = row - 1;
				}

				newColumn = column;
			}
		}

		private partial class RowSwapTransform : IIndexTransform
		{
			private readonly int _start; // Index 1
			private readonly int _count; // Count
			private readonly int _end; // Index 2

			public RowSwapTransform(int indexA, int count, int indexB)
			{
				// As ColumnSwapTransform: when indexB is before indexA, the rows from indexB up to
				// indexA become the leading block.
				if (indexB < indexA) {
					// Swap so Index 1 is smaller.
					_start = indexB;
					_count = indexA - indexB;
					_end = indexA + count;
				} else {
					_start = indexA;
					_count = count;
					_end = indexB;
				}
			}

			public void Transform(int row, int column, out int newRow, out int newColumn)
			{
				newColumn = column;
				if (row < _start) {
					newRow = row; // Before the moved rows.
				} else if (row >= _end) {
					newRow = row; // The rest.
				} else if (row >= _start + _count) {
					// Rows between the block and _end slide back by _count to fill the gap. In the
					// same example, rows 3 and 4 go to 1 and 2.
					newRow = row - _count; // Index 2 -> Index 1.
				} else {
					// The leading block [_start, _start + _count) moves past the cells up to _end.
					// With _start = 1, _count = 2, _end = 5, rows 1 and 2 go to 3 and 4.
					newRow = row + (_end - _start - _count); // Index 1 -> Index 2.
				}
			}
		}

		private class ColumnSwapTransform : IIndexTransform
		{
			private readonly int _start; // Index 1
			private readonly int _count; // Count
			private readonly int _end; // Index 2

			public ColumnSwapTransform(int indexA, int count, int indexB)
			{
				// When indexB is before indexA, the columns from indexB up to indexA become the
				// leading block, so the block at indexA still ends up at indexB. With indexA = 4,
				// count = 1, indexB = 1, this gives _start = 1, _count = 3, _end = 5: column 4
				// goes to 1, and columns 1 to 3 go to 2 to 4.
				if (indexB < indexA) {
					// Swap so Index 1 is smaller.
					_start = indexB;
					_count = indexA - indexB;
					_end = indexA + count;
				} else {
					_start = indexA;
					_count = count;
					_end = indexB;
				}
			}

			public void Transform(int row, int column, out int newRow, out int newColumn)
			{
				newRow = row;

				if (column < _start) {
					newColumn = column; // Before the moved columns.
				} else if (column >= _end) {
					newColumn = column; // The rest.
				} else if (column >= _start + _count) {
					newColumn = column - _count; // Index 2 -> Index 1.
				} else {
					// Same mapping as the row version. Cells outside [_start, _end) keep their
					// place.
					newColumn = column + (_end - _start - _count); // Index 1 -> Index 2.
				}
			}
		}

		private class ColumnInsertTransform : IIndexTransform
		{
			private readonly int _index;
			public ColumnInsertTransform(int index)
			{
				_index = index;
			}

			public void Transform(int row, int column, out int newRow, out int newColumn)
			{
				newRow = row;
				// Columns at or after the index move right one, which leaves column _index at
				// default(T).
				newColumn = column >= _index ? column + 1 : column;
			}
		}

		private class ColumnRemoveTransform : IIndexTransform
		{
			private readonly int _index;
			public ColumnRemoveTransform(int index)
			{
				_index = index;
			}

			public void Transform(int row, int column, out int newRow, out int newColumn)
			{
				newRow = row;

				if (column < _index) {
					newColumn = column;
				} else if (column == _index) {
					// Both outputs are -1 for the removed column, so Copy skips it. Columns after
					// it move left by one.
					newRow = -1;
					newColumn = -1;
					return;
				} else {
					newColumn = column - 1;
				}
			}
		}
	}

	#pragma warning restore CS1591
}
