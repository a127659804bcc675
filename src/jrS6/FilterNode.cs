/*
 * Named point in a filter graph that records which primitive produces it and which consumes it.
 */
namespace jrS6
{
    using System.Xml.Linq;
    using WrSU;

    public class FilterNode
    {
        internal string Name;
        internal FilterPrimitive Consumer;
        internal FilterPrimitive Producer;

        internal XAttribute ToAttribute(string a)
        {
            return new XAttribute(a, this.Name);
        }
    }
}
