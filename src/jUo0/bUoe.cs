/*
 * A single-cell grid that hosts a scroll view whose content is a PUQK text view, with most members
 * forwarding to that view. The richText flag picks between plain Text and a styled
 * AttributedString for reading and writing text, and chooses where Font is stored. Text changes in
 * the view are re-raised through a weak handler list. Caret moves scroll the view to keep the
 * caret visible. Scroll view resizes re-fit the text view inside the scrollbars.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using B12G;
using BMwZ;
using b14t;
using c17M;
using DAAo;
using f1JK;
using iO8F;
using iU02;
using KUQl;
using LMdi;
using pIyO;
using pA5n = global::Geometry.Rect;
using FontServices;
using WUWq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YUp2;

namespace jUo0
{
	public class bUoe : GridDefinition
	{
		private PUQK textView;

		private JUpJ scrollView;

		/// <summary>
		/// Shared style used whenever rich Text is assigned; FontName is read once, during static
		/// initialization.
		/// </summary>
		public static readonly FilledTextStyle TUQU = new FilledTextStyle("Arial", false)
		{
			FontSize = 9.75,
			HorizontalAlignment = AxStringAlignment.Near,
			ListInfo = LAAh.HAAk,
			Capabilities = (Capabilities.FontFamily | Capabilities.Bold | Capabilities.Italic | Capabilities.Underline | Capabilities.FontFill),
			FontName = C123.v128().XUBP()
		};

		private bool richText = true;

		/// <summary>
		/// Subscribers are added through mUQc and removed through RUQV, and each text change in the
		/// view is raised to them.
		/// </summary>
		private readonly SimpleWeakEvent textChangedHandlers = new SimpleWeakEvent();

		public override YOFg cLen()
		{
			return textView.cLen();
		}

		public bUoe()
		{
			bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
			iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			textView = new PUQK();
			textView.UUfT(true);
			textView.iUfY(true);
			textView.VUvY(ControlSize.Regular);
			textView.wUfu(true);
			textView.RUve(true);
			// Starts with an empty attributed string with no style, not TUQU.
			textView.AttributedString = P17A.g17T("", null);
			textView.RUvM(ControlContext.PlainScrollableTextBox);
			scrollView = new JUpJ();
			scrollView.Content = textView;
			vOFS(scrollView, true);
			textView.FUv8(OnTextViewTextChanged);
			textView.JOjU(OnTextViewGotFocus);
			textView.WUnr(ScrollCaretIntoView);
			scrollView.QOHh(OnScrollViewResize);
		}

		private void ScrollCaretIntoView(object sender, EventArgs e)
		{
			pA5n caretBounds = default(pA5n);
			caretBounds = textView.DUv6();
			// The caret top is shifted down 5 first. For example, with ScrollLocation.Y 100,
			// Height 200 and a caret at Y 300 that is 15 high, the bottom becomes 320, which
			// exceeds 300, so the scroll moves to 120.
			caretBounds.Y += 5.0;
			if (caretBounds.Y < scrollView.ScrollLocation.Y)
			{
				scrollView.ScrollLocation = new dAPE(scrollView.ScrollLocation.X, caretBounds.Y);
			}
			else if (caretBounds.Bottom > scrollView.ScrollLocation.Y + scrollView.Height)
			{
				scrollView.ScrollLocation = new dAPE(scrollView.ScrollLocation.X, caretBounds.Bottom - scrollView.Height);
			}
		}

		private void OnTextViewGotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void OnScrollViewResize(object sender, EventArgs e)
		{
			textView.Location = new dAPE(0.0, 1.0);
			// Width and height subtract SUzF's size, and the height gives up a further 15 units.
			textView.Width = scrollView.Width - scrollView.SUzF().Width;
			textView.hUvf(scrollView.Height - scrollView.SUzF().Height - 15.0);
		}

		private void OnTextViewTextChanged(object sender, EventArgs e)
		{
			RaiseTextChanged(e);
		}

		public bool aUol()
		{
			return richText;
		}

		public void dUoa(bool value)
		{
			richText = value;
			// Only turning rich mode off sets the cursor; turning it on again leaves the cursor
			// unchanged.
			if (!value)
			{
				scrollView.Cursor = mMwX.LMwD();
			}
			textView.wUfu(value);
		}

		public override string Text
		{
			get
			{
				if (!richText)
				{
					return textView.Text;
				}
				return textView.AttributedString.Text;
			}
			set
			{
				// Null is stored as an empty string.
				string text = value ?? "";
				if (!richText)
				{
					textView.Text = text;
					return;
				}
				// Rebuilds the attributed string with TUQU, so any earlier formatting is dropped.
				textView.AttributedString = P17A.g17T(text, TUQU);
			}
		}

		public override FontSpec Font
		{
			get
			{
				// In rich mode the font is kept on the base and is not passed to textView.
				if (aUol())
				{
					return base.Font;
				}
				return textView.Font;
			}
			set
			{
				if (aUol())
				{
					base.Font = value;
				}
				else
				{
					textView.Font = value;
				}
			}
		}

		public void mUQc(EventHandler handler)
		{
			textChangedHandlers.Add(handler, true);
		}

		public void RUQV(EventHandler handler)
		{
			textChangedHandlers.Remove(handler);
		}

		private void RaiseTextChanged(EventArgs e)
		{
			textChangedHandlers.Raise(this, e);
		}

		public override bool ReadOnly
		{
			set
			{
				// ReadOnly is inverted before it is passed on; the property has no getter here.
				textView.AUfq(!value);
			}
		}

		public long jUo7()
		{
			return textView.UUvg();
		}

		public long IUoC()
		{
			return textView.dUvc();
		}

		public void Select(int start, int length)
		{
			textView.Select(start, length);
		}

		public void Replace(int start, int length, string text)
		{
			// Selects the range first, then hands text to mUoP, which passes it to the view's
			// PUvy.
			Select(start, length);
			mUoP(text);
		}

		public void sUoK()
		{
		}

		public string vUo6()
		{
			return textView.VUvI();
		}

		public void mUoP(string text)
		{
			textView.PUvy(text);
		}

		public P17A AttributedString
		{
			get
			{
				return textView.AttributedString;
			}
			set
			{
				textView.AttributedString = value;
			}
		}

		public jMdb kUoJ()
		{
			return textView.YUv5();
		}

		public Capabilities Capabilities
		{
			set
			{
				textView.eUfV(value);
			}
		}

		public void rUoz(bool value)
		{
			textView.AUfa(value);
		}

		protected override void GL0S(c14w e)
		{
			if (aUol())
			{
				base.GL0S(e);
				return;
			}
			// Focus moves to textView only in plain mode, and only when YOs7() is false; base.GL0S
			// runs in every case.
			if (textView.YOs7())
			{
				base.GL0S(e);
				return;
			}
			textView.Focus();
			base.GL0S(e);
		}

		public override void OnPaint(i1Ju e)
		{
			base.OnPaint(e);
		}

		public override string nLp5()
		{
			return base.nLp5();
		}

		public override void gLp4(string value)
		{
			// Applied to both the base and the scroll view, whereas DLlo affects only textView.
			base.gLp4(value);
			scrollView.gLp4(value);
		}

		public override string qLW9()
		{
			return textView.qLW9();
		}

		public override void DLlo(string value)
		{
			textView.DLlo(value);
		}

		public bool EUQr()
		{
			return textView.GUvW();
		}

		public void RUQg(bool value)
		{
			textView.NUvX(value);
		}
	}
}
