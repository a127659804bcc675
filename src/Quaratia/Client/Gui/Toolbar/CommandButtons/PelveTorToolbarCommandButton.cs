/*
 * A toolbar item that wraps a command and a button and keeps the button's look in line with the
 * command. When the command's state changes, the item's enabled flag is set from CanExecute. A
 * left press while enabled sets the command's Info value to true. Icon buttons draw their icon
 * centred in a band above any text. Text buttons paint a hover highlight and always show their
 * display name. Overflow copies start from the same command, with checked and command state copied
 * and tooltips switched off.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Gui.Commands;
using Quaratia.Client.Gui.Controls;
using Quaratia.Client.Gui.Drawing;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using AxGraphics = global::lrbk.FrbA;
using AxMouseEventArgs = global::K7T.C7v;
using AxPaintEventArgs = global::N7s.v7P;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;

namespace Quaratia.Client.Gui.Toolbar.CommandButtons
{
  public partial class PelveTorToolbarCommandButton : PelveTorToolbarItem
  {
    public readonly AxCommand mCommand;
    protected readonly bool mIsIconButton;
    public readonly AxButton mButton;
    private AxSize mIconSize;
    private string mIconColorName;
    private AxColor? mIconOverlayColor;
    private bool mShowToolTip;

    private AxSize IconSize
    {
      get { return mIconSize; }
      set { mIconSize = value; }
    }

    public string IconColorName
    {
      get { return mIconColorName; }
      set { mIconColorName = value; }
    }

    public AxColor IconColor
    {
      get { return AxTheme.Current.GetColor(IconColorName); }
    }

    public AxColor? IconOverlayColor
    {
      get { return mIconOverlayColor; }
      set { mIconOverlayColor = value; }
    }

    private void OnIconPaint(object sender, AxPaintEventArgs args)
    {
      if (!mIsIconButton)
        return;

      // The band spans the full button width but is only as tall as the image plus padding. For
      // example, with bounds 40 wide and image plus padding 24 high, the area is 40 by 24 and the
      // icon is centred at (20, 12).
      AxSize contentSize = mButton.Image.Size + mButton.GetPadding();
      AxRect bounds = GetBounds();
      AxRect iconArea = new AxRect(AxPoint.Zero, new AxSize(bounds.Width, contentSize.Height));
      AxSize iconSize = IconSize;
      AxRect iconRect = iconSize.CenteredAt(iconArea.Center);
      AxTheme.DrawIcon(args.OqSN(), iconRect, mButton.IsHovered, mButton.IsEnabled, UseAlternateIcon(), true, CornerVisibility, CornerRadius, IconColor, IconOverlayColor);
    }

    public override string ToolTip
    {
      get
      {
        // An empty string means no tooltip. Overflow copies set ShowToolTip to false, so they
        // never show the command's tooltip.
        if (!ShowToolTip)
          return "";
        return PelveTorToolbarItem.GetCommandToolTip(mCommand);
      }
    }

    public bool ShowToolTip
    {
      get { return mShowToolTip; }
      set { mShowToolTip = value; }
    }

    protected virtual void OnButtonMouseDown(object sender, AxMouseEventArgs args)
    {
      // Disabled items, non-left buttons and commands without Info are ignored. Otherwise the
      // press sets Info.Value to true.
      if (!IsEnabled)
        return;
      if (!AxMouseButtons.Left(args.Button))
        return;
      if (mCommand.Info == null)
        return;
      mCommand.Info.Value = true;
    }

    private void OnCommandStateChanged(object sender, EventArgs args)
    {
      // Enabled state follows the command's CanExecute whenever the command reports a state
      // change.
      SetEnabled(mCommand.CanExecute());
    }

    /// <summary>
    /// The base item has no drop-down, so the show and hide methods do nothing unless a subclass
    /// overrides them.
    /// </summary>
    public virtual bool HasDropDown
    {
      get { return false; }
    }

    public virtual void HideDropDown()
    {
    }

    public virtual void ShowDropDown()
    {
    }

    public override IEnumerable<PelveTorToolbarCommandButton> CreateOverflowItems()
    {
      // Yields exactly one copy. Its tooltip is cleared on Content as well as through ShowToolTip.
      PelveTorToolbarCommandButton item = new PelveTorToolbarCommandButton(mCommand, false, false, false, null, 4d);
      item.Content.ToolTip = "";
      item.mButton.SetChecked(mButton.IsChecked());
      item.ShowToolTip = false;
      PelveTorToolbarItem.CopyCommandState(item, mCommand);
      yield return item;
    }

    public sealed override void UpdateText()
    {
      string text;
      // The icon-toolbar setting wins first. Outside that case, icon buttons get empty text and
      // every other button shows DisplayName.
      if (IsInIconToolbar() && Quaratia.Client.ClientSettings.ShowTextForIconToolbar)
        text = DisplayName;
      else if (mIsIconButton)
        text = "";
      else
        text = DisplayName;
      mButton.Text = text;
    }

    public override void OnCommandSelected(AxCommand command)
    {
      // The item is checked only when the selected command is this exact instance, because the
      // test is reference equality.
      mButton.SetChecked(ReferenceEquals(command, mCommand));
    }

    protected override void OnHoverChanged(EventArgs args)
    {
      base.OnHoverChanged(args);
      // Only text buttons repaint on hover, since OnPaint draws the hover highlight only for them.
      if (!mIsIconButton)
      {
        Invalidate(false, false);
      }
    }

    public override void OnPaint(AxPaintEventArgs args)
    {
      if (!mIsIconButton && IsEnabled && IsHovered)
      {
        AxGraphics graphics = args.OqSN();
        AxColor color = AxTheme.Current.HighlightColor;
        // The highlight is inset 1 on each side. A 50 by 24 control gets a 48 by 22 fill at (1,
        // 1), and base painting then draws over it.
        graphics.FFQD(color.mnQn(), new AxRect(new AxPoint(1d, 1d), Size - new AxSize(2d, 2d)));
      }
      base.OnPaint(args);
    }
  }
}
