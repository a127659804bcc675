/*
 * Builds a variable-import step: a checkbox sits above a grid holding two YQa match options, and
 * each option is seeded from the import context. The checkbox summarises both options. It is
 * selected only when both report jfy() true, and toggling it calls Ofh or TfM on both. The
 * updating flag keeps the two directions of this sync from feeding into each other.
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

namespace WjQ
{
	public class VjA : GridTrackSizeList, SCc
	{
		public VjA(jCt context)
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
			// Assigned before BuildLayout, which reads the context through EC4R to seed both
			// options.
			this.importContext = context;
			this.BuildLayout();
			// Runs after BuildLayout so that both options exist, and sets the initial checkbox
			// state from their values.
			this.SyncFlattenCheckBox();
			this.EC4R().ihiN(ImportSteps.ImportVariables);
		}

		private void BuildLayout()
		{
			GridTrackSizeList h = new GridTrackSizeList();
			this.flattenCheckBox = new utm(string.Empty, ControlSize.Regular, true, false, false, true);
			this.flattenCheckBox.Text = VV2.DT1g("Flatten Nested Variables");
			this.flattenCheckBox.Av6m(new EventHandler(this.OnFlattenCheckBoxChanged));
			this.firstMatchOption = new YQa();
			// Efu runs before rfP attaches the handler, so seeding does not call
			// SyncFlattenCheckBox while secondMatchOption is still null.
			this.firstMatchOption.Efu(this.EC4R().rhim());
			this.firstMatchOption.rfP(new EventHandler(this.OnFirstMatchOptionChanged));
			this.secondMatchOption = new YQa();
			this.secondMatchOption.Efu(this.EC4R().OhiJ());
			this.secondMatchOption.rfP(new EventHandler(this.OnSecondMatchOptionChanged));
			h.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			h.Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion,
				GridTrackSize.OneProportion
			});
			h.cshi(15.0);
			h.NshR(5.0);
			h.Margin = new SxQx(1.0, 0.0, 1.0, 0.0);
			h.AddControl(new TextLabel(VV2.DT1g("Configure Import"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
			h.AddControl(new TextLabel(VV2.DT1g("Match by"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
			h.AddControl(this.firstMatchOption, true);
			h.AddControl(this.secondMatchOption, true);
			this.AddControl(this.flattenCheckBox, true);
			this.AddControl(h, true);
		}

		public jCt EC4R()
		{
			return this.importContext;
		}

		public string Title
		{
			get
			{
				return VV2.DT1g("Review Imported Variables");
			}
		}

		public string Description
		{
			get
			{
				return VV2.DT1g("Review imported variables c");
			}
		}

		public void GC46()
		{
		}

		private void OnFlattenCheckBoxChanged(object sender, EventArgs e)
		{
			// Returns while SyncFlattenCheckBox assigns Selected, so a recomputed value is not
			// pushed back to the options. For example, with options true and false, sync sets the
			// box to false, and without this guard TfM would also turn the first option off.
			if (this.updating)
			{
				return;
			}
			if (this.flattenCheckBox.Selected)
			{
				this.firstMatchOption.Ofh();
				this.secondMatchOption.Ofh();
			}
			else
			{
				this.firstMatchOption.TfM();
				this.secondMatchOption.TfM();
			}
		}

		private void SyncFlattenCheckBox()
		{
			this.updating = true;
			this.flattenCheckBox.Selected = this.firstMatchOption.jfy() && this.secondMatchOption.jfy();
			this.updating = false;
		}

		private void OnFirstMatchOptionChanged(object sender, EventArgs e)
		{
			this.SyncFlattenCheckBox();
		}

		private void OnSecondMatchOptionChanged(object sender, EventArgs e)
		{
			this.SyncFlattenCheckBox();
		}

		private bool updating;

		private YQa secondMatchOption;

		private YQa firstMatchOption;

		private utm flattenCheckBox;

		private readonly jCt importContext;
	}
}
