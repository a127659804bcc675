/*
 * Handles mouse-driven reordering of columns and rows in a panel diagram, and paints the
 * scroll-edge shadows and the drag feedback. A left single click on the hot header starts a column
 * press. Mouse moves track the offset from the press point, turn a press into a drag once that
 * offset exceeds 2 units, and update the target index. Mouse up ends the press or drag and commits
 * only if a drag had started. The handlers write shared fields such as UgCa, jgCP, QgCu and ogCC,
 * and the painting properties read them.
 */
using System;
using System.Linq;
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;
using AxMouseEventArgs = global::K7T.C7v;
using AxPaintEventArgs = global::N7s.v7P;

namespace Quaratia.Diagram
{
  using RectD = global::Geometry.Rect;
  using SizeD = global::Geometry.Size2D;
  public partial class PanelDiagram
  {
    /// <summary>
    /// A column press starts only when every guard passes: the control is interactive, the left
    /// button is down, the sender is the hot HeaderCell, it is a single click, reordering is
    /// allowed, and the header is not a fixed last column. Any failed check returns with no side
    /// effects.
    /// </summary>
    private void OnHeaderMouseDown(object sender, AxMouseEventArgs e)
    {
      if (!IsInteractive())
      {
        return;
      }
      if (e.GetButton() != AxMouseButtons.Left)
      {
        return;
      }
      HeaderCell _header = sender as HeaderCell;
      if (_header == null)
      {
        return;
      }
      if (!ReferenceEquals(_header, GetHotHeader()))
      {
        return;
      }
      if (e.GetClickCount() != 1)
      {
        return;
      }
      if (!AllowsColumnReorder() || !CanDragColumns())
      {
        return;
      }
      // When the last column is fixed it cannot be pressed; with 5 widths, the header at index 4
      // is rejected.
      if (IsLastColumnFixed() && _header.GetIndex() == ColumnWidths().Count() - 1)
      {
        return;
      }
      BeginColumnPress(_header, e.Location.X);
    }

    private void OnDragMouseMove(object sender, AxMouseEventArgs e)
    {
      if (!IsInteractive())
      {
        return;
      }
      // A move with the left button up cancels any pending press by ending it with false, so a
      // later move never continues a stale drag.
      if (!MouseButtonsHelper.IsLeft(e.GetButton()))
      {
        if (IsColumnPressed())
        {
          EndColumnDrag(false);
        }
        if (IsRowPressed())
        {
          EndRowDrag(false);
        }
        return;
      }
      if (IsColumnPressed() || IsDraggingColumn())
      {
        // Adding the scroll offset puts x in content coordinates, so UgCa does not change with
        // scrolling. With RgCl = 100 and x = 103, UgCa is 3, which exceeds 2 and starts the drag.
        double _x = e.Location.X + ScrollOffset().X;
        UgCa = _x - RgCl;
        if (IsColumnPressed() && Math.Abs(UgCa) > 2d)
        {
          StartColumnDrag();
        }
        // This is checked again after StartColumnDrag, so the move that crosses the threshold
        // already updates the target index and repaints.
        if (IsDraggingColumn())
        {
          QgCu = GetColumnIndexAt(_x);
          RefreshContent();
        }
        return;
      }
      if (IsRowPressed() || IsDraggingRow())
      {
        // The header height is also subtracted, so y is measured from the top of the rows area in
        // content coordinates.
        double _y = e.Location.Y + ScrollOffset().Y - HeaderHeight();
        jgCP = _y - EgC6;
        if (IsRowPressed() && Math.Abs(jgCP) > 2d)
        {
          StartRowDrag();
        }
        if (IsDraggingRow())
        {
          ogCC = GetRowIndexAt(_y);
          RefreshContent();
        }
      }
    }

    /// <summary>
    /// Repaints the scroll viewer's content and then this control, so both reflect the new drag
    /// state.
    /// </summary>
    private void RefreshContent()
    {
      ScrollViewer().Content.Repaint(false, false);
      Repaint(false, false);
    }

