using System;

namespace I0a
{
	/// <summary>
	/// Progress bar of the update dialog (Quaratia.Client.AxUpdateDialog): a rounded track with a
	/// bar filled to Value (a fraction, 0.25 fills a quarter) and the percentage written over it;
	/// while Animating, a segment a tenth of the width sweeps the track instead and no text is
	/// drawn (build B: nCx.RangeSlider, made by BER.ServerFetchDialog where AxUpdateDialog makes
	/// this; build A: jUoV.gUoc).
	/// </summary>
	public class x0u : GnV.JnP
	{
		private readonly LO1.jO5 animator;
		private double headPosition;
		private double value;
		private bool animating;

		public x0u()
		{
			// The timer's name is a debug label only; build B's twin passes one, whose build C
			// text is not known, so it is left empty here.
			animator = AppRuntime.AppHost.TimeoutInvoke(10d, true, new EventHandler(OnAnimatorTick), string.Empty, false);
		}

		private void OnAnimatorTick(object sender, EventArgs e)
		{
			// Advances one step per tick and wraps at 100, so the head cycles through 0..99; with
			// a 10 ms interval one full sweep takes about one second.
			headPosition = (headPosition + 1d) % 100d;
			Invalidate(false, false);
		}

		public double Value
		{
			get { return value; }
			set
			{
				this.value = value;
				Invalidate(false, false);
			}
		}

		public bool Animating
		{
			get { return animating; }
			set
			{
				animating = value;
				if (value)
				{
					animator.Start();
				}
				else
				{
					animator.Stop();
				}
			}
		}

		/// <summary>
		/// The timer runs only while the control is visible and animating; showing it again
		/// restarts the sweep only if Animating is still set.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				if (Animating)
				{
					animator.Start();
				}
			}
			else
			{
				animator.Stop();
			}
		}

		public void Stop()
		{
			animator.Stop();
		}

		/// <summary>
		/// The track and bar colours are the theme's slider colours, which build C's theme holds
		/// under their base names (the readable Theme: SliderTrackColor is SoftContrastUiColor,
		/// SliderColor is PrimaryUiAccentColor).
		/// </summary>
		public override void OnPaint(rvy.pvb e)
		{
			Ix7j.jx7C canvas = e.uvkq();
			rxAc.PathData clip = rxAc.PathData.FromRoundedCorners(ClientRectangle, norratra.HtN.Current.FvSG() / 2d, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
			// The rounded clip is set before either fill so the track and progress bar both take
			// the rounded corners.
			canvas.UCx7(clip, Quaratia.Platform.Drawing.CombineMode.Intersect);

			gxqi.Qxqy loadingRect = LoadingRect();
			canvas.tCym(norratra.HtN.avcn().SoftContrastUiColor.Pm7S(), ClientRectangle);
			canvas.tCym(norratra.HtN.avcn().PrimaryUiAccentColor.Pm7S(), loadingRect);

			if (!Animating)
			{
				pxAF.gxAJ font = norratra.HtN.Current.yvN3();
				// Value 0.376 rounds to 38 and shows as "38%".
				string text = string.Format("{0}%", Math.Round(Value * 100d, 0));
				global::Quaratia.SizeD hint = GnV.JnP.AsDf(text, font, 10000d, true);
				double x = (ClientRectangle.Width - hint.Width) / 2d;
				// The extra half unit nudges the label down to centre it vertically.
				global::Geometry.Vector2D location = new global::Geometry.Vector2D(x, (ClientRectangle.Height - hint.Height) / 2d + 0.5);
				gxqi.Qxqy frame = new gxqi.Qxqy(location, hint);

				canvas.fCxL(text, font, norratra.HtN.avcn().PrimaryTextColor.Pm7S(), frame);
			}
		}

		private gxqi.Qxqy LoadingRect()
		{
			if (!Animating)
			{
				// Value is treated as a fraction of the whole, so 0.25 fills a quarter of the
				// width; values outside 0..1 are not clamped here.
				return new gxqi.Qxqy(0d, 0d, Value * ClientRectangle.Width, ClientRectangle.Height);
			}

			// Maps the head to a 0..1 fraction of the bar; the sweep segment is always one tenth
			// of the width, e.g. head 50 on a 200 wide bar starts at x 100 and spans 20.
			double loadingHeadPosition = headPosition / 100d;
			return new gxqi.Qxqy(loadingHeadPosition * ClientRectangle.Right, 0d, ClientRectangle.Width * 0.1, ClientRectangle.Height);
		}

		/// <summary>
		/// Stops the timer and detaches the tick handler before disposing it, so no tick repaints a
		/// disposed control.
		/// </summary>
		public override void Dispose()
		{
			animator.Stop();
			animator.rCGX(new EventHandler(OnAnimatorTick));
			animator.Dispose();
			base.Dispose();
		}
	}
}
