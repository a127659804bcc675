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

        public abstract XElement qChn();
    }
}