    private void OnDragMouseUp(object sender, AxMouseEventArgs e)
    {
      if (!IsInteractive())
      {
        return;
      }
      // Mouse capture is released first. Each drag then ends with true only if it got past the
      // press stage, so a press without enough movement ends as a cancel.
      SetMouseCapture(false);
      if (IsColumnPressed() || IsDraggingColumn())
      {
        EndColumnDrag(IsDraggingColumn());
      }
      if (IsRowPressed() || IsDraggingRow())
      {
        EndRowDrag(IsDraggingRow());
      }
    }

    private bool IsHorizontallyScrollable
    {
      // The control counts as horizontally scrollable when the viewport width differs from the
      // control width.
      get { return ViewportWidth() != Width; }
    }

    private bool CanScrollRight
    {
      get
      {
        if (!IsHorizontallyScrollable)
        {
          return false;
        }
        RectD _viewport = ScrollViewer().ViewportBounds();
        SizeD _extent = ScrollViewer().ExtentSize();
        // The right end is reached when the viewport's right edge exactly equals the extent width;
        // the comparison allows no tolerance.
        return _viewport.Right != _extent.Width;
      }
    }

    private bool CanScrollLeft
    {
      get
      {
        if (!IsHorizontallyScrollable)
        {
          return false;
        }
        PointD _scrollLocation = ScrollViewer().ScrollLocation;
        return _scrollLocation.X != 0d;
      }
    }

    private bool IsVerticallyScrollable
    {
      get { return ViewportHeight() != Height; }
    }

    private bool CanScrollDown
    {
      get
      {
        if (!IsVerticallyScrollable)
        {
          return false;
        }
        RectD _viewport = ScrollViewer().ViewportBounds();
        SizeD _extent = ScrollViewer().ExtentSize();
        return _viewport.Bottom != _extent.Height;
      }
    }

    private bool CanScrollUp
    {
      get
      {
        if (!IsVerticallyScrollable)
        {
          return false;
        }
        PointD _scrollLocation = ScrollViewer().ScrollLocation;
        return _scrollLocation.Y != 0d;
      }
    }

    /// <summary>
    /// Returns a 4-unit strip along the given edge of bounds. The Right and Down strips are moved
    /// inward by 4 so they lie inside bounds; for bounds 0,0,200x100 and Right, the strip starts at
    /// x 196 and is 4 wide and 100 high. Any other Direction throws.
    /// </summary>
    private static RectD GetEdgeShadowBounds(Direction direction, RectD bounds)
    {
      switch (direction)
      {
        case Direction.Left:
          return new RectD(bounds.TopLeft, (SizeD)(4d, bounds.Height));
        case Direction.Up:
          return new RectD(bounds.TopLeft, (SizeD)(bounds.Width, 4d));
        case Direction.Right:
          return new RectD(bounds.TopRight.Offset(-4d, 0d), (SizeD)(4d, bounds.Height));
        case Direction.Down:
          return new RectD(bounds.BottomLeft.Offset(0d, -4d), (SizeD)(bounds.Width, 4d));
        default:
          throw new ArgumentException();
      }
    }

    /// <summary>
    /// Returns the gradient angle for each edge, stepping 90 degrees from Left (0) to Down (270).
    /// It throws on the same unlisted directions as GetEdgeShadowBounds.
    /// </summary>
    private static double GetEdgeShadowAngle(Direction direction)
    {
      switch (direction)
      {
        case Direction.Left:
          return 0;
        case Direction.Up:
          return 90;
        case Direction.Right:
          return 180;
        case Direction.Down:
          return 270;
        default:
          throw new ArgumentException();
      }
    }

    private static void DrawEdgeShadow(object surface, RectD bounds, Direction direction)
    {
      RectD _shadow = GetEdgeShadowBounds(direction, bounds);
      GradientBrush _brush = new GradientBrush((RectF)_shadow, PaintUtil.Theme().ShadowStartColor(), PaintUtil.Theme().ShadowEndColor(), GetEdgeShadowAngle(direction));
      ((DrawingSurface)surface).FillGeometry(_brush, ShapeBuilder.FromRect(_shadow, 0d, BoxModel.BorderBox));
    }

