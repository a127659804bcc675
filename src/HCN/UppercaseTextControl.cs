/*
 * A text control whose setter stores assigned text in upper case, plus a static slot for one
 * shared instance.
 */
using eCr;

namespace HCN
{
	public sealed class UppercaseTextControl : MCy
	{
		internal static UppercaseTextControl Instance;

		public UppercaseTextControl(string text) : base(text)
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
				// ToUpper uses the current culture, and a null value throws before the base setter
				// runs.
				base.Text = value.ToUpper();
			}
		}

		internal static bool IsInstanceMissing()
		{
			return Instance == null;
		}

		internal static UppercaseTextControl GetInstance()
		{
			return Instance;
		}
	}
}
