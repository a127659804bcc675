/*
 * Groups several YKi items into one bar, with their buttons side by side in a single panel placed
 * together with the inherited caption label. Each member loses its own caption and standalone
 * mode, and the bar listens for their visibility changes so it derives its own visibility from
 * theirs, then reassigns rounded corners across the visible members in order.
 */
using Quaratia.Platform;
using FHt;
using hOX;
using NK9;
using System;
using System.Collections.Generic;
using YKY;

namespace qKD
{
  public class WKI : KKR
  {
    private readonly List<YKi> buttons;
    private readonly WKI.fZs panel;

    public List<YKi> UoS() => this.buttons;

    private WKI.fZs ButtonPanel() => this.panel;

    public WKI(string caption, List<YKi> buttons)
      : base(caption, caption, false, false)
    {
      Lraj.eraw.uYtZJ6();
      this.buttons = buttons;
      bool visible = false;
      // Each member is forced into grouped mode and refreshed, and the bar's initial visibility is
      // the OR of their SYLQ values.
      this.UoS().ForEach(button =>
      {
        button.xh0(false);
        button.vFrY(false);
        button.hFrd();
        button.cYoX(new EventHandler(this.OnButtonVisibleChanged));
        visible = visible | button.SYLQ();
      });
      this.Visible = visible;
      this.UpdateCorners();
      this.panel = new WKI.fZs(this.UoS());
      this.Content = KKR.bou(new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, new NrVy.prKz())
      {
        Content = this.ButtonPanel()
      }, this.uol());
    }

    private void OnButtonVisibleChanged(object sender, EventArgs e)
    {
      this.Visible = jHD.b2eI<YKi>(this.UoS(), button => button.SYLQ());
      this.UpdateCorners();
    }

    private void UpdateCorners()
    {
      // Corners are reassigned only while the bar itself is visible.
      if (!this.SYLQ())
        return;
      YKi[] visibleButtons = jHD.T2ep<YKi>(jHD.G2Em<YKi>(this.UoS(), button => button.SYLQ()));
      int last = visibleButtons.Length - 1;
      // With three visible buttons, index 0 gets BottomLeft, index 2 TopRight and index 1 None; a
      // lone button gets All.
      if (last == 0)
      {
        visibleButtons[0].CornerVisibility = Quaratia.Platform.Position.All;
        return;
      }
      visibleButtons[0].CornerVisibility = Quaratia.Platform.Position.BottomLeft;
      visibleButtons[last].CornerVisibility = Quaratia.Platform.Position.TopRight;
      for (int index = 1; index < last; ++index)
        visibleButtons[index].CornerVisibility = Quaratia.Platform.Position.None;
    }

    public override IEnumerable<oK1.ToolbarCommandButton> GFrm() => jHD.D2EN<YKi, oK1.ToolbarCommandButton>(this.UoS(), button => button.GFrm(), false);

    private class fZs : cwp.AwM
    {
      /// <summary>
      /// Lays the buttons out side by side with no gap, so the shared outline wraps them as one
      /// group, and repaints whenever one of them changes.
      /// </summary>
      public fZs(List<YKi> buttons)
        : base(false, 0.0, true, buttons)
      {
        Lraj.eraw.uYtZJ6();
        buttons.ForEach(this.SubscribeTo);
      }

      private void OnButtonChanged(object sender, EventArgs e)
      {
        this.WYUT(false, false);
      }

      public override void OnPaint(N7s.v7P args)
      {
        base.OnPaint(args);
        // Only children whose SYLQ is true are passed to the drawing call, so hidden members are
        // left out of the painted group.
        TOf.WqMI(args.OqSN(), this.CYQ8(), jHD.T2ep<Qw3.kwG>(jHD.G2Em<Qw3.kwG>(this.FYQI(), control => control.SYLQ())), this.yYLP());
      }

      private void SubscribeTo(YKi button)
      {
        button.jYoy(new EventHandler(this.OnButtonChanged));
      }
    }
  }
}
