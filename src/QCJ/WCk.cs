/*
 * Shows two check boxes for the final import options, each starting from the controller's current
 * value, and writes both back to the controller when GC46 runs. The constructor lays out the grid,
 * builds the boxes and then passes ImportSummary to the controller through ihiN.
 */
using Quaratia;
using Quaratia.Client.Import;
using Quaratia.Platform;
using GnV;
using Htz;
using V0H;
using Wgh;
using yV0;

namespace QCJ
{
	/// <summary>
	/// Summary page with the final import options.
	/// </summary>
	public class WCk : global::MelsaVan.Models.Grid.GridTrackSizeList, eCh.SCc
	{
		private utm secondOptionCheckBox;
		private utm firstOptionCheckBox;

		private readonly bC0.jCt importController;

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		public WCk(bC0.jCt controller)
		{
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			eshP(5.0);

			importController = controller;

			InitializeLayout();

			EC4R().ihiN(ImportSteps.ImportSummary);
		}

		private void InitializeLayout()
		{
			utm obj = new utm("", ControlSize.Regular, true, false, false, true);
			obj.Selected = EC4R().YhiC();
			obj.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94092));
			secondOptionCheckBox = obj;
			utm obj2 = new utm("", ControlSize.Regular, true, false, false, true);
			obj2.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94048));
			obj2.Selected = EC4R().QhiI();
			firstOptionCheckBox = obj2;
			// The box built second, seeded from QhiI, is added first, so it sits above the one
			// seeded from YhiC.
			AddControl(firstOptionCheckBox, true);
			AddControl(secondOptionCheckBox, true);
		}

		public bC0.jCt EC4R()
		{
			return importController;
		}

		public string Title => hVv.VV2.DT1g(wxDc.FxDB.bJku(94048));

		public string Description => hVv.VV2.DT1g(wxDc.FxDB.bJku(94154));

		public void GC46()
		{
			// Each flag goes back through its own setter; bC3 calls this before every Back, Skip
			// or Next.
			EC4R().Jhil(firstOptionCheckBox.Selected);
			EC4R().Rhib(secondOptionCheckBox.Selected);
		}
	}
}
