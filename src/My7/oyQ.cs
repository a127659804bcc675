using System;
using Quaratia.DocumentModel.Interaction;

namespace My7
{
	public class oyQ : jGp.oGD<STz.aTm>
	{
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
