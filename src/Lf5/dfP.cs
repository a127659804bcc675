/*
 * Builds a 26 by 26 control from four toggle buttons, one per corner, and turns their toggle
 * states into a Quaratia.Platform.Position flag value. A user click on any corner goes through
 * OnCornerClicked, which raises one change event unless background is set. ApplyDynamicPanelState
 * goes the other way: it writes the flags of an incoming Position into the four buttons, updates
 * each tooltip, and raises a single change at the end. GetValue reads the buttons back into flags,
 * so the buttons hold the only copy of the value.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using GfF;
using Size2D = global::Geometry.Size2D;
using lLQ0;
using AIVB;
using XOFN;
using Quaratia.Platform.WindowlessControls;
using System;
using b14t;
using dAPE = global::Quaratia.Geometry.Vector2D;

#nullable enable

namespace Lf5 {
public class dfP : QuaratiaValueControl {
    readonly oOIL.zOIq topLeft, bottomLeft, topRight, bottomRight;
    /// <summary>
    /// Used only while the constructor builds the buttons, so changing it later moves nothing. The
    /// four buttons sit at offsets 0 and 13 on each axis, which is why the control is 26 = 2 × 13
    /// wide and high.
    /// </summary>
    double cornerSize = 13d;
    readonly string tooltip = sIVi.UIVh("bracket_rotate_tooltip");
    readonly string hiddenTooltip = sIVi.UIVh("bracket_rotate_hidden_tooltip");

    public dfP(Quaratia.Constants.PName name) : base(name) {
        Value = Quaratia.Platform.Position.All;

        // setup defaults
        Name = name;
        JOyk(false);
        // This hard-coded 26 must stay twice cornerSize, or the corner buttons will not fill the
        // control.
        var control_size = new global::Geometry.Size2D(26d, 26d);
        BO9L(control_size);
        Size = control_size;

        // controls
        var a = new oOIL.zOIq(); // top-left
        a.DOyw(true);
        a.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopLeft);
        a.JOyk(false);
        a.Toggle = true;
        a.Size = new global::Geometry.Size2D(cornerSize, cornerSize);
        a.Location = new global::Quaratia.Geometry.Vector2D(0d, 0d);
        topLeft = a;
        topLeft.GOLJ(new EventHandler<b14t.c14w>(OnCornerClicked));

        var b = new oOIL.zOIq(); // bottom-left
        b.DOyw(true);
        b.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomLeft);
        b.JOyk(false);
        b.Toggle = true;
        b.Size = new global::Geometry.Size2D(cornerSize, cornerSize);
        b.Location = new global::Quaratia.Geometry.Vector2D(0d, cornerSize);
        bottomLeft = b;
        bottomLeft.GOLJ(new EventHandler<b14t.c14w>(OnCornerClicked));

        var c = new oOIL.zOIq(); // top-right
        c.DOyw(true);
        c.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopRight);
        c.JOyk(false);
        c.Toggle = true;
        c.Size = new global::Geometry.Size2D(cornerSize, cornerSize);
        c.Location = new global::Quaratia.Geometry.Vector2D(cornerSize, 0d);
        topRight = c;
        topRight.GOLJ(new EventHandler<b14t.c14w>(OnCornerClicked));

        var d = new oOIL.zOIq(); // bottom-right
        d.DOyw(true);
        d.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomRight);
        d.JOyk(false);
        d.Toggle = true;
        d.Size = new global::Geometry.Size2D(cornerSize, cornerSize);
        d.Location = new global::Quaratia.Geometry.Vector2D(cornerSize, cornerSize);
        bottomRight = d;
        bottomRight.GOLJ(new EventHandler<b14t.c14w>(OnCornerClicked));

        WOFX(new XOFN.YOFg[]{topLeft, bottomLeft, topRight, bottomRight});
        ValueChanged += new EventHandler(base_ValueChanged);
    }

    /// <summary>
    /// Ignored while background is set, so setting the corners from ApplyDynamicPanelState raises no extra change per
    /// corner. ApplyDynamicPanelState raises one event itself at the end.
    /// </summary>
    void OnCornerClicked(object sender, b14t.c14w e) {
        if (background) {
            return;
        }
        // A real click ends the indeterminate state before the change is raised.
        this.Indeterminate = false;
        eventHandlerList.vIyi(this, System.EventArgs.Empty);
    }

    public override object GetValue() {
        Quaratia.Platform.Position result = Quaratia.Platform.Position.None;
        // Each corner whose dOyz() is true adds its own flag. For example, with topLeft and
        // bottomRight true the result is None | n15L() | i15j(), and with no corner true it stays
        // None.
        if (topLeft.dOyz()) result |= global::Quaratia.Platform.PlatformEnumExtensions.n15L();
        if (bottomLeft.dOyz()) result |= global::Quaratia.Platform.PlatformEnumExtensions.z15H();
        if (topRight.dOyz()) result |= global::Quaratia.Platform.PlatformEnumExtensions.M15s();
        if (bottomRight.dOyz()) result |= global::Quaratia.Platform.PlatformEnumExtensions.i15j();
        return result;
    }

    public override void ApplyDynamicPanelState(tA1v.lA1f a) {
        // dis is disposed in the finally block, so the step it sets up is undone even when the
        // cast below throws.
        var dis = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdating), background);
        try {
            this.Indeterminate = a.Indeterminate;
            // Throws InvalidCastException when a is not a DataProperty<Position>; the corners and
            // the event are then skipped.
            Quaratia.Platform.Position v = ((Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.Position>)a).Value;
            if (topLeft != null) {
                topLeft.NO1x(global::Quaratia.Platform.PlatformEnumExtensions.s16X(v));
                // The tooltip is chosen after NO1x, so it matches the state just written:
                // hiddenTooltip when dOyz() is true, tooltip otherwise.
                topLeft.ToolTip = topLeft.dOyz() ? hiddenTooltip : tooltip;
            }
            if (bottomLeft != null) {
                bottomLeft.NO1x(global::Quaratia.Platform.PlatformEnumExtensions.r16u(v));
                bottomLeft.ToolTip = bottomLeft.dOyz() ? hiddenTooltip : tooltip;
            }
            if (topRight != null) {
                topRight.NO1x(global::Quaratia.Platform.PlatformEnumExtensions.q16Z(v));
                topRight.ToolTip = topRight.dOyz() ? hiddenTooltip : tooltip;
            }
            if (bottomRight != null) {
                bottomRight.NO1x(global::Quaratia.Platform.PlatformEnumExtensions.m16S(v));
                bottomRight.ToolTip = bottomRight.dOyz() ? hiddenTooltip : tooltip;
            }
            // Raised once after all four corners are set, however many of them changed, and also
            // when none did.
            eventHandlerList.vIyi(this, EventArgs.Empty);
        } finally {
            if (dis != null) ((IDisposable)dis).Dispose();
        }
    }

    void SetUpdating(bool a) {
        background = a;
    }

    internal static dfP? PFFH;
    /// <summary>
    /// gFFT is true while PFFH is null, and uFFj returns PFFH as it stands, which may be null.
    /// </summary>
    internal static bool gFFT() {
        return dfP.PFFH == null;
    }
    internal static dfP? uFFj() {
        return dfP.PFFH;
    }
}

}
