using System;
using System.Collections.Generic;

namespace NtI
{
    /// <summary>
    /// Build B's context of one HTML output run: the names given to pages and adaptive views, the
    /// variant keys every image is written for, and the output states of the current page. Build
    /// A holds the same class as OutputGeneration.HtmlOutputGenerator, build C as cBB.QBo.
    /// </summary>
    public class rt9
    {
        private readonly Dictionary<Guid, string> names = new Dictionary<Guid, string>();

        private readonly KrrO.Orr7 outputStates;

        /// <summary>The variant keys; a static image is written once for each.</summary>
        public readonly HashSet<string> uga1 = new HashSet<string>();

        public rt9(KrrO.Orr7 outputStates)
        {
            this.outputStates = outputStates;
        }

        /// <summary>The generated names of pages and adaptive views, by id.</summary>
        public Dictionary<Guid, string> fgwX() => names;

        public KrrO.Orr7 CgMy() => outputStates;

        /// <summary>
        /// The default view maps to an empty name; any other id to its generated name, or null
        /// when it has none.
        /// </summary>
        public string rgWC(Guid viewId)
        {
            if (viewId == dln.ulx.JYNA)
            {
                return "";
            }

            return names.TryGetValue(viewId, out string name) ? name : null;
        }

        public string TgW8(dln.ulx view) => view == null ? "" : rgWC(view.Id);
    }
}
