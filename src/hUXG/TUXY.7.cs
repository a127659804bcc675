using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using MV8j;
using pIyO;
using qUXb;
using YOL6;

namespace hUXG
{

	public abstract partial class TUXY<kUX3> : WUWq.GridDefinition where kUX3 : TOLR, EUXj
	{

		#region Helper Objects

		/// <summary>
		/// struct UM82 holds the bounds of a rectangular grid area.
		/// </summary>
		private partial struct UM82
		{

			public int Top {
				readonly get {
					return first;
				}
				private set {
					first = value;
				}
			}

			public int Right {
				readonly get {
					return second;
				}
				private set {
					second = value;
				}
			}

			public int Bottom {
				readonly get {
					return third;
				}
				private set {
					third = value;
				}
			}

			public int Left {
				readonly get {
					return fourth;
				}
				private set {
					fourth = value;
				}
			}

			/// <summary>
			/// A check whether the area is empty.
			/// </summary>
			/// <returns>Whether the area is empty.</returns>
			public bool OMJU() => Left > Right || Top > Bottom;

			/// <summary>
			/// Creates a new instance of <see cref="UM82"/>.
			/// </summary>
			/// <param name="top">The top row</param>
			/// <param name="right">The right column</param>
			/// <param name="bottom">The bottom row</param>
			/// <param name="left">The left column</param>
			public UM82(int top, int right, int bottom, int left)
			{
				// A struct constructor must assign every field before the property setters can be
				// called, so the whole value is cleared first.
				this = default;
				Top = top;
				Right = right;
				Bottom = bottom;
				Left = left;
			}

			/// <summary>
			/// Expand the area to contain the specified area inside it.
			/// </summary>
			/// <param name="that">The area to contain in this area.</param>
			public void qM8z(UM82 that)
			{
				Top = Math.Min(that.Top, Top);
				Bottom = Math.Max(that.Bottom, Bottom);
				Left = Math.Min(that.Left, Left);
				Right = Math.Max(that.Right, Right);
			}

			/// <summary>
			/// Shrinks the right edge by one when the area spans the specified border.
			/// </summary>
			/// <param name="width">The border to check against</param>
			public void KMJx(int width)
			{
				// Only an area whose column range includes width is trimmed; e.g. Left 2, Right 5,
				// width 5 gives Right 4, and Left 5, Right 5 gives Right 4, which makes the area
				// empty.
				if (Left > width || Right < width)
				{
					return;
				}
				var rightTrim = Right;
				Right = rightTrim - 1;
			}
		}

		/// <summary>
		/// struct MMJF represents a corner of a grid cell on a path.
		/// </summary>
		public struct MMJF
		{

			/// <summary>
			/// Constructs a new instance of <see cref="MMJF"/>.
			/// </summary>
			/// <param name="row">The row of the cell</param>
			/// <param name="column">The column of the cell</param>
			/// <param name="position">The position within the cell this path is represented</param>
			public MMJF(int row, int column, Position position)
			{
				Row = row;
				Column = column;
				Position = position;
			}

			/// <summary>
			/// The Path Cell's Position within the grid
			/// </summary>
			public readonly Position Position { get; }
			/// <summary>
			/// The Path Cell's Row
			/// </summary>
			public readonly int Row { get; }
			/// <summary>
			/// The Path Cell's Column
			/// </summary>
			public readonly int Column { get; }
		}
		#endregion

		#region Fields and Properties

		/// <summary>
		/// A selection made of rectangular grid areas.
		/// </summary>
		public partial class KMJB
		{
			private List<UM82> areas = new List<UM82>();

			public string jMJC;

			/// <summary>
			/// Event handler to listen for changes to the selection.
			/// </summary>
			public event EventHandler Changed
			{
				add => changedHandlers.Add(value, true);
				remove => changedHandlers.Remove(value);
			}
			/// <summary>
			/// The underlying event to call when changes occur.
			/// </summary>
			private readonly SimpleWeakEvent changedHandlers = new SimpleWeakEvent();

			/// <summary>
			/// Raises the change event.
			/// </summary>
			private void RaiseChanged()
			{
				changedHandlers.Raise(this, EventArgs.Empty);
			}

			/// <summary>
			/// Clone the current state.
			/// </summary>
			/// <returns>The cloned state</returns>
			public KMJB dMJG() => new KMJB
			{
				areas = new List<UM82>(areas.ToArray()),
				Selected = new ValueTypes.ValuePair<int, int>(Selected.First, Selected.Second)
			};

