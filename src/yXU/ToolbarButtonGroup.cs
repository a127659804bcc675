/*
 * Builds a toolbar group with one button per command, placed in a grid of three columns and one
 * row. A dictionary maps each button to its command. A left click on a button sets that command's
 * Info.Value to true. nLWd reapplies the text setting, showing command names only when
 * ShowTextForIconToolbar is on. OnPaint adds a one-unit line in the primary border color.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client;
using Quaratia.Platform;
using b14t;
using BAW8;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using eVaz;
using f1JK;
using gUig;
using iU02;
using KABK;
using AxShape;
using N0w;
using oOIL;
using pA5n = global::Geometry.Rect;
using WUWq;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace yXU
{
	public class ToolbarButtonGroup : A0E
	{
		/// <summary>
		/// Keys are the buttons created in the constructor, so the click handler can find the
		/// command for whichever button raised the event.
		/// </summary>
		private Dictionary<zOIq, HMfC.RMfD> CommandButtons { get; set; }

		public ToolbarButtonGroup(string title, bool option = false, params HMfC.RMfD[] commands)
			: base(title, title, true, option)
		{
			CommandButtons = new Dictionary<zOIq, HMfC.RMfD>();
			base.VerticalAlignment = LayoutAlignment.Fill;
			base.HorizontalAlignment = LayoutAlignment.Fit;
			base.Padding = new BoundingBox(15.0, 0.0);
			foreach (HMfC.RMfD command in commands)
			{
				zOIq button = y0m(command, Position.Left, true, true);
				button.XOy3 = 7.0;
				// With the setting off, buttons get an empty string and show no text; nLWd applies
				// the same rule again later.
				button.Text = (ClientSettings.ShowTextForIconToolbar ? command.Name : string.Empty);
				CommandButtons.Add(button, command);
				button.GOLJ(new EventHandler<c14w>(OnCommandButtonClick));
			}
			GridDefinition layout = new GridDefinition(new iU02.GridSize[3]
			{
				iU02.GridSize.PUWI,
				iU02.GridSize.PUWI,
				iU02.GridSize.PUWI
			}, new iU02.GridSize[1] { iU02.GridSize.VUWy });
			layout.jOFZ(CommandButtons.Keys);
			Content = layout;
		}

		public override void nLWd()
		{
			mVap.OVRL(CommandButtons, delegate(KeyValuePair<zOIq, HMfC.RMfD> pair)
			{
				pair.Key.Text = (ClientSettings.ShowTextForIconToolbar ? pair.Value.Name : string.Empty);
			});
		}

		private void OnCommandButtonClick(object sender, c14w args)
		{
			if (l1RN.Left(args.r14Q()))
			{
				// The cast works because this handler is attached only to buttons that are keys in
				// CommandButtons.
				CommandButtons[(zOIq)sender].Info.Value = true;
			}
		}

		public override void OnPaint(i1Ju a)
		{
			base.OnPaint(a);
			PAk1 p = a.a1Jl();
			KABK.fABu c = yUir.zUBD().PrimaryBorderColor;
			AxLinePen pen = c.VABz(1.0);
			pA5n bounds = GO90();
			dAPE start = bounds.lFNJ();
			bounds = GO90();
			// Draws between the two points taken from GO90(); the bounds are fetched again before
			// the second point is read.
			p.GFgX(pen, start, bounds.WFNp());
		}
	}
}
