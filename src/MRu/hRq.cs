/*
 * Provides a grid-based button that paints itself through a shared renderer and has a busy
 * operation state. Setting State starts the indicator when entering Operation and stops it when
 * leaving. UCMD input is ignored while in that state, and every state change repaints. EMxa
 * combines the active, focus, hover and capture checks into the render flags passed to the
 * painter.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace MRu
{
	public class hRq: global::MelsaVan.Models.Grid.GridTrackSizeList
	{

		public hRq()
		{
			VxDz.txDm.oWct5B();

			nshJ(new[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			Oshq(new[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });

			var indicator = new ktf.wtO { Radius = 9 };
			_indicator = indicator;

			var indicatorBorder = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default)
			{
				VerticalAlignment = LayoutAlignment.Center,
				HorizontalAlignment = LayoutAlignment.Fit,
				Padding = new (0, 0, 9, 0),
				Content = indicator,
			};

			MinimumWidth = 230;
			MinimumHeight = 28;
			CornerRadius = 2;

			// Content
			AddControls(new GnV.JnP[] { new GnV.JnP(), indicatorBorder });

		}

		private readonly ktf.wtO _indicator;

		private TeamButtonState _state;
		public TeamButtonState State
		{
			get => _state;
			set
			{
				// leaving operation state: stop the indicator
				if (_state == TeamButtonState.Operation && _state != value)
					_indicator.Stop();

				// entering operation state: start the indicator
				if (value == TeamButtonState.Operation && _state != value)
					_indicator.pvYt();

				_state = value;
				Invalidate(false, false);

			}
		}

		public override void OnPaint(rvy.pvb pc)
		{
			norratra.HtN.PvcW(pc.uvkq(), _state, ClientRectangle, Text, EMxa());
			base.OnPaint(pc);
		}

		protected override void UCMD(C20.a2t e)
		{
			// ignored while in operation state
			if (State == TeamButtonState.Operation)
				return;

			base.UCMD(e);
		}

		protected override void mC2Q(EventArgs e)
		{
			base.mC2Q(e);
			Invalidate(false, false);
		}

		protected ButtonRenderState EMxa()
		{
			// Flags accumulate from Normal. For example, an inactive button under the mouse
			// renders as Normal | Disabled | MouseOver.
			ButtonRenderState state = state = ButtonRenderState.Normal;
			if (!IsEffectivelyActive())
				state |= ButtonRenderState.Disabled;

			if (gs8e())
				state |= ButtonRenderState.Focused;

			if (RsoB())
				state |= ButtonRenderState.MouseOver;

			if (csoO())
				state |= ButtonRenderState.Capture;

			return state;
		}
	}
}
