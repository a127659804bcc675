/*
 * Text widget over a text area, handed to the base as a plain-text object, adding a read-only
 * query.
 */
using Quaratia.DocumentModel.Objects;

namespace OIq
{
	public class TextAreaWidget : DIY.TextWidget
	{
		internal TextAreaWidget(Quaratia.DocumentModel.Objects.TextArea textArea) : base((Quaratia.DocumentModel.Objects.PlainTextObject)textArea)
		{
		}

		public System.Boolean IsReadOnly()
		{
			return this.f1D<TextArea>().ReadOnly;
		}
	}
}
