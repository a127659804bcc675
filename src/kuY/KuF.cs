using System.Collections.Generic;

namespace kuY
{
    /// <summary>
    /// One category of the widget search (RuB.yuo) with its library entries in the order they were
    /// met: the header rows of the widget list (fQj.rQC) read the category and the entries from it
    /// (readable twin: GrXf's CategoryResult; build B's widget search Nnt.PnD groups the same way).
    /// </summary>
    public class KuF
    {
        private readonly zuJ.Duk category;

        private readonly List<oGq.PG7> entries;

        public KuF(zuJ.Duk category, List<oGq.PG7> entries)
        {
            this.category = category;
            this.entries = entries;
        }

        public zuJ.Duk Ptbq()
        {
            return category;
        }

        public List<oGq.PG7> KtbR()
        {
            return entries;
        }
    }
}
