/*
 * Builds a toolbar button in one of two variants, chosen by the draw type: a login variant and an
 * account variant. The login variant wraps a fixed-size rounded button whose mouse-down sets the
 * command's Info value to true. The account variant shows an avatar label beside the caption, with
 * a caret painted to their right. A left press on the account variant, at or to the right of the
 * avatar's X, opens an accounts popup in a menu that is static and so shared by every instance.
 */
using Quaratia.Platform;
using hOX;

namespace eKO
{
	public class AccountToolbarButton : NK9.KKR
	{
		private readonly DrkD.irkI command;
		private readonly Quaratia.Platform.WindowlessControls.CustomDrawType drawType;
		private readonly Ywq.Gwu dialog;
		private readonly aKN.HKe accountLabel;
		private static nWe.TWr accountMenu;

		/// <summary>
		/// The login variant shows a single button with the given text that fires the command;
		/// the account variant shows the avatar beside the caption label, with room on the right
		/// for the caret drawn in OnPaint. context and the flag are not used here.
		/// </summary>
		public AccountToolbarButton(string text, DrkD.irkI command, Quaratia.Platform.WindowlessControls.CustomDrawType drawType, ControlContext context, bool flag, aKN.HKe avatar)
			: base(command.Name, command.echU())
		{
			Lraj.eraw.uYtZJ6();
			this.command = command;
			// IsLoginButton reads this field, so it must be set before the branch below.
			this.drawType = drawType;
			if (IsLoginButton)
			{
				sWC.MWO button = new sWC.MWO(text, ControlSize.Regular, false, true, ControlContext.Panel);
				button.bYLx(false);
				button.LYL7(new xrnm.wrnp(138.0, 28.0));
				button.uYkm(true);
				button.vYdR(ControlContext.MainToolbar);
				button.CornerRadius = 4.0;
				button.eYmH(new System.EventHandler<P57.H55>(OnLabelMouseDown));
				this.dialog = button;
				Content = button;
			}
			else
			{
				this.accountLabel = avatar;
				// Reserves the caret's width plus 4 on the right; OnPaint draws the caret 4 past
				// the label's right edge, inside this gap.
				NrVy.prKz margin = new NrVy.prKz(0, 0, t7O.c77.toolbar_account_button_caret.Width + 4, 0);
				uol().PYL2(margin);
				this.accountLabel.PYL2(margin);
				Content = bou(new Qw3.kwG[] { this.accountLabel, uol() });
			}
		}

		private void OnLabelMouseDown(object a, P57.H55 b)
		{
		{
				command.Info.Value = true;
			}
		}
		private bool IsLoginButton
		{
			get
			{
				return drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.Login;
			}
		}
		protected override void JFvA(P57.H55 a)
		{
			if (l50.i5Q.Left(a.hqFc()))
			{
				if (IsLoginButton)
				{
					return;
				}
				irxv.srxh b = a.GqFY();
				if (b.X < accountLabel.X)
				{
					return;
				}
				// The menu is created on the first press. On later presses the code returns early
				// unless jYlD() on the existing menu is true.
				if (accountMenu == null)
				{
					nWe.TWr c = new nWe.TWr(true);
					c.MYlo(true);
					accountMenu = c;
				}
				else if (!accountMenu.jYlD())
				{
					return;
				}
				yQv.AccountsPopup d = new yQv.AccountsPopup(accountMenu);
				accountMenu.LYRm(d);
				// Aligns the popup's right edge with the button's right edge, just below it. For
				// example, a popup 200 wide under a button 150 wide gets x = -50.
				accountMenu.RYRn(new irxv.srxh(-d.Width + Width, Bottom));
				eYUW(accountMenu);
			}
		}
		public override void OnPaint(N7s.v7P a)
		{
			base.OnPaint(a);
			lrbk.FrbA b = a.OqSN();
			if (!IsLoginButton)
			{
				BrbP.Jrb4 c = t7O.c77.toolbar_account_button_caret;
				double d = accountLabel.Right + 4;
				DrxM.prxs e = accountLabel.YYQa();
				// Bottom-aligns the caret with the label's YYQa() rectangle.
				irxv.srxh f = new irxv.srxh(d, e.Bottom - c.Height);
				TOf.XqMF(b, c, new DrxM.prxs(f, c.Size), Quaratia.Platform.ButtonRenderState.Default);
			}
		}
	}

}
