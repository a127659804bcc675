/*
 * Abstract base for toolbar items that carries a key, a caption and flags for caption display,
 * standalone use, corner rounding and user-chosen visibility. ahM shows or hides an item: it
 * records the user's choice, lets subclasses refresh through hFrd, and, when persistVisibility was
 * requested, stores the combined visibility under the key in Gei.deX. The static helpers build
 * micro-sized toolbar buttons for commands and add the command's shortcut to tooltips and menu
 * text.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using urkG;
using xrnm;

namespace YKY
{
  public abstract class YKi : sO9.UIBase
  {
    private readonly string key;
    private string caption;
    private bool captionVisible;
    private bool standalone;
    private Quaratia.Platform.Position cornerVisibility;
    private string displayCaption;
    public readonly bool MoI;
    private bool shownByUser;
    private readonly bool persistVisibility;

    protected YKi(string key, string caption, bool showCaption = true, bool persistVisibility = false)
    {
      Lraj.eraw.uYtZJ6();
      this.key = key;
      this.caption = caption;
      this.captionVisible = showCaption;
      this.persistVisibility = persistVisibility;
    }

    public string php() => this.key;

    public string RhX() => this.caption;

    public void ehB(string value)
    {
      this.caption = value;
    }

    public bool zhN() => this.captionVisible;

    public void xh0(bool value)
    {
      this.captionVisible = value;
    }

    public virtual bool WFr3() => this.standalone;

    public virtual void vFrY(bool value)
    {
      this.standalone = value;
    }

    public virtual Quaratia.Platform.Position CornerVisibility
    {
      get => this.cornerVisibility;
      set => this.cornerVisibility = value;
    }

    /// <summary>
    /// Falls back to the caption until oht has set a display caption.
    /// </summary>
    public string Oh8() => this.displayCaption ?? this.RhX();

    public void oht(string value)
    {
      // Removes every occurrence of a fixed substring before storing; a null value throws here.
      this.displayCaption = value.Replace(fraD.xraI.qESJ(32078), "");
    }

    public bool Kor() => this.shownByUser;

    private void SetShownByUser(bool value)
    {
      this.shownByUser = value;
    }

    /// <summary>
    /// True when SYLQ reports the item visible or the user has chosen to show it.
    /// </summary>
    public bool uoG() => this.SYLQ() || this.Kor();

    public void ahM(bool visible, bool shown)
    {
      this.Visible = visible;
      if (this.Kor() != shown)
        this.SetShownByUser(shown);
      // hFrd runs only after Visible is set, so subclasses refresh against the new state, and is
      // skipped for hidden items.
      if (this.Visible)
        this.hFrd();
      // Nothing is stored unless persistVisibility was set; otherwise the combined uoG result is
      // saved under the key.
      if (!this.persistVisibility)
        return;
      Gei.deX.VYo(this.php(), this.uoG());
    }

    public virtual void hFrd()
    {
    }

    protected static void pha(object button, wrnp minimumSize)
    {
      sWC.MWO imageButton = (sWC.MWO) button;
      wrnp size = imageButton.Image.Size;
      // Grows the button when the image is smaller than the minimum in either dimension, passing
      // the difference between the two sizes.
      if (size.Width < minimumSize.Width || size.Height < minimumSize.Height)
        imageButton.LYdH(minimumSize - imageButton.Image.Size);
    }

    protected static sWC.MWO qhH(object command, Quaratia.Platform.Position corners = Quaratia.Platform.Position.None, bool showToolTip = true, bool applyCorners = true)
    {
      sWC.MWO button = new sWC.MWO(((DrkD.irkI) command).Jchh(), new wrnp(0.0, 0.0), false, true, (Func<PrKP.xrK4, PrKP.xrK4>) null);
      button.vYdR(Quaratia.Platform.ControlContext.MainToolbar);
      if (showToolTip)
        button.ToolTip = YKi.EhV(command);
      if (applyCorners)
      {
        button.RYkq(corners);
        button.OYkc(3.0);
        button.CYdp(new wrnp(0.0, 0.0));
      }
      button.NYkL(false);
      button.pYkl(false);
      button.uYkm(false);
      button.fYdw(Quaratia.Platform.ControlSize.Micro);
      return button;
    }

    protected static string EhV(object command)
    {
      DrkD.irkI item = (DrkD.irkI) command;
      Quaratia.Commands.Shortcuts.CommandShortcut shortcut = null;
      // When Gei.deX.Bcf is set the shortcut from dcoy is preferred; Info.Shortcut is the fallback
      // when that is off or returns null.
      if (Gei.deX.Bcf)
        shortcut = item.Info.dcoy();
      if (shortcut == null)
        shortcut = item.Info.Shortcut;
      string text = item.xchs() ?? item.echU();
      return hrkq.OcQs(text, shortcut, true);
    }

    public virtual System.Collections.Generic.IEnumerable<oK1.ToolbarCommandButton> GFrm() => Enumerable.Empty<oK1.ToolbarCommandButton>();

    protected static void MhD(object menuItem, object command)
    {
      DrkD.irkI item = (DrkD.irkI) command;
      Quaratia.Commands.Shortcuts.CommandShortcut shortcut = null;
      if (Gei.deX.Bcf)
        shortcut = item.Info.dcoy();
      if (shortcut == null)
        shortcut = item.Info.Shortcut;
      // menuItem must be both an oK1.ToolbarCommandButton and a Qw3.kwG, since it is cast to each;
      // its text is reformatted with the shortcut using false as the last flag, where EhV passes
      // true.
      oK1.ToolbarCommandButton entry = (oK1.ToolbarCommandButton) menuItem;
      entry.ToolButton.Text = hrkq.OcQs(entry.ToolButton.Text, shortcut, false);
      Qw3.kwG control = (Qw3.kwG) menuItem;
      control.Font = B7o.O78.cq50().EqHg();
      control.Visible = true;
    }

    public override string ToString() => base.ToString() + fraD.xraI.qESJ(14028) + this.php();

    public virtual void nFrN(DrkD.irkI a)
    {
    }
  }
}
