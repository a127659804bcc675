/*
 * Text label that upper-cases every string assigned to Text before storing it.
 */
using System;
using System.Windows.Forms;
namespace d0Q {
	public sealed class UpperCaseTextControl : V0H.TextLabel {
		public UpperCaseTextControl(string text) : base(text)
		{
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Conversion follows the current culture; assigning null throws
				// NullReferenceException.
				base.Text = value.ToUpper();
			}
		}
	}
}
