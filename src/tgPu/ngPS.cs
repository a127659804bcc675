/*
 * Builds a panel that walks the user through a fixed list of sixteen steps, one at a time, with
 * Back, Next and close controls. The constructor fills the step list, lays out three stacked grids
 * (header, content, buttons) and shows step 0. Back and Next only change currentStep and then call
 * ShowCurrentStep, which refreshes the labels and switches parts of the client's state for some
 * steps. For some steps it also looks up a control to point a numbered callout popup at, placed
 * with the offset from GetCalloutOffset. currentStep and calloutPopup are the state shared by
 * every handler; window resizes move a visible callout, and hiding the panel closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tgPu {
	public class ngPS : KUeR.rUeC {
		/// <summary>
		/// The three text styles are assigned only at the end of the constructor, just before the
		/// first ShowCurrentStep call, which passes them to the body and tip labels.
		/// </summary>
		private readonly iO8F.FilledTextStyle bodyTextStyle;
		private readonly iO8F.FilledTextStyle tipTextStyle;
		private readonly iO8F.FilledTextStyle linkTextStyle;
		/// <summary>
		/// Top-level grid with three rows: header, a fixed 200-unit content row, and the button
		/// row.
		/// </summary>
		private readonly WUWq.GridDefinition layoutGrid;
		private readonly nUd5.yUdP titleLabel;
		private readonly nUd5.yUdP bodyLabel;
		private readonly nUd5.yUdP tipHeaderLabel;
		private readonly nUd5.yUdP tipLabel;
		private readonly oOIL.zOIq backButton;
		private readonly oOIL.zOIq nextButton;
		private readonly nUd5.yUdP stepNumberLabel;
		private List<Ng5A.hg5O> steps;
		/// <summary>
		/// Zero-based index into steps; the number shown to the user is currentStep + 1. Next can
		/// push it to steps.Count, which ShowCurrentStep treats as the end and hides the panel.
		/// </summary>
		private int currentStep;
		/// <summary>
		/// Holds the most recent callout; each ShowCallout replaces it, and it is hidden whenever
		/// the step changes or the panel is hidden.
		/// </summary>
		private KUeR.rUeC calloutPopup;
		private readonly rVnT.aVnH client;

		public rVnT.aVnH Client {
			get { return client; }
		}

		/// <summary>
		/// Escape hides the panel and calls J18n(true) on the key arguments before they are handed
		/// to the base handler.
		/// </summary>
		protected internal override void OL0r(S18i.p18b args) {
			if (args.Q18m() == Quaratia.Constants.AxKeys.Escape) {
				Hide();
				args.J18n(true);
			}

			base.OL0r(args);
		}

		public ngPS(rVnT.aVnH client) {
			dLvA.DLvO.MTTr();
			this.client = client;
			// The size handler is removed again in OnPanelVisibleChanged once the panel turns
			// invisible.
			this.cU05.VisibleChanged += OnPanelVisibleChanged;
			((AppUI.IAppWindow)Client.KLnS()).SizeChanged += OnClientSizeChanged;
			CreateSteps();
			layoutGrid = new WUWq.GridDefinition().bUWD(iU02.GridSize.VUWy, iU02.GridSize.Fixed(200, double.MinValue), iU02.GridSize.VUWy).iUWR(iU02.GridSize.PUWI).KO99(new BAW8.BoundingBox(0, 0, 0, 0));
			titleLabel = new nUd5.yUdP(lLQ0.ELQe.ULf1(117774), new FontServices.FontSpec(B12G.C123.v128().XUBP(), 18), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, isVisible: true).KO99(new BAW8.BoundingBox(25, 4));
			bodyLabel = new nUd5.yUdP(lLQ0.ELQe.ULf1(117788), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, isVisible: true).KO99(new BAW8.BoundingBox(25, 0, 25, 0));
			tipLabel = new nUd5.yUdP(lLQ0.ELQe.ULf1(117810), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, isVisible: true).KO99(new BAW8.BoundingBox(25, 0, 25, 0));
			tipHeaderLabel = new nUd5.yUdP(lLQ0.ELQe.ULf1(117834), B12G.C123.v128().iUY9().GAo7(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, isVisible: true).KO99(new BAW8.BoundingBox(25, 20, 0, 2));
			WUWq.GridDefinition contentGrid = new WUWq.GridDefinition().bUWD(iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy).iUWR(iU02.GridSize.PUWI);
			contentGrid.WOFX(titleLabel, bodyLabel, tipHeaderLabel, tipLabel);
			WUWq.GridDefinition buttonsGrid = new WUWq.GridDefinition().bUWD(iU02.GridSize.VUWy).iUWR(iU02.GridSize.Fixed(80, double.MinValue), iU02.GridSize.PUWI, iU02.GridSize.VUWy).KO99(new BAW8.BoundingBox(25, 20, 25, 20));
			backButton = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117848)), Quaratia.Platform.ControlSize.Regular, shadow: true, isVisible: true, Quaratia.Platform.ControlContext.Panel).UO9S(defaultEnabled: false).JOyk().hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRect).BO9L(new global::Geometry.Size2D(80.0, 30.0)).gOIs(BMwZ.mMwX.wMwR());
			backButton.GOLJ(OnBackClick);
			nextButton = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117860)), Quaratia.Platform.ControlSize.Regular, shadow: true, isVisible: true, Quaratia.Platform.ControlContext.Panel).UO9S(defaultEnabled: false).JOyk().hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRectPrime).BO9L(new global::Geometry.Size2D(80.0, 30.0)).gOIs(BMwZ.mMwX.wMwR());
			nextButton.GOLJ(OnNextClick);
			// The label text is a fixed string with the step total appended, so with the sixteen
			// steps built here it ends in "16".
			nUd5.yUdP stepCountLabel = new nUd5.yUdP(lLQ0.ELQe.ULf1(117872) + steps.Count, B12G.C123.v128().iUY9().GAo7(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, isVisible: true).KO99(new BAW8.BoundingBox(5, 11, 0, 0));
			buttonsGrid.WOFX(backButton, new XOFN.YOFg(), nextButton);
			WUWq.GridDefinition headerGrid = new WUWq.GridDefinition().bUWD(iU02.GridSize.VUWy).iUWR(iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy).DLlo(lLQ0.ELQe.ULf1(29872)).KO99(new BAW8.BoundingBox(0, 0, 12, 9));
			WUWq.GridDefinition stepNumberGrid = new WUWq.GridDefinition().bUWD(iU02.GridSize.VUWy).iUWR(iU02.GridSize.VUWy).KO99(new BAW8.BoundingBox(0, 8, 0, 0));
			// The step-number margins depend on the platform check U16i; both choices add up to 4
			// vertically.
			BAW8.BoundingBox stepNumberMargin = (global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.Information.oLJQ()) ? new BAW8.BoundingBox(25, 2, 12, 2) : new BAW8.BoundingBox(25, 3, 12, 1));
			stepNumberLabel = new nUd5.yUdP(lLQ0.ELQe.ULf1(117882), new FontServices.FontSpec(B12G.C123.v128().XUBP(), 13), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, isVisible: true).KO99(stepNumberMargin);
			stepNumberGrid.vOFS(stepNumberLabel, shrinkage: true);
			oOIL.zOIq closeButton = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56218)), Quaratia.Platform.ControlSize.Regular, shadow: true, isVisible: true, Quaratia.Platform.ControlContext.Panel).UO9S(defaultEnabled: false).JOyk().hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Close).fOI8(3).BO9L(new global::Geometry.Size2D(22.0, 22.0)).KO99(new BAW8.BoundingBox(0, 6, 0, 4)).gOIs(BMwZ.mMwX.wMwR());
			closeButton.GOLJ(OnCloseClick);
			headerGrid.WOFX(stepNumberGrid, stepCountLabel, new XOFN.YOFg(), closeButton);
			layoutGrid.WOFX(headerGrid, contentGrid, buttonsGrid);
			Width = 400;
			Content = layoutGrid;
			this.WU0q(true);
			this.vU09(defaultEnabled: false);
			cU05.bU2I(false);
			bodyTextStyle = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(117888)).BXO2(B12G.C123.v128().DUYg()).BXOu(12);
			tipTextStyle = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(117916)).BXO2(B12G.C123.v128().DUYg()).BXOu(12).mXOx(new global::QuaratiaRP.QMc4(KABK.fABu.iABR(130, 130, 130)));
			linkTextStyle = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(117950)).BXO2(B12G.C123.v128().DUYg()).BXOu(12).mXOx(new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().LinkMouseoverColor));
			// Showing step 0 here means the panel opens already filled, with Back hidden.
			currentStep = 0;
			ShowCurrentStep();
		}

		/// <summary>
		/// On show, sets ResetView and calls iLll on the connections. On hide, it detaches from
		/// window resizes and hides any callout left open.
		/// </summary>
		private void OnPanelVisibleChanged(object sender, EventArgs e) {
			if (cU05.Visible) {
				Client.qLnu().ResetView.Info.Value = true;
				ClientApp.AppHost.GetConnections().iLll();
				return;
			}

			((AppUI.IAppWindow)Client.KLnS()).SizeChanged -= OnClientSizeChanged;
			if (calloutPopup != null) {
				calloutPopup.Hide();
			}
		}

		/// <summary>
		/// Refreshes the panel for currentStep. An index past the end hides the panel. Otherwise
		/// the labels are updated, a page is made current when needed, step-specific client state
		/// is switched, and a callout is shown if a target control was found.
		/// </summary>
		private void ShowCurrentStep() {
			if (currentStep >= steps.Count) {
				Hide();
				return;
			}

			// The last index is steps.Count - 1, 15 here, so the completion flag is set as soon as
			// that step is displayed, even if the user then closes without pressing the final
			// button.
			if (currentStep == steps.Count - 1) {
				yUsD.YUs7.CompletedGettingStarted = true;
			}

			if (calloutPopup != null) {
				calloutPopup.Hide();
			}

			global::Utilities.Numerics.NumericExtensions.Clamp(currentStep, 0, steps.Count - 1);
			// A non-zero offset exists for steps 1, 2, 3, 5, 6, 7, 8, 9 and 13. For those steps
			// the view is reset and a12d is called before any callout is placed.
			if (GetCalloutOffset(currentStep) != global::Quaratia.Geometry.Vector2D.Zero) {
				Client.qLnu().ResetView.Info.Value = true;
				B12G.C123.a12d();
			}

			using (VOFf(true)) {
				backButton.Visible = currentStep != 0;
				// Steps 9, 10 and 11 give the row found from the title label 230 units; every
				// other step gives it 190.
				layoutGrid.GetRow(titleLabel.vO9I()).Size = (currentStep == 9 || currentStep == 10 || currentStep == 11 ? 230 : 190);
				// On the last step Next shows a different caption; pressing it raises currentStep
				// to steps.Count, and the next refresh hides the panel.
				nextButton.Text = ((currentStep == steps.Count - 1) ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117986)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117860)));
				Ng5A.hg5O step = steps[currentStep];
				// Steps whose zg5F value is empty hide both tip labels, so no empty tip header is
				// left on screen.
				bool hasTip = !EVXj.StringExtensions.IsNullOrEmpty(step.zg5F());
				tipLabel.Visible = hasTip;
				tipHeaderLabel.Visible = hasTip;
				titleLabel.Text = step.Title;
				// Only the last step's body goes through NUmr with the link style; the others get
				// a plain attributed string in the body style.
				if (currentStep == steps.Count - 1) {
					bodyLabel.NUmr(step.Xg5q(), bodyTextStyle, linkTextStyle);
				} else {
					bodyLabel.AttributedString = c17M.P17A.g17T(step.Xg5q(), bodyTextStyle);
				}

				tipHeaderLabel.Text = step.Qg59();
				tipLabel.AttributedString = c17M.P17A.g17T(step.zg5F(), tipTextStyle);
				stepNumberLabel.Text = (currentStep + 1).ToString();
			}

			// Runs when there is no current fLer object, or on step 2 when its TypeName differs
			// from the expected string. It makes sure a page exists and then opens the first
			// sitemap node.
			if (Client.fLer() == null || (currentStep == 2 && Client.fLer().TypeName != lLQ0.ELQe.ULf1(12554))) {
				// When Myyj is true on the tree, a new page is created under the tree root,
				// renamed, and RrUs is called on the first wrUL recording, if there is one.
				if (Client.hLn7().Sitemap.Tree.Myyj()) {
					byyy.NyyI newPage = Client.hLn7().Sitemap.fy9n(null, Client.hLn7().Sitemap.Tree, 0, Guid.NewGuid());
					Client.hLn7().Sitemap.oLCM(newPage, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118000)));
					srUF.wrUL pageRecording = Client.XLn4().OfType<srUF.wrUL>().FirstOrDefault();
					if (pageRecording != null) {
						pageRecording.RrUs();
					}
				}

				// First() throws InvalidOperationException when GetSitemapNodeIds returns no ids.
				Guid firstPageId = Client.hLn7().GetSitemapNodeIds(false).First();
				Client.nLec(firstPageId, default(Guid), false);
			}

			// Only steps 1, 2, 3, 9 and 13 can set a target. The other cases only change client
			// state, so those steps and the unlisted ones (0, 4, 12, 14, 15) never show a callout.
			XOFN.YOFg target = null;
			switch (currentStep) {
				case 1: {
						srUF.wrUL recording = Client.XLn4().OfType<srUF.wrUL>().FirstOrDefault();
						if (recording != null) {
							target = recording.irNl.First();
						}

						break;
					}
				case 2: {
						((Lc1K.Mc1u)Client.DiagramEditor).HcM2(null, showEditorIfNecessary: false, autoGenerateName: true);
						Client.qLnu().ShowPageStyleEditor.Info.Value = true;
						mrIi.QrIb recording = Client.XLn4().OfType<mrIi.QrIb>().FirstOrDefault();
						if (recording != null) {
							target = recording.jrI2;
						}

						break;
					}
				case 3: {
						rrUB.prUi recording = Client.XLn4().OfType<rrUB.prUi>().FirstOrDefault();
						if (recording != null) {
							target = recording.irNl.First();
						}

						break;
					}
				case 5:
					((Lc1K.Mc1u)Client.DiagramEditor).ccM8();
					Client.qLnu().ShowAnnotationsEditor.Info.Value = true;
					break;
				case 6:
					((Lc1K.Mc1u)Client.DiagramEditor).ccM8();
					Client.qLnu().nMei().Info.Value = true;
					break;
				case 7:
				case 8:
					// The value is written only when it is currently false, so steps 7 and 8 leave
					// an already-true setting alone.
					if (!(bool)Client.qLnu().pM0I().Info.Value) {
						Client.qLnu().pM0I().Info.Value = true;
					}

					break;
				case 9: {
						rrUB.prUi recording = Client.XLn4().OfType<rrUB.prUi>().FirstOrDefault();
						if (recording != null) {
							target = recording.irNl.First();
						}

						break;
					}
				case 10:
					((Lc1K.Mc1u)Client.DiagramEditor).bcMJ();
					((Lc1K.Mc1u)Client.DiagramEditor).ccM8();
					break;
				case 11:
					((Lc1K.Mc1u)Client.DiagramEditor).ccM8();
					break;
				case 13: {
						Nr1Y.rr1B recording = Client.XLn4().OfType<Nr1Y.rr1B>().FirstOrDefault();
						if (recording != null) {
							target = recording.irNl.First();
						}

						break;
					}
			}

			if (target == null) {
				return;
			}

			// The callout shows the same one-based number as the header, for example "2" on step
			// index 1.
			ShowCallout((currentStep + 1).ToString(), target);
		}

		/// <summary>
		/// Gives the offset added to the target's location when placing a callout, for example (-5,
		/// -35) on step 1. Steps without an entry get Vector2D.Zero, which ShowCurrentStep also
		/// reads as "no view reset".
		/// </summary>
		private static global::Quaratia.Geometry.Vector2D GetCalloutOffset(int step) {
			switch (step) {
				case 1:
					return new global::Quaratia.Geometry.Vector2D(-5, -35);
				case 2:
					return new global::Quaratia.Geometry.Vector2D(20, 65);
				case 3:
					return new global::Quaratia.Geometry.Vector2D(-50, -30);
				case 5:
					return new global::Quaratia.Geometry.Vector2D(100, 0);
				case 6:
					return new global::Quaratia.Geometry.Vector2D(30, -40);
				case 7:
					return new global::Quaratia.Geometry.Vector2D(-2, -30);
				case 8:
					return new global::Quaratia.Geometry.Vector2D(-50, -30);
				case 9:
					return new global::Quaratia.Geometry.Vector2D(-50, -30);
				case 13:
					return new global::Quaratia.Geometry.Vector2D(-50, -30);
				default:
					return global::Quaratia.Geometry.Vector2D.Zero;
			}
		}

		/// <summary>
		/// Builds sixteen steps of four localized strings each. The entries at indices 6, 8, 12, 14
		/// and 15 pass empty strings as their last two values.
		/// </summary>
		private void CreateSteps() {
			steps = new List<Ng5A.hg5O> {
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118012)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118052)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118372)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118386))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118482)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118524)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118804)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(118826))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(119242)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(119274)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(119524)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(119548))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(119860)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(119888)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120048)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120072))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120350)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120386)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120548)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120578))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120768)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(120792)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(121118)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(121130))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(121272)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(121302)), "", ""),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(121806)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(121824)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(122154)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(122182))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(122398)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(122438)), "", ""),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(123024)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(123072)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(123774)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(123812))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(124120)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(124166)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(124878)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(124902))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(125110)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(125156)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(121118)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(125676))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(125902)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(125938)), "", ""),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(126646)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(126698)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(127092)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(127134))),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(127446)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(127470)), "", ""),
				new Ng5A.hg5O(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(128060)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(128086)), "", "")
			};
		}

		private void OnCloseClick(object sender, b14t.c14w e) {
			Hide();
		}

		/// <summary>
		/// No upper bound check is made here; ShowCurrentStep handles an index equal to steps.Count
		/// by hiding the panel.
		/// </summary>
		private void OnNextClick(object sender, b14t.c14w e) {
			currentStep++;
			ShowCurrentStep();
		}

		/// <summary>
		/// Back is hidden on step 0, so this handler runs only from step 1 onward.
		/// </summary>
		private void OnBackClick(object sender, b14t.c14w e) {
			currentStep--;
			ShowCurrentStep();
		}

		/// <summary>
		/// Creates a new popup on every call, ties it to the client window with bU2U, and anchors
		/// it to the target. It is shown at the target's location plus the current step's offset,
		/// converted by uOFt. The default shape is ArrowDown.
		/// </summary>
		private void ShowCallout(string text, XOFN.YOFg target, Quaratia.Platform.WindowlessControls.PopupShape shape = Quaratia.Platform.WindowlessControls.PopupShape.ArrowDown) {
			calloutPopup = new ug5U.og51(text, shape);
			calloutPopup.cU05.bU2U(Client.KLnS());
			calloutPopup.cU05.Host = target;
			calloutPopup.Show(target.uOFt(target.Location + GetCalloutOffset(currentStep)));
		}

		/// <summary>
		/// Re-places a visible callout after the client window is resized, using its stored Host
		/// and the offset for the current step.
		/// </summary>
		private void OnClientSizeChanged(object sender, EventArgs e) {
			if (calloutPopup == null) {
				return;
			}

			if (calloutPopup.Visible) {
				XOFN.YOFg target = calloutPopup.cU05.Host;
				calloutPopup.cU05.XUJh(target.uOFt(target.Location + GetCalloutOffset(currentStep)));
			}
		}
	}
}
