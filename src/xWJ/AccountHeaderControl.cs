/*
 * Shows an account header as either a fixed-size login button or a panel holding a label, and
 * Setup's CustomDrawType decides which one. Setup stores the command and draw type, then
 * UpdateContent builds that content on the first call and refreshes it on later calls. In login
 * style, a button click sets the command's Info.Value to true. Otherwise a qualifying click opens
 * a static popup menu under the control, and OnPaint draws a caret beside the label.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using b14t;
using BAW8;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using EAkj;
using f1JK;
using gUig;
using hOM0;
using JU8a;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using M08;
using Nnj;
using oOIL;
using pU1q;
using pA5n = global::Geometry.Rect;
using Xc1g;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YOL6;

namespace xWJ
{
	public class AccountHeaderControl : w04
	{
		private HMfC.RMfD accountCommand;

		private CustomDrawType customDrawType;

		private TOLR loginButton;

		private dnT accountLabel;

		private wOMe accountPanel;

		private static Popup accountMenu;

		public override string DisplayName => base.DisplayName;

		public override string VLW3
		{
			set
			{
				// The setter does nothing when the value equals the current DisplayName, so
				// W0p().Text is rewritten only on a real change.
				if (base.DisplayName != value)
				{
					base.VLW3 = value;
					if (W0p() != null)
					{
						W0p().Text = DisplayName;
					}
				}
			}
		}

		private bool IsLoginStyle => customDrawType == CustomDrawType.Login;

		public void Setup(string text, HMfC.RMfD command, CustomDrawType drawType, ControlContext context, bool flag, yUET.bUEH style = null)
		{
			accountCommand = command;
			// This must be set before UpdateContent runs, because IsLoginStyle reads it to choose
			// the branch.
			customDrawType = drawType;
			VLW3 = command.dMvc();
			UpdateContent(text, style);
		}

		private void UpdateContent(string text, yUET.bUEH style)
		{
			if (IsLoginStyle)
			{
				if (loginButton == null)
				{
					zOIq button = new zOIq(text, ControlSize.Regular, false, true, ControlContext.Panel);
					button.UO9S(false);
					button.BO9L(new Size2D(138.0, 28.0));
					button.JOyk(true);
					button.TOIt(ControlContext.MainToolbar);
					button.CornerRadius = 4.0;
					button.JO1E(ELQe.ULf1(31206));
					loginButton = button;
					loginButton.GOLJ(new EventHandler<c14w>(OnLoginButtonClick));
				}
				else
				{
					loginButton.Text = text;
				}
				Content = loginButton;
			}
			else
			{
				if (accountPanel == null)
				{
					accountLabel = new dnT(style, null, yUir.WUEA);
					// The right margin is the caret width plus 4, which leaves room for the caret
					// that OnPaint draws at label.Right + 4; for example, a caret 8 wide gives a
					// margin of 12.
					BoundingBox margin = new BoundingBox(0.0, 0.0, HU1M.toolbar_account_button_caret.Width + 4.0, 0.0);
					W0p().KO99(margin);
					accountLabel.KO99(margin);
					accountPanel = Y02(new YOFg[] { accountLabel, W0p() });
				}
				else
				{
					// Later calls replace the label with a new one built from the new style and
					// dispose the old one, so the margin has to be applied again.
					dnT newLabel = new dnT(style, null, yUir.WUEA);
					accountPanel.nOF7(accountLabel, newLabel);
					accountLabel.Dispose();
					accountLabel = newLabel;
					BoundingBox margin = new BoundingBox(0.0, 0.0, HU1M.toolbar_account_button_caret.Width + 4.0, 0.0);
					W0p().KO99(margin);
					accountLabel.KO99(margin);
				}
				Content = accountPanel;
			}
		}

		private void OnLoginButtonClick(object sender, c14w args)
		{
			accountCommand.Info.Value = true;
		}

		protected override void GL0S(c14w args)
		{
			if (!l1RN.Left(args.r14Q()) || IsLoginStyle)
			{
				return;
			}
			dAPE location = args.g14h();
			// Clicks left of the label's X are ignored.
			if (location.X < accountLabel.X)
			{
				return;
			}
			// One menu instance is shared by every AccountHeaderControl. Once it exists, a click
			// goes on only when IsSettled returns true.
			if (accountMenu == null)
			{
				Popup menu = new Popup(true);
				menu.IsDetached = true;
				accountMenu = menu;
			}
			else if (!accountMenu.IsSettled)
			{
				return;
			}
			ec1r menuContent = new ec1r(accountMenu);
			accountMenu.Content = menuContent;
			// An X of Width minus the menu width lines up the menu's right edge with the control's
			// right edge; for example, Width 200 and menu width 300 give X = -100.
			accountMenu.Position = new dAPE(-menuContent.Width + Width, Bottom);
			XOF4(accountMenu);
		}

		public override void OnPaint(i1Ju a)
		{
			base.OnPaint(a);
			PAk1 painter = a.a1Jl();
			if (IsLoginStyle)
			{
				return;
			}
			xAkT caret = HU1M.toolbar_account_button_caret;
			double x = accountLabel.Right + 4.0;
			pA5n labelBounds = accountLabel.rOs2();
			// The caret starts 4 units right of the label, and its bottom lines up with the
			// label's bottom.
			dAPE position = new dAPE(x, labelBounds.Bottom - caret.Height);
			yUir.MUiv(painter, caret, new pA5n(position, caret.Size), ButtonRenderState.Default);
		}
	}
}
