/*
 * Lets the user turn horizontal and vertical centering on and off independently by clicking one of
 * two hotspots. The result is kept as flag bits in this class's own Position field, not in the
 * base class's selected state. TL0C tracks which hotspot the pointer is over and updates the tool
 * tip, GL0S toggles the matching flag, and OnPaint draws the hover highlight plus one line per
 * axis. Every change to Position goes through its setter, which repaints via COF6 and raises
 * SelectionChanged only when the value actually differs.
 */
using System;
namespace JrFO
{
  /// <summary>
  /// Control that toggles centering along the horizontal and vertical axes.
  /// </summary>
  internal class CenterPositionTool : UrL5.DrLP
  {
    /// <summary>
    /// Holds the centering flags chosen with this tool; it is separate from the base class's
    /// Selected, which nothing in this class sets.
    /// </summary>
    private Quaratia.Platform.Position position;
    /// <summary>
    /// Hover flags written by TL0C, which leaves exactly one of the two true; cLWe clears both when
    /// YOs7() is false.
    /// </summary>
    private bool isOverHorizontalHotspot;
    private bool isOverVerticalHotspot;

    public CenterPositionTool() : base(Quaratia.Platform.Position.Center)
    {
      dLvA.DLvO.MTTr();
    }

    protected override void GL0S(b14t.c14w a)
    {
      // Clicks change nothing unless CO95() returns true.
      if (CO95())
      {
        // Any click that misses the horizontal hotspot toggles the vertical flag, so there is no
        // dead area. Example: with Position = CenterHorizontal, such a click gives
        // CenterHorizontal | CenterVertical.
        if (HitsHorizontalHotspot(a.H14d()))
        {
          Position ^= Quaratia.Platform.Position.CenterHorizontal;
        }
        else
        {
          Position ^= Quaratia.Platform.Position.CenterVertical;
        }
      }
    }

    private bool HitsHorizontalHotspot(global::Quaratia.Geometry.Vector2D a)
    {
      // True when either of two UASU tests of the point against wO9U() geometry and its Center
      // succeeds.
      return eAZd.PAZt.UASU(a, wO9U().rFN8(), wO9U().Center, wO9U().SFN2())
        || eAZd.PAZt.UASU(a, wO9U().lFNJ(), wO9U().Center, wO9U().WFNp());
    }

    /// <summary>
    /// Turns horizontal centering on or off.
    /// </summary>
    public void SetCenteredHorizontally(bool a)
    {
      // Sets or clears only the CenterHorizontal bit and leaves the vertical bit as it is; going
      // through Position means an unchanged value raises no event.
      Position = a ? Position | Quaratia.Platform.Position.CenterHorizontal : Position & ~Quaratia.Platform.Position.CenterHorizontal;
    }

    /// <summary>
    /// Turns vertical centering on or off.
    /// </summary>
    public void SetCenteredVertically(bool a)
    {
      Position = a ? Position | Quaratia.Platform.Position.CenterVertical : Position & ~Quaratia.Platform.Position.CenterVertical;
    }

    /// <summary>
    /// Gets the centering currently chosen with this tool, or
    /// <see cref="Quaratia.Platform.Position.None"/> if there is none.
    /// </summary>
    public override Quaratia.Platform.Position Position
    {
      get { return position; }
      protected set
      {
        // Skipping equal values avoids a repaint and a SelectionChanged event when, for example,
        // SetCenteredVertically(true) is called while vertical centering is already on.
        if (position != value)
        {
          position = value;
          COF6(false, false);
          OnSelectionChanged();
        }
      }
    }

    /// <summary>
    /// Deselects the tool.
    /// </summary>
    public override void Reset() { Position = Quaratia.Platform.Position.None; }

    /// <summary>
    /// Gets the horizontal centering part of the current position.
    /// </summary>
    public Quaratia.Platform.Position HorizontalCentering
    {
      // The mask yields either CenterHorizontal or None, never the vertical bit.
      get { return Position & Quaratia.Platform.Position.CenterHorizontal; }
    }

