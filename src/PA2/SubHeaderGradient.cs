/*
 * Draws a header that, when laid out horizontally, carries a small triangle near its right edge. A
 * left click expands a tray beside or below it. Expand positions the tray on every call but shows
 * it only when it is hidden and allows opening. CreateCopies yields one new header built from this
 * one's client and tray command.
 */
#nullable enable
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Transport;
using Rect = global::Geometry.Rect;
using PaintEventArgs = global::N7s.v7P;

namespace PA2
{
	/// <summary>
	/// Renders a header with an arrow on its right side and opens a tray when clicked
	/// </summary>
	public partial class	SubHeaderGradient
		:
		BasicContainer
	{
		#region Private Fields    //==============================================

		private readonly ExpandingContainer bookmarkTray;
		private Client? client;
		#endregion

		#region Public Properties    //============================================

		private Client? Client
		{
			get { return client; }
			set
			{
				client = value;
			}
		}

		public override bool IsExpandable
		{
			get { return true; }
		}
		#endregion

		#region Overrides    //===================================================

		public override void Expand()
		{
			// The tray sits at the right edge (x = Width) for a horizontal header and at the
			// bottom edge (y = Height) for a vertical one.
			if (!Vertical)
				bookmarkTray.Location = new Point(Width, 0);
			else
				bookmarkTray.Location = new Point(0, Height);

			// The position updates even when the tray is open, but Show runs only if the tray is
			// hidden and CanOpen agrees, so repeated clicks do not reopen it.
			if (!bookmarkTray.Visible && bookmarkTray.CanOpen())
				bookmarkTray.Show();
		}

		public override void Collapse()
		{
			bookmarkTray.Hide();
		}

		public override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Vertical headers get the base paint only, with no arrow.
			if (Vertical)
				return;

			IteratorContext renderer = e.OqSN();
			ShapePath arrow = new ShapePath(0, BoxModel.BorderBox);
			BoxSize arrowSize = new BoxSize(5, 4);
			// A 5 by 4 box sits 6 px from the right edge and is centred vertically, then moved 1
			// px down; for example, Width 100 and Height 20 give x = 100 - 5 - 6 = 89 and y = 10 -
			// 2 + 1 = 9.
			Rect arrowBounds = new Rect(Width - arrowSize.Width - 6d, Height / 2d - arrowSize.Height / 2d + 1d, arrowSize);
			arrow.AddTriangle(arrowBounds.Round(0), 90, TurnDirection.None);
			renderer.FillPath(ThemeColor.Foreground().ToBrush(), arrow);
		}

		protected override void OnClicked(object? sender, MouseEventArgs e)
		{
			if (e.IsLeft)
			{
				Expand();
				// The click is marked handled only for the left button.
				e.Handled = true;
			}
		}

		public override IEnumerable<BasicContainer> CreateCopies()
		{
			// The copy reuses the client and tray command, gets a cleared tooltip and this
			// header's appearance, and is bound to the command through CommandPanel.AttachCommand.
			SubHeaderGradient copy = new SubHeaderGradient(Client, TrayCommand, false, false, false);
			copy.Content.ToolTip = "";
			copy.Appearance.Value = Appearance.Value;
			CommandPanel.AttachCommand(copy, TrayCommand);
			yield return copy;
		}

		public override void Dispose()
		{
			base.Dispose();
			// The client reference is dropped only after base disposal has run.
			Client = null;
		}
		#endregion
	}
}
