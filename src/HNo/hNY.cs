// Hidden string ids inferred from build A's twin cIjK.mIju (A to C +1084 in this range):
//   68758 <- A 67674 (name/counter separator): same text in the same context, A's
//          HtmlOutputGenerator.PrependText and C's cBB.QBo.PrefixFileName; also 67674/68758 pairs
//          below.
//   72234 <- A 71150 (the reserved page file name): pairs 70090/71174, 70114/71198, 70444/71528
//          (Bq0e.Gq0n / oxZF.MxZJ), 71096/72180 (LinkTargetPanel / oyo.wyY), 71164/72248
//          (FontLibrary / OxLJ.FontManager), 71782/72866, 71892/72976 (Gq0n / MxZJ).
using System;
using System.Collections;
using System.Collections.Generic;

namespace HNo
{
    /// <summary>
    /// Build C's HTML prototype generator (build A's twin is cIjK.mIju, the readable one
    /// Quaratia.HtmlProto.PrototypeGenerator). Only the page file name lookups are here so far:
    /// the generation itself (the instance with its stage events, Generate, and the static jT88
    /// and fT89 that regenerate the resources or one page) is not ported yet.
    /// </summary>
    public partial class hNY
    {
        /// <summary>
        /// The file name of one page. All names are rebuilt from the whole sitemap, because a
        /// page's name depends on the pages visited before it in sitemap order. Returns null when
        /// the page is not in the sitemap.
        /// </summary>
        public static string PTdv(object document, Guid pageId)
        {
            HashSet<string> usedNames = new HashSet<string>();
            Hashtable fileNames = new Hashtable();
            sPO.LPv<string, Guid> lookup = new sPO.LPv<string, Guid>();
            foreach (iFk.TreeMapNode node in ((VJc.ProjectDocument)document).Sitemap.Tree.Children)
            {
                CollectPageNames(document, node, usedNames, fileNames, lookup, false);
            }
            if (fileNames.ContainsKey(pageId))
            {
                return (string)fileNames[pageId];
            }
            return null;
        }

        /// <summary>The page ids by file name, the names lower-cased when lowerCase is set.</summary>
        public static sPO.LPv<string, Guid> CTds(object document, bool lowerCase)
        {
            sPO.LPv<string, Guid> lookup = new sPO.LPv<string, Guid>();
            HashSet<string> usedNames = new HashSet<string>();
            Hashtable fileNames = new Hashtable();
            foreach (iFk.TreeMapNode node in ((VJc.ProjectDocument)document).Sitemap.Tree.Children)
            {
                CollectPageNames(document, node, usedNames, fileNames, lookup, lowerCase);
            }
            return lookup;
        }

        /// <summary>
        /// Walks the sitemap depth-first. The lookup keeps only the first page id for each name,
        /// so a name that collides only after lower-casing maps to the earlier page.
        /// </summary>
        private static void CollectPageNames(object document, iFk.TreeMapNode node, HashSet<string> usedNames, Hashtable fileNames, sPO.LPv<string, Guid> lookup, bool lowerCase)
        {
            Guid pageId = ((VJc.ProjectDocument)document).Sitemap.SCay(node);
            if (((VJc.ProjectDocument)document).Wm04(pageId) != null)
            {
                string name = GetPageFileName(document, pageId, usedNames, fileNames);
                if (lowerCase)
                {
                    name = name.ToLowerInvariant();
                }
                if (!lookup.ContainsKey(name))
                {
                    lookup.Add(name, pageId);
                }
            }
            if (Wgh.zgc.tTqa<iFk.TreeMapNode>(node.Children))
            {
                foreach (iFk.TreeMapNode child in node.Children)
                {
                    CollectPageNames(document, child, usedNames, fileNames, lookup, lowerCase);
                }
            }
        }

        /// <summary>
        /// The file name is made from the first 50 characters of the title. On a clash that ignores
        /// case, or when it equals the reserved name, a counter suffix from 1 to 9999 is tried; if
        /// all are taken, the last candidate is returned even though it is used.
        /// </summary>
        private static string GetUniqueName(HashSet<string> usedNames, object title, Guid pageId)
        {
            string name = global::HtmlExport.HtmlTextFormatter.ToFileName(global::MelsaVan.StringExtensions.First(title, 50));
            if (!usedNames.Contains(name.ToLowerInvariant()) && !name.Equals(wxDc.FxDB.bJku(72234), StringComparison.InvariantCultureIgnoreCase))
            {
                return name;
            }
            string candidate = "";
            for (int i = 1; i < 10000; i++)
            {
                candidate = name + wxDc.FxDB.bJku(68758) + i.ToString();
                if (!usedNames.Contains(candidate.ToLowerInvariant()))
                {
                    return candidate;
                }
            }
            return candidate;
        }

        /// <summary>
        /// Caches the name per page id in fileNames and records it lower-cased in usedNames, so
        /// later pages avoid it. The first page to ask for a name keeps it.
        /// </summary>
        private static string GetPageFileName(object document, Guid pageId, HashSet<string> usedNames, Hashtable fileNames)
        {
            string name = (string)fileNames[pageId];
            if (name == null)
            {
                string title = ((VJc.ProjectDocument)document).Wm04(pageId).rmhH();
                name = GetUniqueName(usedNames, title, pageId);
                usedNames.Add(name.ToLowerInvariant());
                fileNames[pageId] = name;
            }
            return name;
        }
    }
}
