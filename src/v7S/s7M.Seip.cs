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
			/// One row: the command's button at the left, the content centred and stretched beside it.
			/// </summary>
			public seI(JnP content, jxTc.fxTB command)
			{
				VxDz.txDm.oWct5B();
				nshJ(new GridTrackSize[] { GridTrackSize.OneProportion });
				Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion });
				cshi(2d);
				Lyou = new Uuh.eua(command);
				Lyou.Image = command.zWd3();
				Lyou.MouseDown += OnActivated;
				kyoq = content;
				Tto.JnPProvider layout = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
				layout.Content = kyoq;
				AddControls(new JnP[] { Lyou, layout });
			}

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
