/*
 * Implements a selectable tool control tied to one fixed Quaratia.Platform.Position, with a
 * tooltip chosen from that position at construction. GL0S toggles selection when CO95() returns
 * true. Each real change of Selected calls COF6(false, false) and then raises SelectionChanged
 * through a lazily created SimpleWeakEvent. The Position property reports ToolPosition only while
 * selected, and OnPaint draws an inset line whose pen depends on selection and CO95(). When YOs7()
 * and CO95() both hold, a wider highlight line is drawn under it.
 */
using System;
using dLvA;
using eAZd;
using f1JK;
using gUig;
using KABK;
using AxShape;
using pIyO;
using pA5n = global::Geometry.Rect;
namespace UrL5
{
  /// <summary>
  /// Base class for the control used to modify the Position property.
  /// </summary>
  internal partial class DrLP : YOL6.TOLR
  {
    /// <summary>
    /// Set once in the constructor and used for the tooltip, the edge OnPaint draws, and the value
    /// Position reports.
    /// </summary>
    protected readonly Quaratia.Platform.Position ToolPosition;
    /// <summary>
    /// Null until the first handler is added, so OnSelectionChanged raises nothing before any
    /// subscription.
    /// </summary>
    private SimpleWeakEvent selectionChangedHandlers;
    private bool isSelected;

    public DrLP(Quaratia.Platform.Position position)
    {
      ToolPosition = position;
      // A position with no case in GetHotspotToolTip gets an empty tooltip.
      ToolTip = AIVB.sIVi.UIVh(GetHotspotToolTip(position));
    }

    protected static string GetHotspotToolTip(Quaratia.Platform.Position a)
    {
      switch (a)
      {
        case Quaratia.Platform.Position.Left:
          return lLQ0.ELQe.ULf1(51114);
        case Quaratia.Platform.Position.Top:
          return lLQ0.ELQe.ULf1(50768);
        case Quaratia.Platform.Position.Right:
          return lLQ0.ELQe.ULf1(50880);
        case Quaratia.Platform.Position.Bottom:
          return lLQ0.ELQe.ULf1(50996);
        case Quaratia.Platform.Position.CenterHorizontal:
          return lLQ0.ELQe.ULf1(51364);
        case Quaratia.Platform.Position.CenterVertical:
          return lLQ0.ELQe.ULf1(51228);
        default:
          return "";
      }
    }

    protected override void GL0S(b14t.c14w a)
    {
      // Goes through the Selected setter, so the COF6 call and the SelectionChanged event happen
      // as for any other change.
      if (CO95()) Selected = !Selected;
    }

    protected override void cLWe(System.EventArgs a)
    {
      base.cLWe(a);
      COF6(false, false);
    }

    public event EventHandler SelectionChanged
    {
      add
      {
        if (selectionChangedHandlers == null) selectionChangedHandlers = new SimpleWeakEvent();
        selectionChangedHandlers.Add(value, true);
      }
      // The null-conditional call makes removing a handler before any add a no-op.
      remove { selectionChangedHandlers?.Remove(value); }
    }

    protected void OnSelectionChanged()
    {
      // The field is read once so that the null check and Raise use the same instance.
      SimpleWeakEvent a = selectionChangedHandlers;

      if (a != null)
      {
        a.Raise(this, System.EventArgs.Empty);
      }
    }

    /// <summary>
    /// Sets/gets whether the <see cref="DrLP"/> control is selected.
    /// </summary>
    internal bool Selected
    {
      get { return isSelected; }
      set
      {
        // Assigning the current value again neither calls COF6 nor raises SelectionChanged.
        if (isSelected != value)
        {
          isSelected = value;
          // Runs before the event, so handlers already see the new isSelected value.
          COF6(false, false);
          OnSelectionChanged();
        }
      }
    }

    /// <summary>
    /// Gets the position the tool stands for when it is selected. If the tool is not
    /// selected, this is <see cref="Quaratia.Platform.Position.None"/>.
    /// </summary>
    public virtual Quaratia.Platform.Position Position
    {
      get { return Selected ? ToolPosition : Quaratia.Platform.Position.None; }
      // HasFlag is true when every bit of ToolPosition is set in value. For example, None
      // deselects any tool whose ToolPosition has a bit set.
      protected set { Selected = value.HasFlag(ToolPosition); }
    }

