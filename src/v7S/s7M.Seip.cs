using C20;
using global::MelsaVan.Models.Grid;
using Eff;
using GnV;
using QvZ;

namespace v7S
{
	public abstract partial class s7M
	{
		public class seI : GridTrackSizeList
		{
			public readonly wfO Lyou;

			public readonly JnP kyoq;

			/// <summary>
			/// Focus only goes to a shown control, since a hidden one cannot take it.
			/// </summary>
			private void OnActivated(object sender, Sv4 e)
			{
				if (kyoq.Visible)
				{
					kyoq.Focus();
				}
			}

			protected override void UCMD(a2t args)
			{
				base.UCMD(args);
				// If the inner control is hidden after processing, the click passes on to Lyou
				// instead.
				if (!kyoq.Visible)
				{
					Lyou.PerformClick();
				}
			}
		}
	}
}
