/*
 * A linear gradient fill adds an angle to the inherited gradient stops. Two fills count as the
 * same only when both are linear, their angles are exactly equal, they have the same number of
 * stops, and each stop matches the stop at the same index in the other fill. Loading reads the
 * angle, then defers to the base fill.
 */
using System;
using System.Collections.Generic;
using Fills;
using GradientFills;
using GradientStops;
using gzw;
using Wgh;

namespace LinearGradients
{
  public class LinearGradientFill : GradientFill
  {
    private float angle;

    public float Angle
    {
      get => this.angle;
      set => this.angle = value;
    }

    public LinearGradientFill(qzn owner, Guid id)
      : base(owner, id)
    {
      VxDz.txDm.oWct5B();
    }

    public override bool IsSameAs(Fill other)
    {
      LinearGradientFill otherGradient = other as LinearGradientFill;
      // The as-cast yields null both for a null fill and for any other fill type, so both return
      // false.
      if (otherGradient is null)
        return false;
      // Angles use exact float equality, with no rounding like the one stop positions get.
      if (otherGradient.Angle != this.Angle)
        return false;
      List<GradientStop> oldStops = zgc.ITqD<GradientStop>(otherGradient.Stops);
      // Stops are paired by index with the other fill's stops, so the counts must match first
      // (as build B's twin LinearGradientFill.2.cs checks).
      if (oldStops.Count != zgc.ITqD<GradientStop>(this.Stops).Count)
        return false;
      // The index lambda reads oldStops[i], which the count check keeps in range. The result is
      // negated, so a single differing pair makes the fills differ.
      return !zgc.PTqx<GradientStop>(zgc.ITuV<GradientStop>(zgc.ITqD<GradientStop>(this.Stops), (stop, i) => stop.DiffersFrom(oldStops[i])));
    }

    public override string TypeName => wxDc.FxDB.bJku(300994);

    public override bool IsTransparent => false;

    public override void LoadObjectData()
    {
      this.Angle = (float) this.Lmsk().Vszu(wxDc.FxDB.bJku(414110));
      base.LoadObjectData();
    }
  }
}
