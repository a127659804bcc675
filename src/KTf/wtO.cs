/*
 * Draws a spinning arc indicator. A repeating timer advances an angle and invalidates the control,
 * and the paint override strokes an arc whose two ends move at different speeds while spinning is
 * on. The tick handler and the drawing code share the angle, the phase flag and the color index.
 * The timer created in the constructor is released in Dispose.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using GnV;
using nxAg;

namespace ktf;

public class wtO : JnP
{
    private bool spinning;
    private double angle;
    private int colorIndex;
    private bool secondPhase;
    private LO1.jO5 timer;
    /// <summary>
    /// Both steps divide 360 evenly, so the angle lands exactly on 0.0 and the equality checks
    /// below hold; a 5 degree step gives 72 ticks per revolution.
    /// </summary>
    private static readonly double StepDegrees = AppRuntime.AppHost.IsMac ? 10.0 : 5.0;

    private static readonly List<NxAU> Colors = new()
    {
        NxAU.WmV9(),
        NxAU.RmVF(),
        NxAU.imV2()
    };

    public wtO() => timer =
        AppRuntime.AppHost.TimeoutInvoke(5.0, true, OnTick, wxDc.FxDB.bJku(392626), false);

    public double Radius
    {
        get => Height / 2.0 - 1.0;
        // This is the inverse of the getter: setting 10 gives a 22 by 22 size, and the getter then
        // returns 22 / 2 - 1 = 10.
        set => Size = new global::Quaratia.SizeD((value + 1.0) * 2.0, (value + 1.0) * 2.0);
    }

    public void pvYt()
    {
        spinning = true;
        timer.Start();
    }

    public void Stop()
    {
        spinning = false;
        timer.Stop();
    }

    private void OnTick(object a, EventArgs b)
    {
        Invalidate(false, false);
        angle = (angle + StepDegrees) % 360.0;
        // Each wrap to zero flips the phase, and the color moves on only when leaving the second
        // phase, so each of the three colors lasts two revolutions.
        if (angle != 0.0)
            return;

        if (secondPhase)
            colorIndex = (colorIndex + 1) % 3;

        secondPhase = !secondPhase;
    }

    public override void OnPaint(rvy.pvb a)
    {
        base.OnPaint(a);
        if (spinning)
            DrawArc(a.uvkq());
    }

    private void DrawArc(Ix7j.jx7C a)
    {
        var center = ClientRectangle.Center;
        // The start moves twice as fast as the end; at angle 90 the start is at 450, the same as
        // 90, and the end is at 360.
        var start = PointOnCircle(center, Radius, angle * 2.0 + 270.0);
        var end = PointOnCircle(center, Radius, angle + 270.0);
        if (secondPhase && angle == 0.0)
            end = PointOnCircle(center, Radius, angle + 269.0);

        var path = new rxAc.PathData(2.0, BoxModel.BorderBox);
        path.AddData(new Kxq3.kxqV(start, end, center, Radius, !secondPhase));
        // At the wrap into the first phase the path is built but not stroked, so that frame shows
        // no arc.
        if (!secondPhase && angle == 0.0)
            return;

        a.tCyd(new global::Strokes.StrokePen(Colors[colorIndex], 2.0), path);
    }

    private static global::Geometry.Vector2D PointOnCircle(global::Geometry.Vector2D a, double b, double c)
    {
        var num1 = c * (Math.PI / 180.0);
        var num2 = a.X + b * Math.Cos(num1);
        var num3 = a.Y + b * Math.Sin(num1);
        return (global::Geometry.Vector2D)(num2, num3);
    }

    public override void Dispose()
    {
        if (timer != null)
        {
            timer.Stop();
            timer.rCGX(OnTick);
            timer.Dispose();
            timer = null;
        }

        base.Dispose();
    }
}
