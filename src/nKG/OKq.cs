/*
 * Shows a clickable grid of shape icons, six per row in 35-unit cells, and applies the clicked
 * shape. Pointer moves go through CellIndexAt to set the hover index and tooltip, and painting
 * highlights that cell. A click either sets the shape value on the context or changes the selected
 * vector shapes inside an edit, then raises the shape-changed event. Icon previews are built once
 * into a static cache shared by every instance, and a theme change clears it so the next paint
 * rebuilds it.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using CL3;
using EventHelpers;
using drnJ;
using DrxM;
using FHt;
using GrxU;
using hOX;
using iej;
using irxv;
using Rendering;
using K7T;
using kHp;
using lrbk;
using LrK2;
using lrVk;
using Mrn8;
using N7s;
using OXk;
using P57;
using prKE;
using Rrkv;
using ShapeGeometry;
using vrx0;
using xrnm;
using XrKJ;
using Ywq;
using yrx9;

namespace nKG
{
public class OKq : Gwu
{
	private readonly eew context;
	private int hoverIndex;
	private readonly bool basicShapesOnly;
	private readonly List<Shape> shapes;
	private static wrnp iconSize;
	/// <summary>
	/// Shared by all instances and keyed by every shape in the full list, including shapes this
	/// grid does not show.
	/// </summary>
	private static Dictionary<Shape, trno> previewCache;
	private WeakEvent shapeChangedHandlers;

	private int HoverIndex
	{
		get
		{
			return hoverIndex;
		}
		set
		{
			hoverIndex = value;
		}
	}

	private Rendering.Stroke OutlineStroke
	{
		get
		{
			WrKo argb = TOf.Uqam().hqkw();
			Rendering.Stroke stroke = new Rendering.Stroke(argb.cnQc(1.0).Color, 1.0);
			stroke.ynHR(AxDashCap.Round);
			stroke.jnH1(AxDashStyle.Solid);
			return stroke;
		}
	}

	public OKq(eew a, bool b)
	{
		context = a;
		basicShapesOnly = b;
		// In basic mode the list comes from jHD.i2EW over the full list and Rectangle, Ellipse,
		// HorizontalLine and VerticalLine; otherwise the full list is used unchanged.
		List<Shape> list = ((!basicShapesOnly) ? l50.i5Q.Rq39 : jHD.c2ed(jHD.i2EW(l50.i5Q.Rq39, new Shape[] { Shape.Rectangle, Shape.Ellipse, Shape.HorizontalLine, Shape.VerticalLine })));
		shapes = list;
		int count = shapes.Count;
		// For example, 14 shapes give a width of min(14, 6) * 35 = 210 and a height of ceil(14 /
		// 6) * 35 = 105.
		Width = (double)Math.Min(count, 6) * 35.0;
		Height = Math.Ceiling((double)count / 6.0) * 35.0;
		xFEv(fraD.xraI.qESJ(31478));
		HoverIndex = -1;
		// Subscribed here and removed in Dispose, so a disposed grid no longer clears the cache on
		// theme changes.
		TOf.Current.WqDA(OnThemeChanged);
	}

	public override void Dispose()
	{
		TOf.Current.qqD6(OnThemeChanged);
		base.Dispose();
	}

	private void OnThemeChanged(object a, EventArgs b)
	{
		// Previews hold theme colours, so clearing the cache makes the next paint rebuild them.
		previewCache = null;
	}

	private Dictionary<Shape, trno> PreviewCache
	{
		get
		{
			if (previewCache == null)
			{
				previewCache = new Dictionary<Shape, trno>();
				iconSize = new wrnp(21.0, 21.0);
				prxs bounds = new prxs(srxh.BcjK, iconSize);
				foreach (Shape item in l50.i5Q.Rq39)
				{
					// Each icon is 21 by 21, so the 7-unit offset in PaintGrid centres it in its
					// 35-unit cell.
					trno value = BuildPreview(item, InsetBounds(item, bounds), OutlineStroke, BoxModel.BorderBox);
					previewCache[item] = value;
				}
			}
			return previewCache;
		}
	}

	public override void OnPaint(v7P a)
	{
		FrbA frbA = a.OqSN();
		PaintGrid(frbA);
	}

	public override void PFvW(C7v a)
	{
		HoverIndex = CellIndexAt(a.Location, HoverIndex);
		// The last row can have empty cells, whose index is past the end of the list; those reset
		// the hover to -1 and clear the tooltip.
		if (HoverIndex < shapes.Count)
		{
			ToolTip = l50.i5Q.aqi7(shapes[HoverIndex]);
		}
		else
		{
			HoverIndex = -1;
			ToolTip = "";
		}
	}

	public override void zFvX(EventArgs a)
	{
		HoverIndex = -1;
		WYUT(false, false);
		ToolTip = "";
	}

	protected override void JFvA(H55 a)
	{
		ApplyHoveredShape();
	}

	private void ApplyHoveredShape()
	{
		if (HoverIndex < 0)
		{
			return;
		}
		// When not in basic mode, the grid shows the full list, so the hover index also indexes
		// l50.i5Q.Rq39 in ChangeSelectedShapes.
		if (!basicShapesOnly)
		{
			ChangeSelectedShapes(HoverIndex);
		}
		else
		{
			Shape shape = shapes[HoverIndex];
			context.KF3R().XcP3().Info.Value = shape;
		}
		OnShapeChanged(EventArgs.Empty);
	}

	private void ChangeSelectedShapes(int a)
	{
		if (a < 0)
		{
			return;
		}
		Shape shape = l50.i5Q.Rq39[a];
		// The property changes below run inside the scope from RunEdit, so they go along with the
		// shape-change edit.
		List<VectorShape> list = jHD.c2ed(jHD.S2Eh<VectorShape>(context.Editor.rGDT(true)));
		using (RunEdit(VectorShapeEdit.DoShapeChange(list, shape, false)))
		{
			foreach (VectorShape current in list)
			{
				// Only Rectangle, Top and Left set border and corner visibility; for other shapes
				// the loop sets nothing.
				switch (shape)
				{
				case Shape.Rectangle:
					current.eg7r(Quaratia.Constants.PName.BORDER_VISIBILITY, Position.All, true, true);
					current.eg7r(Quaratia.Constants.PName.CORNER_VISIBILITY, Position.All, true, true);
					break;
				case Shape.Top:
					current.eg7r(Quaratia.Constants.PName.BORDER_VISIBILITY, Position.TopFill, true, true);
					current.eg7r(Quaratia.Constants.PName.CORNER_VISIBILITY, Position.TopLeft, true, true);
					break;
				case Shape.Left:
					current.eg7r(Quaratia.Constants.PName.BORDER_VISIBILITY, Position.LeftFill, true, true);
					current.eg7r(Quaratia.Constants.PName.CORNER_VISIBILITY, Position.BottomLeft, true, true);
					break;
				}
			}
		}
	}

	public void phd(EventHandler a)
	{
		if (shapeChangedHandlers == null)
		{
			shapeChangedHandlers = new WeakEvent();
		}
		// Handlers are held in a WeakEvent that is created on the first subscription, so raising
		// or removing before that does nothing.
		shapeChangedHandlers.Add(a, true);
	}

	public void qhk(EventHandler a)
	{
		shapeChangedHandlers?.Remove(a);
	}

	private void OnShapeChanged(EventArgs a)
	{
		shapeChangedHandlers?.Raise(this, a);
	}

	private void CommitEdit(EditBase a)
	{
		context.Editor.SGpA(a, true);
	}

	private IDisposable RunEdit(EditBase a)
	{
		// The returned scope comes from context.LRK, and the delegate it is given commits the edit
		// through Editor.SGpA.
		return context.LRK(delegate
		{
			CommitEdit(a);
		});
	}

	private void PaintGrid(FrbA a)
	{
		int index = 0;
		int y = 0;
		int count = shapes.Count;
		while (index < count)
		{
			int x = 0;
			// The index runs across rows, so cell (column, row) holds shape row * 6 + column.
			for (int column = 0; column < 6 && index < count; column++)
			{
				srxh origin = new srxh(x + 7, y + 7);
				if (HoverIndex == index)
				{
					ShapeGeometry.ShapePath highlight = ShapeGeometry.ShapePath.Rectangle(new prxs(x, y, 35.0, 35.0), null, BoxModel.BorderBox, 0.0);
					a.kFQ9(TOf.Uqam().HighlightColor.mnQn(), highlight);
				}
				PaintShape(a, shapes[index], new prxs(origin, iconSize));
				x += 35;
				index++;
			}
			y += 35;
			// A horizontal separator goes only between rows, never below the last one.
			if (index < count)
			{
				a.dF52(TOf.Uqam().PrimaryBorderColor.cnQc(1.0), new srxh(0.0, y), new srxh(Width, y));
			}
		}
		// Vertical separators at x = 35, 70, 105, 140 and 175 run the full height, even through
		// empty cells of a short last row.
		for (int j = 1; j < 6; j++)
		{
			a.dF52(TOf.Uqam().PrimaryBorderColor.cnQc(1.0), new srxh(35 * j, 0.0), new srxh(35 * j, Height));
		}
	}

	private int CellIndexAt(srxh a, int b)
	{
		// A point exactly on the right or bottom edge is pulled back by one, so it maps into the
		// last cell and not one past it. For example, (70, 40) gives column 2, row 1, index 8.
		int column = (int)((a.X == Width) ? (a.X - 1.0) : a.X) / 35;
		int row = (int)((!(a.Y == Height)) ? a.Y : (a.Y - 1.0)) / 35;
		int index = column + row * 6;
		// WYUT(false, false) is called only when the pointer enters a different cell.
		if (index != b)
		{
			WYUT(false, false);
		}
		return index;
	}

	private void PaintShape(FrbA a, Shape b, prxs c)
	{
		trno preview = PreviewCache[b];
		prxs bounds = c.Vcjt(0);
		try
		{
			List<List<urxJ>> list;
			List<List<urxJ>> list2;
			List<List<urxJ>> list3;
			List<List<urxJ>> list4;
			List<List<ErKC>> list5;
			List<List<ErKC>> list6;
			// Without a cached preview, one is built directly at these bounds; a cached one is
			// moved to the cell location through CrxQ.dcGb.
			if (preview == null)
			{
				preview = BuildPreview(b, bounds, OutlineStroke, context.bF35().BoxModel);
				list = preview.Xcel;
				list2 = preview.QceR;
				list3 = preview.gcei;
				list4 = preview.Yce3;
				list5 = preview.kceF;
				list6 = preview.tceS;
			}
			else
			{
				srxh location = c.Location;
				list = CrxQ.dcGb(preview.Xcel, location);
				list2 = CrxQ.dcGb(preview.QceR, location);
				list3 = CrxQ.dcGb(preview.gcei, location);
				list4 = CrxQ.dcGb(preview.Yce3, location);
				list5 = CrxQ.dcGb(preview.kceF, location);
				list6 = CrxQ.dcGb(preview.tceS, location);
			}
			// Stroke and fill are set again on every paint, replacing the SoftContrastUiColor fill
			// given in BuildPreview.
			preview.ycek = OutlineStroke;
			preview.Icee().Fill = new Xrna(TOf.Uqam().SecondaryBackgroundColor);
			preview.IcEm(a, list, list3, list2, list4, jHD.G2Em(list5, (List<ErKC> loop) => jHD.F2en(loop)), jHD.G2Em(list6, (List<ErKC> loop) => jHD.F2en(loop)));
		}
		catch (Exception)
		{
			// Painting errors are swallowed so one bad icon does not stop the grid, unless
			// DebugSettings.RunDebug is set.
			if (DebugSettings.RunDebug)
			{
				throw;
			}
		}
	}

	private static trno BuildPreview(Shape a, prxs b, object c, BoxModel d)
	{
		prxs rect = b;
		List<List<frKT>> outlines = wrxR.Kcg5(rect, a, 0.0, ((Rendering.Stroke)c).Width, d, null, Position.All, Position.All);
		trno preview = new trno();
		preview.kce4 = rect;
		preview.Uced = BoxModel.BorderBox;
		preview.nceA = LineJoin.Miter;
		preview.Icee().LineEnds = new frkh(ArrowStyle.None, ArrowStyle.None);
		List<List<ErKC>> segments = new List<List<ErKC>>();
		foreach (List<frKT> item in outlines)
		{
			// Each outline point is passed through hrVA.HnX3 together with the preview rectangle.
			List<frKT> points = jHD.c2ed(jHD.Select<frKT, frKT>(item, (frKT axPoint) => axPoint.hnUu((srxh point) => hrVA.HnX3(rect, point))));
			int shapeValue = (int)a;
			// Shapes with enum values 24 to 31, and Actor, also go through trno.Wce7 with the
			// rectangle centre.
			if ((shapeValue >= 24 && shapeValue <= 31) || a == Shape.Actor)
			{
				trno.Wce7(points, d, rect.Center, 1.0);
			}
			segments.Add(trno.ecej(points));
		}
		preview.bceJ = segments;
		preview.Icee().Fill = new Xrna(TOf.Uqam().SoftContrastUiColor);
		preview.ycek = (Rendering.Stroke)c;
		preview.jcE2(0.0, true);
		return preview;
	}

	private static prxs InsetBounds(Shape a, prxs b)
	{
		switch ((int)a)
		{
		case 2:
		case 4:
		case 6:
		case 7:
		case 8:
		case 9:
		case 16:
		case 17:
		case 25:
		case 26:
			// Shrinks the height by 6 and moves down by 3, keeping the icon centred: 21 by 21
			// becomes 21 by 15, starting 3 lower.
			return b - new wrnp(0.0, 6.0) + new srxh(0.0, 3.0);
		case 19:
		case 20:
			// The same inset on the width: 21 by 21 becomes 15 by 21, starting 3 further right.
			return b - new wrnp(6.0, 0.0) + new srxh(3.0, 0.0);
		default:
			if (a == Shape.ArrowDouble)
			{
				return b - new wrnp(0.0, 6.0) + new srxh(0.0, 3.0);
			}
			return b;
		}
	}
}
}
