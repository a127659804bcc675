/*
 * Draws the ruler and guide overlays for an editor view. One part marks the gaps between a moving
 * rectangle and a target rectangle with tick-ended lines and a formatted number. Other parts
 * outline the page size, render adorners and their container backgrounds over the dirty region,
 * draw display texts, and stroke marker rectangles with a chosen set of sides. MarkerPen and
 * MarkerTextBrush build a new pen or brush from the snap line color on every access. The line
 * drawing runs inside AlignToPixelContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Diagrams;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using DoubleUtil = global::Quaratia.Platform.MathUtil;

namespace PM6
{    /// <summary>
	/// 该类表示标尺UI。
	/// </summary>
	public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		#region 标尺画相关代码

		/// <summary>
		/// Measures gaps in document units and hands the drawing to DrawYMarker and DrawXMarker.
		/// The vertical gap line is placed at the horizontal middle of the overlap. For example,
		/// current spanning 10..50 and target spanning 30..80 overlap on 30..50, so centerX is 40.
		/// With no overlap, the middle of currentObj is used instead. centerY is found the same
		/// way.
		/// </summary>
		private void DrawDistanceMarkers(IUIDrawer drawer, Rectangle targetObj, Rectangle currentObj, bool markYEnabled = true, bool markXEnabled = true)
		{
			//两个矩形重叠部分的中心，不重叠时取当前矩形的中心
			double overlapLeft = Math.Max(currentObj.Left, targetObj.Left);
			double overlapRight = Math.Min(currentObj.Right, targetObj.Right);
			double centerX;
			if (overlapRight >= overlapLeft)
			{
				centerX = overlapLeft + (overlapRight - overlapLeft) / 2.0;
			}
			else
			{
				centerX = currentObj.Left + currentObj.Width / 2.0;
			}

			double overlapTop = Math.Max(currentObj.Top, targetObj.Top);
			double overlapBottom = Math.Min(currentObj.Bottom, targetObj.Bottom);
			double centerY;
			if (overlapBottom >= overlapTop)
			{
				centerY = overlapTop + (overlapBottom - overlapTop) / 2.0;
			}
			else
			{
				centerY = currentObj.Top + currentObj.Height / 2.0;
			}

			//竖向间距
			double Y;
			double h;
			if (markYEnabled)
			{
				// This case covers current reaching below target's top. If current lies wholly
				// below, the gap runs from target.Bottom to current.Top: target 0..20 and current
				// 50..70 give Y=20 and h=30. Otherwise the two top edges are compared.
				if (currentObj.Bottom > targetObj.Top)
				{
					if (currentObj.Top > targetObj.Bottom)
					{
						Y = targetObj.Bottom;
						h = currentObj.Top - targetObj.Bottom;
					}
					else
					{
						Y = Math.Min(currentObj.Top, targetObj.Top);
						h = Math.Abs(targetObj.Top - currentObj.Top);
					}
					// A zero h means the edges are aligned, so no marker is drawn.
					if (h > 0)
					{
						DrawYMarker(drawer, centerX, Y, h);
					}
				}

				// This case mirrors the one above for current starting above target's bottom.
				// Either the gap below current is marked, or the two bottom edges are compared.
				// When the rectangles overlap vertically, both cases can draw.
				if (currentObj.Top < targetObj.Bottom)
				{
					if (currentObj.Bottom < targetObj.Top)
					{
						Y = currentObj.Bottom;
						h = targetObj.Top - currentObj.Bottom;
					}
					else
					{
						Y = Math.Min(currentObj.Bottom, targetObj.Bottom);
						h = Math.Abs(targetObj.Bottom - currentObj.Bottom);
					}
					if (h > 0)
					{
						DrawYMarker(drawer, centerX, Y, h);
					}
				}
			}

			//横向间距
			double X;
			double w;
			if (markXEnabled)
			{
				// This is the horizontal counterpart of the vertical cases, using left and right
				// edges in place of top and bottom.
				if (currentObj.Right > targetObj.Left)
				{
					if (currentObj.Left > targetObj.Right)
					{
						X = targetObj.Right;
						w = currentObj.Left - targetObj.Right;
					}
					else
					{
						X = Math.Min(currentObj.Left, targetObj.Left);
						w = Math.Abs(targetObj.Left - currentObj.Left);
					}
					if (w > 0)
					{
						DrawXMarker(drawer, X, centerY, w);
					}
				}

				if (currentObj.Left < targetObj.Right)
				{
					if (currentObj.Right < targetObj.Left)
					{
						X = currentObj.Right;
						w = targetObj.Left - currentObj.Right;
					}
					else
					{
						X = Math.Min(currentObj.Right, targetObj.Right);
						w = Math.Abs(targetObj.Right - currentObj.Right);
					}
					if (w > 0)
					{
						DrawXMarker(drawer, X, centerY, w);
					}
				}
			}
		}

		/// <summary>
		/// A new pen is created on each access, so every read in the draw methods gets its own
		/// instance.
		/// </summary>
		private NativePen MarkerPen => new NativePen(ObjectSnappingParameters.ObjectSnapLineColor);

		private INativeBrush MarkerTextBrush { 
			get { 
				return new NativeSolidBrush(ObjectSnappingParameters.ObjectSnapLineColor); 
			}
		}

		/// <summary>
		/// 绘制横向标尺（水平方向的对齐线）
		/// </summary>
		/// <param name="drawer"></param>
		/// <param name="beginX">开始位置</param>
		/// <param name="posY">位置</param>
		/// <param name="w">宽度</param>
		private void DrawXMarker(IUIDrawer drawer, double beginX, double posY, double w)
		{
			// Both ends are converted to control coordinates. The end point is beginX + w - 1, so
			// the line covers w pixels including its start.
			Point pt = GeometryExtensions.ToControl(new Point(beginX, posY), drawer);
			Point pt2 = GeometryExtensions.ToControl(new Point(beginX + w - 1, posY), drawer);
			using (AlignToPixelContext(drawer, false))
			{
				double y = pt.Y;
				// Snapping applies only to a one-pixel pen. A y with a fractional part is floored
				// so the line falls on a whole pixel row.
				if (!DoubleUtil.IsOne(MarkerPen.Width))
				{
					//beyond 100%, ignore
				}
				else if (!DoubleUtil.AreClose(y % 1, 0.00001))
				{
					y = Math.Floor(y);
				}
				//ends
				drawer.DrawLine(MarkerPen, pt.X, y - 3, pt.X, y + 3 + 1);//起始
				drawer.DrawLine(MarkerPen, pt2.X, y - 3, pt2.X, y + 3 + 1);//终端
				drawer.DrawLine(MarkerPen, pt.X, y, pt2.X, y);//连线
				// The label box starts 10 pixels left of the midpoint and 20 above the line. It is
				// 1000 wide so the text is not clipped.
				Rectangle txtRect = new Rectangle((pt.X + pt2.X) * 0.5 - 10, y - 20, 1000, 30);
				// The label shows w in document units rather than the converted control length,
				// and is formatted with the invariant culture.
				drawer.DrawText(string.Format(CultureInfo.InvariantCulture, ResourceStrings.Get(189200), w), 
								UIFonts.GetInstance().GetDefaultFont(), 
								MarkerTextBrush, txtRect);
			}
		}

		/// <summary>
		/// 绘制竖向标尺（上下垂直方向的对齐线）
		/// </summary>
		/// <param name="drawer"></param>
		/// <param name="posX">位置</param>
		/// <param name="beginY">开始位置</param>
		/// <param name="h">高度</param>
		private void DrawYMarker(IUIDrawer drawer, double posX, double beginY, double h)
		{
			// This is the vertical twin of DrawXMarker. The x coordinate is snapped, the ticks are
			// horizontal, and the label sits 10 pixels right of the line and 6 above its midpoint.
			Point pt = GeometryExtensions.ToControl(new Point(posX, beginY), drawer);
			Point pt2 = GeometryExtensions.ToControl(new Point(posX, beginY + h - 1), drawer);
			using (AlignToPixelContext(drawer, false))
			{
				double x = pt.X;
				if (!DoubleUtil.IsOne(MarkerPen.Width))
				{
					//beyond 100%, ignore
				}
				else if (!DoubleUtil.AreClose(x % 1, 0.00001))
				{
					x = Math.Floor(x);
				}
				//ends
				drawer.DrawLine(MarkerPen, x - 3, pt.Y, x + 3 + 1, pt.Y);
				drawer.DrawLine(MarkerPen, x - 3, pt2.Y, x + 3 + 1, pt2.Y);
				drawer.DrawLine(MarkerPen, x, pt.Y, x, pt2.Y);
				Rectangle txtRect = new Rectangle(x + 10, (pt.Y + pt2.Y) * 0.5 - 6, 1000, 30);
				drawer.DrawText(string.Format(CultureInfo.InvariantCulture, ResourceStrings.Get(189200), h),
								UIFonts.GetInstance().GetDefaultFont(),
								MarkerTextBrush, txtRect);
			}
		}
		/// <summary>
		/// 绘制页面尺寸
		/// </summary>
		/// <param name="drawer"></param>
		private void DrawSizeMarker(IUIDrawer drawer)
		{
			// Nothing is drawn when page bounds are hidden or when the diagram is not a
			// PageDiagram.
			if (IsPageBoundsHidden()) return;
			if (!(Diagram is PageDiagram)) return;
			PageDiagram pageDiagram = Diagram as PageDiagram;
			if (!pageDiagram.PageViewProperties.FitToContent)
			{
				//非自适应才绘制尺寸
				NativePen pen = NativePen.FromColor(UIColors.PageBounds(), 1.0);
				// The outline is the page size as a rectangle, stroked with a 1.0-wide page-bounds
				// pen.
				Rectangle pageRect = pageDiagram.PageViewProperties.Size.ToRectangle();
				drawer.DrawPath(pen, NativePath.FromRect(pageRect.ToRect(false), 1.0, Diagram.GetStyle().BoxModel));
			}
		}

		/// <summary>
		/// 绘制参考线
		/// </summary>
		private void DrawMarkers(RenderContext drawer, ICollection<IAdorner> selection, bool markEnabled)
		{
			// The dirty rectangles are collected once and passed on, so only items in the
			// repainted area are drawn.
			IUIDrawer uiDrawer = drawer.GetGraphics().AsDrawer();
			List<IEditContainer> containers = GetEditContainers();
			var currtRectList = EnumerableUtil.ToItemList<Rectangle>(uiDrawer.GetDirtyRectangles());
			// When other diagrams are shown and the view is at the root or the icon view is
			// hidden, each other panel diagram is drawn without frame margins. The master diagram
			// is drawn last, with margins when IconViewFramesEnabled is true. Otherwise only the
			// prototype diagram is drawn.
			if (ShowOtherDiagrams() && (CurrentDiagram() == RootDiagram() || IconviewVisible == false))
			{
				foreach (PageDiagram diagram in EnumerableUtil.Filter<PageDiagram>(RootDiagram().PanelDiagrams, IsOtherPanelDiagram))
					DrawDiagramMarkers(drawer, diagram, currtRectList, containers, selection, false);
				DrawDiagramMarkers(drawer, MasterDiagram, currtRectList, containers, selection, IconViewFramesEnabled);
			}
			else
			{
				DrawMarkers(drawer, PrototypeDiagram, currtRectList, containers, selection);
			}
			// Display texts are rendered through a fresh, empty sorted dictionary.
			RenderDisplayTexts(uiDrawer, new SortedDictionary<int, List<IDisplayText>>());
		}

		/// <summary>
		/// This is true only when not exporting, the icon or frame view is active, and a home page
		/// background editor exists.
		/// </summary>
		private bool IconViewFramesEnabled => !IsExporting() && (IsIconViewActive() || IsFrameViewActive()) && HomePageBackgroundEditor != null;

		private void DrawMarkers(RenderContext drawer, IEnumerable<IAdorner> items, ItemList<Rectangle> currtRectList, List<IEditContainer> containers, ICollection<IAdorner> selection)
		{
			// Items are narrowed to those the filter keeps for the dirty rectangles and edit
			// containers. The selection is then added to the set.
			var itemsSet = EnumerableUtil.ToItemList<IAdorner>(ItemFilter.Filter(items, currtRectList, containers, null));
			if (selection != null) itemsSet.Add(selection);
			foreach (IAdorner item in itemsSet)
			{
				IEditContainer container = item as IEditContainer;
				// A background is painted only for items that are edit containers present in the
				// containers list. It is painted before the item itself, so the item draws on top.
				if (container != null && containers.Contains(container))
				{
					Rectangle tempRect = container.FitBoundingRectInEditor();
					if (IconViewFramesEnabled)
					{
						if (container is DynamicPanel || container is PageDiagram)
						{
							// In icon or frame view, dynamic panels and page diagrams get their
							// background rectangle inflated by the home page background margin.
							tempRect = GeometryExtensions.Inflate(tempRect, HomePageBackgroundMargin(), true);
						}
					}
					container.RenderBackgroundToRect(drawer, tempRect);
				}
				DrawMarkerToDrawer(item, drawer);
			}
		}
		private static void DrawMarkerToDrawer(object itemObj, object drawrObj)
		{
			// The canvas is offset by the item's offset to the editor diagram only for the
			// duration of Render. The NaN arguments are passed through as they stand.
			using (GeometryExtensions.OffsetScope((drawrObj as RenderContext).GetCanvas(), (itemObj as IAdorner).OffsetToEditorDiagram(null), double.NaN, double.NaN))
			{
				(itemObj as IAdorner).Render(drawrObj as RenderContext, false);
			}
		}


		/// <summary>
		/// 绘制DisplayText
		/// </summary>
		/// <param name="drawer"></param>
		private void DrawDisplayText(IUIDrawer drawer)
		{
			// Texts are grouped under integer keys in a SortedDictionary, which holds the groups
			// in ascending key order. Only the entries that RenderSetUtil.Visible returns are
			// rendered.
			SortedDictionary<int, List<IDisplayText>> renderSets = new SortedDictionary<int, List<IDisplayText>>();
			CollectDisplayTexts(drawer, renderSets);
			foreach (IDisplayText item in RenderSetUtil.Visible(renderSets))
            {
				item.Render(drawer);

			}
		}

		/// <summary>
		/// 绘制单个标尺
		/// </summary>
		/// <param name="g">IUIDrawer</param>
		/// <param name="r">标尺矩形</param>
		/// <param name="extendColor">标尺画笔</param>
		/// <param name="pertment">边缘延续量</param>
		/// <param name="pos">绘制位置</param>
		private void DrawMarkerRect(IUIDrawer g, Rect r, NativePen extendColor, double pertment, Quaratia.Platform.Position pos = Quaratia.Platform.Position.All)
		{
			// An empty size is replaced by 100x100 at the same location, so something visible is
			// always drawn.
			if (r.Size.IsEmpty())
			{
				r = (Rect)new Rectangle(r.Location, new Size(100, 100));
			}
			Rectangle controlRect = GeometryExtensions.RectToControl(r.ToRectangle(), g);
			// The rectangle is converted to control coordinates, then pertment is subtracted
			// through the Rect operator. DrawLayoutBounds passes -0.5.
			Rect markerRect = (Rect)(controlRect.ToRect(false) - pertment);

			using (AlignToPixelContext(g, false))
			{
				// FillHorizontal strokes only the left and right edges. FillVertical, in the next
				// branch, strokes only the top and bottom edges.
				if (pos == Quaratia.Platform.Position.FillHorizontal)
				{
					NativePath line = new NativePath(new[] { markerRect.TopLeft, markerRect.BottomLeft });
					g.DrawPath(extendColor, line);
					line = new NativePath(new[] { markerRect.TopRight, markerRect.BottomRight });
					g.DrawPath(extendColor, line);
				}
				else if (pos == Quaratia.Platform.Position.FillVertical)
				{
					NativePath line = new NativePath(new[] { markerRect.TopLeft, markerRect.TopRight });
					g.DrawPath(extendColor, line);
					line = new NativePath(new[] { markerRect.BottomLeft, markerRect.BottomRight });
					g.DrawPath(extendColor, line);
				}
				else if (!PositionExtensions.HasLeft(pos))
				{
					NativePath path = new NativePath(default(PathTransform?), BoxModel.BorderBox);
					if (PositionExtensions.HasTop(pos))
						path.AddLine(markerRect.TopLeft, markerRect.TopRight);
					if (PositionExtensions.HasRight(pos))
						path.AddLine(markerRect.TopRight, markerRect.BottomRight);
					if (PositionExtensions.HasBottom(pos))
						path.AddLine(markerRect.BottomRight, markerRect.BottomLeft);
					g.DrawPath(extendColor, path);
				}
				else if (!PositionExtensions.HasTop(pos))
				{
					NativePath path = new NativePath(default(PathTransform?), BoxModel.BorderBox);
					if (PositionExtensions.HasRight(pos))
						path.AddLine(markerRect.TopRight, markerRect.BottomRight);
					if (PositionExtensions.HasBottom(pos))
						path.AddLine(markerRect.BottomRight, markerRect.BottomLeft);
					if (PositionExtensions.HasLeft(pos))
						path.AddLine(markerRect.BottomLeft, markerRect.TopLeft);
					g.DrawPath(extendColor, path);
				}
				else if (!PositionExtensions.HasRight(pos))
				{
					NativePath path = new NativePath(default(PathTransform?), BoxModel.BorderBox);
					if (PositionExtensions.HasBottom(pos))
						path.AddLine(markerRect.BottomRight, markerRect.BottomLeft);
					if (PositionExtensions.HasLeft(pos))
						path.AddLine(markerRect.BottomLeft, markerRect.TopLeft);
					if (PositionExtensions.HasTop(pos))
						path.AddLine(markerRect.TopLeft, markerRect.TopRight);
					g.DrawPath(extendColor, path);
				}
				else if (!PositionExtensions.HasBottom(pos))
				{
					NativePath path = new NativePath(default(PathTransform?), BoxModel.BorderBox);
					if (PositionExtensions.HasLeft(pos))
						path.AddLine(markerRect.BottomLeft, markerRect.TopLeft);
					if (PositionExtensions.HasTop(pos))
						path.AddLine(markerRect.TopLeft, markerRect.TopRight);
					if (PositionExtensions.HasRight(pos))
						path.AddLine(markerRect.TopRight, markerRect.BottomRight);
					g.DrawPath(extendColor, path);
				}
				else
				{
					// When all four sides are present, a closed rectangle is drawn that returns to
					// TopLeft.
					NativePath p3 = new NativePath(
						new[]
						{
							markerRect.TopLeft, markerRect.TopRight,
							markerRect.BottomRight, markerRect.BottomLeft,
							markerRect.TopLeft,
						});
					p3.CloseFigure();
					g.DrawPath(extendColor, p3);
				}
			}
		}

		#endregion 标尺画相关代码

		/// <summary>
		/// Outlines the full rectangle with a one-pixel pen in the prototype style's layout color,
		/// using a pertment of -0.5.
		/// </summary>
		private void DrawLayoutBounds(IUIDrawer drawer, Rect r)
		{
			DrawMarkerRect(drawer, r, new NativePen(ProtoStyle.GetInstance().LayoutColor, 1), -0.5, Quaratia.Platform.Position.All);
		}
	}
}
