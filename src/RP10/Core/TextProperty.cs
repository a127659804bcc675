/*
 * Pairs a text value with the label an editor shows beside it.
 */
using PropertyModel = h49.O4E;

namespace RP10.Core
{
	public class TextProperty : PropertyModel
	{
		private string text;
		private string label;

		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		public string Label
		{
			get
			{
				return this.label;
			}
			set
			{
				this.label = value;
			}
		}

		public TextProperty()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
