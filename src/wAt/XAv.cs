using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace wAt
{
	/// <summary>
	/// Account button of the main toolbar (MHD.NHe): the sign-in variant shows one button with the
	/// given text that fires the command; the account variant shows the user's badge beside the
	/// caption label, with room on the right for the caret drawn in OnPaint, and opens the shared
	/// accounts menu. hdB updates it in place, so the toolbar keeps the same instance (build A:
	/// xWJ.AccountHeaderControl.Setup; build B: eKO.AccountToolbarButton, which is made anew
	/// instead). context and flag are not used here.
	/// </summary>
	public class XAv : eAF.LabeledToolbarItem
	{
		private jxTc.fxTB command;

		private CustomDrawType drawType;

		private Eff.wfO loginButton;

		private JAH.XAd accountLabel;

		private VnM.jni accountPanel;

		/// <summary>
		/// Static, so one menu is shared by every account button and built on first use.
		/// </summary>
		private static nfA.afH accountMenu;

		public XAv(string text, jxTc.fxTB command, CustomDrawType drawType, ControlContext context, bool flag, TtF.CommunityLoginForQuaratia userInfo)
			: base(command.Name, command.qWdg())
		{
			VxDz.txDm.oWct5B();
			hdB(text, command, drawType, context, flag, userInfo);
		}

		private bool IsLoginButton
		{
			get
			{
				return drawType == CustomDrawType.Login;
			}
		}

		/// <summary>
		/// The caption label follows the display name.
		/// </summary>
		public override void SetDisplayName(string value)
		{
			if (DisplayName != value)
			{
				base.SetDisplayName(value);
				if (GetLabel() != null)
				{
					GetLabel().Text = DisplayName;
				}
			}
		}

		public void hdB(string text, jxTc.fxTB command, CustomDrawType drawType, ControlContext context, bool flag, TtF.CommunityLoginForQuaratia userInfo)
		{
			this.command = command;
			this.drawType = drawType;
			SetDisplayName(command.qWdg());
			UpdateContent(text, userInfo);
		}

		private void UpdateContent(string text, TtF.CommunityLoginForQuaratia userInfo)
		{
			if (IsLoginButton)
			{
				if (loginButton == null)
				{
					Eff.wfO button = new Eff.wfO(text, ControlSize.Regular, false, true, ControlContext.Panel);
					button.Qs8T(false);
					button.MinimumSize = new global::Quaratia.SizeD(138.0, 28.0);
					button.esGr(true);
					button.msQ7(ControlContext.MainToolbar);
					button.CornerRadius = 4.0;
					button.osDP(new EventHandler<C20.a2t>(OnLoginButtonClick));
					loginButton = button;
				}
				else
				{
					loginButton.Text = text;
				}
				Content = loginButton;
				return;
			}
			JAH.XAd newLabel = new JAH.XAd(userInfo, null, norratra.HtN.PvUJ);
			if (accountPanel == null)
			{
				accountLabel = newLabel;
				accountPanel = CreateGroup(accountLabel, GetLabel());
			}
			else
			{
				// The new badge takes the old one's place in the panel before the old one is
				// disposed, so the panel never holds a disposed child.
				accountPanel.ReplaceControl(accountLabel, newLabel);
				accountLabel.Dispose();
				accountLabel = newLabel;
			}
			// The right margin keeps room for the caret and a 4-unit gap; a new badge starts
			// without one, so it is set on every update.
			global::Quaratia.RectD margin = new global::Quaratia.RectD(0.0, 0.0, uvO.Hv0.toolbar_account_button_caret.Width + 4.0, 0.0);
			GetLabel().Margin = margin;
			accountLabel.Margin = margin;
			Content = accountPanel;
		}

		private void OnLoginButtonClick(object a, C20.a2t b)
		{
			command.Info.Value = true;
		}

		protected override void UCMD(C20.a2t e)
		{
			if (!G2e.a2K.Left(e.lvgI()) || IsLoginButton)
			{
				return;
			}
			// Presses to the left of the badge are ignored.
			if (e.yvgG().X < accountLabel.X)
			{
				return;
			}
			if (accountMenu == null)
			{
				nfA.afH menu = new nfA.afH(true);
				menu.dsRp(true);
				accountMenu = menu;
			}
			else if (!accountMenu.Isx0())
			{
				// An existing menu opens again only when its check passes.
				return;
			}
			EMj.LMC content = new EMj.LMC(accountMenu);
			accountMenu.fsxn(content);
			// Places the menu's right edge at the button's right edge, just below the button.
			accountMenu.ssxQ(new global::Geometry.Vector2D(-content.Width + Width, Bottom));
			Register(accountMenu);
		}

		public override void OnPaint(rvy.pvb e)
		{
			base.OnPaint(e);
			if (IsLoginButton)
			{
				return;
			}
			Ix7j.jx7C graphics = e.uvkq();
			ox7b.IImage caret = uvO.Hv0.toolbar_account_button_caret;
			// The caret sits 4 units right of the badge, its bottom level with the badge's bottom.
			double x = accountLabel.Right + 4.0;
			gxqi.Qxqy labelBounds = accountLabel.Bounds;
			global::Geometry.Vector2D position = new global::Geometry.Vector2D(x, labelBounds.Bottom - caret.Height);
			norratra.HtN.Cveo(graphics, caret, new gxqi.Qxqy(position, caret.Size), ButtonRenderState.Default);
		}
	}
}
