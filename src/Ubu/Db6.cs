namespace Ubu
{
	using System;

	using Quaratia.Platform;

	using AKs;

	using CbH;

	using DrxM;

	using fKQ;

	using Quaratia.Platform.Controls;

	using iNo;

	using irxv;

	using Qw3;

	using rbJ;

	using RKB;

	using UK4;

	using xrnm;

	/// <summary>
	/// Docked toolbox window.
	/// </summary>
	public class Db6 : uKP, lN8
	{
		#region Fields (2) 

		private wK0 pendingDragData;
		private prxs pendingDropRegion;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Initializes a new instance of the <see cref="Db6"/> class.
		/// </summary>
		public Db6()
			: base(false)
		{
		}

		#endregion Constructors 

		#region Methods (6) 

		public override yKm bFrP()
		{
			return new DockMarker(true, false, DockStyle.Left);
		}

		public override yKm yFrT()
		{
			return new DockMarker(true, false, DockStyle.Right);
		}

		/// <summary>
		/// Moves the widget into a new container placed next to the sibling of the
		/// given column, on the right or the left.
		/// </summary>
		/// <param name="item">The widget to move.</param>
		/// <param name="target">The column the widget is moved from.</param>
		/// <param name="shiftRight">True if shift right, false if shift left.</param>
		public void ojje(jbo item, kwG target, bool shiftRight)
		{
			//Find the index of the column and its sibling.
			int index = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(target, TLC());
			DockMarker sibling = (DockMarker)FHt.jHD.S21S(FYQI(), shiftRight ? index - 1 : index + 1);

			//Create a new container and add the widget to it.
			YbU column = new YbU();
			column.ELM(item.hjrP(), item, DockStyle.None);

			// Shifting right inserts at the column's own index, shifting left inserts after it.
			gLa(shiftRight ? index : index + 1, column.NjjO(), column, sibling.DockSide);
		}

		/// <summary>
		/// Docks the dropped widget in a new container beside the pending drop target.
		/// </summary>
		/// <returns>True if the widget was docked, false otherwise.</returns>
		public bool cFvR(kwG element)
		{
			if (kFvS() == null)
				return false;

			jbo item = element as jbo;
			// A non-widget drop clears the pending drag data and region so no target stays
			// highlighted.
			if (item == null)
			{
				yFvx(null);
				Xjjl(prxs.Pc7C);
				return false;
			}

			item.GzX(false);
			using (item.jjrH.ouc())
			{
				DockMarker data = (DockMarker)kFvS();

				//Create a new container and add the widget to it.
				YbU toolboxColumn = new YbU();
				toolboxColumn.ELM(item.hjrP(), item, DockStyle.None);
				item.qjro().Row = 0;

				int siblingcolumn = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(data, TLC());
				int column = 0;
				// A left-docked target gets the new container after it in the collection, so the
				// sibling index is incremented. Its column number follows the previous neighbour's
				// column.
				if (data.DockSide == DockStyle.Left)
				{
					if (siblingcolumn > 0)
						column = ((YbU)FHt.jHD.S21S(FYQI(), siblingcolumn - 1)).kjjj() + 1;
					siblingcolumn++;
				}
				else if (data.DockSide == DockStyle.Right)
				{
					// On the right the new column follows the next neighbour's column; at the last
					// index it stays 0.
					if (siblingcolumn < FHt.jHD.Count(FYQI()) - 1)
						column = ((YbU)FHt.jHD.S21S(FYQI(), siblingcolumn + 1)).kjjj() + 1;
				}

				gLa(siblingcolumn, toolboxColumn.NjjO(), toolboxColumn, data.DockSide);

				//Make room for the new column among the existing ones.
				ShiftColumnsFrom(item.jjrH, column, data.DockSide);
				toolboxColumn.djj7(column);

				//Set the toolbox item into the toolbox manager.
				item.qjro().Tj7j = ToolBoxLayoutState.DockedExpanded;
				item.qjro().Oj77 = data.DockSide;

				yFvx(null);
				Xjjl(prxs.Pc7C);
			}

			return true;
		}

		/// <summary>
		/// Increases the column of every widget docked on the given side whose column
		/// is at least the given one.
		/// </summary>
		/// <param name="container">The container holding the widgets.</param>
		/// <param name="column">The first column to shift.</param>
		/// <param name="dockStyle">Dock style, left, right, top, bottom or none.</param>
		private static void ShiftColumnsFrom(Object container, Int32 column, DockStyle dockStyle)
		{
			// Only widgets docked on the same side at or beyond the given column move; widgets on
			// the other side or in earlier columns keep their column.
			var containerColumns = FHt.jHD.G2Em<QbG.Wbq>(((reF.Je1)container).yuX, l2 => l2.Oj77 == dockStyle && l2.Column >= column);
			var widgets = containerColumns != null ?
				FHt.jHD.u2Et(FHt.jHD.W2ej(containerColumns, l => l.Column, l => l), g => g.Key) : null;
			if (FHt.jHD.L2ec(widgets))
			{
				// Each distinct column, taken in group order, gets the next number after the given
				// column. Example: columns 2, 2 and 4 with column 2 become 3, 3 and 4, leaving
				// column 2 free for the new container.
				int newcolumn = column;
				foreach (var group in widgets)
				{
					newcolumn++;
					foreach (var widget in group.Group)
					{
						widget.Column = newcolumn;
					}
				}
			}
		}

		public lN8 PFv7(srxh a)
		{
			foreach (DockMarker item in FHt.jHD.S2Eh<DockMarker>(FYQI()))
			{
				// The hit box is widened by 10 on each side (20 in total), so a drop just outside
				// a column's edge still targets it.
				prxs region = new prxs(item.Location - new srxh(10, 0), item.Size + new wrnp(20, 0));
				if (region.Contains(a))
				{
					yFvx(item);
					Xjjl(item.YYQa());
					return this;
				}

				// Stops scanning once the point lies left of a region; this relies on items being
				// ordered by increasing X.
				if (a.X < region.X) break;
			}

			foreach (kwG item in FHt.jHD.G2Em(FYQI(), child => child is lN8))
			{
				prxs region = item.xYLk();
				if (region.Contains(a))
				{
					yFvx(null);
					Xjjl(prxs.Pc7C);
					// The point is made relative to the nested panel before it resolves its own
					// target, and this panel's pending target is cleared.
					return ((lN8)item).PFv7(a - region.Location);
				}

				if (a.X < item.X) break;
			}

			yFvx(null);
			Xjjl(prxs.Pc7C);
			return null;
		}

		#endregion Methods 
		[System.Runtime.CompilerServices.SpecialName]
		public wK0 kFvS ()
		{
			return this.pendingDragData;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public void yFvx (wK0 a)
		{
			this.pendingDragData = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public prxs cjju ()
		{
			return this.pendingDropRegion;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public void Xjjl (prxs a)
		{
			this.pendingDropRegion = a;
		}
	}
}