			private ValueTypes.ValuePair<int, int> selected;

			public ValueTypes.ValuePair<int, int> Selected {
				get => selected;
				private set => selected = value;
			}

			/// <summary>
			/// iMJE clears all areas and resets the selected cell.
			/// </summary>
			public void iMJE()
			{
				areas.Clear();
				Selected = new ValueTypes.ValuePair<int, int>(-1, -1);
				RaiseChanged();
			}

			/// <summary>
			/// JMJw checks all areas against the border and removes those left empty.
			/// </summary>
			/// <param name="width">The border to check against</param>
			public void JMJw(int width)
			{
				// Walks backwards so RemoveAt does not shift the entries still to be visited.
				for (int index = areas.Count - 1; index >= 0; index -= 1)
				{
					var area = areas[index];
					// KMJx works on a copy of the struct, so the trimmed bounds are never written
					// back to the list; only the emptiness check sees them.
					area.KMJx(width);
					if (area.OMJU())
					{
						areas.RemoveAt(index);
					}
				}
			}

			/// <summary>
			/// VMJt adds a new area to the end of the collection using the row and column as its area.
			/// </summary>
			/// <param name="row">The row of the cell</param>
			/// <param name="column">The column of the cell</param>
			public void VMJt(int row, int column)
			{
				areas.Add(new UM82(row, column, row, column));
				Selected = new ValueTypes.ValuePair<int, int>(row, column);
				RaiseChanged();
			}

			/// <summary>
			/// iMJd updates the last area in the collection to encompass the area defined between
			/// the selected cell and the specified row and column.
			/// </summary>
			/// <param name="row">The row of the cell</param>
			/// <param name="column">The column of the cell</param>
			public void iMJd(int row, int column)
			{
				// Extending needs an area started by VMJt; with none, this throws with jMJC as the
				// message.
				if (!areas.Any())
				{
					throw new IndexOutOfRangeException(jMJC);
				}
				// The area is rebuilt from the selected cell, not grown from the old last area, so
				// dragging back toward the anchor shrinks it. E.g. anchor (3,4) and target (1,6)
				// give Top 1, Right 6, Bottom 3, Left 4.
				var selected = new UM82(
					Math.Min(row, Selected.First),
					Math.Max(column, Selected.Second),
					Math.Max(row, Selected.First),
					Math.Min(column, Selected.Second));

				areas[areas.Count - 1] = selected;
				RaiseChanged();
			}

			/// <summary>
			/// HMJn returns the corner of the last area that lies opposite the selected cell.
			/// </summary>
			/// <returns>The row and column of the opposite corner.</returns>
			public ValueTypes.ValuePair<int, int> HMJn()
			{
				// Throws when there are no areas; check WMJ0 first.
				var last = areas.Last();
				return new ValueTypes.ValuePair<int, int>(
					last.Top == Selected.First ? last.Bottom : last.Top,
					last.Left == Selected.Second ? last.Right : last.Left);
			}

			/// <summary>
			/// WMJ0 returns a boolean indicating whether the count of areas is not zero.
			/// </summary>
			/// <returns>True if there is at least one area</returns>
			public bool WMJ0() => areas.Count > 0;

			public bool[,] OMJm(out int row, out int column, out int height, out int width)
			{
				if (!areas.Any())
				{
					// With no areas the origin and size are all zero and the mask has no cells.
					row = column = height = width = 0;
					return new bool[0, 0];
				}
				// The bounding box starts from the first area and grows to cover every area, so
				// the mask spans all of them.
				var area = areas.First();
				foreach (var item in areas)
				{
					area.qM8z(item);
				}
				// Bounds are inclusive, hence the +1: Top 2 and Bottom 4 give a height of 3.
				height = area.Bottom - area.Top + 1;
				width = area.Right - area.Left + 1;
				var grid = new bool[height, width];
				foreach (var item in areas)
				{
					// Indices are offset by the box's top-left corner so the mask starts at [0,0];
					// overlapping areas just set the same cells again.
					for (int r = item.Top - area.Top; r <= item.Bottom - area.Top; r++)
					{
						for (int c = item.Left - area.Left; c <= item.Right - area.Left; c++)
						{
							grid[r, c] = true;
						}
					}
				}
				// The origin is returned so callers can map mask indices back to grid rows and
				// columns.
				row = area.Top;
				column = area.Left;
				return grid;
			}

