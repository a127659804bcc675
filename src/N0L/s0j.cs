using System;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;

namespace N0L
{
	/// <summary>
	/// Caption label of the hint tile (zQ6.eQZ): measures its text unwrapped when set, records
	/// whether the text wrapped to the current width is taller than the label (the tile's tooltip
	/// then repeats the caption), and draws the text word-trimmed in its own alignments (build B:
	/// TCh.rCk, made by HVP.qV4 where eQZ makes this; build A: VUQq.xUQM).
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{GetType().Name} - {Text}, {Location}, {Size}")]
	public class s0j : V0H.TextLabel
	{
		private string displayText;
		private UxuM textLayout;
		private bool fullBorder;
		private bool ellipsis;
		private bool pressed;

		public s0j()
			: base("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
		{
			displayText = "";
			SetEllipsis(false);
			pvAe(false);
			Qs8T(false);
			HorizontalAlignment = AxStringAlignment.Center;
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Measured at a width of 10000 so the stored layout is effectively unwrapped.
				UxuM size = GnV.JnP.AsDf(value, Font, 10000d, true);
				textLayout = size.Ceiling();
				UpdateEllipsis();
				UpdateDisplayText();
			}
		}

		/// <summary>
		/// The unwrapped size of the text, rounded up.
		/// </summary>
		public UxuM fvAV()
		{
			return textLayout;
		}

		public void pvAe(bool a)
		{
			fullBorder = a;
		}

		private void UpdateEllipsis()
		{
			// Ellipsis is set when the text, wrapped to the label's current width, would be taller
			// than the label.
			UxuM size = GnV.JnP.AsDf(Text, Font, (int)Width, true);
			SetEllipsis(size.Height > Height);
		}

		/// <summary>
		/// Whether the text, wrapped to the current width, is cut off at the bottom.
		/// </summary>
		public bool PvAN()
		{
			return ellipsis;
		}

		private void SetEllipsis(bool a)
		{
			ellipsis = a;
		}

		public void fvAY(bool a)
		{
			pressed = a;
			Invalidate(false, false);
		}

		private void UpdateDisplayText()
		{
			displayText = Text;
		}

		/// <summary>
		/// Width changes alter wrapping, so ellipsis is recomputed before the base resize runs.
		/// </summary>
		protected override void OnResize(Uvp.DvW e)
		{
			UpdateEllipsis();
			UpdateDisplayText();
			base.OnResize(e);
		}

		public override void OnPaint(rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();

			bxAt.VxAv format = new bxAt.VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
			format.Trimming = AxStringTrimming.Word;
			format.HorizontalAlignment = HorizontalAlignment;
			format.VerticalAlignment = VerticalAlignment;

			nxAg.NxAU color;
			// A disabled label draws in the theme's disabled text color and ignores its own color.
			if (!IsEffectivelyActive())
				color = norratra.HtN.avcn().DisabledTextColor;
			else
				color = GetStyle();

			// Text is trimmed at word boundaries using the control's own horizontal and vertical
			// alignment.
			graphics.fCxL(displayText, Font, color.Pm7S(), ClientRectangle, format);
		}
	}
}
