/*
 * Report module whose only member is a read-only text value.
 */
namespace Quaratia.Report
{
	public class TextModule : ReportModule
	{
        readonly string _text;
 
        public string Text { get { return _text; } }
	}
}
