/*
 * Paints a horizontal strip with shading, tick marks and zone markers, scrolled by oOyj().X and
 * scaled by SOyn(). OnPaint fills the background, then shades either the area outside the editor's
 * selection or the areas before 0 and from the first active zone onward. It then draws scale
 * ticks, and labels and lines for zones in the visible range, followed by eOyq when it is visible
 * and vertical. fOyu holds the unshaded rectangle; OnPaint resets it on each paint, and
 * GetTickColor reads it to recolour ticks inside it. DFdI builds a p5v holding one horizontal
 * RulerGuide unless the editor's QG8r() is true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AIs = RulerGuides.RulerGuide;
using ErKs = FrKM.ErKs;
using fj7 = FjO.fj7;
using FrbA = lrbk.FrbA;
using i5Q = l50.i5Q;
using jHD = FHt.jHD;
using Jrbh = Brbv.Jrbh;
using KU1 = global::MathUtilities.MathExtensions;
using Orientation = Quaratia.Platform.Orientation;
using p5v = b5T.p5v;
using prxs = DrxM.prxs;
using srxh = irxv.srxh;
using TOf = hOX.TOf;
using u8Q = kQu.YQ6.u8Q;
using v7P = N7s.v7P;
using WrKo = XrKJ.WrKo;
using xBN = TBK.xBN;
using zrKc = Rendering.Stroke;

#nullable enable

namespace o0l
{
  public partial class N0j : xBN
  {
    public N0j()
    {
    }

    [SpecialName]
    protected override IEnumerable<u8Q> YF8d() => jHD.G2Em<u8Q>(this.XOyO().xO2V(), zone => !zone.AOpf().ag5C());

    public override void OnPaint(v7P p)
    {
      // Resetting here stops GetTickColor from using a rectangle left over from an earlier paint.
      this.fOyu = prxs.Pc7C;
      FrbA a = p.OqSN();
      a.FFQD(new ErKs(TOf.Uqam().IconFillColor), this.CYQ8());
      if (this.Editor?.nG8B() != null)
      {
        prxs selection = this.Editor.jOjj;
        double scrollX = this.oOyj().X;
        // With a selection Left of 50 and a scroll of 80, the end is -30, so ShadeRange draws
        // nothing.
        this.ShadeRange(a, 0.0, selection.Left - scrollX);
        this.ShadeRange(a, selection.Right - scrollX, this.CYQ8().Width);
        this.fOyu = new prxs(selection.Left - scrollX, 0.0, selection.Width, this.CYQ8().Height);
        this.lO5D(a);
      }
      else
      {
        this.ShadeRange(a, 0.0, -this.oOyj().X);
        IEnumerable<u8Q> activeZones = jHD.G2Em<u8Q>(this.XOyO().xO2V(), zone => zone.AOpf().ag5C());
        if (jHD.F2en<u8Q>(activeZones))
        {
          // A first active zone at X 20 with SOyn 2 and a scroll of 10 gives 30; Math.Max keeps
          // the start from going below 0.
          double start = Math.Max(0.0, jHD.First<u8Q>(activeZones).fOSb().pcG6().X * this.SOyn() - this.oOyj().X);
          this.ShadeRange(a, start, this.CYQ8().Width);
        }
      }
      a.dF52(this.bO5p(), 0.0, this.Bottom - 1.0, this.Width, this.Bottom - 1.0);
      this.DrawTicks(a);
      // Divides pixel positions by SOyn to get the model range passed to jO5W.
      double left = this.oOyj().X / this.SOyn();
      double right = (this.oOyj().X + this.Width) / this.SOyn();
      List<u8Q> visibleZones = jHD.c2ed<u8Q>(this.jO5W(left, right));
      double lastLabel = double.NaN;
      foreach (u8Q zone in visibleZones)
      {
        if (zone.qOpQ())
        {
          // Needs 6 pixels per character of the previous label, e.g. 120 needs 18; at SOyn 2 a
          // zone at 128 gives 16 and is skipped. Its line is still drawn.
          bool tooClose = !double.IsNaN(lastLabel) && (zone.Value - lastLabel) * this.SOyn() < 6.0 * lastLabel.ToString().Length;
          if (!tooClose)
          {
            this.yF8N(a, zone);
            lastLabel = zone.Value;
          }
        }
        this.DrawZoneLine(a, zone);
      }
      if (this.eOyq().Visible && i5Q.Vertical(this.eOyq().Orientation))
      {
        this.yF8N(a, this.eOyq());
        this.DrawZoneLine(a, this.eOyq());
      }
      base.OnPaint(p);
    }

    private void ShadeRange(FrbA a, double b, double c)
    {
      if (c > b)
        a.FFQD(TOf.Uqam().ScrollbarThumbColor.mnQn(), new prxs(b, 0.0, c - b, this.CYQ8().Height));
    }

    private void DrawTicks(FrbA a)
    {
      foreach (xBN.r8j scale in this.FOyE())
      {
        double step = scale.vOCQ() * this.SOyn();
        // Doubles or halves the pixel step into the 100–200 range, e.g. 30 becomes 60, then 120.
        while (step < 100.0)
          step = step * 2.0;
        while (step > 200.0)
          step = step / 2.0;
        // scale.Height is a fraction of the strip, so 0.5 starts the major tick halfway down.
        double top = this.Height - scale.Height * this.Height;
        double previous = double.MinValue;
        double offset = this.oOyj().X + this.Editor.pGtr().X * this.SOyn();
        foreach (double position in xBN.iO5a(offset, offset + this.Width, step))
        {
          double x = position - offset;
          // The first major tick has no earlier tick, so minor ticks begin after the second.
          if (previous != double.MinValue)
          {
            double minorStep = (x - previous) / 10.0;
            // Nine minor ticks split each gap into tenths; the middle one (i = 5) starts at 10
            // instead of 14, making it longer.
            for (int i = 1; i < 10; i++)
            {
              double minorX = KU1.Round(previous + i * minorStep, 0, MidpointRounding.AwayFromZero);
              WrKo minorColor = this.GetTickColor(minorX);
              a.dF52(minorColor.cnQc(1.0), minorX, i != 5 ? 14.0 : 10.0, minorX, this.Height);
            }
          }
          WrKo color = this.GetTickColor(x);
          a.dF52(color.cnQc(1.0), x, top, x, this.Height);
          if (!string.IsNullOrEmpty(scale.qOCo()))
          {
            double value = position / this.SOyn();
            a.FFQe(value.ToString(scale.qOCo()), xBN.cOy1, color.mnQn(), new prxs(x + 4.0, 1.0, this.Width, this.Height));
          }
          previous = x;
        }
      }
    }

    private WrKo GetTickColor(double a)
    {
      // Ticks inside fOyu change colour only when VO5X() is true and jc7M() is false for fOyu.
      if (this.VO5X() && !this.fOyu.jc7M() && a >= this.fOyu.Left && a < this.fOyu.Right)
        return TOf.Uqam().ToolboxBackgroundColor;
      return TOf.Uqam().IconStrokeColor;
    }

    public override void NF8m(srxh a)
    {
      this.WYUT(false, false);
      base.NF8m(a);
    }

    private void DrawZoneLine(FrbA a, u8Q b)
    {
      double x = b.fOSb().pcG6().Location.X * this.SOyn() - this.oOyj().X;
      zrKc color = new zrKc(b.Color, 1.0);
      a.dF52(color, x, 0.0, x, this.Height);
    }

    protected override void yF8N(FrbA a, u8Q b)
    {
      Jrbh state = a.Save();
      // Shifts the origin to the zone's pixel position so the base drawing happens there, and the
      // saved state is restored afterwards.
      a.jFQu(b.fOSb().pcG6().X * this.SOyn() - this.oOyj().X, 0.0);
      base.yF8N(a, b);
      a.MF5f(state);
    }

    protected override p5v DFdI()
    {
      // Returns null, so no p5v is built while the editor's QG8r() is true.
      if (this.Editor.QG8r())
        return null;
      p5v menu = new p5v(false);
      menu.hquN(new AIs(this.Editor.Diagram.TngZ(), Orientation.Horizontal, 0, fj7.hYBS(this.Editor.Client.bF35().Cn2r()), fj7.dYBF(this.Editor.Client.bF35().CurrentAdaptiveView), false));
      return menu;
    }
  }
}
