/*
 * Button tied to a popup property editor. On JFvA while yYLP() holds, it calls qU5 unless
 * skipInvoke is set, in which case it only releases.
 */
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

		protected override void JFvA(P57.H55 e)
		{
			if (yYLP())
			{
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
			// eYUW runs only when the editor's jYlD check passes.
			if (RUc().jYlD())
			{
				eYUW(RUc());
			}
		}

		protected override void AFv4(K7T.C7v e)
		{
			ReleaseCommand();
			base.AFv4(e);
		}
	}
}
