using System;
using Quaratia.DocumentModel.Interaction;

namespace My7
{
	public class oyQ : jGp.oGD<STz.aTm>
	{
		public oyQ()
		{
			VxDz.txDm.oWct5B();

			// The three options go into one group, so checking one of them unchecks the others.
			// Build A's disable label (ULf1(90590)) is a hidden string whose build C id is not
			// known, so that option is shown without text.
			enableOption = JbL.sbj.FMG1(uvO.Hv0.ix_enabled, hVv.VV2.DT1g(wxDc.FxDB.bJku(31826)));
			disableOption = JbL.sbj.FMG1(uvO.Hv0.ix_disabled, string.Empty);
			toggleOption = JbL.sbj.FMG1(uvO.Hv0.ix_visible_toggle, hVv.VV2.DT1g(wxDc.FxDB.bJku(90314)));
			optionsPanel = JbL.sbj.WMGK(new Eff.wfO[] { enableOption, disableOption, toggleOption });
			optionsPanel.Dsla(new EventHandler(OnOptionChanged));
			Content = optionsPanel;
		}

		/// <summary>
		/// Only the option that matches the current type is checked; an unknown type checks none.
		/// </summary>
		protected override void jC6O()
		{
			if (Itpl() != null)
			{
				EnableActionType actionType = Itpl().EnableAction;
				if (actionType != EnableActionType.Disable)
				{
					if (actionType != EnableActionType.Toggle)
					{
						if (actionType == EnableActionType.Enable)
						{
							enableOption.KsEv(true);
						}
					}
					else
					{
						toggleOption.KsEv(true);
					}
				}
				else
				{
					disableOption.KsEv(true);
				}
			}
		}

		private void OnOptionChanged(object sender, EventArgs e)
		{
			// While btpb is set, option changes write nothing back.
			if (btpb)
			{
				return;
			}
			// Checked in order Enable, Disable, Toggle; the first checked option wins, and none
			// checked leaves the type unchanged.
			using (GtpQ(null))
			{
				if (enableOption.VsE0())
				{
					Itpl().EnableAction = EnableActionType.Enable;
				}
				else if (disableOption.VsE0())
				{
					Itpl().EnableAction = EnableActionType.Disable;
				}
				else if (toggleOption.VsE0())
				{
					Itpl().EnableAction = EnableActionType.Toggle;
				}
			}
		}

		private readonly Sns.mfz optionsPanel;

		private readonly Eff.wfO enableOption;

		private readonly Eff.wfO disableOption;

		private readonly Eff.wfO toggleOption;
	}
}
