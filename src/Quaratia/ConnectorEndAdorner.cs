/*
 * Draws a small square handle that belongs to a Connector and lets the user drag it within the
 * connector. Its Location is in the connector's local coordinates, so Center, the drag limits and
 * the colour lookup when painting all use that space. Each move repaints both the old and the new
 * area.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using PaintEventArgs = global::N7s.v7P;

namespace Quaratia;

public class ConnectorEndAdorner : QuaratiaControl
{
    private readonly Connector _connector;

    public ConnectorEndAdorner(Connector connector)
    {
        _connector = connector;
        Width = 11;
        Height = 11;
    }

    /// <summary>
    /// Offsets the top-left Location by half the size in both directions, so a value set here reads
    /// back unchanged.
    /// </summary>
    public Point Center
    {
        get => new Point(Location.X + Width / 2, Location.Y + Height / 2);
        set => Location = new Point(value.X - Width / 2, value.Y - Height / 2);
    }

    private double ParentWidth => _connector.Width;

    private double ParentHeight => _connector.Height;

    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);
        Invalidate(false, false);
    }

    public override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        Selected = true;
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        if (!IsEditable)
        {
            return;
        }

        Focus();
        Selected = true;
    }

    public override void OnDoubleClick(MouseEventArgs e)
    {
        Host.BeginUndo();
        Invalidate(false, false);
        base.OnDoubleClick(e);
    }

    public override void OnDrag(MouseEventArgs e)
    {
        if (!IsEditable)
        {
            return;
        }

        // When dragging is not allowed, the drag only opens an undo step and leaves the handle
        // where it is.
        if (!CanDrag)
        {
            Host.BeginUndo();
            return;
        }

        var dropPoint = Apply(e.Location);
        DragTo(dropPoint);
    }

    private void DragTo(Point a)
    {
        // Invalidating before the move repaints the old area, and OnLocationChanged repaints the
        // new one.
        Invalidate(false, false);
        a = _connector.PointToLocal(a);
        // Clamps the centre to 0..ParentWidth and 0..ParentHeight. For example, on a connector 200
        // wide a local X of 250 becomes 200 and -10 becomes 0.
        if (a.X < 0)
        {
            a.X = 0;
        }
        else if (a.X > ParentWidth)
        {
            a.X = ParentWidth;
        }

        if (a.Y < 0)
        {
            a.Y = 0;
        }
        else if (a.Y > ParentHeight)
        {
            a.Y = ParentHeight;
        }

        // Shifts from the clamped centre to the top-left corner, using the same offset as Center.
        a.X -= Width / 2;
        a.Y -= Height / 2;

        Location = a;
    }

    public override void OnPaint(PaintEventArgs a)
    {
        base.OnPaint(a);
        var g = a.OqSN();
        var b2 = new BoxShape(0, BoxModel.BorderBox);
        b2.SetRectangle(ClientBounds);
        using (GraphicsTransform.Push(g, default(Point), double.NaN, double.NaN))
        {
            // Center is in connector-local space, so the fill is the connector's colour under the
            // handle's middle.
            var fill = _connector.GetColorAt(Center);
            g.FFQD(fill.ToBrush(), ClientBounds);
            g.gFQJ(0, 0, 4, Color.Black, true);
            g.yF5q(new Pen(Color.White, 2.5), b2);
        }
    }
}
