/*
 * A text label control that caches its measured text size, keeps a flag for whether the text is
 * too tall for its current bounds, and paints a copy of the text with word trimming. Setting Text
 * measures it, stores the rounded-up size, recomputes the overflow flag and refreshes the painted
 * copy. OnResize repeats the overflow and copy steps. OnPaint draws the copy in the control's
 * alignment, using the disabled text color when CO95() returns false.
 */
using System.Diagnostics;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using EAnD;
using f1JK;
using gUig;
using KABK;
using Size2D = global::Geometry.Size2D;
using m12L;
using nUd5;
using oABs;
using xAkU;
using XOFN;

namespace VUQq
{
	[DebuggerDisplay("{GetType().Name} - {Text}, {Location}, {Size}")]
	public class xUQM : yUdP
	{
		private bool selected;

		private string paintedText;

		private Size2D textSize;

		private bool optionEnabled;

		private bool textOverflows;

		private bool highlighted;

		public xUQM()
			: base("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
		{
			// Starts non-null so OnPaint has a string to draw before Text is ever assigned.
			paintedText = "";
			IUQ3(false);
			aUQi(false);
			UO9S(false);
			HorizontalAlignment = AxStringAlignment.Center;
		}

		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				// Assigning the current value returns early and skips the COF6 call.
				if (selected != value)
				{
					selected = value;
					COF6(false, false);
				}
			}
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
				// Measured with a fixed 10000.0 limit rather than the current Width, so cUQH does
				// not change on resize; Ceiling rounds each dimension up.
				Size2D size = YOFg.bOFb(value, Font, 10000.0, true);
				SetTextSize(size.Ceiling());
				UpdateTextOverflow();
				UpdatePaintedText();
			}
		}

		public Size2D cUQH()
		{
			return textSize;
		}

		private void SetTextSize(Size2D value)
		{
			textSize = value;
		}

		public bool JUQb()
		{
			return optionEnabled;
		}

		public void aUQi(bool value)
		{
			optionEnabled = value;
		}

		private void UpdateTextOverflow()
		{
			// Re-measures at the current Width truncated to int; for example, a measured height of
			// 34 against a Height of 20 sets the flag to true.
			Size2D size = YOFg.bOFb(Text, Font, (int)Width, true);
			IUQ3(size.Height > Height);
		}

		public bool PUQY()
		{
			return textOverflows;
		}

		public void IUQ3(bool value)
		{
			textOverflows = value;
		}

		public bool rUQE()
		{
			return highlighted;
		}

		public void FUQw(bool value)
		{
			highlighted = value;
			// Unlike Selected, this calls COF6 even when the value is unchanged.
			COF6(false, false);
		}

		private void UpdatePaintedText()
		{
			paintedText = Text;
		}

		protected override void OnResize(X12q e)
		{
			// Refreshed before base.OnResize runs, so anything the base triggers sees state that
			// matches the new size.
			UpdateTextOverflow();
			UpdatePaintedText();
			base.OnResize(e);
		}

		public override void OnPaint(i1Ju e)
		{
			PAk1 graphics = e.a1Jl();
			// Near/Near passed to the constructor are overridden by the initializer with this
			// control's own alignment and word trimming.
			cAn7 format = new cAn7(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None)
			{
				Trimming = AxStringTrimming.Word,
				HorizontalAlignment = HorizontalAlignment,
				VerticalAlignment = VerticalAlignment
			};
			fABu textColor = (!CO95()) ? yUir.zUBD().DisabledTextColor : pOHI();
			graphics.PFgp(paintedText, Font, new ColorBrush(textColor), wO9U(), format);
		}
	}
}
