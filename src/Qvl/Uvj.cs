/*
 * Draws a grid header control with a menu button that opens a context menu from nYg5() at the
 * button's location. The constructor creates the button hidden, with an image chosen by the
 * current theme, and picks the image again whenever the theme changes. Painting combines capture,
 * hover and enabled checks into a ControlState and chooses a background color before painting
 * child controls. The cursor switches between tc9m() and Default depending on whether
 * nYg5().YYOY() returns this control, unless the cursor is xYgL.
 */
using System;
using System.Windows.Forms;
using Quaratia.Platform;

namespace Qvl
{
	public class Uvj : iCD.KCI, mwF.lw1
	{
		private sWC.MWO menuButton;

		private NrVy.prKz headerContext;

		private bool isFullHighlighted;

		private sWC.MWO GetMenuButton() => menuButton;

		private void SetMenuButton(sWC.MWO value) => menuButton = value;

		public Uvj()
		{
			Lraj.eraw.uYtZJ6();
			sWC.MWO button = new sWC.MWO(GetMenuImage(), (xrnm.wrnp)new ValueTuple<double, double>(5.0, 5.0));
			button.Visible = false;
			button.jYAI(fraD.xraI.qESJ(116262));
			SetMenuButton(button);
			GetMenuButton().eYmH(OnMenuButtonClick);
			hOX.TOf.Current.WqDA(OnThemeChanged);
			lYUx(GetMenuButton(), true);
		}

		private void OnThemeChanged(object sender, EventArgs e)
		{
			GetMenuButton().Image = GetMenuImage();
		}

		private BrbP.Jrb4 GetMenuImage()
		{
			if (!hOX.TOf.Current.zqaQ())
			{
				return t7O.c77.datagrid_menu_light;
			}
			return t7O.c77.datagrid_menu_dark;
		}

		public NrVy.prKz n7m8() => headerContext;

		public void v7mt(NrVy.prKz value)
		{
			headerContext = value;
		}

		protected override void NFd4(EventArgs e)
		{
			// The button is shown only while both oYg4() and FYQh() hold, and this is checked
			// again on every NFd4 call.
			GetMenuButton().Visible = (oYg4() && FYQh());
			base.NFd4(e);
		}

		private void OnMenuButtonClick(object sender, P57.H55 e)
		{
			nYg5().ShowContextMenu(GetMenuButton().xYLk().GFWh(), this);
		}

		public bool x7Ur() => isFullHighlighted;

		/// <summary>
		/// OnPaint reads this flag to choose the full-highlight background.
		/// </summary>
		public void r7Uj(bool value)
		{
			isFullHighlighted = value;
			WYUT(false, false);
		}

		public override void OnPaint(N7s.v7P e)
		{
			lrbk.FrbA graphics = e.OqSN();
			Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;
			// A cursor equal to xYgL suppresses both the captured and mouse-over states.
			if (CYQZ() && Cursor != iCD.KCI.xYgL)
			{
				controlState |= Quaratia.Platform.ControlState.Captured;
			}
			if (FYQh() && LYki() && Cursor != iCD.KCI.xYgL)
			{
				controlState |= Quaratia.Platform.ControlState.MouseOver;
			}
			if (!yYLP())
			{
				controlState |= Quaratia.Platform.ControlState.Disabled;
			}
			g7i.Q7X paintInfo = new g7i.Q7X();
			paintInfo.Iqsw(CYQ8().Vcjt(0));
			paintInfo.Pqsx(Quaratia.Platform.ControlType.GridHeader);
			paintInfo.Jqsb(false);
			paintInfo.State = controlState;
			paintInfo.Text = Text;
			PrKP.xrK4 parentBackgroundColor;
			// The full-highlight color takes precedence, then the control's own color if it
			// differs from znLg(); otherwise null is passed.
			if (x7Ur())
			{
				parentBackgroundColor = hOX.TOf.Uqam().DataGridFullHighlightColor.mnQn();
			}
			else if (BackgroundColor != XrKJ.WrKo.znLg())
			{
				parentBackgroundColor = NYhj();
			}
			else
			{
				parentBackgroundColor = null;
			}
			paintInfo.hqsH(parentBackgroundColor);
			hOX.TOf.Pqar(graphics, paintInfo, Font, false, false, n7m8());
			NYgW.Raise(this, e);
			Quaratia.Platform.Controls.ControlExtensions.PaintChildren(FYQI(), e.OqSN(), e.SqSC());
		}

		protected override void OnResize(e7a.X7Z e)
		{
			base.OnResize(e);
			// The button is only repositioned while oYg4() holds.
			if (GetMenuButton() == null || !oYg4())
			{
				return;
			}
			// The button sits 5 units left of the point from CYQ8() and is vertically centered on
			// it; a 20×10 button gets offset (-25, -5).
			GetMenuButton().Location = CYQ8().mFWP().ocrV((double)(0 - (GetMenuButton().Width + 5)), (double)(0 - GetMenuButton().Height) / 2.0);
		}

		public override void PFvW(K7T.C7v e)
		{
			base.PFvW(e);
			UpdateCursor();
		}

		public override void bFrM(K7T.C7v e)
		{
			base.bFrM(e);
			UpdateCursor();
		}

		private void UpdateCursor()
		{
			// An xYgL cursor is left unchanged.
			if (Cursor == iCD.KCI.xYgL)
			{
				return;
			}
			if (nYg5().YYOY() == this)
			{
				// The cursor is set and WYUT is called only when the cursor actually differs, so
				// repeated events cause no extra updates.
				if (Cursor != srkn.frkx.tc9m())
				{
					Cursor = srkn.frkx.tc9m();
					WYUT(false, false);
				}
				return;
			}
			if (Cursor != srkn.frkx.Default)
			{
				Cursor = srkn.frkx.Default;
				WYUT(false, false);
			}
		}
	}
}
