/*
 * Shows one small-size title label in a stack inside a one-cell grid, with its text taken from a
 * localized resource lookup.
 */
using Quaratia.Platform;
using CNUY;
using iU02;
using lLQ0;

namespace aN0s
{
	public class GroupHeader : CNUY.lNUB
	{
		#region Layout

		private void InitializeLayout()
		{
			this.layoutGrid = new WUWq.GridDefinition();
			this.layoutGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
			this.layoutGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

			hOM0.wOMe headerStack = new hOM0.wOMe(true, 0.0, true, null);

			this.titleLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			this.titleLabel.Text = AIVB.sIVi.UIVh(ELQe.ULf1(173178));
			this.titleLabel.BUmq(Quaratia.Platform.ControlSize.Small);

			headerStack.vOFS(this.titleLabel, true);
			this.layoutGrid.vOFS(headerStack, true);
			Content = this.layoutGrid;
		}

		#endregion

		private WUWq.GridDefinition layoutGrid;
		private nUd5.yUdP titleLabel;

		/// <summary>
		/// Repeats the title label's lookup on each read, so it matches the text the label was
		/// given.
		/// </summary>
		public string Message => AIVB.sIVi.UIVh(ELQe.ULf1(173178));
	}
}
