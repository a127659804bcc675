/*
 * Names one filter result, records its producer and consumer primitives, and writes the name as an
 * XML attribute.
 */
using System.Xml.Linq;

namespace FilterResults
{
	public class FilterResult
	{
		internal string Name;

		internal uxa5.gxag Producer;

		internal uxa5.gxag Consumer;

		internal XAttribute ToAttribute(string name)
		{
			return new XAttribute(name, Name);
		}

		public FilterResult()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
