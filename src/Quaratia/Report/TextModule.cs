/*
 * Text report module that exposes its text read-only.
 */
namespace Quaratia.Report
{
	public class TextModule : TextReportBase
	{
        readonly string _text;
 
        public string Text { get { return _text; } }
	}
}