    /// <summary>
    /// Deselects the tool.
    /// </summary>
    public virtual void Reset() { Selected = false; }

    protected static bool IsVerticalPlacement(Quaratia.Platform.Position a) { return global::Quaratia.Platform.PlatformEnumExtensions.Top(a) || global::Quaratia.Platform.PlatformEnumExtensions.Bottom(a) || global::Quaratia.Platform.PlatformEnumExtensions.h16n(a); }

    protected static bool IsHorizontalPlacement(Quaratia.Platform.Position a) { return global::Quaratia.Platform.PlatformEnumExtensions.Left(a) || global::Quaratia.Platform.PlatformEnumExtensions.Right(a) || global::Quaratia.Platform.PlatformEnumExtensions.k16v(a); }

    public override void OnPaint(i1Ju a)
    {
      AxLinePen b = CreatePen(Position == ToolPosition, CO95());
      // Only the four edge cases below set these points. For CenterHorizontal, CenterVertical or
      // other values, both stay zero.
      global::Quaratia.Geometry.Vector2D start = global::Quaratia.Geometry.Vector2D.Zero;
      global::Quaratia.Geometry.Vector2D end = global::Quaratia.Geometry.Vector2D.Zero;

      switch (ToolPosition)
      {
        case Quaratia.Platform.Position.Left:
          // Points are rounded to whole numbers, with halves going away from zero, and then inset
          // along x. For example, (10.5, 4.2) becomes (11, 4), so Left starts at (14, 4). Right
          // uses the same points with the 3 and 1 offsets swapped.
          start = wO9U().NFNz().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(3d, 0d);
          end = wO9U().aFcr().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(1d, 0d);
          break;
        case Quaratia.Platform.Position.Top:
          // Same pattern as Left and Right, but the insets are applied along y.
          start = wO9U().AFcx().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(0d, 3d);
          end = wO9U().wFcg().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(0d, 1d);
          break;
        case Quaratia.Platform.Position.Right:
          start = wO9U().NFNz().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(1d, 0d);
          end = wO9U().aFcr().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(3d, 0d);
          break;
        case Quaratia.Platform.Position.Bottom:
          start = wO9U().AFcx().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(0d, 1d);
          end = wO9U().wFcg().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(0d, 3d);
          break;
      }

      if (YOs7() && CO95())
      {
        Quaratia.Platform.Orientation c = global::Quaratia.Platform.PlatformEnumExtensions.q16a(ToolPosition);
        // d is (0, 1) for a vertical orientation and (1, 0) otherwise. The highlight therefore
        // reaches one unit past each end of the main line.
        global::Quaratia.Geometry.Vector2D d = new global::Quaratia.Geometry.Vector2D(global::Quaratia.Platform.PlatformEnumExtensions.Vertical(c) ? 0 : 1, global::Quaratia.Platform.PlatformEnumExtensions.Vertical(c) ? 1 : 0);
        a.a1Jl().GFgX(
                       HighlightPen,
          start - d,
          end + d);
      }

      // Drawn after the highlight so that the main line paints on top of it.
      a.a1Jl().GFgX(
        b,
        start,
        end);

      base.OnPaint(a);
    }

    protected static AxLinePen CreatePen(bool selected, bool hot)
    {
      // Selected tools use the accent color with width 4, and others use the soft contrast color
      // with width 2. When hot is false, the color is first passed through DUrS.
      fABu a = selected ? gUig.yUir.zUBD().PrimaryUiAccentColor : gUig.yUir.zUBD().SoftContrastUiColor;
      if (!hot) a = gUig.yUir.zUBD().DUrS(a);
      return new AxLinePen(a, selected? 4 : 2);
    }

    protected AxLinePen HighlightPen
    {
      get
      {
        fABu a = gUig.yUir.zUBD().HighlightColor;
        // A new pen of width 10 is built on each get, with the highlight color passed through
        // IABl(0.02).
        return new AxLinePen(a.IABl(0.02), 10);
      }
    }
  }
}
