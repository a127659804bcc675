/*
 * Draws an 86 by 86 control with one bar along each side, and lets the user toggle each side by
 * clicking near it; the four side flags make up a Quaratia.Platform.Position value. PositionAt
 * maps a point to the side it falls in. The click handler uses it to flip a flag, and the hover
 * handler uses it to pick the tooltip and the side to highlight. ApplyDynamicPanelState writes an
 * incoming Position into the flags while background is set. OnPaint colours each bar from its
 * flag, whether the control is enabled, and the hovered side.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using GfF;
using Size2D = global::Geometry.Size2D;
using KABK;
using AIVB;
using XOFN;
using Quaratia.Platform.WindowlessControls;
using System;
using b14t;
using dAPE = global::Quaratia.Geometry.Vector2D;
using pA5n = global::Geometry.Rect;

#nullable enable

namespace MfX {
public class qfW : QuaratiaValueControl {
    /// <summary>
    /// These four flags are the control's whole value: GetValue, OnPaint and the tooltips all read
    /// them.
    /// </summary>
    bool topOn;
    bool leftOn;
    bool rightOn;
    bool bottomOn;
    /// <summary>
    /// Holds the side under the pointer, or None when the pointer is on no side. Only TL0C and iL06
    /// set it.
    /// </summary>
    Quaratia.Platform.Position hoverPosition = Quaratia.Platform.Position.None;
    readonly string tooltip = sIVi.UIVh("hover_image_rotation_tooltip");
    readonly string hiddenTooltip = sIVi.UIVh("hover_image_rotation_hidden_tooltip");

    public qfW(Quaratia.Constants.PName name) : base(name) {
        Value = Quaratia.Platform.Position.All;

        // setup defaults
        Name = name;
        // OnPaint's fixed bar lengths are worked out against this 86: 3 + 80 + 3 for the vertical
        // bars and 8 + 70 + 8 for the horizontal ones.
        var diam = new Size2D(86d, 86d);
        BO9L(diam);
        Size = diam;
        JOyk(false);
        ValueChanged += new EventHandler(base_ValueChanged);
    }

    public override Object GetValue() {
        Quaratia.Platform.Position result = Quaratia.Platform.Position.None;
        // Each set flag adds its side. For example, rightOn and topOn alone give Right | Top, and
        // no flags give None.
        if (rightOn) result |= Quaratia.Platform.Position.Right;
        if (bottomOn) result |= Quaratia.Platform.Position.Bottom;
        if (leftOn) result |= Quaratia.Platform.Position.Left;
        if (topOn) result |= Quaratia.Platform.Position.Top;
        return result;
    }

    /// <summary>
    /// The click handler does nothing while CO95() is false or while background is set. background is set during
    /// ApplyDynamicPanelState, so a value being written in never toggles a side.
    /// </summary>
    protected override void GL0S(b14t.c14w a) {
        if (!CO95()) return;
        if (background) return;
        Indeterminate = false;
        var c = PositionAt(a.H14d());
        // When PositionAt returns None, no flag flips, but the change event and the COF6 call
        // below still run.
        switch (c) {
            case Quaratia.Platform.Position.Left: {
                leftOn = !leftOn;
                break;
            }
            case Quaratia.Platform.Position.Top: {
                topOn = !topOn;
                break;
            }
            case Quaratia.Platform.Position.Right: {
                rightOn = !rightOn;
                break;
            }
            case Quaratia.Platform.Position.Bottom: {
                bottomOn = !bottomOn;
                break;
            }
        }
        eventHandlerList.vIyi(this, EventArgs.Empty);
        COF6(false, false);
    }

    public override void TL0C(q1JU.P1J1 a) {
        base.TL0C(a);
        // These are saved before the update, so the tooltip refresh and the COF6 call below run
        // only when something actually changed.
        var previous = hoverPosition;
        var previousTooltip = ToolTip;
        // set tooltip
        this.hoverPosition = PositionAt(a.Location);
        // Outside every side the tooltip is cleared. On a side it shows hiddenTooltip when that
        // side is on, and tooltip otherwise.
        switch (hoverPosition) {
            case Quaratia.Platform.Position.Left: {
                ToolTip = leftOn ? hiddenTooltip : tooltip;
                break;
            }
            case Quaratia.Platform.Position.Top: {
                ToolTip = topOn ? hiddenTooltip : tooltip;
                break;
            }
            case Quaratia.Platform.Position.Right: {
                ToolTip = rightOn ? hiddenTooltip : tooltip;
                break;
            }
            case Quaratia.Platform.Position.Bottom: {
                ToolTip = bottomOn ? hiddenTooltip : tooltip;
                break;
            }
            default: {
                ToolTip = "";
                break;
            }
        }
        // tOFM runs only when the tooltip text differs, so moving within one side does not trigger
        // it again.
        if (previousTooltip != ToolTip) {
            XOFN.YOFg.tOFM();
        }
        // COF6 runs only when the hovered side changes, not on every move.
        if (hoverPosition != previous) {
            COF6(false, false);
        }
    }

    Quaratia.Platform.Position PositionAt(global::Quaratia.Geometry.Vector2D a) {
        // Each test passes the point and three points taken from wO9U() to UASU, with a 20-unit
        // offset from the side being tested. Sides are tried in the order Top, Bottom, Left,
        // Right, so where two regions overlap the earlier side wins.
        if (eAZd.PAZt.UASU(a, wO9U().rFN8(), new global::Quaratia.Geometry.Vector2D(wO9U().bA4b(), 20d), wO9U().lFNJ())) {
            return Quaratia.Platform.Position.Top;
        } else if (eAZd.PAZt.UASU(a, wO9U().SFN2(), new global::Quaratia.Geometry.Vector2D(wO9U().bA4b(), wO9U().Height - 20d), wO9U().WFNp())) {
            return Quaratia.Platform.Position.Bottom;
        } else if (eAZd.PAZt.UASU(a, wO9U().rFN8(), wO9U().NFNz() + new global::Quaratia.Geometry.Vector2D(20d, 0d), wO9U().SFN2())) {
            return Quaratia.Platform.Position.Left;
        } else if (eAZd.PAZt.UASU(a, wO9U().lFNJ(), wO9U().aFcr() - new global::Quaratia.Geometry.Vector2D(20d, 0d), wO9U().WFNp())) {
            return Quaratia.Platform.Position.Right;
        } else {
            return Quaratia.Platform.Position.None;
        }
    }

    public override void iL06(EventArgs a) {
        // Clearing the hover to None means OnPaint draws no highlight band until the pointer is
        // over a side again.
        hoverPosition = Quaratia.Platform.Position.None;
        COF6(false, false);
    }


    /// <summary>
    /// background stays set while the value is written, so clicks are ignored until dis is disposed. The
    /// finally block clears it even if the cast throws, which happens when a does not carry a
    /// Position.
    /// </summary>
    public override void ApplyDynamicPanelState(tA1v.lA1f a) {
        var dis = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdating), background);
        try {
            Indeterminate = a.Indeterminate;
            var v = ((Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.Position>)a).Value;
            // The same A16E, K16m, M163 and w16t checks pick top, bottom, left and right in
            // OnPaint, so the flags and the drawing use one mapping.
            topOn = global::Quaratia.Platform.PlatformEnumExtensions.A16E(v);
            bottomOn = global::Quaratia.Platform.PlatformEnumExtensions.K16m(v);
            leftOn = global::Quaratia.Platform.PlatformEnumExtensions.M163(v);
            rightOn = global::Quaratia.Platform.PlatformEnumExtensions.w16t(v);
            eventHandlerList.vIyi(this, EventArgs.Empty);
        } finally {
            if (dis != null) ((IDisposable)dis).Dispose();
        }
    }

    protected uABq.BrushBase YfK() {
        // Uses dMitevex() at half alpha when v128().vUBR() is true, and the theme's HighlightColor
        // otherwise.
        var c = B12G.C123.v128().vUBR() ? KABK.fABu.dMitevex().WithAlpha(0.5) : gUig.yUir.zUBD().HighlightColor;
        return c.pABp();
    }


    protected static uABq.BrushBase gfS(bool isOn, bool enabled, bool hovered) {
        // A disabled control paints every bar with VUNN() at alpha 100, whatever its flag. When
        // enabled, an on bar uses IconSelectedColor, and an off bar uses StrongContrastUiColor or
        // YAdx() depending on Current.vUBR().
        KABK.fABu backing = gUig.yUir.zUBD().VUNN();
        KABK.fABu c = backing.WithAlpha(100);
        if (enabled) {
            if (isOn) c = gUig.yUir.zUBD().IconSelectedColor;
            else if (gUig.yUir.Current.vUBR()) c = gUig.yUir.zUBD().StrongContrastUiColor;
            else c = KABK.fABu.YAdx();
        }
        return c.pABp();
    }

    public override void OnPaint(f1JK.i1Ju a) {
        var g = a.a1Jl();
        // inset = 3 + 5 = 8. Each bar is 5 thick and starts 3 in from its own side; a horizontal
        // bar also starts 8 in from the end so it clears the vertical bars.
        var ext = 5;
        var stroke = 3;
        var inset = stroke + ext;

        // The vertical bars are 80 long and the horizontal bars 70. The right and bottom bars are
        // placed with −8, which is stroke plus thickness, so their outer face also sits 3 in.
        var leftEdge = new global::Geometry.Rect(wO9U().rFN8() + new global::Quaratia.Geometry.Vector2D(stroke, stroke), new global::Geometry.Size2D(ext, 80));
        var rightEdge = new global::Geometry.Rect(wO9U().lFNJ() + new global::Quaratia.Geometry.Vector2D(-inset, stroke), new global::Geometry.Size2D(ext, 80));
        var topEdge = new global::Geometry.Rect(wO9U().rFN8() + new global::Quaratia.Geometry.Vector2D(inset, stroke), new global::Geometry.Size2D(70, ext));
        var bottomEdge = new global::Geometry.Rect(wO9U().SFN2() + new global::Quaratia.Geometry.Vector2D(inset, -inset), new global::Geometry.Size2D(70, ext));

        // edges
        g.aFg7(gfS(leftOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.M163(hoverPosition)), leftEdge);
        g.aFg7(gfS(rightOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.w16t(hoverPosition)), rightEdge);
        g.aFg7(gfS(topOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.A16E(hoverPosition)), topEdge);
        g.aFg7(gfS(bottomOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.K16m(hoverPosition)), bottomEdge);

        // highlight the hovered side and draw its edge again on top
        if (CO95()) {
            switch (hoverPosition) {
                case Quaratia.Platform.Position.Left: {
                    // The 11-wide band is painted over the bar, so the bar is drawn again on top
                    // to stay visible.
                    g.aFg7(YfK(), new global::Geometry.Rect(wO9U().rFN8(), new global::Geometry.Size2D(11, Size.Height)));
                    g.aFg7(gfS(leftOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.M163(hoverPosition)), leftEdge);
                    break;
                }
                case Quaratia.Platform.Position.Top: {
                    g.aFg7(YfK(), new global::Geometry.Rect(wO9U().rFN8() + new global::Quaratia.Geometry.Vector2D(inset, 0), new global::Geometry.Size2D(70, 11)));
                    g.aFg7(gfS(topOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.A16E(hoverPosition)), topEdge);
                    break;
                }
                case Quaratia.Platform.Position.Right: {
                    g.aFg7(YfK(), new global::Geometry.Rect(wO9U().lFNJ() - new global::Quaratia.Geometry.Vector2D(11, 0), new global::Geometry.Size2D(11, Size.Height)));
                    g.aFg7(gfS(rightOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.w16t(hoverPosition)), rightEdge);
                    break;
                }
                case Quaratia.Platform.Position.Bottom: {
                    g.aFg7(YfK(), new global::Geometry.Rect(wO9U().SFN2() + new global::Quaratia.Geometry.Vector2D(inset, -11), new global::Geometry.Size2D(70, 11)));
                    g.aFg7(gfS(bottomOn, CO95(), global::Quaratia.Platform.PlatformEnumExtensions.K16m(hoverPosition)), bottomEdge);
                    break;
                }
            }
        }

        // draw text:
        g.PFgp(AIVB.sIVi.UIVh(""), gUig.yUir.Current.HUYG(),
            CO95() ? KABK.fABu.IAdg().pABp() : gUig.yUir.zUBD().DisabledTextColor.pABp(),
            new global::Geometry.Rect(11, inset, 80 - 2 * inset, 69),
            EAnD.cAn7.IAn4());
    }

    /// <summary>
    /// This is the delegate handed to QVS4 in ApplyDynamicPanelState, and it is the only place
    /// background changes in this class.
    /// </summary>
    void SetUpdating(bool a) {
        background = a;
    }


    internal static qfW? oFFF;
    /// <summary>
    /// fFFs is true while oFFF is null, and RFF9 returns oFFF as it stands, which may be null.
    /// </summary>
    internal static bool fFFs() {
        return qfW.oFFF == null;
    }
    internal static qfW? RFF9() {
        return qfW.oFFF;
    }
}

}
