/*
 * Paints a rounded colour swatch over a checkerboard image. It repaints whenever its colour
 * changes or the pointer enters or leaves it. A fully transparent colour is shown as a plain theme
 * background crossed by a line in the warning colour instead of a fill.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using PaintEventArgs = global::N7s.v7P;
using SolidBrush = global::FrKM.ErKs;


namespace Quaratia;

public class PinDecorator : QuaratiaControl
{
    public PinDecorator()
    {
    }
    public Color Color
    {
        get { return _color; }
        set
        {
            _color = value;
            Invalidate(false, false);
        }
    }

    Color _color;

    public override void OnMouseEnter(MouseEventArgs e)
    {
        Invalidate(false, false);
        base.OnMouseEnter(e);
    }

    public override void OnMouseLeave(EventArgs e)
    {
        Invalidate(false, false);
        base.OnMouseLeave(e);
    }

    public override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        var g = e.OqSN();
        var box = new BoxShape(1, BoxModel.BorderBox);
        box.SetRoundedRectangle(ClientBounds, 3, Position.All);
        g.gFQB(box, CombineMode.Replace);
        g.YFQM(AM_Resources.transparency_checkerbox, ClientBounds, ClientBounds, null);
        // Only a colour equal to Color.Transparent with zero alpha takes this branch. The line
        // runs from just left of the bottom-left corner to the top-right corner.
        if (Color == Color.Transparent && Color.A == 0)
        {
            g.kFQ9(new SolidBrush(UiTheme.Current.PrimaryBackgroundColor), box);
            g.dF52(new Pen(UiTheme.Current.WarningColor, 1), new Point(-1, ClientBounds.Height), new Point(ClientBounds.Width - 1, 0));
        }
        else
        {
            g.kFQ9(Color.ToBrush(), box);
        }
        // The border is drawn last so it stays on top of either fill.
        g.yF5q(new Pen(UiTheme.Current.SoftContrastUiColor), box);
    }
}
