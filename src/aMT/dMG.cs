/*
 * Drives an account sign-in, account-creation and licence dialog whose buttons, texts and links
 * all depend on one derived mode. UpdateMode picks that mode from the licenseMode and
 * createAccountMode flags, the licence state (dxAu.IxAq) and whether the account reports itself
 * signed in (HvQv). The constructor computes the mode, builds a fixed layout and subscribes to
 * licence, account and dialog events, and every such event ends in UpdateView, which recomputes
 * the mode and rewrites the visible content. A browser sign-in is tied to a fresh request GUID and
 * completed by polling a status URL on a timer or on window activation. Dispose detaches every
 * handler the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.WindowlessControls;
using Newtonsoft.Json;

namespace aMT
{
	public partial class dMG : H4h.k4c
	{
		/// <summary>
		/// Each mode test compares against the cached mode field, so it reflects the last
		/// UpdateMode call, and event handlers that read it before UpdateView still see the
		/// previous mode.
		/// </summary>
		private bool IsCreateAccount
		{
			get
			{
				return this.mode == dMG.Mode.CreateAccount;
			}
		}

		private bool IsSignIn
		{
			get
			{
				return this.mode == dMG.Mode.SignIn;
			}
		}

		private bool IsUnlicensedSignedOut
		{
			get
			{
				return this.mode == dMG.Mode.UnlicensedSignedOut;
			}
		}

		private bool IsUnlicensedSignedIn
		{
			get
			{
				return this.mode == dMG.Mode.UnlicensedSignedIn;
			}
		}

		private bool IsLicensedAssigned
		{
			get
			{
				return this.mode == dMG.Mode.LicensedAssigned;
			}
		}

		private bool IsLicensedKey
		{
			get
			{
				return this.mode == dMG.Mode.LicensedKey;
			}
		}

		/// <summary>
		/// Decides in three steps: outside licence mode only CreateAccount or SignIn are possible,
		/// whatever the licence state; with no licence (bmbB false) the account's sign-in state
		/// splits UnlicensedSignedIn from UnlicensedSignedOut; otherwise zmbm chooses
		/// LicensedAssigned over LicensedKey. Example: licenseMode true, bmbB false, HvQv true
		/// gives UnlicensedSignedIn.
		/// </summary>
		private void UpdateMode()
		{
			if (!this.licenseMode)
			{
				this.mode = this.createAccountMode ? dMG.Mode.CreateAccount : dMG.Mode.SignIn;
				return;
			}
			if (!dxAu.IxAq.bmbB())
			{
				this.mode = this.account.HvQv() ? dMG.Mode.UnlicensedSignedIn : dMG.Mode.UnlicensedSignedOut;
				return;
			}
			this.mode = dxAu.IxAq.zmbm() ? dMG.Mode.LicensedAssigned : dMG.Mode.LicensedKey;
		}

		/// <summary>
		/// The test runs before UpdateView refreshes the mode, so it detects the change from
		/// UnlicensedSignedOut to a signed-in account that is still unlicensed; accountChanged then
		/// makes UpdateView pick its account-changed title.
		/// </summary>
		private void OnAccountChanged(object sender, Qvm.Rvw e)
		{
			if (this.mode == dMG.Mode.UnlicensedSignedOut && this.account.HvQv() && !dxAu.IxAq.bmbB())
			{
				this.accountChanged = true;
			}
			this.UpdateView();
		}

		/// <summary>
		/// Dispose sets this to null, and both places that call eCQ0 on it check for null first.
		/// </summary>
		private Ppf.opO Client
		{
			get
			{
				return this.client;
			}
			set
			{
				this.client = value;
			}
		}

		/// <summary>
		/// The mode is worked out before the layout is built, since the layout depends on it. The
		/// handlers attached here are the ones Dispose removes. BMcy and QMcT (the sign-in and
		/// create-account addresses) are not set here.
		/// </summary>
		public dMG(Hvl.kvr account, bool createAccountMode, bool licenseMode, Ppf.opO client)
		{
			VxDz.txDm.oWct5B();
			this.account = account;
			this.createAccountMode = createAccountMode;
			this.licenseMode = licenseMode;
			this.Client = client;
			this.UpdateMode();
			this.BuildLayout();
			if (this.licenseMode)
			{
				// Subscribed only in licence mode, and Dispose unsubscribes under the same flag;
				// licenseMode is assigned only in the constructor, so the pair stays matched.
				dxAu.IxAq.wmbb(new EventHandler(this.OnLicenseChanged));
			}
			this.qhp5().Shown += new EventHandler(this.OnShown);
			this.qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(this.rMe0));
			this.qhp5().DialogActivated += new EventHandler(this.OnWindowActivated);
			ets.AppSettings.rv2p(new svn.ActionEventHandler(this.OnAccountChanged));
			// The labels and button texts are created empty in BuildLayout and receive their first
			// text here.
			this.UpdateView();
		}

		/// <summary>
		/// Removing handlers with newly created delegates works because delegates compare equal
		/// when they share target and method.
		/// </summary>
		public override void Dispose()
		{
			if (this.licenseMode)
			{
				dxAu.IxAq.CmbD(new EventHandler(this.OnLicenseChanged));
			}
			this.qhp5().Shown -= new EventHandler(this.OnShown);
			this.qhp5().vhAd(new EventHandler<h2J.VariableEventArgs>(this.rMe0));
			this.qhp5().NhAS(new EventHandler(this.OnWindowActivated));
			ets.AppSettings.Av2X(new svn.ActionEventHandler(this.OnAccountChanged));
			this.Client = null;
			// Stops polling so a timer tick cannot run against a disposed dialog.
			this.StopPollTimer();
			base.Dispose();
		}

		/// <summary>
		/// Safe to call repeatedly: the null check and reset let Dispose, OnPollTimerTick and
		/// ReadSignInResponse all stop the same timer.
		/// </summary>
		private void StopPollTimer()
		{
			if (this.pollTimer == null)
			{
				return;
			}
			this.pollTimer.Dispose();
			this.pollTimer = null;
		}

		/// <summary>
		/// Returning to the window after the browser opened triggers an immediate poll instead of
		/// waiting up to one timer interval; in UnlicensedSignedIn it instead refreshes the licence
		/// and stores the refresh time as UTC ticks.
		/// </summary>
		private void OnWindowActivated(object sender, EventArgs e)
		{
			if (this.waitingForSignIn && !this.pollInProgress)
			{
				this.PollSignInStatus();
			}
			else if (this.IsUnlicensedSignedIn && !this.skipLicenseRefresh)
			{
				dxAu.IxAq.JmCt(true, true);
				DateTime now = DateTime.UtcNow;
				ets.AppSettings.LastLicenseUpdateTime = now.Ticks;
			}
			// Cleared on every activation, so a true value suppresses at most one refresh.
			this.skipLicenseRefresh = false;
		}

		/// <summary>
		/// unlicensed is taken from the mode before UpdateView runs, so licenseChanged marks a move
		/// from an unlicensed mode to a licensed one; UpdateView uses it for the title only once
		/// the mode is LicensedAssigned.
		/// </summary>
		private void OnLicenseChanged(object sender, EventArgs e)
		{
			bool unlicensed = this.IsUnlicensedSignedIn || this.IsUnlicensedSignedOut;
			if (unlicensed && dxAu.IxAq.bmbB())
			{
				this.licenseChanged = true;
			}
			this.UpdateView();
		}

		/// <summary>
		/// Built once, in the constructor. The outer grid's first track is fixed at 256, the same
		/// width OnBannerPaint stretches the banner image to, and the body takes the remaining
		/// proportion.
		/// </summary>
		private void BuildLayout()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(256.0, double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			this.Content = grid;

			this.bannerPanel = new GnV.JnP();
			// The banner is drawn by OnBannerPaint through the graphics object this event
			// supplies; the logo panel below is hooked the same way.
			this.bannerPanel.KeyPress += new EventHandler<rvy.pvb>(this.OnBannerPaint);

			GnV.JnP logo = new GnV.JnP();
			// The logo panel is sized to the light-mode image, and OnLogoPaint draws either
			// variant at its origin.
			logo.MinimumSize = uvO.Hv0.quaratia.Size;
			logo.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 17.0);
			this.logoPanel = logo;
			this.logoPanel.KeyPress += new EventHandler<rvy.pvb>(this.OnLogoPaint);

			V0H.TextLabel title = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			title.Height = 40.0;
			title.Font = norratra.HtN.Current.SvNm();
			title.Margin = new global::Quaratia.RectD(-2.0, 0.0, 0.0, 0.0);
			this.titleLabel = title;

			V0H.TextLabel message = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			message.Margin = new global::Quaratia.RectD(0.0, 1.0, 0.0, 0.0);
			this.messageLabel = message;

			V0H.TextLabel email = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			email.Qs8T(false);
			email.MinimumHeight = 19.0;
			email.VerticalAlignment = AxStringAlignment.Near;
			email.Font = AppRuntime.AppHost.Assets.BvNx().Pm5K();
			this.emailLabel = email;

			// One column and four fit-to-content tracks, filled in AddControls order: logo, title,
			// message, email.
			global::MelsaVan.Models.Grid.GridTrackSizeList header = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			header.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			header.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			header.AddControls(new GnV.JnP[]
			{
				this.logoPanel,
				this.titleLabel,
				this.messageLabel,
				this.emailLabel
			});

			// Tracks for the licence key label, the primary button (fixed 50, matching its
			// MinimumHeight) and the secondary slot (fixed 70); the label's -20 top margin pulls
			// it up toward the header.
			global::MelsaVan.Models.Grid.GridTrackSizeList buttons = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			buttons.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			buttons.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(50.0, double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(70.0, double.MinValue)
			});
			buttons.Margin = new global::Quaratia.RectD(0.0, 70.0, 0.0, 0.0);
			buttons.eshP(0.0);

			Gfl.ffr primaryButton = new Gfl.ffr();
			primaryButton.MinimumWidth = 402.0;
			primaryButton.MinimumHeight = 50.0;
			primaryButton.EsQz(CustomDrawType.WebAccountPrimary);
			// The primary button is stored through BhpS and reached afterwards only through
			// xhpN().
			this.BhpS(primaryButton);
			this.xhpN().osDP(new EventHandler<C20.a2t>(this.xhpF));

			Eff.wfO secondary = new Eff.wfO();
			secondary.EsQz(CustomDrawType.WebAccountSecondary);
			secondary.esGr(false);
			secondary.Margin = new global::Quaratia.RectD(0.0, 20.0, 0.0, 0.0);
			this.secondaryButton = secondary;
			this.secondaryButton.osDP(new EventHandler<C20.a2t>(this.OnSecondaryButtonClicked));

			V0H.TextLabel licenseKey = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			licenseKey.JvrU(ControlSize.Small);
			licenseKey.VerticalAlignment = AxStringAlignment.Far;
			licenseKey.Margin = new global::Quaratia.RectD(0.0, -20.0, 0.0, 5.0);
			licenseKey.Visible = false;
			this.licenseKeyLabel = licenseKey;

			// Because the layout is never rebuilt, this slot is chosen once at construction: in
			// LicensedAssigned it holds an empty panel, and in every other mode the secondary
			// button, whose visibility UpdateView switches later.
			buttons.AddControls(new GnV.JnP[]
			{
				this.licenseKeyLabel,
				this.xhpN(),
				this.IsLicensedAssigned ? new GnV.JnP() : this.secondaryButton
			});

			Eff.wfO options = new Eff.wfO();
			options.Link = true;
			options.Qs8T(true);
			options.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(186688));
			this.optionsLink = options;
			this.optionsLink.osDP(new EventHandler<C20.a2t>(this.OnOptionsClicked));

			// Three columns: links panel on the left, a proportional spacer, and the options link
			// pushed to the right.
			global::MelsaVan.Models.Grid.GridTrackSizeList footer = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			footer.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			footer.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			footer.Margin = new global::Quaratia.RectD(0.0, 24.0, 0.0, 0.0);

			// Created empty; UpdateActions clears it and refills it for the current mode.
			VnM.jni links = new VnM.jni(false, 6.0, true, (IEnumerable<GnV.JnP>)null);
			links.Qs8T(true);
			this.linksPanel = links;
			footer.AddControls(new GnV.JnP[]
			{
				this.linksPanel,
				new GnV.JnP(),
				this.optionsLink
			});

			// Header and footer take their content height, and the button group gets the
			// proportional space between them.
			global::MelsaVan.Models.Grid.GridTrackSizeList body = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			body.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			body.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			body.Margin = new global::Quaratia.RectD(56.0, 26.0, 26.0, 26.0);
			body.AddControls(new GnV.JnP[]
			{
				header,
				buttons,
				footer
			});

			this.Content.AddControls(new GnV.JnP[]
			{
				this.bannerPanel,
				body
			});
		}

		/// <summary>
		/// Thin vertical divider placed between the two links shown in LicensedKey.
		/// </summary>
		private g0M.r0i CreateSeparator()
		{
			return new g0M.r0i(false)
			{
				Width = 3.0,
				Vertical = true,
				Height = 12.0
			};
		}

		/// <summary>
		/// The flag selects only the link text; OnEnterKeyClicked opens the regular key dialog
		/// whichever text is shown.
		/// </summary>
		private Eff.wfO CreateEnterKeyLink(bool alternate = false)
		{
			Eff.wfO wfO = new Eff.wfO(alternate ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186738)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(186700)), ControlSize.Regular, false, true, ControlContext.Panel);
			wfO.Link = true;
			wfO.Qs8T(true);
			wfO.osDP(new EventHandler<C20.a2t>(this.OnEnterKeyClicked));
			return wfO;
		}

		private void OnEnterKeyClicked(object sender, C20.a2t e)
		{
			this.ShowLicenseKeyDialog(false);
		}

		private Eff.wfO CreateManageAccountLink()
		{
			Eff.wfO wfO = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(186762)), ControlSize.Regular, false, true, ControlContext.Panel);
			wfO.Link = true;
			wfO.Qs8T(true);
			wfO.osDP(new EventHandler<C20.a2t>(this.OnManageAccountClicked));
			return wfO;
		}

		private void OnManageAccountClicked(object sender, C20.a2t e)
		{
			// Passes BT1Y to the same host service call that StartBrowserSignIn uses to open its
			// sign-in URL.
			AppRuntime.AppHost.Services.dClV(yV0.hVt.BT1Y);
		}

		private Eff.wfO CreatePortalLink()
		{
			Eff.wfO wfO = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(186794)), ControlSize.Regular, false, true, ControlContext.Panel);
			wfO.Link = true;
			wfO.Qs8T(true);
			wfO.osDP(new EventHandler<C20.a2t>(this.OnPortalClicked));
			return wfO;
		}

		private void OnPortalClicked(object sender, C20.a2t e)
		{
			AppRuntime.AppHost.Services.dClV(yV0.hVt.JT1n);
		}

		private Eff.wfO CreateAlternateKeyLink()
		{
			Eff.wfO wfO = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(105426)), ControlSize.Regular, false, true, ControlContext.Panel);
			wfO.Link = true;
			wfO.Qs8T(true);
			wfO.osDP(new EventHandler<C20.a2t>(this.OnAlternateKeyClicked));
			return wfO;
		}

		private void OnAlternateKeyClicked(object sender, C20.a2t e)
		{
			this.ShowLicenseKeyDialog(true);
		}

		/// <summary>
		/// The applied flags are set only when the dialog returns OK, but the licence refresh and
		/// time stamp run on any result. alternateLicenseApplied changes the title in any mode,
		/// while licenseKeyApplied counts only in LicensedKey.
		/// </summary>
		private void ShowLicenseKeyDialog(bool alternate = false)
		{
			if (new MjD.LicenseKeyDialog(alternate).Khp2() == AxDialogResult.OK)
			{
				if (alternate)
				{
					this.alternateLicenseApplied = true;
				}
				else
				{
					this.licenseKeyApplied = true;
				}
			}
			dxAu.IxAq.JmCt(true, true);
			DateTime now = DateTime.UtcNow;
			ets.AppSettings.LastLicenseUpdateTime = now.Ticks;
		}

		/// <summary>
		/// Like the other link factories, this builds a new control on each call because
		/// UpdateActions discards the previous links on every update.
		/// </summary>
		private Eff.wfO CreateCloseLink()
		{
			Eff.wfO wfO = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(186804)), ControlSize.Regular, false, true, ControlContext.Panel);
			wfO.Link = true;
			wfO.Qs8T(true);
			wfO.osDP(new EventHandler<C20.a2t>(this.OnCloseLinkClicked));
			return wfO;
		}

		private void OnCloseLinkClicked(object sender, C20.a2t e)
		{
			// Set before Accept so rMe0 sees an OK result yet skips the mode's primary action and
			// lets the dialog close.
			this.closedByLink = true;
			this.qhp5().Accept();
		}

		/// <summary>
		/// The host's closing handler (written after build A's twin, AccountPanel.OnDialogClosing).
		/// Closing with the primary button (OK, not the close link) runs the mode's browser or key
		/// action instead and keeps the dialog open: signed out, the browser sign-in (or account
		/// creation in that mode); unlicensed and signed in, the key dialog; with an assigned
		/// licence, the account page. Otherwise the dialog closes, the sign-in request marker is
		/// cleared if a browser sign-in was started, and, as in build A, the program exits when
		/// no usable licence or trial (GmbR) is left.
		/// </summary>
		private void rMe0(object sender, h2J.VariableEventArgs e)
		{
			bool handled = false;
			if (this.qhp5().DialogResult == AxDialogResult.OK && !this.closedByLink)
			{
				// Outside licence mode a signed-in account runs no action here, so OK closes the
				// dialog; OK in LicensedKey also closes, because that mode has no branch.
				if (!this.licenseMode)
				{
					if (!this.account.HvQv())
					{
						this.StartBrowserSignIn(this.createAccountMode);
						handled = true;
					}
				}
				else if (this.IsUnlicensedSignedOut)
				{
					this.StartBrowserSignIn(false);
					handled = true;
				}
				else if (this.IsUnlicensedSignedIn)
				{
					this.ShowLicenseKeyDialog(false);
					handled = true;
				}
				else if (this.IsLicensedAssigned)
				{
					AppRuntime.AppHost.Services.dClV(yV0.hVt.BT1Y);
					handled = true;
				}
			}
			if (handled)
			{
				e.Value = true;
				return;
			}
			// eCQ0 received the prefix and request id in StartBrowserSignIn; the empty string
			// replaces that value.
			if (this.browserOpened && this.Client != null)
			{
				this.Client.eCQ0("");
			}
			if (dxAu.IxAq.GmbR())
			{
				return;
			}
			AppRuntime.AppHost.Services.Exit();
		}

		/// <summary>
		/// Creates and registers a new footer link on every call, and UpdateActions calls it on
		/// each create-mode update, so the footer text has to be set after UpdateActions runs.
		/// </summary>
		private void SetupFooterButtons()
		{
			Eff.wfO wfO = new Eff.wfO();
			wfO.Link = true;
			wfO.Qs8T(true);
			this.khpY(wfO);
			this.phpU().osDP(new EventHandler<C20.a2t>(this.lhpH));
		}

		/// <summary>
		/// In licence mode, except UnlicensedSignedOut, the link opens eT1U. Otherwise a popup is
		/// built on the first click and reused. Its offset aligns the popup's right edge with the
		/// link's and places it 5 above: a link 80 wide and content 250 wide give x = 80 - 250 =
		/// -170.
		/// </summary>
		private void OnOptionsClicked(object sender, C20.a2t e)
		{
			if (this.licenseMode && !this.IsUnlicensedSignedOut)
			{
				AppRuntime.AppHost.Services.dClV(yV0.hVt.eT1U);
				return;
			}
			if (this.optionsPopup == null)
			{
				V0H.TextLabel label = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(186836)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				Eff.wfO button = new Eff.wfO();
				button.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(187042));
				button.osDP(new EventHandler<C20.a2t>(this.OnPopupButtonClicked));
				VnM.jni jni = new VnM.jni(true, 20.0, true, new GnV.JnP[]
				{
					label,
					button
				});
				jni.Margin = new global::Quaratia.RectD(15.0);
				Tto.JnPProvider content = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(global::Quaratia.RectD));
				content.hs7F(BorderStyle.FixedSingle);
				content.VerticalAlignment = LayoutAlignment.Fit;
				content.HorizontalAlignment = LayoutAlignment.Fill;
				content.Size = new global::Quaratia.SizeD(250.0, 0.0);
				content.Content = jni;
				nfA.afH afh = new nfA.afH(true);
				afh.fsxn(content);
				afh.qsxc(this.optionsLink);
				afh.ssxQ(new global::Geometry.Vector2D(this.optionsLink.Width - content.Width, -content.Height - 5.0));
				this.optionsPopup = afh;
			}
			if (this.optionsPopup.Isx0())
			{
				this.Host.vsF2(this.optionsPopup);
			}
		}

		/// <summary>
		/// Set only by OnPopupButtonClicked, just before it cancels the dialog, so it can be read
		/// once the dialog has been cancelled.
		/// </summary>
		public bool mMel()
		{
			return this.signOutRequested;
		}

		private void SetSignOutRequested(bool value)
		{
			this.signOutRequested = value;
		}

		/// <summary>
		/// Outside licence mode the popup button signs out by cancelling the dialog; in licence
		/// mode it hides the popup and goes through the account-change confirmation.
		/// </summary>
		private void OnPopupButtonClicked(object sender, C20.a2t e)
		{
			if (!this.licenseMode)
			{
				this.SetSignOutRequested(true);
				this.qhp5().Cancel();
				return;
			}
			this.optionsPopup.Hide();
			this.ConfirmAccountChange();
		}

		/// <summary>
		/// The licence refresh and its time stamp happen only if the confirmation returns OK; any
		/// other result leaves the licence untouched.
		/// </summary>
		private void ConfirmAccountChange()
		{
			if (HMu.TMq.kMfY(this.account, true, false, false) != AxDialogResult.OK)
			{
				return;
			}
			dxAu.IxAq.JmCt(true, false);
			DateTime now = DateTime.UtcNow;
			ets.AppSettings.LastLicenseUpdateTime = now.Ticks;
		}

		/// <summary>
		/// Outside licence mode the primary button passes createAccountMode to StartBrowserSignIn
		/// and this button passes its negation, so the two buttons always open different ones of
		/// BMcy and QMcT.
		/// </summary>
		private void OnSecondaryButtonClicked(object sender, C20.a2t e)
		{
			if (!this.licenseMode)
			{
				this.StartBrowserSignIn(!this.createAccountMode);
				return;
			}
			if (this.IsLicensedKey)
			{
				// Only after the user answers Yes does it write the setting, refresh the licence
				// and clear the three title flags, so the title falls back to the generic licence
				// text.
				if (!AppRuntime.AppHost.TrueOrOkOnlyMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(187076)), wxDc.FxDB.bJku(187170), AxMessageBoxButtons.YesNo))
				{
					return;
				}
				ets.AppSettings.QvVm(wxDc.FxDB.bJku(105956));
				dxAu.IxAq.JmCt(true, true);
				DateTime now = DateTime.UtcNow;
				ets.AppSettings.LastLicenseUpdateTime = now.Ticks;
				this.alternateLicenseApplied = false;
				this.licenseKeyApplied = false;
				this.accountChanged = false;
				return;
			}
			// Nothing to do here, because UpdateView hides the secondary button in this mode.
			if (this.IsLicensedAssigned)
			{
				return;
			}
			if (this.IsUnlicensedSignedIn)
			{
				AppRuntime.AppHost.Services.dClV(yV0.hVt.BT1Y);
				return;
			}
			if (this.IsUnlicensedSignedOut)
			{
				this.ShowLicenseKeyDialog(false);
			}
		}

		private void OnLogoPaint(object sender, rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();
			ox7b.IImage image;
			if (!norratra.HtN.Current.OvcY())
			{
				image = uvO.Hv0.quaratia;
			}
			else
			{
				image = uvO.Hv0.quaratia_dark_mode;
			}
			graphics.yCxI(image, global::Geometry.Vector2D.Zero);
		}

		/// <summary>
		/// The image is stretched to 256 wide and to the dialog panel's full height (this.Size),
		/// not the banner panel's.
		/// </summary>
		private void OnBannerPaint(object sender, rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();
			ox7b.IImage image;
			if (!this.createAccountMode)
			{
				image = uvO.Hv0.login_left_banner_2x;
			}
			else
			{
				image = uvO.Hv0.create_left_banner_2x;
			}
			global::Quaratia.SizeD size = this.Size;
			graphics.yCxI(image, new gxqi.Qxqy(global::Geometry.Vector2D.Zero, 256.0, size.Height));
		}

		/// <summary>
		/// Runs once: it restores the primary text used in LicensedKey, then stops and releases its
		/// own timer.
		/// </summary>
		private void OnResetTimerTick(object sender, EventArgs e)
		{
			this.xhpN().Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(187262));
			this.resetTimer.Stop();
			this.resetTimer.Dispose();
			this.resetTimer = null;
		}

		/// <summary>
		/// Each attempt gets a new GUID, which goes into the browser URL, the value handed to eCQ0
		/// and the status URL that PollSignInStatus queries, so only this attempt's result is
		/// picked up.
		/// </summary>
		private void StartBrowserSignIn(bool signIn)
		{
			this.PrepareUpdate();
			this.signInRequestId = Guid.NewGuid();
			this.browserOpened = true;
			this.waitingForSignIn = true;
			if (this.Client != null)
			{
				this.Client.eCQ0(wxDc.FxDB.bJku(187298) + this.signInRequestId.ToString());
			}
			// A true argument selects BMcy and false selects QMcT; neither is set in the
			// constructor, so both must be assigned before any browser sign-in starts.
			string url = signIn ? this.BMcy : this.QMcT;
			url = url + wxDc.FxDB.bJku(187316) + this.signInRequestId.ToString();
			AppRuntime.AppHost.Services.dClV(url);
			// Repeating timer with a 10000 interval; OnPollTimerTick polls on each tick and stops
			// it after a fixed count.
			this.pollTimer = AppRuntime.AppHost.TimeoutInvoke(10000.0, true, new EventHandler(this.OnPollTimerTick), wxDc.FxDB.bJku(133186), false);
			this.pollTimer.Start();
		}

		/// <summary>
		/// The count is read before the increment, so on tick 62 num is 61 and the timer stops
		/// after that tick's poll: 62 timer polls in all, besides any triggered by window
		/// activation.
		/// </summary>
		private void OnPollTimerTick(object sender, EventArgs e)
		{
			if (!this.pollInProgress)
			{
				this.PollSignInStatus();
			}
			int num = this.pollCount;
			this.pollCount = num + 1;
			if (num > 60)
			{
				this.StopPollTimer();
			}
		}

		/// <summary>
		/// The using block hands pollInProgress and its setter to Disposables.DisposableAction.Guard, which
		/// OnWindowActivated and OnPollTimerTick rely on to skip a poll while one is still running.
		/// </summary>
		private void PollSignInStatus()
		{
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetPollInProgress), this.pollInProgress))
			{
				// The status URL is built from the account's host and the request id, and
				// ReadSignInResponse handles the reply.
				mw7.WebRequestHelper.Send(string.Format(wxDc.FxDB.bJku(187342), this.account.Host, this.signInRequestId), new Action<HttpWebRequest>(this.ReadSignInResponse), true);
			}
		}

		/// <summary>
		/// Returns quietly on a missing stream, an unparsable or null body, or success = false,
		/// which leaves the timer running so the next tick polls again.
		/// </summary>
		private void ReadSignInResponse(HttpWebRequest request)
		{
			try
			{
				using (WebResponse response = request.GetResponse())
				{
					using (Stream stream = response.GetResponseStream())
					{
						if (stream == null)
						{
							return;
						}
						string json = new StreamReader(stream).ReadToEnd();
						SsoResponse ssoResponse = JsonConvert.DeserializeObject<SsoResponse>(json);
						if (ssoResponse == null || !ssoResponse.success)
						{
							return;
						}
						// The SSO login processing is started on a background task and not
						// awaited, so the account update below does not wait for it.
						Task.Factory.StartNew(() =>
						{
							TtF.CommunityLoginForQuaratia.ProcessSsoLogin(ssoResponse);
						});
						this.StopPollTimer();
						this.account.evKP(ssoResponse.userEmail, global::MelsaVan.Crypto.StringEncryption.Encrypt(wxDc.FxDB.bJku(133312)), ssoResponse.authToken, new Guid?(ssoResponse.userId), new bool?(true), "", null, null);
						// If the account still does not report itself signed in, waitingForSignIn
						// stays true even though the timer has stopped, so only window activation
						// polls again.
						if (!this.account.HvQv())
						{
							return;
						}
						this.waitingForSignIn = false;
						ft5.PingInfo.SendSignInPing(this.reloadAfterSignIn, false);
						dxAu.IxAq.JmCt(true, false);
						DateTime now = DateTime.UtcNow;
						ets.AppSettings.LastLicenseUpdateTime = now.Ticks;
						// Outside licence mode a completed sign-in closes the dialog; in licence
						// mode it stays open and the licence events update the view.
						if (!this.licenseMode)
						{
							this.qhp5().Cancel();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure is logged; only a proxy-authentication failure is rethrown to the
				// caller, and all others are swallowed so polling continues.
				UVR.EV6.RTi4(ex);
				if (mw7.WebRequestHelper.IsProxyAuthenticationRequired(ex))
				{
					throw;
				}
			}
		}

		private void OnShown(object sender, EventArgs e)
		{
			// hasBeenShown is static, so it records a showing across all instances, not just this
			// one.
			if (!dMG.hasBeenShown)
			{
				dMG.hasBeenShown = true;
			}
		}

		/// <summary>
		/// The title chain is checked in priority order, so a later condition counts only if all
		/// earlier ones fail. Example: alternateLicenseApplied in UnlicensedSignedIn gives the
		/// 187554 title before accountChanged or the generic licence title is considered, and
		/// createAccountMode affects the title only outside licence mode.
		/// </summary>
		private void UpdateView()
		{
			this.UpdateMode();
			this.PrepareUpdate();
			this.bannerPanel.Invalidate(false, false);
			this.qhp5().Title = (this.licenseMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(117842)) : (this.createAccountMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186378)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(31248))));

			string title;
			if (this.IsLicensedKey && this.licenseKeyApplied)
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(118356));
			}
			else if (this.alternateLicenseApplied)
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(187554));
			}
			else if (this.IsLicensedAssigned && this.licenseChanged)
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(118356));
			}
			else if (this.accountChanged)
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(187500));
			}
			else if (this.licenseMode)
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(187458));
			}
			else if (this.createAccountMode)
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(186078));
			}
			else if (this.IsSignIn && this.account.HvQv())
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(187422));
			}
			else
			{
				title = hVv.VV2.DT1g(wxDc.FxDB.bJku(186016));
			}
			this.titleLabel.Text = title;

			string message;
			if (this.IsUnlicensedSignedOut)
			{
				message = hVv.VV2.DT1g(wxDc.FxDB.bJku(188568));
			}
			else if (this.IsUnlicensedSignedIn)
			{
				message = hVv.VV2.DT1g(wxDc.FxDB.bJku(188322));
			}
			else if (this.IsLicensedAssigned)
			{
				message = hVv.VV2.DT1g(wxDc.FxDB.bJku(188080));
			}
			else if (this.IsLicensedKey)
			{
				message = hVv.VV2.DT1g(wxDc.FxDB.bJku(187978));
			}
			else if (this.createAccountMode)
			{
				message = hVv.VV2.DT1g(wxDc.FxDB.bJku(187832));
			}
			else if (this.IsSignIn && this.account.HvQv())
			{
				message = hVv.VV2.DT1g(wxDc.FxDB.bJku(187722));
			}
			else
			{
				message = hVv.VV2.DT1g(wxDc.FxDB.bJku(187614));
			}
			this.messageLabel.Text = message;

			this.xhpN().EsQz((this.createAccountMode || this.licenseMode) ? CustomDrawType.WebAccountPrimaryAccent : CustomDrawType.WebAccountPrimaryPlain);

			string primaryText;
			// Texts mirror the actions: 186700 is the primary label in UnlicensedSignedIn and the
			// secondary label in UnlicensedSignedOut, and both buttons then open the key dialog;
			// 188890 likewise marks the buttons that open BT1Y.
			if (this.IsUnlicensedSignedOut)
			{
				primaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(186360));
			}
			else if (this.IsUnlicensedSignedIn)
			{
				primaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(186700));
			}
			else if (this.IsLicensedAssigned)
			{
				primaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(188890));
			}
			else if (this.IsLicensedKey)
			{
				primaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(187262));
			}
			else if (this.createAccountMode)
			{
				primaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(188852));
			}
			else if (this.account.HvQv())
			{
				primaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(188788));
			}
			else
			{
				primaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(186360));
			}
			this.xhpN().Text = primaryText;
			this.xhpN().Cursor = ((this.IsUnlicensedSignedIn || this.IsLicensedKey) ? bxT8.rxTa.Default : bxT8.rxTa.OWCp());

			string secondaryText;
			if (this.IsUnlicensedSignedOut)
			{
				secondaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(186700));
			}
			else if (this.IsUnlicensedSignedIn)
			{
				secondaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(188890));
			}
			else if (this.IsLicensedAssigned)
			{
				secondaryText = hVv.VV2.DT1g("");
			}
			else if (this.IsLicensedKey)
			{
				secondaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(188978));
			}
			else if (this.createAccountMode)
			{
				secondaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(186360));
			}
			else if (!this.account.HvQv())
			{
				secondaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(188852));
			}
			else
			{
				secondaryText = hVv.VV2.DT1g(wxDc.FxDB.bJku(188934));
			}
			this.secondaryButton.Text = secondaryText;
			this.secondaryButton.EsQz((this.createAccountMode || this.licenseMode) ? CustomDrawType.WebAccountSecondaryAccent : CustomDrawType.WebAccountSecondaryPlain);
			// Matches OnSecondaryButtonClicked, which does nothing in LicensedAssigned.
			this.secondaryButton.Visible = !this.IsLicensedAssigned;
			this.secondaryButton.Cursor = ((!this.IsUnlicensedSignedOut && !this.IsLicensedKey) ? bxT8.rxTa.OWCp() : bxT8.rxTa.Default);

			if (this.IsLicensedKey)
			{
				// Shows the pair's First value, a separator, Second passed through
				// StringExtensions.First with 52, and a suffix.
				ValueTypes.ValuePair<string, string> license = dxAu.IxAq.umbK();
				this.licenseKeyLabel.Text = string.Concat(license.First, wxDc.FxDB.bJku(2700), global::MelsaVan.StringExtensions.First(license.Second, 52), wxDc.FxDB.bJku(32214));
				this.licenseKeyLabel.HorizontalAlignment = AxStringAlignment.Near;
				this.licenseKeyLabel.Visible = true;
			}
			else
			{
				this.licenseKeyLabel.Visible = false;
			}

			// The email is shown only in states where the account is signed in; a null email shows
			// as empty.
			if ((this.IsSignIn && this.account.HvQv()) || this.IsUnlicensedSignedIn || this.IsLicensedAssigned)
			{
				this.emailLabel.Text = ((this.account.Email == null) ? "" : this.account.Email);
			}
			else
			{
				this.emailLabel.Text = "";
			}

			// Must run before the footer text below, since in create mode it creates the button
			// that phpU() returns.
			this.UpdateActions();
			if (this.phpU() != null)
			{
				Eff.wfO footerButton = this.phpU();
				string footerText;
				if (!this.createAccountMode)
				{
					footerText = hVv.VV2.DT1g(wxDc.FxDB.bJku(186528));
				}
				else
				{
					footerText = hVv.VV2.DT1g(wxDc.FxDB.bJku(186586));
				}
				footerButton.Text = footerText;
			}
		}

		/// <summary>
		/// The links panel is cleared with ClearControls and refilled for the current mode on every view
		/// update. Links are therefore rebuilt each time rather than reused.
		/// </summary>
		private void UpdateActions()
		{
			// Outside licence mode: the footer link in create mode, the alternate-key link on PC
			// in sign-in mode. In licence mode the links depend on the mode; UnlicensedSignedOut
			// off PC gets none.
			this.linksPanel.ClearControls();
			bool isPc = AppRuntime.AppHost.Options.wCns() == OS.PC;
			if (!this.licenseMode)
			{
				if (this.createAccountMode)
				{
					this.SetupFooterButtons();
					this.linksPanel.AddControl(this.phpU(), true);
				}
				else if (isPc)
				{
					this.linksPanel.AddControl(this.CreateAlternateKeyLink(), true);
				}
				return;
			}
			if (this.IsLicensedKey)
			{
				this.linksPanel.AddControls(new GnV.JnP[]
				{
					this.CreateManageAccountLink(),
					this.CreateSeparator(),
					this.CreateEnterKeyLink(true)
				});
				return;
			}
			if (this.IsLicensedAssigned)
			{
				this.linksPanel.AddControl(this.CreateEnterKeyLink(false), true);
				return;
			}
			if (this.IsUnlicensedSignedIn)
			{
				this.linksPanel.AddControls(new GnV.JnP[]
				{
					this.CreateCloseLink()
				});
				return;
			}
			if (this.IsUnlicensedSignedOut && isPc)
			{
				this.linksPanel.AddControls(new GnV.JnP[]
				{
					this.CreateAlternateKeyLink()
				});
			}
		}

		private void PrepareUpdate()
		{
		}

		/// <summary>
		/// The setter handed to the guard in PollSignInStatus.
		/// </summary>
		private void SetPollInProgress(bool value)
		{
			this.pollInProgress = value;
		}

		private readonly string caption;

		private GnV.JnP bannerPanel;

		private GnV.JnP logoPanel;

		private V0H.TextLabel titleLabel;

		private V0H.TextLabel messageLabel;

		private Eff.wfO secondaryButton;

		private Eff.wfO optionsLink;

		private readonly Hvl.kvr account;

		private bool createAccountMode;

		/// <summary>
		/// Shared by all instances; OnShown sets it and nothing here resets it.
		/// </summary>
		private static bool hasBeenShown;

		private bool reloadAfterSignIn;

		private bool licenseMode;

		private V0H.TextLabel licenseKeyLabel;

		private V0H.TextLabel emailLabel;

		private VnM.jni linksPanel;

		/// <summary>
		/// Cached result of UpdateMode; every Is* property reads it.
		/// </summary>
		private dMG.Mode mode;

		private Ppf.opO client;

		private bool skipLicenseRefresh;

		private bool licenseChanged;

		private bool accountChanged;

		/// <summary>
		/// The applied and changed flags only pick the title text in UpdateView;
		/// OnSecondaryButtonClicked resets three of them in LicensedKey.
		/// </summary>
		private bool licenseKeyApplied;

		private bool alternateLicenseApplied;

		private bool closedByLink;

		private nfA.afH optionsPopup;

		private bool signOutRequested;

		private LO1.jO5 resetTimer;

		private bool browserOpened;

		private bool waitingForSignIn;

		/// <summary>
		/// Counted across ticks; OnPollTimerTick stops the timer once the count passes 60.
		/// </summary>
		private int pollCount;

		private LO1.jO5 pollTimer;

		/// <summary>
		/// Regenerated by each StartBrowserSignIn, so a poll matches only the latest attempt.
		/// </summary>
		private Guid signInRequestId;

		/// <summary>
		/// Kept true by the guard while a poll request runs; OnWindowActivated and OnPollTimerTick
		/// skip polling while it is set.
		/// </summary>
		private bool pollInProgress;

		public string BMcy;

		public string QMcT;

		/// <summary>
		/// CreateAccount and SignIn occur only outside licence mode; the other four occur only in
		/// licence mode.
		/// </summary>
		private enum Mode
		{
			CreateAccount,
			SignIn,
			UnlicensedSignedOut,
			UnlicensedSignedIn,
			LicensedAssigned,
			LicensedKey
		}
	}
}
