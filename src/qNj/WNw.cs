/*
 * Button tied to a TWr. The constructor registers the button with it and gives it an offset of (0,
 * Height + 5). A click when yYLP() is true, or any AFv4 call, goes through OpenPopup, which calls
 * eYUW only when jYlD() returns true.
 */
using Quaratia.Platform;
using BrbP;
using irxv;
using K7T;
using nWe;
using P57;
using sWC;

namespace qNj
{
	public class WNw : MWO
	{
		private readonly TWr popup;

		[System.Runtime.CompilerServices.SpecialName]
		public TWr HQN()
		{
			return popup;
		}

		public WNw(Jrb4 image, TWr popup, ControlSize controlSize = ControlSize.Regular, ControlContext controlContext = ControlContext.Panel, string toolTip = "", bool isPrePress = false)
		{
			GYkA(isPrePress);
			QYk4(true);
			srxh offset;
			// Mini buttons get a -1 vertical image offset.
			if (controlSize != ControlSize.Mini)
			{
				offset = new srxh(0.0, 0.0);
			}
			else
			{
				offset = new srxh(0.0, -1.0);
			}
			MYdF(offset);
			fYdw(controlSize);
			vYdR(controlContext);
			Image = image;
			ToolTip = toolTip;
			this.popup = popup;
			HQN().cYRs(this);
			HQN().RYRn(new srxh(0.0, Height + 5.0));
		}

		protected override void JFvA(H55 e)
		{
			if (yYLP())
			{
				OpenPopup();
			}
			base.JFvA(e);
		}

		private void OpenPopup()
		{
			if (HQN().jYlD())
			{
				eYUW(HQN());
			}
		}

		protected override void AFv4(C7v e)
		{
			OpenPopup();
			base.AFv4(e);
		}
	}
}