			/// <summary>
			/// vMJS returns an enumerable collection of path objects meant to represent a polygon
			/// using the collection of areas as the basis for its polygons
			/// </summary>
			/// <returns>The enumerable collection of paths</returns>
			public IEnumerable<List<MMJF>> vMJS()
			{
				var result = new List<List<MMJF>>();

				if (!areas.Any())
				{
					return result;
				}

				var grid = OMJm(out int row, out int column, out int height, out int width);
				// Cells are visited row by row, left to right, so each new cell can touch only
				// paths that lie above it or to its left.
				for (int r = 0; r < height; r++)
				{
					for (int c = 0; c < width; c++)
					{
						if (grid[r, c])
						{
							// Each selected cell starts as its own four-corner path, listed
							// clockwise from the top-left.
							var path = new List<MMJF>
							{
								new MMJF(row + r, column + c, Position.TopLeft),
								new MMJF(row + r, column + c, Position.TopRight),
								new MMJF(row + r, column + c, Position.BottomRight),
								new MMJF(row + r, column + c, Position.BottomLeft)
							};
							// Iterates over a copy because result is changed inside the loop;
							// paths split off during this pass are not visited again for this
							// cell.
							var results = new List<List<MMJF>>(result);
							var modifiedPath = false;
							foreach (var item in results)
							{
								// Once the cell has joined one path, that path is passed as path2
								// so any later path it touches is joined into it.
								MergePath(r + row, c + column, item, modifiedPath ? path : null, out List<MMJF> pathResult, out List<MMJF> itemResult);
								if (pathResult != null)
								{
									modifiedPath = true;
									// The path the cell merged into is replaced by the merged
									// path, which is added again after the loop.
									result.Remove(item);
									path = pathResult;
								}
								if (itemResult != null)
								{
									result.Add(itemResult);
								}
							}
							result.Add(path);
						}
					}
				}
				return result;
			}

