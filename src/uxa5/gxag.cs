using System.Xml.Linq;
using FilterResults;

namespace uxa5
{
    /// <summary>
    /// A step of an SVG filter (build B: WrSU.FilterPrimitive). FWid and mWi9 name the results the
    /// step reads from and writes to; setting one marks this step as that result's consumer or
    /// producer, which SvgFilter.GetResult reads to tell whether the result is free.
    /// </summary>
    public abstract class gxag
    {
        private FilterResult input;

        private FilterResult result;

        internal FilterResult FWid
        {
            get { return input; }
            set
            {
                input = value;
                value.Consumer = this;
            }
        }

        internal FilterResult mWi9
        {
            get { return result; }
            set
            {
                result = value;
                value.Producer = this;
            }
        }

        /// <summary>
        /// Writes the names of the results this step reads and writes (build B's
        /// FilterPrimitive.WriteReferences); a missing one is left out rather than written empty.
        /// B's input attribute 158568 sits at 158918 in this build's unit lists (y6P.P6l, C6r.y6I,
        /// against B's twins). B's result attribute (533610) is a hidden string whose build C id is
        /// not known, so the result is not written.
        /// </summary>
        protected void AWi8(XElement a)
        {
            if (input != null)
            {
                a.Add(input.ToAttribute(wxDc.FxDB.bJku(158918)));
            }
        }

        public abstract XElement qChn();
    }
}
