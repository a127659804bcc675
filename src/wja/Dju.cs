/*
 * Builds the import-summary step: a checkbox sits above a small grid holding a "Complete Import"
 * label and one YQa option seeded from the context's ohig(). The checkbox and the option mirror
 * each other. Option changes copy jfy() into the checkbox, and checkbox changes call Ofh or TfM on
 * the option, with the updating flag stopping the copy from echoing back.
 */
using System;
using Quaratia.Client.Import;
using Quaratia.Platform;
using bC0;
using global::MelsaVan.Models.Grid;
using eCh;
using H4h;
using Htz;
using hVv;
using SxQx = global::Quaratia.RectD;
using uQ8;
using V0H;
using VxDz;
using MelsaVan.Models.Grid;

namespace wja
{
	public class Dju : GridTrackSizeList, SCc
	{
		public Dju(jCt context)
		{
			txDm.oWct5B();
			this.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			this.Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			this.eshP(k4c.thXy);
			// Must come before BuildLayout, which seeds replaceOption through EC4R.
			this.importContext = context;
			this.BuildLayout();
			this.SyncReplaceCheckBox();
			this.EC4R().ihiN(ImportSteps.ImportSummary);
		}

		private void BuildLayout()
		{
			this.replaceCheckBox = new utm(string.Empty, ControlSize.Regular, true, false, false, true);
			this.replaceCheckBox.Text = VV2.DT1g("Replace package in Project after Import");
			this.replaceOption = new YQa();
			this.replaceOption.Efu(this.EC4R().ohig());
			this.replaceOption.Margin = new SxQx(1.0, 0.0, 1.0, 0.0);
			// Both handlers are attached only after Efu seeds the option, so the seed value does
			// not trigger a sync during construction.
			this.replaceCheckBox.Av6m(new EventHandler(this.OnReplaceCheckBoxChanged));
			this.replaceOption.rfP(new EventHandler(this.OnReplaceOptionChanged));
			GridTrackSizeList h = new GridTrackSizeList();
			h.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			h.Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			h.cshi(10.0);
			h.NshR(5.0);
			h.Margin = new SxQx(1.0, 0.0, 1.0, 0.0);
			h.AddControl(new TextLabel(VV2.DT1g("Complete Import"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
			h.AddControl(this.replaceOption, true);
			this.AddControl(this.replaceCheckBox, true);
			this.AddControl(h, true);
		}

		private void OnReplaceCheckBoxChanged(object sender, EventArgs e)
		{
			// Ignores change events raised while SyncReplaceCheckBox writes Selected, so copying
			// the option's state into the box never calls Ofh or TfM back on the option.
			if (this.updating)
			{
				return;
			}
			if (this.replaceCheckBox.Selected)
			{
				this.replaceOption.Ofh();
			}
			else
			{
				this.replaceOption.TfM();
			}
		}

		private void SyncReplaceCheckBox()
		{
			this.updating = true;
			this.replaceCheckBox.Selected = this.replaceOption.jfy();
			this.updating = false;
		}

		private void OnReplaceOptionChanged(object sender, EventArgs e)
		{
			this.SyncReplaceCheckBox();
		}

		public jCt EC4R()
		{
			return this.importContext;
		}

		public string Title
		{
			get
			{
				return VV2.DT1g("Review Import Summary");
			}
		}

		public string Description
		{
			get
			{
				return VV2.DT1g("If you wish to undo the");
			}
		}

		/// <summary>
		/// Leaves the context untouched; this step only adjusts replaceOption.
		/// </summary>
		public void GC46()
		{
		}

		private utm replaceCheckBox;

		private YQa replaceOption;

		private readonly jCt importContext;

		private bool updating;
	}
}