    /// <summary>
    /// Draws a shadow on each edge of a single bounds that can still scroll. OnPaint makes the same
    /// checks inline but uses different bounds for each edge.
    /// </summary>
    private void DrawEdgeShadows(DrawingSurface surface, RectD bounds)
    {
      if (CanScrollRight)
      {
        DrawEdgeShadow(surface, bounds, Direction.Right);
      }
      if (CanScrollLeft)
      {
        DrawEdgeShadow(surface, bounds, Direction.Left);
      }
      if (CanScrollUp)
      {
        DrawEdgeShadow(surface, bounds, Direction.Up);
      }
      if (CanScrollDown)
      {
        DrawEdgeShadow(surface, bounds, Direction.Down);
      }
    }

    /// <summary>
    /// Gives the dragged column's left edge in content coordinates. Moving left it is clamped at 0,
    /// and moving right it is clamped so a column of width RgCK stays inside the extent; fgCk 50
    /// with UgCa -80 gives 0.
    /// </summary>
    private double DraggedColumnLeft
    {
      get
      {
        if (UgCa < 0d)
        {
          return Math.Max(fgCk + UgCa, 0d);
        }
        SizeD _extent = ScrollViewer().ExtentSize();
        return Math.Min(fgCk + UgCa, _extent.Width - RgCK);
      }
    }

    private double DraggedRowTop
    {
      get
      {
        if (jgCP < 0d)
        {
          return Math.Max(jgC5 + jgCP, 0d);
        }
        SizeD _extent = ScrollViewer().ExtentSize();
        return Math.Min(jgC5 + jgCP, _extent.Height - QgCR);
      }
    }

    /// <summary>
    /// Adds one when the target index is past LgCS, so the index counts the dragged column still
    /// sitting before it; LgCS 1 and QgCu 3 give 4.
    /// </summary>
    private int ColumnDropIndex
    {
      get { return QgCu + (QgCu > LgCS ? 1 : 0); }
    }

    /// <summary>
    /// Sums the first count widths and adds one spacing between each pair. Widths 40 and 60 with
    /// spacing 2 give 102 for count 2, and count 0 gives 0.
    /// </summary>
    private double GetColumnOffset(int count)
    {
      return ColumnWidths().Take(count).Sum() + Math.Max(0, count - 1) * ColumnSpacing();
    }

    private double RowDropOffset
    {
      // Multiplies QgCR by ogCC, plus one when ogCC is past cgCD; QgCR 20, ogCC 2 and cgCD 0 give
      // 60.
      get { return QgCR * (ogCC + (ogCC > cgCD ? 1 : 0)); }
    }

    private bool IsColumnMoved
    {
      get { return QgCu != LgCS; }
    }

    private bool IsRowMoved
    {
      get { return ogCC != cgCD; }
    }

    /// <summary>
    /// Moves the highlight into control coordinates by adding 30 minus the horizontal scroll, then
    /// trims any part left of x = 30; _left 20 with width 50 becomes _left 30 with width 40. The
    /// drop line is drawn only when the column moved and its x is not left of 30.
    /// </summary>
    private void DrawColumnDragFeedback(DrawingSurface surface)
    {
      double _offset = 30d - ScrollViewer().ScrollLocation.X;
      double _left = DraggedColumnLeft + _offset;
      double _width = RgCK;
      if (_left < 30d)
      {
        double _hidden = 30d - _left;
        _left = _left + _hidden;
        _width = _width - _hidden;
      }
      if (_width > 0d)
      {
        surface.FillRectangle(PaintUtil.Theme().DragHighlight().ToBrush(), _left, 0d, _width, Height);
      }
      if (!IsColumnMoved)
      {
        return;
      }
      double _dropX = GetColumnOffset(ColumnDropIndex) + _offset;
      if (_dropX < 30d)
      {
        return;
      }
      PaintUtil.DrawVerticalDropLine(surface, new PointD(_dropX, YgC8), Height, true, true);
    }

