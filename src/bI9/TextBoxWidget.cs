/*
 * Text widget over a text box, handed to the base as a plain-text object, exposing the box's
 * maximum length, masking and read-only flags.
 */
using Quaratia.DocumentModel.Objects;

namespace bI9
{
	public class TextBoxWidget : DIY.TextWidget
	{
		internal TextBoxWidget(Quaratia.DocumentModel.Objects.TextBox textBox) : base((Quaratia.DocumentModel.Objects.PlainTextObject)textBox)
		{
		}

		public int MaxLength => this.f1D<TextBox>().MaxLength;

		public System.Boolean IsMasked()
		{
			return this.f1D<TextBox>().MaskText;
		}

		public System.Boolean IsReadOnly()
		{
			return this.f1D<TextBox>().ReadOnly;
		}
	}
}
