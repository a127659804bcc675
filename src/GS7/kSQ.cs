/*
 * Builds a Repeater of rectangle cells, each 120 by 30, sized to a dragged rectangle: the width
 * gives the column count and the height gives the row count. jCUh starts with a one-cell repeater
 * at a NaN location. NCU3 rebuilds it whenever the bounds call for a different grid, and otherwise
 * places it. hCUd builds the finished repeater with sample data, and wCUH builds a fixed
 * three-column preview. Sample names, values and texts come from static tables indexed modulo
 * three.
 */
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using fJ1;
using gxqi;
using gzw;
using Ix7j;
using NJk;
using nF8;
using PM6;
using UJo;
using vxqL = global::Geometry.Vector2D;
using YJv;
using ySu;

namespace GS7
{
	public class kSQ : zSq
	{
		// Built by zSq.ly4a for this mode name; iy4k() must return it so QHs.BgC can toggle the tool.
		public kSQ(RMZ area) : base(area, wxDc.FxDB.bJku(16426))
		{
		}

		/// <summary>
		/// If the cell or row count no longer matches the bounds, the repeater is disposed and
		/// rebuilt without data. Otherwise a NaN location left by jCUh is moved to the corner of
		/// the bounds. For example, bounds of 250 by 70 call for 3 columns and 3 rows.
		/// </summary>
		protected override void NCU3(RMZ host, jx7C canvas)
		{
			Qxqy bounds = ty4g(host, canvas, ref Cy4K);
			Repeater repeater = base.ey4G as Repeater;
			if (repeater != null)
			{
				if (kSQ.NeedsRebuild(repeater, bounds))
				{
					base.ey4G.Dispose();
					base.ey4G = kSQ.CreateRepeater(this.GetDiagramOwner(), bounds, false);
				}
				else
				{
					vxqL location = repeater.Location;
					if (location.HasNaN())
					{
						repeater.q0h3(bounds.Location, false, true);
					}
				}
			}
			editor.aMpK().By4b.Qyj8(bounds);
			if (!base.pCU8().Visible)
			{
				base.pCU8().Visible = true;
			}
		}
		/// <summary>
		/// Each cell shifts one unit left per column index, so neighbouring cells overlap by one
		/// unit: column 2 at width 120 starts at 240 - 2 = 238.
		/// </summary>
		private static VectorShape CreateCell(object owner, int column, double width, double height)
		{
			VectorShape vectorShape = new VectorShape((qzn)owner, Shape.Rectangle, "", VectorLegacyType.None, true);
			vectorShape.j0hZ(new Qxqy((double)column * width + (double)column * -1.0, -1.0, width, height), true);
			return vectorShape;
		}
		/// <summary>
		/// Truncation plus one means a height of 0 gives 1 row and a height of 30 gives 2 rows;
		/// GetColumnCount applies the same rule to the width, per 120 units.
		/// </summary>
		private static int GetRowCount(Qxqy bounds)
		{
			return (int)(bounds.Height / 30.0) + 1;
		}
		private static int GetColumnCount(Qxqy bounds)
		{
			return (int)(bounds.Width / 120.0) + 1;
		}
		private static Repeater CreateRepeater(object owner, Qxqy rect, bool bindData = true)
		{
			Repeater repeater = new Repeater((qzn)owner);
			repeater.FitToContent = true;
			int rows = kSQ.GetRowCount(rect);
			int columns = kSQ.GetColumnCount(rect);
			for (int i = 0; i < columns; i++)
			{
				repeater.BaseDiagram.DiagramObjects.Add(kSQ.CreateCell(owner, i, 120.0, 30.0));
			}
			repeater.q0h3(rect.Location, true, true);
			// Only the bound path builds data from the widgets and fills in samples; the unbound
			// path calls Data.zTjA(false) once per row instead.
			if (bindData)
			{
				repeater.CreateDataFromWidgets(Quaratia.DocumentModel.Objects.RepeaterFunctions.LinkableDiagramObjectData(repeater), rows);
				kSQ.FillSampleData(repeater);
				return repeater;
			}
			for (int row = 0; row < rows; row++)
			{
				repeater.Data.zTjA(false);
			}
			return repeater;
		}
		/// <summary>
		/// Ignores any bounds: the cells at x 0, 119 and 238 follow the same one-unit overlap as
		/// CreateCell, the last cell is only 54 wide, and there are three sample rows.
		/// </summary>
		private static Repeater CreatePreviewRepeater(object owner)
		{
			Repeater repeater = new Repeater((qzn)owner);
			repeater.FitToContent = true;
			VectorShape vectorShape = new VectorShape((qzn)owner, Shape.Rectangle, "", VectorLegacyType.None, true);
			VectorShape vectorShape2 = new VectorShape((qzn)owner, Shape.Rectangle, "", VectorLegacyType.None, true);
			VectorShape vectorShape3 = new VectorShape((qzn)owner, Shape.Rectangle, "", VectorLegacyType.None, true);
			vectorShape.j0hZ(new Qxqy(0.0, -1.0, 120.0, 30.0), true);
			vectorShape2.j0hZ(new Qxqy(119.0, -1.0, 120.0, 30.0), true);
			vectorShape3.j0hZ(new Qxqy(238.0, -1.0, 54.0, 30.0), true);
			repeater.BaseDiagram.DiagramObjects.f0WM(new VectorShape[]
			{
				vectorShape,
				vectorShape2,
				vectorShape3
			});
			repeater.CreateDataFromWidgets(Quaratia.DocumentModel.Objects.RepeaterFunctions.LinkableDiagramObjectData(repeater), 3);
			kSQ.FillSampleData(repeater);
			return repeater;
		}
		private static void FillSampleData(object repeater)
		{
			kSQ.FillSampleCells(repeater);
			kSQ.FillCellTexts(repeater);
		}
		/// <summary>
		/// Column names repeat ColumnNames in groups of three and append the group number from the
		/// second group on, so column 4 is named ColumnNames[1] + "1". Values come from
		/// SampleValues[row % 3][column % 3], so each table needs three entries.
		/// </summary>
		private static void FillSampleCells(object repeater)
		{
			BJY data = ((oJ2)repeater).Data;
			int rowCount = data.lTjr();
			int columnCount = data.dTj8();
			for (int column = 0; column < columnCount; column++)
			{
				EJ5 dataColumn = data.Columns[column];
				int group = column / 3;
				dataColumn.Name = kSQ.ColumnNames[column % 3] + (group > 0 ? group.ToString() : string.Empty);
				for (int row = 0; row < rowCount; row++)
				{
					data.LTLB(row, dataColumn, new BJN(kSQ.SampleValues[row % 3][column % 3]), false, false);
				}
			}
			((Repeater)repeater).ResetOnBeforeItemLoad();
		}
		/// <summary>
		/// Stops at the shorter of the two lists, so any surplus cells keep their empty text.
		/// </summary>
		private static void FillCellTexts(object repeater)
		{
			qFa diagramObjects = ((Repeater)repeater).BaseDiagram.DiagramObjects;
			int i = 0;
			while (i < diagramObjects.Count && i < kSQ.CellTexts.Length)
			{
				diagramObjects[i].Text = kSQ.CellTexts[i];
				i++;
			}
		}
		[SpecialName]
		private qzn GetDiagramOwner()
		{
			return editor.Diagram.Vmsi();
		}
		internal static bool rHY()
		{
			return kSQ.EHh == null;
		}
		internal static kSQ XHX()
		{
			return kSQ.EHh;
		}
		/// <summary>
		/// A NaN location with zero size gives one cell and one row, with no data; NCU3 looks for
		/// that NaN in order to place the repeater.
		/// </summary>
		protected override oJ2 jCUh()
		{
			return kSQ.CreateRepeater(this.GetDiagramOwner(), new Qxqy(vxqL.NaN, global::Quaratia.SizeD.Zero), false);
		}
		protected override oJ2 wCUH(RMZ owner, vxqL location)
		{
			Repeater repeater = kSQ.CreatePreviewRepeater(this.GetDiagramOwner());
			repeater.q0h3(location, true, true);
			repeater.GetAndClearInvalidArea();
			return repeater;
		}
		protected override oJ2 hCUd(RMZ owner, Qxqy bounds)
		{
			Repeater repeater = kSQ.CreateRepeater(this.GetDiagramOwner(), bounds, true);
			repeater.GetAndClearInvalidArea();
			return repeater;
		}
		/// <summary>
		/// Bounds of 130 by 10 match a repeater with 2 cells and 1 data row; any other combination
		/// makes NCU3 rebuild.
		/// </summary>
		private static bool NeedsRebuild(object repeater, Qxqy bounds)
		{
			return ((Repeater)repeater).BaseDiagram.DiagramObjects.Count != kSQ.GetColumnCount(bounds) || ((oJ2)repeater).Data.lTjr() != kSQ.GetRowCount(bounds);
		}
		private static readonly string[] ColumnNames;
		private static readonly string[] CellTexts;
		private static readonly string[][] SampleValues;
		internal static kSQ EHh;
	}
}
