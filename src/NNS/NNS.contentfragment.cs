/*
 * A section heading with no indentation and no header-control right margin, plus one static slot,
 * shared by all instances, that HasNoCurrent and GetCurrent read.
 */
namespace NNS
{
	public class ContentFragment : Quaratia.Controls.SectionHeading
	{
		internal static ContentFragment current;

		public ContentFragment(string text, string tag = null, bool visible = true, bool flag = false) : base(text, tag, flag, false, 20d, false)
		{
			Lraj.eraw.uYtZJ6();
			// The visible argument sets only ShowSeparator.
			ShowSeparator = visible;
			Indent = 0d;
			ContentIndent = 0d;
		}

		protected override double HeaderControlRightMargin
		{
			get { return 0d; }
		}

		internal static bool HasNoCurrent()
		{
			return current == null;
		}

		internal static ContentFragment GetCurrent()
		{
			return current;
		}
	}
}
