/*
 * A toolbar control that draws a rounded frame panel around a button and fires its command on a
 * left press on the frame. The frame uses the button's corner radius. Its fill depends on enabled
 * and hover state, and a border is drawn on every paint. Enabled state follows the command's
 * CanExecute, and any button state change triggers a repaint.
 */
using System;
using Quaratia.Client.Gui.Commands;
using Quaratia.Client.Gui.Controls;
using Quaratia.Client.Gui.Drawing;
using AxColor = global::XrKJ.WrKo;
using AxGraphics = global::lrbk.FrbA;
using AxMouseEventArgs = global::K7T.C7v;
using AxPaintEventArgs = global::N7s.v7P;

namespace Quaratia.Client.Gui.Toolbar.FrameButtons
{
  public class PelveTorToolbarFrameButton : PelveTorToolbarControl
  {
    private readonly AxCommand mCommand;
    private readonly AxButton mButton;
    private readonly AxPanel mFrame;

    private AxCommand Command
    {
      get { return mCommand; }
    }

    private AxButton Button
    {
      get { return mButton; }
    }

    private AxPanel Frame
    {
      get { return mFrame; }
    }

    private void OnButtonStateChanged(object sender, EventArgs args)
    {
      // A repaint lets the frame pick up the button's new state.
      Invalidate(false, false);
    }

    private void OnFrameMouseDown(object sender, AxMouseEventArgs args)
    {
      // Only the left mouse button fires the command; other buttons do nothing.
      if (AxMouseButtons.Left(args.Button))
      {
        Command.Fire();
      }
    }

    private void OnFramePaint(object sender, AxPaintEventArgs args)
    {
      AxGraphics graphics = args.OqSN();
      AxColor fillColor, borderColor;
      AxPath path = new AxPath(1d, Quaratia.Platform.BoxModel.BorderBox);
      path.AddRoundedRectangle((AxGeometry)Frame.GetBounds(), Button.CornerRadius, Quaratia.Platform.Position.All);

      AxColor color;
      // Disabled takes priority over hover. A disabled frame uses the primary background, a
      // hovered one the hover colour, and otherwise the transparent colour leaves only the border
      // visible.
      if (!IsEnabled)
      {
        color = AxTheme.Current.PrimaryBackgroundColor;
      }
      else if (Frame.IsHovered)
      {
        color = AxTheme.Current.HoverBackgroundColor;
      }
      else
      {
        color = AxTheme.Current.TRANSPARENT_COLOR;
      }
      fillColor = color;
      graphics.kFQ9(fillColor.mnQn(), path);

      // The border is stroked after the fill, so it stays on top of the background.
      borderColor = AxTheme.Current.BorderColor;
      graphics.yF5q(borderColor.cnQc(1d), path);
    }

    private void OnCommandStateChanged(object sender, EventArgs args)
    {
      SetEnabled(Command.CanExecute());
    }
  }
}
