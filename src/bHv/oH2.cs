using System;
using Quaratia.Platform;

namespace bHv
{
	/// <summary>
	/// Combines four toggle buttons into one Position value, one flag group per button.
	/// </summary>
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
		/// Four corner toggles in a 2x2 grid (build A's twin Lf5.dfP): top left, bottom left, top
		/// right and bottom right, each offset units square, so they fill the 26 by 26 control.
		/// The two tooltips are left unset: their hidden string ids are not known in this build.
		/// </summary>
		public oH2(Quaratia.Constants.PName a) : base(a)
		{
			offset = 13d;
			// Starts as All; the corners stay unpressed until a value is applied.
			Value = Position.All;
			kb5(a);
			global::Quaratia.SizeD size = new global::Quaratia.SizeD(26d, 26d);
			MinimumSize = size;
			Size = size;
			esGr(false);
			distributeVerticalRadioButton = CreateCornerButton(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopLeft, 0d, 0d);
			distributeHorizontalRadioButton = CreateCornerButton(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomLeft, 0d, offset);
			moveHorizontalRadioButton = CreateCornerButton(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopRight, offset, 0d);
			moveVerticalRadioButton = CreateCornerButton(Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomRight, offset, offset);
			AddControls(new GnV.JnP[] { distributeVerticalRadioButton, distributeHorizontalRadioButton, moveHorizontalRadioButton, moveVerticalRadioButton });
			pCME(new EventHandler(AbV));
		}

		/// <summary>
		/// A custom-drawn toggle of offset by offset units at (x, y); every corner shares
		/// OnButtonClicked, since the value is always rebuilt from all four.
		/// </summary>
		private Eff.wfO CreateCornerButton(Quaratia.Platform.WindowlessControls.CustomDrawType drawType, double x, double y)
		{
			Eff.wfO button = new Eff.wfO();
			button.VsGD(true);
			button.EsQz(drawType);
			button.esGr(false);
			button.Toggle = true;
			button.Size = new global::Quaratia.SizeD(offset, offset);
			button.Location = new global::Geometry.Vector2D(x, y);
			button.osDP(OnButtonClicked);
			return button;
		}

		private void OnButtonClicked(object sender, C20.a2t e)
		{
			if (TbS)
			{
				return;
			}
			// Any button click resolves an indeterminate value before the change is raised.
			Indeterminate = false;
			hbn.Raise(this, EventArgs.Empty);
		}

		public override void pCMd(dxd7.PropertyValue a)
		{
			// Setting the buttons raises their clicks; TbS makes OnButtonClicked skip them while
			// the value is applied.
			using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), TbS))
			{
				Indeterminate = a.Indeterminate;
				Position position = ((yxda.Cxdq<Position>)(object)a).Value;
				if (distributeVerticalRadioButton != null)
				{
					distributeVerticalRadioButton.KsEv(G2e.a2K.Yva0(position));
					// Tooltip follows the checked state just set, so it offers the opposite
					// action.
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
		/// Reads all four buttons without the null checks used in pCMd, so every button has to
		/// exist when this runs.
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
