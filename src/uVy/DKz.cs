/*
 * Relays model and button events: the first two buttons call model methods directly, while the
 * third and fourth act on the item returned by fZq.
 */
using GridDefinitions;
using System;

namespace uVy
{
  public class DKz : GridDefinitions.GridDefinition
  {
    private readonly ySr.oSy model;
    private readonly aWF.aW1 firstButton;
    private readonly aWF.aW1 secondButton;
    private readonly aWF.aW1 thirdButton;
    private readonly aWF.aW1 fourthButton;

    /// <summary>
    /// Passes the model's yYLP result to this grid's VYLW.
    /// </summary>
    private void OnModelEnabledChanged(object a, EventArgs b) => this.VYLW(this.model.yYLP());

    private void OnSelectionChanged(object a, EventArgs b)
    {
      jVJ.OVo ovo = this.model.fZq();
      aWF.aW1 fourth = this.fourthButton;
      aWF.aW1 third = this.thirdButton;
      // False when this grid's yYLP is false, nothing is selected, or the selection has no
      // children.
      bool flag = this.yYLP() && ovo != null && ovo.HasChildren();
      third.VYLW(flag);
      fourth.VYLW(flag);
    }

    private void OnFirstButtonClick(object a, P57.H55 b)
    {
      this.model.tFry();
    }

    private void OnSecondButtonClick(object a, P57.H55 b)
    {
      this.model.iFra();
    }

    private void OnThirdButtonClick(object a, P57.H55 b)
    {
      jVJ.OVo ovo = this.model.fZq();
      // With nothing selected the click is ignored.
      if (ovo == null)
        return;
      this.model.yFrf(ovo);
    }

    private void OnFourthButtonClick(object a, P57.H55 b)
    {
      jVJ.OVo ovo = this.model.fZq();
      if (ovo == null)
        return;
      this.model.tFr4(ovo);
    }
  }
}
