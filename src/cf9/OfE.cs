/*
 * Lays out a gear-image control between two images in a one-row grid, and on each event from that
 * control shows exactly one image, chosen by its VsE0 value.
 */
namespace cf9
{
	public class OfE : global::MelsaVan.Models.Grid.GridTrackSizeList
	{

		private Eff.wfO settingsToggle;
		private Y0n.Y0f lessSettingsImage;
		private Y0n.Y0f moreSettingsImage;


		public Eff.wfO HsQJ ()
		{
			return settingsToggle;
		}

		public void ksQu (Eff.wfO toggle)
		{
			settingsToggle = toggle;
		}

		public OfE ()
		{
VxDz.txDm.oWct5B();
			nshJ (new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit});
			// There are three column tracks: fixed 8-unit edges around a proportional center.
			Oshq (new global::MelsaVan.Models.Grid.GridTrackSize[] {
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(8, double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(8, double.MinValue)
			});


			var toggle = new Eff.wfO();
			toggle.Image = uvO.Hv0.gear_outline;
			toggle.esGr (false);
			toggle.msQ7 (Quaratia.Platform.ControlContext.PublishDialog);
			ksQu (toggle);

			// This must come after ksQu, because HsQJ returns the field that ksQu sets.
			HsQJ ().fsEn(OnSettingsToggled);


			lessSettingsImage = new Y0n.Y0f(uvO.Hv0.less_settings);
			moreSettingsImage = new Y0n.Y0f(uvO.Hv0.more_settings);
			// At first only the more-settings image is visible, and OnSettingsToggled later swaps
			// the two.
			lessSettingsImage.Visible = false;
			AddControls(new GnV.JnP[] {lessSettingsImage, HsQJ(), moreSettingsImage});
		}

		private void OnSettingsToggled (object sender, System.EventArgs e)
		{
			lessSettingsImage.Visible = HsQJ ().VsE0();
			moreSettingsImage.Visible = !HsQJ ().VsE0();
		}

	}
}
