/*
 * Button that owns a popup editor. The constructor applies size, context and tooltip, registers
 * itself with the popup and places it below the button. JFvA (while yYLP() holds) and AFv4 both
 * release the popup.
 */
using Quaratia.Platform;

namespace sNf
{
	public class INd : AWp.WWM
	{
		private readonly CNI.PopupPropertyEditor popup;

		public CNI.PopupPropertyEditor GUu()
		{
			return popup;
		}

		public INd(string text, CNI.PopupPropertyEditor popup, ControlSize size = ControlSize.Micro, ControlContext context = ControlContext.Panel, string toolTip = "")
			: base(text)
		{
			Lraj.eraw.uYtZJ6();
			fYdw(size);
			vYdR(context);
			ToolTip = toolTip;
			this.popup = popup;
			GUu().cYRs(this);
			// Height is read after fYdw sets the size, e.g. a height of 20 gives (0, 25).
			GUu().RYRn(new irxv.srxh(0.0, Height + 5.0));
			GUu().eYRJ(false);
		}

		protected override void JFvA(P57.H55 e)
		{
			if (yYLP())
			{
				ReleasePopup();
			}
			base.JFvA(e);
		}

		private void ReleasePopup()
		{
			if (GUu().jYlD())
			{
				eYUW(GUu());
			}
		}

		protected override void AFv4(K7T.C7v e)
		{
			ReleasePopup();
			base.AFv4(e);
		}
	}
}
