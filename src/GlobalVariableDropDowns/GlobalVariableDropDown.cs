/*
 * Base for drop-downs that list a client's global variables. BuildContent lays out a list and a
 * footer link to a variable-set dialog. sC4k sizes and shows the popup from GMGc(), and
 * RefreshVariables reloads the list from GlobalVariableSet. Subclasses supply the list by
 * overriding ECs8().
 */
using System;
using Quaratia.Platform;

namespace GlobalVariableDropDowns
{
	public abstract class GlobalVariableDropDown : Nbb.Nb6<myj.pyC>
	{
		private readonly hdw.Xdn client;

		public hdw.Xdn Client
		{
			get
			{
				return this.client;
			}
		}

		protected GlobalVariableDropDown(Gnl.Unr owner, hdw.Xdn client) : base(owner)
		{
			this.client = client;
		}

		protected void BuildContent()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			grid.eshP(5.0);

			// The link's label comes from a localization key looked up through DT1g, and clicking
			// the link runs OnEditVariablesClicked.
			Eff.wfO editLink = new Eff.wfO(hVv.VV2.DT1g("log.cs.console.clear"), ControlSize.Small, false, true, ControlContext.Panel);
			editLink.Link = true;
			editLink.msQ7(ControlContext.PanelExt);
			editLink.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 6.0);
			editLink.osDP(new EventHandler<C20.a2t>(this.OnEditVariablesClicked));

			wfu.Ofq scrollViewer = new wfu.Ofq();
			scrollViewer.psgq(false);
			scrollViewer.hs7F(Quaratia.Platform.BorderStyle.None);

			VnM.jni footer = new VnM.jni(true, 0.0, true, null);
			GnV.JnP spacer = new GnV.JnP();
			spacer.MinimumHeight = 1.0;
			spacer.Height = 1.0;
			spacer.tCsB("row");
			Tto.JnPProvider linkHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
			linkHost.Content = editLink;
			footer.AddControls(new GnV.JnP[]
			{
				spacer,
				linkHost
			});

			grid.AddControls(new GnV.JnP[]
			{
				scrollViewer,
				footer
			});

			// ECs8() must run first, because subclasses create the list there with yMG2, and
			// iMGV() is read right after to fill the scroll viewer.
			this.ECs8();
			scrollViewer.Content = this.iMGV();
			this.cMGL.Content = grid;
		}

		private void OnEditVariablesClicked(object sender, C20.a2t e)
		{
			this.GMGc().Hide();
			// The list is reloaded from the variable set only when the dialog ends with OK; any
			// other result leaves it as it was.
			if (new ojl.Mjr(this.Client, this.Client.rCA5().GlobalVariableSet).Khp2() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			this.iMGV().pMbJ(this.Client.rCA5().GlobalVariableSet.YsjD());
		}

		public override void sC4k()
		{
			if (!this.GMGc().Isx0())
			{
				return;
			}
			this.cMGL.Content.Size = new global::Quaratia.SizeD(300.0, 400.0);
			int extraHeight = 110;
			// Height is the list's zF9() plus 110, capped at 400: a zF9() of 200 gives 310, and
			// 350 gives 400.
			int height = Math.Min(this.iMGV().zF9() + extraHeight, 400);
			global::MelsaVan.Models.Grid.GridTrackSizeList content = this.cMGL.Content;
			double? preferredWidth = this.hMGY();
			// A value from hMGY() is used when present; otherwise width follows GMGc().gsxe() but
			// never drops below 210, so 180 becomes 210.
			double width = preferredWidth.HasValue
				? preferredWidth.GetValueOrDefault()
				: Math.Max(this.GMGc().gsxe().Width, 210.0);
			content.Size = new global::Quaratia.SizeD(width, height);
			this.GMGc().Show();
			this.iMGV().mCDS();
		}

		public void RefreshVariables()
		{
			this.iMGV().pMbJ(this.Client.rCA5().GlobalVariableSet.YsjD());
		}
	}
}
