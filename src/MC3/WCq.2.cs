using System;
using System.Collections.Generic;
namespace MC3
{
	public partial class WCq<OCG> where OCG : Qw3.kwG
	{
		///<summary>
		///
		///A row or a column of the grid.
		///</summary>
		[System.Diagnostics.DebuggerDisplay("{_Row ? \"Row\" : \"Col\"}: Visible:{Visible} -- {GridSize}: {_Size}")]
		public class Trhu
		{
			///<summary>
			///
			///Inner value of the index.
			///</summary>
			private int _Index;
			///<summary>
			///
			///Internal value of Visible.
			///</summary>
			private bool _Visible;
			///<summary>
			///
			///Where handlers for visible change live
			///</summary>
			private readonly EventHelpers.WeakEvent _VisibleChanged;
			///<summary>
			///
			///If this is a row.
			///</summary>
			private readonly bool _Row;
			///<summary>
			///
			///Internal value of GridSize.
			///</summary>
			private GridSizing.GridSize _GridSize;
			///<summary>
			///
			///Inner position value.
			///</summary>
			private double _Position;
			///<summary>
			///
			///Where handlers for size change live
			///</summary>
			private readonly EventHelpers.WeakEvent _SizeChanged;
			///<summary>
			///
			///inner value of Size
			///</summary>
			private double _Size;
			///<summary>
			///
			///The controls placed in this row or column.
			///</summary>
			public readonly List<Qw3.kwG> zcCe;
			///<summary>
			///
			///Gets the index.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public int Mc0o()
			{
				return _Index;
			}
			///<summary>
			///
			///Sets the index.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public void uc0K(int index)
			{
				_Index = index;
			}
			///<summary>
			///
			///If this is visible.
			///</summary>
			public bool Visible
			{
				get
				{
					return _Visible;
				}
				set
				{
					if (_Visible != value)
					{
						_Visible = value;
						// Handlers run only on a real change, so setting the same value does not
						// trigger a layout.
						_VisibleChanged.Raise(this, System.EventArgs.Empty);
					}
				}
			}
			///<summary>
			///
			///Listens for visibility changes.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public void Xc0z(EventHandler handler)
			{
				_VisibleChanged.Add(handler, true);
			}
			///<summary>
			///
			///Stops listening for visibility changes.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public void xcCr(EventHandler handler)
			{
				_VisibleChanged.Remove(handler);
			}
			///<summary>
			///
			///If this is a row.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			private bool IsRow()
			{
				return _Row;
			}
			///<summary>
			///
			///A size.
			///</summary>
			public GridSizing.GridSize GridSize
			{
				get
				{
					return _GridSize;
				}
				set
				{
					// A new size object is applied only when it is a different reference, even if
					// its values match.
					if (!ReferenceEquals(_GridSize, value))
					{
						_GridSize = value;
						// Only a fixed size copies its value into Size. Proportional and fit sizes
						// are set by the layout pass and by fitting.
						if (Fc0p())
						{
							Size = value.Size;
						}
					}
				}
			}
			///<summary>
			///
			///If this is proportional.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public bool Hc0a()
			{
				return GridSize.Type == Quaratia.Platform.WindowlessControls.GridSizeType.Proportional;
			}
			///<summary>
			///
			///If this fits its content.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public bool Mc0V()
			{
				return GridSize.Type == Quaratia.Platform.WindowlessControls.GridSizeType.Fit;
			}
			///<summary>
			///
			///If this has a fixed size.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public bool Fc0p()
			{
				return GridSize.Type == Quaratia.Platform.WindowlessControls.GridSizeType.Fixed;
			}
			///<summary>
			///
			///The position; moves the controls with it.
			///</summary>
			public double Position
			{
				get
				{
					return _Position;
				}
				set
				{
					// Only a changed position moves the controls, each offset by its padding on
					// this axis.
					if (_Position != value)
					{
						_Position = value;
						if (IsRow())
						{
							foreach (Qw3.kwG item in zcCe)
							{
								item.Y = _Position + item.dYLO().Top;
							}
						}
						else
						{
							foreach (Qw3.kwG item2 in zcCe)
							{
								item2.X = _Position + item2.dYLO().Left;
							}
						}
					}
				}
			}
			///<summary>
			///
			///Gets the maximum size.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public double yc0b()
			{
				return GridSize.GetMax();
			}
			///<summary>
			///
			///Gets the minimum size.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public double Kc00()
			{
				return GridSize.GetMin();
			}
			///<summary>
			///
			///If a size is within the limits.
			///</summary>
			public bool Dc0U(double size)
			{
				return global::MathUtilities.MathExtensions.IsBetween(size, Kc00(), yc0b(), true);
			}
			///<summary>
			///
			///Listens for size changes.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public void OcC7(EventHandler handler)
			{
				_SizeChanged.Add(handler, true);
			}
			///<summary>
			///
			///Stops listening for size changes.
			///</summary>
			[System.Runtime.CompilerServices.SpecialName]
			public void ccCG(EventHandler handler)
			{
				_SizeChanged.Remove(handler);
			}
			///<summary>
			///
			///The size; resizes the controls with it.
			///</summary>
			public double Size
			{
				get
				{
					return _Size;
				}
				set
				{
					if (Size != value)
					{
						_Size = value;
						// Listeners hear of the change before the controls are resized to the new
						// size less their padding.
						_SizeChanged.Raise(this, System.EventArgs.Empty);
						if (IsRow())
						{
							foreach (Qw3.kwG control in zcCe)
							{
								NrVy.prKz padding = control.dYLO();
								control.Height = _Size - padding.Height;
							}
						}
						else
						{
							foreach (Qw3.kwG control2 in zcCe)
							{
								NrVy.prKz padding2 = control2.dYLO();
								control2.Width = _Size - padding2.Width;
							}
						}
					}
				}
			}
			///<summary>
			///
			///Fits the size to the visible controls.
			///</summary>
			public void zc0Q()
			{
				// Only fit rows and columns follow their content. The new size is the largest
				// preferred extent plus padding among visible controls, and 0 when none are
				// visible.
				if (!Mc0V())
				{
					return;
				}
				Size = ((!IsRow()) ? FHt.jHD.v21l<Qw3.kwG, double>(Quaratia.Platform.Controls.ControlExtensions.Visible(zcCe), (Qw3.kwG control) => control.OYLS() + control.dYLO().Width, 0.0) : FHt.jHD.v21l<Qw3.kwG, double>(Quaratia.Platform.Controls.ControlExtensions.Visible(zcCe), (Qw3.kwG control) => control.fYLJ() + control.dYLO().Height, 0.0));
			}
			///<summary>
			///
			///Adds a control in order and sizes it.
			///</summary>
			public void Lc0L(Qw3.kwG control)
			{
				NrVy.prKz padding = control.dYLO();
				xrnm.wrnp preferred = control.tYLj();
				if (IsRow())
				{
					int column = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Column);
					int index = 0;
					// Inserts after every control with an equal or lower column index, keeping the
					// list ordered and putting ties in order of arrival.
					while (index < zcCe.Count && Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(zcCe[index], GridCells.GridCellArea.Column) <= column)
					{
						index++;
					}
					zcCe.Insert(index, control);
					control.Y = _Position + padding.Top;
					// A hidden control needs no space. A fit row grows to fit a control but never
					// shrinks here.
					double required = control.Visible ? preferred.Height + padding.Height : 0.0;
					if (Mc0V() && required > Size)
					{
						Size = required;
					}
					// The control always takes the row height less its padding, even when that is
					// smaller than it wants.
					control.Height = Size - padding.Height;
				}
				else
				{
					int row = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, GridCells.GridCellArea.Row);
					int index = 0;
					while (index < zcCe.Count && Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(zcCe[index], GridCells.GridCellArea.Row) <= row)
					{
						index++;
					}
					zcCe.Insert(index, control);
					control.X = Position + padding.Left;
					double required = control.Visible ? preferred.Width + padding.Width : 0.0;
					if (Mc0V() && required > Size)
					{
						Size = required;
					}
					control.Width = Size - padding.Width;
				}
			}
			///<summary>
			///
			///Removes controls from rows/cols. Done when things change.
			///</summary>
			public void Fc0h(Qw3.kwG control)
			{
				// Sizes are not refitted here; the caller runs zc0Q after removal.
				zcCe.Remove(control);
			}
			public Trhu(GridSizing.GridSize gridSize, bool row)
			{
				_Visible = true;
				_SizeChanged = new EventHelpers.WeakEvent();
				_VisibleChanged = new EventHelpers.WeakEvent();
				zcCe = new List<Qw3.kwG>();
				// GridSize is set before _Row. Only a fixed size writes Size, and no controls
				// exist yet to be resized.
				GridSize = gridSize;
				_Row = row;
			}
		}
	}
}