    /// <summary>
    /// Works like the column feedback, but vertically, with the header height as both the offset
    /// and the clipping edge. A row scrolled fully under the header has no height left and draws no
    /// highlight.
    /// </summary>
    private void DrawRowDragFeedback(DrawingSurface surface)
    {
      double _offset = HeaderHeight() - ScrollViewer().ScrollLocation.Y;
      double _top = DraggedRowTop + _offset;
      double _height = QgCR;
      if (_top < HeaderHeight())
      {
        double _hidden = HeaderHeight() - _top;
        _top = _top + _hidden;
        _height = _height - _hidden;
      }
      if (_height > 0d)
      {
        surface.FillRectangle(PaintUtil.Theme().DragHighlight().ToBrush(), 0d, _top, Width, _height);
      }
      if (!IsRowMoved)
      {
        return;
      }
      double _dropY = RowDropOffset + _offset;
      if (_dropY < HeaderHeight())
      {
        return;
      }
      PaintUtil.DrawHorizontalDropLine(surface, new PointD(AgCJ, _dropY), Width, true, true);
    }

    /// <summary>
    /// Draws in content coordinates, without the scroll or header offsets the feedback methods add,
    /// and spans the full extent width.
    /// </summary>
    private void DrawRowDragOverlay(DrawingSurface surface)
    {
      SizeD _extent = ScrollViewer().ExtentSize();
      double _width = _extent.Width;
      surface.FillRectangle(PaintUtil.Theme().DragHighlight().ToBrush(), 0d, DraggedRowTop, _width, QgCR);
      if (IsRowMoved)
      {
        PaintUtil.DrawHorizontalDropLine(surface, new PointD(0d, RowDropOffset), _width, true, false);
      }
    }

    /// <summary>
    /// Draws the highlight and drop line at content positions across the full extent height, unlike
    /// DrawColumnDragFeedback, which shifts and clips them to the control.
    /// </summary>
    private void DrawColumnDragOverlay(DrawingSurface surface)
    {
      SizeD _extent = ScrollViewer().ExtentSize();
      double _height = _extent.Height;
      surface.FillRectangle(PaintUtil.Theme().DragHighlight().ToBrush(), DraggedColumnLeft, 0d, RgCK, _height);
      if (IsColumnMoved)
      {
        int _index = ColumnDropIndex;
        PaintUtil.DrawVerticalDropLine(surface, new PointD(GetColumnOffset(_index), 0d), _height, true, false);
      }
    }

    /// <summary>
    /// Each edge shadow uses its own bounds: the left one starts at x 30, and the top one uses the
    /// header layout's content bounds. Column feedback returns early, so row feedback is drawn only
    /// when no column drag is running.
    /// </summary>
    public override void OnPaint(AxPaintEventArgs e)
    {
      base.OnPaint(e);
      // When painting is suppressed, only the base painting runs.
      if (IsPaintSuppressed())
      {
        return;
      }
      DrawingSurface _surface = e.OqSN();
      if (CanScrollRight)
      {
        DrawEdgeShadow(_surface, ClientBounds(), Direction.Right);
      }
      if (CanScrollLeft)
      {
        DrawEdgeShadow(_surface, new RectD(30d, 0d, Size), Direction.Left);
      }
      if (CanScrollUp)
      {
        DrawEdgeShadow(_surface, HeaderLayout.ContentBounds(), Direction.Up);
      }
      if (CanScrollDown)
      {
        DrawEdgeShadow(_surface, ClientBounds(), Direction.Down);
      }
      if (IsDraggingColumn())
      {
        DrawColumnDragFeedback(_surface);
        return;
      }
      if (IsDraggingRow())
      {
        DrawRowDragFeedback(_surface);
      }
    }
  }
}
