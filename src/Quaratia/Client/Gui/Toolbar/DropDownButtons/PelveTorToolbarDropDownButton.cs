/*
 * A command button that opens a popup instead of setting the command's Info value. The popup
 * appears to the right of text buttons and below icon buttons. Text buttons also draw a small
 * black arrow near their right edge. Overflow copies keep the same menu client and command.
 * Disposal releases the client reference after the base cleanup.
 */
using System.Collections.Generic;
using Quaratia.Client.Gui.Controls;
using Quaratia.Client.Gui.Drawing;
using Quaratia.Client.Gui.Toolbar.CommandButtons;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using AxGraphics = global::lrbk.FrbA;
using AxMouseEventArgs = global::K7T.C7v;
using AxPaintEventArgs = global::N7s.v7P;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;

namespace Quaratia.Client.Gui.Toolbar.DropDownButtons
{
  public partial class PelveTorToolbarDropDownButton : PelveTorToolbarCommandButton
  {
    private readonly AxDropDownPopup mDropDown;
    private AxMenuClient mClient;

    private AxMenuClient Client
    {
      get { return mClient; }
      set { mClient = value; }
    }

    public override bool HasDropDown
    {
      get { return true; }
    }

    protected override void OnButtonMouseDown(object sender, AxMouseEventArgs args)
    {
      // Unlike the base handler, this does not check IsEnabled or Info. A left press opens the
      // popup and marks the event handled.
      if (!AxMouseButtons.Left(args.Button))
        return;
      ShowDropDown();
      args.Handled = true;
    }

    public override void HideDropDown()
    {
      mDropDown.Hide();
    }

    public override void ShowDropDown()
    {
      AxPoint offset;
      if (!mIsIconButton)
        offset = new AxPoint(Width, 0d);
      else
        offset = new AxPoint(0d, Height);
      // The offset is updated before the visibility check, so a call on an already open popup
      // still changes its placement.
      mDropDown.Offset = offset;

      // An open popup is not shown twice, and CanShow can refuse to show it.
      if (mDropDown.Visible)
        return;
      if (mDropDown.CanShow())
      {
        mDropDown.Show();
      }
    }

    public override void OnPaint(AxPaintEventArgs args)
    {
      base.OnPaint(args);
      if (mIsIconButton)
        return;

      AxGraphics graphics = args.OqSN();
      AxPath path = new AxPath(0d, Quaratia.Platform.BoxModel.BorderBox);
      AxSize arrowSize = new AxSize(5d, 4d);
      // The arrow is 5 by 4, placed 11 from the right edge and vertically centred plus 1. With
      // Width 80 and Height 24 it sits at (69, 11).
      AxRect arrowRect = new AxRect(Width - arrowSize.Width - 6d, Height / 2d - arrowSize.Height / 2d + 1d, arrowSize);
      AxRect arrowBounds = arrowRect.Inflate(0);
      path.AddArrow((AxGeometry)arrowBounds, 90d, Quaratia.Platform.Drawing.TurnDirection.None);
      AxColor color = AxColor.Black();
      graphics.kFQ9(color.mnQn(), path);
    }

    public override IEnumerable<PelveTorToolbarCommandButton> CreateOverflowItems()
    {
      // The copy shares this button's menu client and command.
      PelveTorToolbarDropDownButton item = new PelveTorToolbarDropDownButton(Client, mCommand, false, false, false);
      item.Content.ToolTip = "";
      item.mButton.SetChecked(mButton.IsChecked());
      PelveTorToolbarItem.CopyCommandState(item, mCommand);
      yield return item;
    }

    public override void Dispose()
    {
      base.Dispose();
      Client = null;
    }
  }
}
