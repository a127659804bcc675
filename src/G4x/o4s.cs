using System;
using System.Linq;
using MelsaVan.Models.Grid;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace G4x
{
	/// <summary>
	/// The prompt that asks once whether single-key shortcuts are on (np5.Epg shows it): two
	/// cards, yes and no, that set the choice for every client, and an OK button (build B: GEr.fEy).
	/// Its texts are hidden strings whose build C ids are not known, so they are left out here,
	/// but for the check box text: B's 131516 is C's 131866, pinned by the twin check boxes that
	/// head B's readable PreferencesTab and C's readable DiagramPageControl (131516, 131574,
	/// 131622, 131672 against 131866, 131924, 131972, 132022).
	/// </summary>
	public class o4s : H4h.k4c
	{
		private Eff.wfO _confirmButton;
		private gxqi.Qxqy _yesOptionBounds;
		private gxqi.Qxqy _noOptionBounds;

		public o4s()
		{
			VxDz.txDm.oWct5B();
			BuildContent();
		}

		private void BuildContent()
		{
			var result = new GridTrackSizeList();
			result.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion, GridTrackSize.Fit, GridTrackSize.Fit });
			result.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
			result.Margin = new global::Quaratia.RectD(0, 0, 0, 0);
			result.KeyPress += new EventHandler<rvy.pvb>(OnContainerPaint);

			var title = new V0H.TextLabel(string.Empty,
				new pxAF.gxAJ(norratra.HtN.Current.Evcr(), 21), AxStringAlignment.Near,
				AxStringAlignment.Center, ControlSize.Regular, true)
			{
				HorizontalAlignment = AxStringAlignment.Center
			};
			title.Margin = new global::Quaratia.RectD(0, 20, 0, 0);

			var options = new Gnl.Unr();
			options.KeyPress += new EventHandler<rvy.pvb>(OnOptionsPaint);
			options.osDP(new EventHandler<C20.a2t>(OnOptionsClick));

			var description = new V0H.TextLabel(string.Empty, null,
				AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				HorizontalAlignment = AxStringAlignment.Center
			};
			description.Margin = new global::Quaratia.RectD(0, 0, 0, 21);

			var confirmButton = new Eff.wfO();
			confirmButton.Qs8T(false);
			confirmButton.Height = 32;
			confirmButton.esGr(false);
			confirmButton.EsQz(CustomDrawType.OK);
			// The 228 on each side narrows the button. The bottom value of 20 leaves a gap below
			// it.
			confirmButton.Margin = new global::Quaratia.RectD(228, 0, 228, 20);
			_confirmButton = confirmButton;
			_confirmButton.osDP(new EventHandler<C20.a2t>(OnConfirmClick));

			var newLinkButton = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131866)),
				Selected = pdN.Yd3.FW9
			};
			newLinkButton.Av6m(new EventHandler(OnSelectAllClick));

			// Children are added in this order: title, options, description, then the confirm
			// button.
			result.AddControls(new GnV.JnP[] { title, options, description, _confirmButton });
			Content = result;
		}

		private void OnContainerPaint(object a, rvy.pvb b)
		{
			if (!AppRuntime.AppHost.Assets.OvcY()) return;
			var graphics = b.uvkq();
			var color = nxAg.NxAU.vm72(0xFF3F3F3Fu);
			graphics.tCym(color.Pm7S(), ((GnV.JnP) a).Bounds);
		}

		private void OnOptionsClick(object a, C20.a2t b)
		{
			var sender = (Gnl.Unr) a;
			var point = b.yvgG();
			// Yes is tested first, and No counts only when Yes missed, so a point inside both
			// bounds picks Yes.
			var isYesClicked = _yesOptionBounds.Contains(point);
			var isNoClicked = !isYesClicked && _noOptionBounds.Contains(point);
			// A click outside both cards changes no client, but the repaint below still runs.
			if (isYesClicked || isNoClicked)
			{
				// Every client gets the same bool: true for Yes, false for No.
				foreach (var client in TdI.AppEngine.MainWindow.LCvR().OfType<hdw.Xdn>())
					client.MCA4(isYesClicked);
			}

			sender.Invalidate(false, false);
		}

		private void OnOptionsPaint(object a, rvy.pvb b)
		{
			var graphics = b.uvkq();
			DrawOption(graphics, _yesOptionBounds, true, uvO.Hv0.single_key_yes);
			DrawOption(graphics, _noOptionBounds, false, uvO.Hv0.single_key_no);
		}

		/// <summary>
		/// Draws one card: shadow, fill, border and the image. Build B also draws a caption above
		/// the image and a label below it (at +12, 50 high, and at +183, 100 high); both texts are
		/// hidden strings with no build C id, so they are left out.
		/// </summary>
		private void DrawOption(Ix7j.jx7C a, gxqi.Qxqy b, bool c, ox7b.IImage d)
		{
			const double width = 30;
			// A card is highlighted when its own value equals the single-key setting, so only the
			// matching card gets the blue border.
			var selected = c == pdN.Yd3.FW9;
			var shape = rxAc.PathData.FromRoundedCorners(b, width, default(global::Quaratia.RectD?), BoxModel.BorderBox, Position.All);

			nxAg.NxAU shadowColor;
			if (selected)
				shadowColor = nxAg.NxAU.zm78(150, 119, 119, 119);
			else if (AppRuntime.AppHost.Assets.OvcY())
				shadowColor = nxAg.NxAU.zm78(150, 0, 0, 0);
			else
				shadowColor = nxAg.NxAU.zm78(150, 219, 219, 219);

			var shadow = new Uxqk.uxqN(
				true,
				3,
				G2e.a2K.zvxc(AppRuntime.AppHost.Options.wCns()) ? -7 : 7,
				15,
				0,
				shadowColor);

			// The graphics state is saved before the shadow scope and restored after it, so the
			// shadow setup does not carry over into the border and image drawn below.
			var state = a.Save();
			using (exQj.dxQC.am6V(a, shadow, b))
			{
				var fillColor = AppRuntime.AppHost.Assets.OvcY()
					? nxAg.NxAU.vm72(0xFF282828u)
					: nxAg.NxAU.gmHA();
				a.gCy3(fillColor.Pm7S(), shape);
			}

			a.kCyG(state);

			var border = selected
				? new global::Strokes.StrokePen(nxAg.NxAU.vm72(0xFF179AD7u), 3)
				: new global::Strokes.StrokePen(nxAg.NxAU.vm72(0xFFDEDEDEu), 1);
			a.tCyd(border, shape);

			var checkMarkRect = new gxqi.Qxqy(b.X, b.Y + 46, b.Width, 128);
			// The image is centred in the 128-high area at its own size, so it is not scaled to
			// fit.
			var imageRect = exQj.dxQC.Center(new gxqi.Qxqy(global::Geometry.Vector2D.Zero, d.Size), checkMarkRect).MWMV(0);
			a.yCxI(d, imageRect);
		}

		private void OnConfirmClick(object a, C20.a2t b)
		{
			qhp5().Accept();
		}

		private void OnSelectAllClick(object a, EventArgs b)
		{
			var c = (Htz.utm) a;
			foreach (var client in TdI.AppEngine.MainWindow.LCvR().OfType<hdw.Xdn>())
				client.MCA4(c.Selected);
		}
	}
}
