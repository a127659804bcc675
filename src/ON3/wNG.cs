using Quaratia.Platform;

namespace ON3
{
	public partial class wNG : sWC.MWO
	{
		private readonly CNI.PopupPropertyEditor command;

		private readonly bool skipInvoke;

		public CNI.PopupPropertyEditor RUc()
		{
			return command;
		}

		/// <summary>
		/// Build B's twin of C's aHl.GHr: the popup is tied to this button and placed 5 units below
		/// its bottom edge, using the height after the size is applied.
		/// </summary>
		public wNG(BrbP.Jrb4 image, CNI.PopupPropertyEditor command, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Panel, string toolTip = "", bool skipInvoke = false, bool flat = true)
		{
			Lraj.eraw.uYtZJ6();
			GYkA(skipInvoke);
			this.skipInvoke = skipInvoke;
			QYk4(true);
			// Mini size gets a one-unit upward shift.
			MYdF(size != ControlSize.Mini ? new irxv.srxh(0.0, 0.0) : new irxv.srxh(0.0, -1.0));
			fYdw(size);
			vYdR(context);
			Image = image;
			ToolTip = toolTip;
			uYkm(flat);
			this.command = command;
			RUc().cYRs(this);
			RUc().RYRn(new irxv.srxh(0.0, Height + 5.0));
			RUc().eYRJ(false);
		}

		protected override void JFvA(P57.H55 e)
		{
			if (yYLP())
			{
				// With skipInvoke set, a click only releases the command instead of invoking it.
				if (!skipInvoke)
				{
					RUc().qU5(e);
				}
				else
				{
					ReleaseCommand();
				}
			}
			base.JFvA(e);
		}

		private void ReleaseCommand()
		{
			if (RUc().jYlD())
			{
				eYUW(RUc());
			}
		}

		protected override void AFv4(K7T.C7v e)
		{
			// Releasing on this event as well ensures the command is released even without a
			// click.
			ReleaseCommand();
			base.AFv4(e);
		}
	}
}