			/// <summary>
			/// Merge the cell at the given row and column into the first path, joining
			/// the second path into it when one is given.
			/// </summary>
			/// <param name="row">The row of the pivot point</param>
			/// <param name="column">The column of the pivot point</param>
			/// <param name="path1">The first path to extend</param>
			/// <param name="path2">The second path to join</param>
			/// <param name="result1">The merged path</param>
			/// <param name="result2">A path split off from the first path</param>
			private static void MergePath(int row, int column, List<MMJF> path1, List<MMJF> path2, out List<MMJF> result1, out List<MMJF> result2)
			{
				result1 = null;
				result2 = null;

				var mergedPath = new List<MMJF>();
				// Starting lastJoint at the final corner lets the first corner be compared with
				// its predecessor as the path wraps round.
				var lastJoint = path1.Last();
				for (int i = 0; i < path1.Count; i++)
				{
					var joint = path1[i];
					if (l1RN.IsBottomRight(joint.Position) && (!l1RN.IsBottomRight(lastJoint.Position) || joint.Column == lastJoint.Column))
					{
						if (joint.Row == row && joint.Column + 1 == column)
						{
							if (lastJoint.Row == row)
							{
								if (path2 != null)
								{
									// The cell bridges two paths: the previous corner is replaced
									// by this cell's top-left, and path2's corners are spliced in.
									mergedPath.RemoveAt(mergedPath.Count - 1);
									mergedPath.Add(new MMJF(row, column, Position.TopLeft));
									var completed = false;
									// Walks path2 in a circle from its first corner at this cell,
									// copying until the walk comes back to this cell. It loops
									// forever if path2 has no such corner.
									for (var k = 0; ; k = (k + 1) % path2.Count)
									{
										var pathJoint = path2[k];
										if (pathJoint.Row == row && pathJoint.Column == column)
										{
											if (l1RN.IsBottomLeft(pathJoint.Position))
											{
												completed = true;
												continue;
											}
											if (completed)
											{
												break;
											}
										}
										if (completed)
										{
											mergedPath.Add(pathJoint);
										}
									}
									joint = new MMJF(row, column, Position.BottomRight);
								}
								else if (result1 != null)
								{
									// A second match in the same path means the cell closes a
									// loop, so the corners between the two contact points are
									// split off as a separate path in result2.
									result2 = new List<MMJF>
									{
										new MMJF(row, column, Position.TopLeft)
									};
									mergedPath.RemoveAt(mergedPath.Count - 1);
									// Walks back from two corners before the match until the
									// corner just above this cell is reached, moving each corner
									// from mergedPath into result2.
									for (var j = i - 2; ; j-=1)
									{
										var pathJoint = path1[j];
										mergedPath.RemoveAt(mergedPath.Count - 1);
										if (pathJoint.Row == row - 1 && pathJoint.Column == column)
										{
											break;
										}
										result2.Add(pathJoint);
									}
									// Skips the next corner of path1, because the split already
									// accounts for it.
									joint = path1[++i];
								}
								else
								{
									mergedPath.RemoveAt(mergedPath.Count - 1);
									mergedPath.Add(new MMJF(row, column, Position.TopRight));
									joint = new MMJF(row, column, Position.BottomRight);
								}
							}
							else
							{
								// The cell joins only on its left side, so the outline is routed
								// along its top edge to its right side.
								mergedPath.Add(new MMJF(row, column - 1, Position.TopRight));
								mergedPath.Add(new MMJF(row, column, Position.TopRight));
								joint = new MMJF(row, column, Position.BottomRight);
							}
							result1 = mergedPath;
						}
					}
					else if (l1RN.IsBottomRight(lastJoint.Position))
					{
						if (!l1RN.IsBottomRight(joint.Position) || joint.Row == lastJoint.Row)
						{
							// The cell lies directly below this edge and within its columns, so it
							// joins from above.
							if (lastJoint.Row + 1 == row && column <= lastJoint.Column && column >= joint.Column)
							{
								if (lastJoint.Column == column && joint.Column == column)
								{
									mergedPath.RemoveAt(mergedPath.Count - 1);
									mergedPath.Add(new MMJF(row, column, Position.BottomRight));
									joint = new MMJF(row, column, Position.BottomLeft);
								}
								else if (l1RN.IsBottomRight(joint.Position) && joint.Column + 1 == column)
								{
									if (lastJoint.Column == column)
									{
										mergedPath.RemoveAt(mergedPath.Count - 1);
									}
									else
									{
										mergedPath.Add(new MMJF(row - 1, column, Position.BottomRight));
									}
									joint = new MMJF(row, column, Position.BottomRight);
									// Skips the next corner, which the new corner now replaces.
									i++;
								}
								else if (lastJoint.Column == column)
								{
									mergedPath.RemoveAt(mergedPath.Count - 1);
									mergedPath.Add(new MMJF(row, column, Position.BottomRight));
									mergedPath.Add(new MMJF(row, column, Position.BottomLeft));
									mergedPath.Add(new MMJF(row - 1, column, Position.BottomLeft));
								}
								else if (joint.Column == column)
								{
									mergedPath.Add(new MMJF(row - 1, column, Position.BottomRight));
									mergedPath.Add(new MMJF(row, column, Position.BottomRight));
									joint = new MMJF(row, column, Position.BottomLeft);
								}
								else
								{
									// The cell touches only the middle of the edge above, so the
									// outline goes down round the cell and back up.
									mergedPath.Add(new MMJF(row - 1, column, Position.BottomRight));
									mergedPath.Add(new MMJF(row, column, Position.BottomRight));
									mergedPath.Add(new MMJF(row, column, Position.BottomLeft));
									mergedPath.Add(new MMJF(row - 1, column, Position.BottomLeft));
								}
								result1 = mergedPath;
							}
						}
					}

					// Every corner not replaced above is copied unchanged, so a path the cell does
					// not touch comes back whole while result1 stays null.
					mergedPath.Add(joint);
					lastJoint = joint;
				}
			}

			/// <summary>
			/// fMJo calculates a list of unique columns represented by all areas
			/// in the collection.
			/// </summary>
			/// <returns>The list of unique columns</returns>
			public List<int> fMJo()
			{
				var result = new List<int>();
				foreach (var gridArea in areas)
				{
					// Columns are listed in the order first met, without sorting; Contains keeps
					// each column listed only once.
					for (int i = gridArea.Left; i <= gridArea.Right; i++)
					{
						if (!result.Contains(i))
						{
							result.Add(i);
						}
					}
				}
				return result;
			}
		}
		#endregion
	}
}
