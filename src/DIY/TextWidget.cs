/*
 * Wraps a document object that is either a plain-text object or a text rectangle, and exposes its
 * text through one property that works with whichever of the two the widget was built on.
 */
using Quaratia.DocumentModel.Objects;

namespace DIY
{
	public abstract class TextWidget : EgS.ogZ
	{
		public string Text
		{
			get
			{
				PlainTextObject plainText;
				// Tries the plain-text object first and falls back to the text rectangle only when
				// that lookup returns null.
				if (null != (plainText = this.f1D<PlainTextObject>()))
					return plainText.Text;
				return this.f1D<TextRectObject>().Text;
			}
			set
			{
				PlainTextObject plainText;
				if (null != (plainText = this.f1D<PlainTextObject>()))
				{
					plainText.Text = value;
					return;
				}
				this.f1D<TextRectObject>().Text = value;
			}
		}
		internal TextWidget(Quaratia.DocumentModel.Objects.PlainTextObject plainText) : base(plainText)
		{
		}

		internal TextWidget(Quaratia.DocumentModel.Objects.TextRectObject textRect) : base(textRect)
		{
		}
	}
}
