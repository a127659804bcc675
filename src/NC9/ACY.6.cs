/*
 * Keeps a grid selection made of rectangular cell ranges plus an anchor cell, and turns it into
 * masks, row and column lists, and corner outlines. Ic8j sets the anchor and appends a one-cell
 * range, Oc87 stretches only the last range to the rectangle between the anchor and another cell,
 * and Clear resets both. Clear, Ic8j and Oc87 each fire the handlers registered through Xc8u. Oc8e
 * builds outlines cell by cell from the Tc8G mask, handing each cell to MergeCell against the
 * outlines found so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using l50;
using Quaratia.Platform;
using EventHelpers;
using Kdn;
using GridDefinitions;

namespace NC9
{
	public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Ywq.Gwu, zCf.kCd
	{
		public partial class frhG
		{
			[System.Serializable]
			internal sealed partial class bgk
			{
				/// <summary>
				/// Orders the two objects by an ordinal comparison of their ToString text, so case
				/// and culture rules play no part; a negative result puts x first.
				/// </summary>
				internal int mgd(object x, object y)
				{
					return string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal);
				}
			}
		}

		/// <summary>
		/// Inclusive rectangle of cells; the constructor takes its edges in the order top, right,
		/// bottom, left.
		/// </summary>
		private struct CellRange
		{
			public int Top { get; private set; }
			public int Right { get; private set; }
			public int Bottom { get; private set; }
			public int Left { get; private set; }

			/// <summary>
			/// A range whose right edge has fallen below its left, as after ShrinkAtColumn on a
			/// one-column range, counts as empty.
			/// </summary>
			public bool IsEmpty() { return Left > Right || Top > Bottom; }

			public CellRange(int top, int right, int bottom, int left)
			{
				Top = top;
				Right = right;
				Bottom = bottom;
				Left = left;
			}

			/// <summary>
			/// Grows this range to the bounding box of itself and area; e.g. rows 1-2, columns 1-2
			/// with row 4, column 3 gives rows 1-4, columns 1-3.
			/// </summary>
			public void Include(ACY<SCR>.CellRange area)
			{
				Top = Math.Min(area.Top, Top);
				Bottom = Math.Max(area.Bottom, Bottom);
				Left = Math.Min(area.Left, Left);
				Right = Math.Max(area.Right, Right);
			}

			/// <summary>
			/// Takes one column of width off when column lies inside the range by pulling the right
			/// edge in by one; e.g. Left 2, Right 5, column 3 gives Right 4, and Left = Right = 3
			/// gives Right 2, which IsEmpty reports. Ranges wholly left or right of column are
			/// unchanged.
			/// </summary>
			public void ShrinkAtColumn(int column)
			{
				if (Left <= column && Right >= column)
				{
					Right = Right - 1;
				}
			}
		}

		/// <summary>
		/// One corner of a cell: the cell's row and column plus which of its four corners Position
		/// names.
		/// </summary>
		public struct OrhY
		{
			public Position Position { get; }
			public int Row { get; }
			public int Column { get; }

			public OrhY(int row, int column, Position position)
			{
				Position = position;
				Row = row;
				Column = column;
			}
		}

		public partial class arh9
		{
			private List<ACY<SCR>.CellRange> ranges;

			/// <summary>
			/// Message of the exception Oc87 throws when there is no range to extend.
			/// </summary>
			public string lc8S;

			/// <summary>
			/// Anchor cell as (row, column); Clear sets it to (-1, -1).
			/// </summary>
			private ValueTypes.ValuePair<int, int> selected;

			private readonly WeakEvent changedHandlers;

			public ValueTypes.ValuePair<int, int> Selected
			{
				get
				{
					return selected;
				}
				private set
				{
					selected = value;
				}
			}

			public arh9()
			{
				changedHandlers = new WeakEvent();
				ranges = new List<ACY<SCR>.CellRange>();
			}

			public void Xc8u(EventHandler value)
			{
				changedHandlers.Add(value, true);
			}

			public void nc8l(EventHandler value)
			{
				changedHandlers.Remove(value);
			}

			private void RaiseChanged()
			{
				changedHandlers.Raise(this, EventArgs.Empty);
			}

			/// <summary>
			/// Returns a separate selection with its own list of ranges and the same anchor;
			/// because CellRange is a struct, edits to either list leave the other alone. The copy
			/// starts with no changed handlers and lc8S unset, and making it raises nothing.
			/// </summary>
			public ACY<SCR>.arh9 jcCz()
			{
				ACY<SCR>.arh9 copy = new ACY<SCR>.arh9();
				ACY<SCR>.CellRange[] array = new ACY<SCR>.CellRange[ranges.Count];
				ranges.CopyTo(array);
				copy.ranges = new List<ACY<SCR>.CellRange>(array);
				copy.Selected = new ValueTypes.ValuePair<int, int>(Selected.First, Selected.Second);
				return copy;
			}

			public void Clear()
			{
				Selected = new ValueTypes.ValuePair<int, int>(-1, -1);
				ranges.Clear();
				RaiseChanged();
			}

			/// <summary>
			/// Walks the ranges from the end so RemoveAt never shifts an index still to be visited;
			/// a range that IsEmpty after ShrinkAtColumn is dropped. No changed event is raised
			/// here.
			/// </summary>
			public void Tc8r(int column)
			{
				int num = ranges.Count - 1;
				while (num >= 0)
				{
					ACY<SCR>.CellRange range = ranges[num];
					range.ShrinkAtColumn(column);
					if (range.IsEmpty())
					{
						ranges.RemoveAt(num);
					}
					num -= 1;
				}
			}

			/// <summary>
			/// Starts a new one-cell range at (row, column) and makes it the anchor, keeping
			/// earlier ranges so several blocks can be selected together.
			/// </summary>
			public void Ic8j(int row, int column)
			{
				Selected = new ValueTypes.ValuePair<int, int>(row, column);
				ranges.Add(new ACY<SCR>.CellRange(row, column, row, column));
				RaiseChanged();
			}

			/// <summary>
			/// Replaces the last range with the rectangle spanned by the anchor and the given cell;
			/// e.g. anchor (2,5) and cell (4,3) give rows 2-4, columns 3-5. Throws
			/// IndexOutOfRangeException carrying lc8S when there are no ranges.
			/// </summary>
			public void Oc87(int sequenceRow, int sequenceColumn)
			{
				List<ACY<SCR>.CellRange> list;
				if (ranges.Count == 0)
				{
					throw new IndexOutOfRangeException(lc8S);
				}
				int top = System.Math.Min(sequenceRow, Selected.First);
				int right = System.Math.Max(sequenceColumn, Selected.Second);
				int bottom = System.Math.Max(sequenceRow, Selected.First);
				ACY<SCR>.CellRange value = new ACY<SCR>.CellRange(top, right, bottom, System.Math.Min(sequenceColumn, Selected.Second));
				list = ranges;
				list[list.Count - 1] = value;
				RaiseChanged();
			}

			/// <summary>
			/// Returns the corner of the last range opposite the anchor: each coordinate takes the
			/// edge that differs from the anchor's, so anchor (2,5) with rows 2-4, columns 3-5
			/// gives (4,3). Last throws on an empty list.
			/// </summary>
			public ValueTypes.ValuePair<int, int> Cc8n()
			{
				ACY<SCR>.CellRange last = ranges.Last();
				return new ValueTypes.ValuePair<int, int>((last.Top != Selected.First) ? last.Top : last.Bottom, (last.Left != Selected.Second) ? last.Left : last.Right);
			}

			/// <summary>
			/// Each range as ((Top, Left), (Bottom, Right)); the query is deferred, so it reads
			/// ranges when enumerated, not when called.
			/// </summary>
			public IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>> Wc8I()
			{
				return from c in ranges
					   select new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(new ValueTypes.ValuePair<int, int>(c.Top, c.Left), new ValueTypes.ValuePair<int, int>(c.Bottom, c.Right));
			}

			/// <summary>
			/// Builds a mask over the bounding box of all ranges: cells[i, j] is true when cell
			/// (minRow + i, minColumn + j) lies in some range. With no ranges it returns a 0 by 0
			/// array and all outputs zero.
			/// </summary>
			public bool[,] Tc8G(out int minRow, out int minColumn, out int rowSize, out int columnSize)
			{
				if (ranges.Count == 0)
				{
					bool[,] array = new bool[0, 0];
					minRow = 0;
					minColumn = 0;
					rowSize = 0;
					columnSize = 0;
					return array;
				}
				// Bounds start at the first range, which the loop then includes again without
				// effect.
				ACY<SCR>.CellRange bounds = ranges.First();
				using (List<ACY<SCR>.CellRange>.Enumerator enumerator = ranges.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ACY<SCR>.CellRange range = enumerator.Current;
						bounds.Include(range);
					}
				}
				minRow = bounds.Top;
				minColumn = bounds.Left;
				// Edges are inclusive, hence the +1: rows 1-4 give rowSize 4.
				rowSize = bounds.Bottom - bounds.Top + 1;
				columnSize = bounds.Right - bounds.Left + 1;
				bool[,] cells = new bool[rowSize, columnSize];
				foreach (ACY<SCR>.CellRange range in ranges)
				{
					// Overlapping ranges just set the same cells again.
					for (int i = range.Top - bounds.Top; i <= range.Bottom - bounds.Top; i++)
					{
						for (int j = range.Left - bounds.Left; j <= range.Right - bounds.Left; j++)
						{
							cells[i, j] = true;
						}
					}
				}
				return cells;
			}

			/// <summary>
			/// Returns one corner list per outline; each selected cell, visited in row-major order,
			/// starts as the square TopLeft, TopRight, BottomRight, BottomLeft.
			/// </summary>
			public IEnumerable<List<ACY<SCR>.OrhY>> Oc8e()
			{
				List<List<ACY<SCR>.OrhY>> list = new List<List<ACY<SCR>.OrhY>>();
				if (!ranges.Any())
				{
					return list;
				}
				bool[,] cells = Tc8G(out int minRow, out int minColumn, out int rowSize, out int columnSize);
				for (int i = 0; i < rowSize; i++)
				{
					for (int j = 0; j < columnSize; j++)
					{
						if (cells[i, j])
						{
							List<ACY<SCR>.OrhY> outline = new List<ACY<SCR>.OrhY>();
							outline.Add(new ACY<SCR>.OrhY(minRow + i, minColumn + j, Position.TopLeft));
							outline.Add(new ACY<SCR>.OrhY(minRow + i, minColumn + j, Position.TopRight));
							outline.Add(new ACY<SCR>.OrhY(minRow + i, minColumn + j, Position.BottomRight));
							outline.Add(new ACY<SCR>.OrhY(minRow + i, minColumn + j, Position.BottomLeft));
							// Loops over a snapshot because list gains and loses outlines inside
							// the loop.
							List<List<ACY<SCR>.OrhY>> existing = new List<List<ACY<SCR>.OrhY>>(list);
							bool merged = false;
							foreach (List<ACY<SCR>.OrhY> item in existing)
							{
								int row = i + minRow;
								int column = j + minColumn;
								// Once the cell has joined one outline, later outlines are given
								// the joined outline as other, so MergeCell can splice the two
								// together through this cell.
								MergeCell(row, column, item, merged ? outline : null, out List<ACY<SCR>.OrhY> mergedOutline, out List<ACY<SCR>.OrhY> splitOutline);
								if (mergedOutline != null)
								{
									merged = true;
									// The old outline is replaced by the merged result, which is
									// carried on to the next outline.
									list.Remove(item);
									outline = mergedOutline;
								}
								if (splitOutline != null)
								{
									list.Add(splitOutline);
								}
							}
							// Added whether it stayed a lone square or absorbed earlier outlines.
							list.Add(outline);
						}
					}
				}
				return list;
			}

			/// <summary>
			/// Tries to join cell (row, column) to outline by walking its corners as pairs of
			/// previous and current corner, starting with the last corner as previous so the
			/// closing edge is checked too, and copying corners into a new list with changes at the
			/// join. merged gets that list when the cell joins; split gets a piece cut off when a
			/// second join happens in the same walk; both stay null otherwise.
			/// </summary>
			private static void MergeCell(int row, int column, List<ACY<SCR>.OrhY> outline, List<ACY<SCR>.OrhY> other, out List<ACY<SCR>.OrhY> merged, out List<ACY<SCR>.OrhY> split)
			{
				merged = null;
				split = null;
				List<ACY<SCR>.OrhY> list = new List<ACY<SCR>.OrhY>();
				ACY<SCR>.OrhY previous = outline.Last();
				int index = 0;
				while (index < outline.Count)
				{
					ACY<SCR>.OrhY value = outline[index];
					// First case: CqRh holds for the current corner and the cell sits just right
					// of that corner's cell on the same row.
					if (l50.i5Q.CqRh(value.Position) && (!l50.i5Q.CqRh(previous.Position) || value.Column == previous.Column))
					{
						if (value.Row == row && value.Column + 1 == column)
						{
							if (previous.Row == row)
							{
								// With other given, the cell's TopLeft replaces the last copied
								// corner, then corners of other are copied from just past a corner
								// of this cell for which NqRK holds, going round other by the
								// modulo, until a later corner of this cell where NqRK does not
								// hold.
								if (other != null)
								{
									list.RemoveAt(list.Count - 1);
									list.Add(new ACY<SCR>.OrhY(row, column, Position.TopLeft));
									bool found = false;
									int j = 0;
									while (true)
									{
										ACY<SCR>.OrhY item = other[j];
										bool sameCell = item.Row == row && item.Column == column;
										if (sameCell && l50.i5Q.NqRK(item.Position))
										{
											found = true;
										}
										else
										{
											if (sameCell && found)
											{
												break;
											}
											if (found)
											{
												list.Add(item);
											}
										}
										j = (j + 1) % other.Count;
									}
									value = new ACY<SCR>.OrhY(row, column, Position.BottomRight);
								}
								else if (merged != null)
								{
									// After an earlier join in this walk, corners walking back
									// from index-2 are taken off the list and put into split after
									// the cell's TopLeft, until the corner at (row-1, column),
									// which is dropped too; the walk then skips ahead one corner.
									split = new List<ACY<SCR>.OrhY>();
									split.Add(new ACY<SCR>.OrhY(row, column, Position.TopLeft));
									list.RemoveAt(list.Count - 1);
									int num = index - 2;
									while (true)
									{
										ACY<SCR>.OrhY item2 = outline[num];
										list.RemoveAt(list.Count - 1);
										if (item2.Row == row - 1 && item2.Column == column)
										{
											break;
										}
										split.Add(item2);
										num--;
									}
									value = outline[++index];
								}
								else
								{
									// Otherwise the last copied corner becomes this cell's
									// TopRight and the current one its BottomRight, pushing the
									// right edge over the new cell.
									list.RemoveAt(list.Count - 1);
									list.Add(new ACY<SCR>.OrhY(row, column, Position.TopRight));
									value = new ACY<SCR>.OrhY(row, column, Position.BottomRight);
								}
							}
							else
							{
								// When the previous corner is on another row, the left cell's
								// TopRight is kept before the new cell's TopRight.
								list.Add(new ACY<SCR>.OrhY(row, column - 1, Position.TopRight));
								list.Add(new ACY<SCR>.OrhY(row, column, Position.TopRight));
								value = new ACY<SCR>.OrhY(row, column, Position.BottomRight);
							}
							merged = list;
						}
					}
					else if (l50.i5Q.CqRh(previous.Position) && (!l50.i5Q.CqRh(value.Position) || value.Row == previous.Row) && previous.Row + 1 == row && column <= previous.Column && column >= value.Column)
					{
						// Second case: CqRh holds for previous, the cell is in the row just below
						// previous, and its column lies between the current and previous columns;
						// the branches below depend on which of those corners shares the cell's
						// column.
						if (previous.Column == column && value.Column == column)
						{
							list.RemoveAt(list.Count - 1);
							list.Add(new ACY<SCR>.OrhY(row, column, Position.BottomRight));
							value = new ACY<SCR>.OrhY(row, column, Position.BottomLeft);
						}
						else if (l50.i5Q.CqRh(value.Position) && value.Column + 1 == column)
						{
							if (previous.Column == column)
							{
								list.RemoveAt(list.Count - 1);
							}
							else
							{
								list.Add(new ACY<SCR>.OrhY(row - 1, column, Position.BottomRight));
							}
							value = new ACY<SCR>.OrhY(row, column, Position.BottomRight);
							// Skips the next corner of outline as well as this one.
							index++;
						}
						else if (previous.Column == column)
						{
							list.RemoveAt(list.Count - 1);
							list.Add(new ACY<SCR>.OrhY(row, column, Position.BottomRight));
							list.Add(new ACY<SCR>.OrhY(row, column, Position.BottomLeft));
							list.Add(new ACY<SCR>.OrhY(row - 1, column, Position.BottomLeft));
						}
						else if (value.Column == column)
						{
							list.Add(new ACY<SCR>.OrhY(row - 1, column, Position.BottomRight));
							list.Add(new ACY<SCR>.OrhY(row, column, Position.BottomRight));
							value = new ACY<SCR>.OrhY(row, column, Position.BottomLeft);
						}
						else
						{
							// Neither corner is in the cell's column, so four corners running
							// round the cell are inserted into that edge.
							list.Add(new ACY<SCR>.OrhY(row - 1, column, Position.BottomRight));
							list.Add(new ACY<SCR>.OrhY(row, column, Position.BottomRight));
							list.Add(new ACY<SCR>.OrhY(row, column, Position.BottomLeft));
							list.Add(new ACY<SCR>.OrhY(row - 1, column, Position.BottomLeft));
						}
						merged = list;
					}
					// The current corner, possibly rewritten above, is always copied and becomes
					// previous.
					list.Add(value);
					index++;
					previous = value;
				}
			}

			/// <summary>
			/// Distinct columns covered by any range, in the order first met; Contains makes the
			/// check linear per column.
			/// </summary>
			public List<int> oc82()
			{
				List<int> list = new List<int>();
				using (List<ACY<SCR>.CellRange>.Enumerator enumerator = ranges.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ACY<SCR>.CellRange range = enumerator.Current;
						int left = range.Left;
						while (left <= range.Right)
						{
							if (!list.Contains(left))
							{
								list.Add(left);
							}
							left++;
						}
					}
				}
				return list;
			}

			/// <summary>
			/// Same as oc82, for rows.
			/// </summary>
			public List<int> yc8g()
			{
				List<int> list = new List<int>();
				using (List<ACY<SCR>.CellRange>.Enumerator enumerator = ranges.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ACY<SCR>.CellRange range = enumerator.Current;
						int top = range.Top;
						while (top <= range.Bottom)
						{
							if (!list.Contains(top))
							{
								list.Add(top);
							}
							top++;
						}
					}
				}
				return list;
			}
		}
	}
}