    /// <summary>
    /// Gets the vertical centering part of the current position.
    /// </summary>
    public Quaratia.Platform.Position VerticalCentering
    {
      get { return Position & Quaratia.Platform.Position.CenterVertical; }
    }

    protected override void cLWe(System.EventArgs a)
    {
      base.cLWe(a);

      // Hover flags are cleared only when YOs7() is false, so OnPaint then draws no hotspot
      // highlight.
      if (!YOs7())
      {
        isOverHorizontalHotspot = false;
        isOverVerticalHotspot = false;
      }

      COF6(false, false);
    }

    public override void TL0C(q1JU.P1J1 a)
    {
      base.TL0C(a);
      // The previous flags are kept so that the tool tip, repaint and tOFM call happen only when
      // the hovered hotspot changes, not on every TL0C call.
      bool b = isOverHorizontalHotspot;
      bool c = isOverVerticalHotspot;
      isOverHorizontalHotspot = HitsHorizontalHotspot(a.Location);
      // The vertical hotspot is everything outside the horizontal one, which matches how GL0S
      // picks the flag to toggle.
      isOverVerticalHotspot = !isOverHorizontalHotspot;
      if (b != isOverHorizontalHotspot || c != isOverVerticalHotspot)
      {
        ToolTip = GetHotspotToolTip(isOverHorizontalHotspot? Quaratia.Platform.Position.CenterHorizontal : Quaratia.Platform.Position.CenterVertical);
        COF6(false, false);
        XOFN.YOFg.tOFM();
      }
    }

    public override void OnPaint(f1JK.i1Ju a)
    {
      KABK.fABu b = gUig.yUir.zUBD().SoftContrastUiColor;
      // When CO95() is false, the fill colour is passed through DUrS, the same way CreatePen
      // treats its colours.
      if (!CO95()) b = gUig.yUir.zUBD().DUrS(b);
      a.a1Jl().tFgK(b.VABz(1d), wO9U());

      if (CO95())
      {
        // The hover highlight is drawn before the axis lines so they paint over it, and it is
        // inset 2 units at each end.
        if (isOverHorizontalHotspot)
        {
          a.a1Jl().GFgX(
                         HighlightPen,
            wO9U().NFNz().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(2d, 0d),
            wO9U().aFcr().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(2d, 0d));
        }
        else if (isOverVerticalHotspot)
        {
          a.a1Jl().GFgX(
                         HighlightPen,
            wO9U().AFcx().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(0d, 2d),
            wO9U().wFcg().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(0d, 2d));
        }
      }

      // Both axis lines are inset 3 units at each end. When IsHorizontalPlacement(Position) is
      // true, the line whose pen depends on it is drawn last; otherwise the IsVerticalPlacement
      // line is last. Either way, a selected 4-unit line lies on top of an unselected 2-unit one.
      if (IsHorizontalPlacement(Position))
      {
        a.a1Jl().GFgX(
                       CreatePen(IsVerticalPlacement(Position), CO95()),
          wO9U().AFcx().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(0d, 3d),
          wO9U().wFcg().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(0d, 3d));
        a.a1Jl().GFgX(
                       CreatePen(IsHorizontalPlacement(Position), CO95()),
          wO9U().NFNz().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(3d, 0d),
          wO9U().aFcr().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(3d, 0d));
      }
      else
      {
        a.a1Jl().GFgX(
                       CreatePen(IsHorizontalPlacement(Position), CO95()),
          wO9U().NFNz().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(3d, 0d),
          wO9U().aFcr().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(3d, 0d));
        a.a1Jl().GFgX(
                       CreatePen(IsVerticalPlacement(Position), CO95()),
          wO9U().AFcx().Round(0, MidpointRounding.AwayFromZero) + new global::Quaratia.Geometry.Vector2D(0d, 3d),
          wO9U().wFcg().Round(0, MidpointRounding.AwayFromZero) - new global::Quaratia.Geometry.Vector2D(0d, 3d));
      }
    }
  }
}
