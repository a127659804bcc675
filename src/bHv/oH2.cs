/*
 * Implements an editor whose value is a Position built from four radio buttons: two distribute
 * options and two move options. pCMd sets each button's checked state and tooltip from the
 * incoming value, a button click raises hbn, and nCMH ORs in one bit for each checked button.
 */
using System;
using Quaratia.Platform;

namespace bHv
{
	public class oH2 : EHB.MHo
	{
		private readonly Eff.wfO distributeVerticalRadioButton;
		private readonly Eff.wfO distributeHorizontalRadioButton;

		private readonly Eff.wfO moveHorizontalRadioButton;

		private readonly Eff.wfO moveVerticalRadioButton;
		private double offset;
		private readonly string uncheckedTooltip;

		private readonly string checkedTooltip;

		/// <summary>
		/// Clicks that arrive while TbS is set by the pCMd scope are ignored, so loading a value
		/// does not count as a user edit.
		/// </summary>
		private void OnButtonClicked(object sender, C20.a2t e)
		{
			if (TbS)
			{
				return;
			}
			Indeterminate = false;
			hbn.Raise(this, EventArgs.Empty);
		}

		public override void pCMd(dxd7.PropertyValue a)
		{
			using (RUk.lUN scope = RUk.lUN.kTWc(new ugr.Callback<bool>(SetUpdating), TbS))
			{
				Indeterminate = a.Indeterminate;
				Position position = ((yxda.Cxdq<Position>)(object)a).Value;
				// A button that is null is skipped. Each other button's checked state comes from
				// its G2e test on the position, and its tooltip then switches between the checked
				// and unchecked text.
				if (distributeVerticalRadioButton != null)
				{
					distributeVerticalRadioButton.KsEv(G2e.a2K.Yva0(position));
					distributeVerticalRadioButton.ToolTip = (distributeVerticalRadioButton.VsE0() ? checkedTooltip : uncheckedTooltip);
				}
				if (distributeHorizontalRadioButton != null)
				{
					distributeHorizontalRadioButton.KsEv(G2e.a2K.nvam(position));
					distributeHorizontalRadioButton.ToolTip = (distributeHorizontalRadioButton.VsE0() ? checkedTooltip : uncheckedTooltip);
				}
				if (moveHorizontalRadioButton != null)
				{
					moveHorizontalRadioButton.KsEv(G2e.a2K.avav(position));
					moveHorizontalRadioButton.ToolTip = (moveHorizontalRadioButton.VsE0() ? checkedTooltip : uncheckedTooltip);
				}
				if (moveVerticalRadioButton != null)
				{
					moveVerticalRadioButton.KsEv(G2e.a2K.Wvas(position));
					moveVerticalRadioButton.ToolTip = (moveVerticalRadioButton.VsE0() ? checkedTooltip : uncheckedTooltip);
				}
				hbn.Raise(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Each checked button contributes one G2e flag, and with no button checked the result is
		/// Position.None.
		/// </summary>
		public override object nCMH()
		{
			Position position = Position.None;
			if (distributeVerticalRadioButton.VsE0())
			{
				position |= G2e.a2K.Yvid();
			}
			if (distributeHorizontalRadioButton.VsE0())
			{
				position |= G2e.a2K.VviV();
			}
			if (moveHorizontalRadioButton.VsE0())
			{
				position |= G2e.a2K.GviH();
			}
			if (moveVerticalRadioButton.VsE0())
			{
				position |= G2e.a2K.xvif();
			}
			return position;
		}

		private void SetUpdating(bool updating)
		{
			TbS = updating;
		}
	}
}
