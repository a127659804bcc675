/*
 * Edits a scroll-to-widget action. Three radio buttons pick the scroll direction, and an easing
 * dropdown with a duration field sets the animation; each writes straight to the action on change.
 * The container holding them is enabled only while the action has a target widget path.
 * UpdateEditors copies that path from the current selection and then refreshes the direction
 * state.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using GN7z;
using Jc8D;
using pU1q;
using System;
using System.Collections.Generic;

namespace hN5c
{
  internal class ScrollToWidgetActionEditor : hN7p
  {
    private readonly oOIL.zOIq verticalRadio;
    private readonly oOIL.zOIq horizontalRadio;
    private readonly oOIL.zOIq bothRadio;
    private readonly Quaratia.Components.ComboBox easingDropdown;
    private readonly mUmu.NumericTextBox durationInput;
    private hOM0.wOMe container;

    private IxScrollToWidgetAction ScrollAction => (IxScrollToWidgetAction) this.JNDL;

    public ScrollToWidgetActionEditor(SIDp.xID2 owner, IxAction action, qsM.MsA context)
      : base(context, owner, action, null, false)
    {
      this.PNDs = true;
      this.container = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>) null);
      this.container.IOM4(14.0);
      this.horizontalRadio = FNaU.aNa1.tNaw(HU1M.scroll_horizontal, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184902)));
      this.verticalRadio = FNaU.aNa1.tNaw(HU1M.scroll_vertical, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184930)));
      this.bothRadio = FNaU.aNa1.tNaw(HU1M.scroll_both, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184954)));
      POUh.SimpleButtonGroup directionGroup = FNaU.aNa1.CNat(new oOIL.zOIq[3]
      {
        this.horizontalRadio,
        this.verticalRadio,
        this.bothRadio
      });
      // The initial radio state is applied before SelectionChanged is hooked up, so loading it
      // does not write back to the action.
      this.UpdateDirection();
      directionGroup.SelectionChanged += new EventHandler(this.OnDirectionChanged);
      this.container.vOFS(directionGroup, true);
      hOM0.wOMe easingLayout = FNaU.aNa1.WNaT(out this.easingDropdown, out this.durationInput, null, 18.0);
      this.easingDropdown.PONF(IxConstants.ValidAnimationEasings());
      // The dropdown index is used as the AnimationEasing value in both directions, so the easing
      // list order must follow the enum's numeric order.
      this.easingDropdown.MOrh((int) this.ScrollAction.Easing);
      this.easingDropdown.SelectedIndexChanged += new EventHandler(this.OnEasingChanged);
      this.durationInput.Text = this.ScrollAction.Duration.ToString();
      this.durationInput.AddTextEdited(new EventHandler(this.OnDurationChanged));
      this.UpdateDurationEnabled();
      this.container.vOFS(easingLayout, true);
      this.NNDq.vOFS(this.container, true);
    }

    private void UpdateDirection()
    {
      if (this.ScrollAction.TargetWidgetPath == null)
      {
        // Without a target, the whole group, including easing and duration, is disabled; the
        // radios keep whatever check they already had.
        this.container.nO94(false);
      }
      else
      {
        this.container.nO94(true);
        // A direction outside these three cases checks no radio.
        switch (this.ScrollAction.Direction)
        {
          case Orientation.Horizontal:
            this.horizontalRadio.NO1x(true);
            break;
          case Orientation.Vertical:
            this.verticalRadio.NO1x(true);
            break;
          case Orientation.Both:
            this.bothRadio.NO1x(true);
            break;
        }
      }
    }

    private void OnDirectionChanged(object sender, EventArgs e)
    {
      // Checked in vertical, horizontal, both order; if none is checked, the direction is left
      // unchanged.
      if (this.verticalRadio.dOyz())
        this.ScrollAction.Direction = Orientation.Vertical;
      else if (this.horizontalRadio.dOyz())
        this.ScrollAction.Direction = Orientation.Horizontal;
      else if (this.bothRadio.dOyz())
        this.ScrollAction.Direction = Orientation.Both;
    }

    private void OnEasingChanged(object sender, EventArgs e)
    {
      this.ScrollAction.Easing = (AnimationEasing)this.easingDropdown.cOrm();
      this.UpdateDurationEnabled();
    }

    private void OnDurationChanged(object sender, EventArgs e)
    {
      this.ScrollAction.Duration = this.durationInput.Value;
    }

    private void UpdateDurationEnabled()
    {
      // Same rule as the dropdown index: easing value 0 disables duration, and any higher value
      // enables it.
      this.durationInput.nO94((int) this.ScrollAction.Easing > 0);
    }

    protected override void UpdateEditors()
    {
      // A null selection clears the target path, which UpdateDirection then turns into a disabled
      // container.
      kc87 selection = (kc87) this.fNDg().Sus();
      this.ScrollAction.TargetWidgetPath = selection == null ? null : selection.OcJ9();
      this.UpdateDirection();
      base.UpdateEditors();
    }
  }
}
