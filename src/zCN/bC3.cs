/*
 * Hosts the import steps in one dialog: a header with the current page's title and description,
 * the page itself in the middle row, and a navigation bar with Back, an option check box and
 * Cancel, Skip and Next. The controller's events drive it, swapping the page, refreshing button
 * states and accepting the dialog on finish. Back, Skip and Next each call the page's GC46 before
 * moving, so the page's choices reach the controller before the step changes. Every page the
 * controller hands out must implement SCc, since it is cast to that type to read its title and
 * save its options.
 */
using System;
using Quaratia;
using Quaratia.Client.Import;
using Quaratia.Platform;
using C20;
using Cvq;
using eCh;
using GnV;
using H4h;
using Htz;
using VnM;
using yfM;

namespace zCN
{
	/// <summary>
	/// Container for an import page's content and navigation bar.
	/// </summary>
	public class bC3 : k4c
	{
		/// <summary>
		/// Set to an empty string in the constructor before InitializeLayout copies it into the
		/// check box.
		/// </summary>
		private readonly string checkBoxText;
		private readonly bC0.jCt importController;

		/// <summary>
		/// Null until the first ShowCurrentPage; each later call disposes and removes it before the
		/// next page is placed.
		/// </summary>
		private JnP currentPage;

		private global::MelsaVan.Models.Grid.GridTrackSizeList pageLayout;

		private V0H.TextLabel titleLabel;

		private V0H.TextLabel descriptionLabel;

		private Eff.wfO backButton;

		private utm optionCheckBox;

		private afV.SfP skipButton;

		private Gfl.ffr nextButton;

		/// <summary>
		/// Shows the steps of the given import in a dialog that has its own Back, Skip, Next and
		/// Cancel buttons, so the host adds none. The flag the callers pass (false in every call,
		/// here and in build B's twin uhi.dhX) has no use left in this class.
		/// </summary>
		public bC3(bC0.jCt a, bool b)
		{
			VxDz.txDm.oWct5B();
			importController = a;
			checkBoxText = "";
			qhp5().ShowButtons = false;
			InitializeLayout();
			// A push or pop shows the new step's page; a page setting the next step (which every
			// page does when it is built) refreshes the buttons; Finish closes the dialog.
			importController.CurrentStepChanged += OnPageChanged;
			importController.NextStepChanged += OnStateChanged;
			importController.Finished += OnCloseRequested;
			ShowCurrentPage();
			// Called directly as well, so the buttons match the first step even if no event fired
			// during setup.
			UpdateNavigation();
		}

