/*
 * Shows a dialog with a combo box listing the known servers plus, when multiple servers are
 * allowed, a final sign-up entry. Selecting that entry opens another dialog, then either refills
 * the list or restores the last other selection kept in previousIndex. On OK, the user mapped from
 * the selected index must pass yYB and BYHr, or the close is stopped through nq3w(true), with a
 * message when BYHr fails.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;

namespace PPL
{
    public class SPt : mEc.hEL
    {
        private wWE.mWT serverCombo;

        private readonly Aj8.tja accountService;

        private int signUpIndex;

        private int previousIndex;

        private void OnDialogButtonClicked(object sender, f5i.F5X e)
		{
			if (this.D7NI().m7CM() != AxDialogResult.OK)
			{
				return;
			}
			// A user rejected by yYB blocks the close with no message shown.
			if (!Gei.deX.yYB(this.jG11()))
			{
				e.nq3w(true);
				return;
			}
			string text;
			if (this.accountService.BYHr(this.jG11(), out text))
			{
				return;
			}
			// When D2qK or v2qw holds for the returned text, a fixed text replaces it before fq5Z
			// shows it.
			if (hUM.aUs.D2qK(text) || hUM.aUs.v2qw(text))
			{
				text = fraD.xraI.qESJ(161124);
			}
			B7o.O78.fq5Z(text, null);
			e.nq3w(true);
		}

		private void BuildContent(int selectedIndex)
		{
			GridDefinitions.GridDefinition layout = new GridDefinitions.GridDefinition();
			layout.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Star
			});
			layout.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit
			});
			layout.PYL2(new NrVy.prKz(10.0, 0.0, 10.0, 5.0));
			layout.eYjO(5.0);
			eCr.MCy label = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			label.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(161318));
			this.serverCombo = new wWE.mWT();
			this.serverCombo.iY5f(false);
			this.serverCombo.BY5F(ControlSize.RegularTall);
			this.serverCombo.PYy6(0.0);
			this.serverCombo.OYyv(true);
			this.serverCombo.Trimming = AxStringTrimming.EllipsisCharacter;
			// The handler is attached before FillServers, so any selection event raised while
			// filling already reaches OnServerSelectionChanged.
			this.serverCombo.WYJE(new EventHandler<B5z.g5l>(this.OnServerSelectionChanged));
			this.FillServers(selectedIndex);
			layout.LYU6(new Qw3.kwG[]
			{
				label,
				this.serverCombo
			});
			base.Content = layout;
		}

		public Quaratia.User jG11()
		{
			// The combo index maps to a user through dqTy, so list order must match what dqTy
			// expects.
			return n7l.f7j.dqTy(this.serverCombo.sYSN());
		}

		private void FillServers(int selectedIndex = -1)
		{
			List<string> list = new List<string>();
			List<Quaratia.User> list2 = FHt.jHD.c2ed<Quaratia.User>(n7l.f7j.hqZa());
			string value = SPt.FormatServer(n7l.f7j.OqZV());
			list.Add(value);
			if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
			{
				if (list2.Count > 1)
				{
					// Entry 0 comes from OqZV and entries from 1 on come from hqZa, so with 3
					// users the sign-up entry lands at index 3.
					for (int i = 1; i < list2.Count; i++)
					{
						string value2 = SPt.FormatServer(list2[i]);
						list.Add(value2);
					}
				}
				list.Add(fraD.xraI.qESJ(161496));
				this.signUpIndex = list.IndexOf(fraD.xraI.qESJ(161496));
			}
			this.serverCombo.bYyf(list);
			// A negative index picks the default selection from fqZ0.
			this.serverCombo.fYS0((selectedIndex < 0) ? n7l.f7j.fqZ0() : selectedIndex);
		}

		private static string FormatServer(object server)
		{
			if (!((Quaratia.User)server).IsQuaratia())
			{
				return ((Quaratia.User)server).Host + fraD.xraI.qESJ(35694) + ((Quaratia.User)server).Email;
			}
			return fraD.xraI.qESJ(161530) + ((Quaratia.User)server).Email;
		}

		private void OnServerSelectionChanged(object sender, B5z.g5l e)
		{
			// Only non-sign-up selections are remembered, so a cancelled sign-up can restore them.
			if (this.serverCombo.sYSN() != this.signUpIndex)
			{
				this.previousIndex = this.serverCombo.sYSN();
				return;
			}
			this.serverCombo.sYUa();
			if (new Ev1.Gvc().J7Nn() == AxDialogResult.OK)
			{
				this.FillServers(-1);
			}
			else
			{
				this.serverCombo.fYS0(this.previousIndex);
			}
		}
	}
}