		private void InitializeLayout()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList h05 = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			// Three rows: header, page and navigation bar. The bar and page are pinned to rows 2
			// and 1 with RowProperty because the page is added last, after the bar.
			h05.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			h05.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			h05.eshP(15.0);
			pageLayout = h05;
			jni headerRow = new jni(true, 0.0, true, (System.Collections.Generic.IEnumerable<JnP>)null);
			headerRow.zsCZ(k4c.thXy);
			titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			V0H.TextLabel description = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			description.JvrU(ControlSize.Small);
			descriptionLabel = description;
			global::MelsaVan.Models.Grid.GridTrackSizeList navigationBar = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			navigationBar.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			// Back and the check box take fitted columns; the button group fills the remaining
			// column and is pushed to the right edge by ftY.
			navigationBar.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			fnN.xn3.TsF3<int>(navigationBar, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 2);
			backButton = new tfi(hVv.VV2.DT1g(wxDc.FxDB.bJku(93974)));
			backButton.osDP(OnBackClicked);
			utm checkBox = new utm("", ControlSize.Regular, true, false, false, true);
			checkBox.Text = checkBoxText;
			optionCheckBox = checkBox;
			optionCheckBox.Av6m(OnCheckBoxChanged);
			afV.SfP skip = new afV.SfP();
			skip.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94000));
			skip.GsKX(true);
			skipButton = skip;
			skipButton.osDP(OnSkipClicked);
			Gfl.ffr next = new Gfl.ffr();
			next.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94020));
			next.GsKX(true);
			nextButton = next;
			nextButton.osDP(OnNextClicked);
			nfy.Dfb dfb = new nfy.Dfb(hVv.VV2.DT1g(wxDc.FxDB.bJku(68986)));
			dfb.osDP(OnCancelClicked);
			Tto.JnPProvider ftY = new Tto.JnPProvider(LayoutAlignment.Far, LayoutAlignment.Far, default(global::Quaratia.RectD));
			ftY.VerticalAlignment = LayoutAlignment.Fit;
			ftY.HorizontalAlignment = LayoutAlignment.Far;
			// The margin is dropped when the dialog already has right padding.
			ftY.Margin = (Padding.Right != 0.0) ? global::Quaratia.RectD.Zero : chX0;
			global::MelsaVan.Models.Grid.GridTrackSizeList buttonGroup = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			buttonGroup.eshP(10.0);
			buttonGroup.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			buttonGroup.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			buttonGroup.AddControls(dfb, skipButton, nextButton);
			ftY.AddControl(buttonGroup, true);
			navigationBar.AddControls(backButton, optionCheckBox, ftY);
			headerRow.AddControls(titleLabel, descriptionLabel);
			pageLayout.AddControls(headerRow, navigationBar);
			Content = pageLayout;
		}

		private void OnPageChanged(object sender, EventArgs e)
		{
			ShowCurrentPage();
		}

		private void OnStateChanged(object sender, EventArgs e)
		{
			UpdateNavigation();
		}

		private void OnCloseRequested(object sender, EventArgs e)
		{
			qhp5().Accept();
		}

		private void UpdateNavigation()
		{
			nextButton.SetActive(importController.bhiY());
			// The Next button's label changes once zhic() reports Finish; bhiY decides whether it
			// can be pressed and Yhir whether Skip shows.
			string text = ((importController.zhic() != ImportSteps.Finish) ? hVv.VV2.DT1g(wxDc.FxDB.bJku(94020)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(94032)));
			nextButton.Text = text;
			skipButton.Visible = importController.Yhir();
		}

		private void ShowCurrentPage()
		{
			if (currentPage != null)
			{
				currentPage.Dispose();
				// Disposed and then removed from the layout before Phab supplies the replacement.
				pageLayout.cC2p(currentPage);
			}
			currentPage = importController.Phab();
			fnN.xn3.TsF3<int>(currentPage, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 1);
			pageLayout.AddControl(currentPage, true);
			backButton.Visible = importController.Jhg3();
			// Hidden on every page change and not made visible anywhere in this class.
			optionCheckBox.Visible = false;
			SCc page = (SCc)currentPage;
			// Uppercased with the current culture, so a title such as Summary shows as SUMMARY.
			string text = page.Title.ToUpper();
			titleLabel.Text = text;
			descriptionLabel.Text = page.Description;
		}

		private void OnKeyDown(object sender, Cvq.gv7 e)
		{
			if (e.ivPu() == Quaratia.Constants.AxKeys.Enter)
			{
				// Enter follows the same path as Next; the null args are never read by
				// OnNextClicked.
				OnNextClicked(sender, null);
				e.RvPa(true);
			}
		}

		private void OnCheckBoxChanged(object sender, EventArgs e)
		{
		}

		private void OnBackClicked(object sender, a2t e)
		{
			((SCc)currentPage).GC46();
			// The page's GC46 runs before Ghal, so its choices are kept even when stepping back.
			importController.Ghal();
		}

		private void OnSkipClicked(object sender, a2t e)
		{
			((SCc)currentPage).GC46();
			importController.whaC();
		}

		private void OnNextClicked(object sender, a2t e)
		{
			((SCc)currentPage).GC46();
			importController.shaZ();
		}

		private void OnCancelClicked(object sender, a2t e)
		{
			// Cancel skips GC46, so the current page's unsaved choices are not written back.
			qhp5().Cancel();
		}
	}
}
