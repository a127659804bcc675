using System;
using System.Collections.Generic;
using System.Linq;

namespace RuB
{
    /// <summary>
    /// Build C's widget search over the loaded libraries (readable copy: GrXf.WidgetSearch; build A's
    /// library manager holds one as its library group; build B's twin is Nnt.PnD). The library
    /// manager (g7n.P7f) owns one and sets its libraries; the widget list (fQj.rQC) listens for
    /// changes and reads the categories and rows (btb1, Count, EtbQ, ctbG, ttbE, RtbI, ported from
    /// PnD). PnD's text search is left out: no caller in this build searches.
    /// </summary>
    public class yuo
    {
        private readonly global::Events.WeakEvent<EventArgs> changed = new global::Events.WeakEvent<EventArgs>();

        /// <summary>
        /// The libraries to search through.
        /// </summary>
        private List<FGa.TGu> libraries = new List<FGa.TGu>();

        /// <summary>
        /// Every entry of the libraries, library by library; a row index of the widget list is an
        /// index into this list.
        /// </summary>
        private List<oGq.PG7> entries = new List<oGq.PG7>();

        /// <summary>
        /// The entries grouped by category, categories in first-seen order.
        /// </summary>
        private List<kuY.KuF> categories = new List<kuY.KuF>();

        public void gtb8(Hg3.agl<object, EventArgs> value)
        {
            changed.Add(value, true);
        }

        public void Ktbd(Hg3.agl<object, EventArgs> value)
        {
            changed.Remove(value);
        }

        public IEnumerable<FGa.TGu> etbZ()
        {
            return libraries;
        }

        /// <summary>
        /// The sequence is copied to a list, so later changes to the caller's collection don't
        /// change what is searched; listeners are told on every assignment.
        /// </summary>
        public void qtbC(IEnumerable<FGa.TGu> value)
        {
            libraries = value.ToList();
            // The entries and their categories are rebuilt before listeners are told, as build B's
            // twin Nnt.PnD (WjUE) does, so Count and the rows they read match the new libraries.
            RebuildCategories();
            changed.Raise(this, EventArgs.Empty);
        }

        private void RebuildCategories()
        {
            entries = libraries.SelectMany(library => library.Ht6B()).ToList();
            categories = GroupByCategory(entries);
        }

        /// <summary>
        /// A category's group is found by its key; the list keeps the categories in the order
        /// their first entry was met, each holding its entries in input order.
        /// </summary>
        private static List<kuY.KuF> GroupByCategory(IEnumerable<oGq.PG7> items)
        {
            Dictionary<zuJ.Duk, kuY.KuF> groups = new Dictionary<zuJ.Duk, kuY.KuF>();
            List<zuJ.Duk> order = new List<zuJ.Duk>();
            foreach (oGq.PG7 item in items)
            {
                zuJ.Duk category = item.StYn();
                kuY.KuF group;
                if (!groups.TryGetValue(category, out group))
                {
                    group = new kuY.KuF(category, new List<oGq.PG7>());
                    groups[category] = group;
                    order.Add(category);
                }
                group.KtbR().Add(item);
            }
            return order.Select(category => groups[category]).ToList();
        }

        /// <summary>
        /// The categories with their entries, for the header rows of the widget list.
        /// </summary>
        public IEnumerable<kuY.KuF> btb1()
        {
            return categories;
        }

        /// <summary>
        /// The number of rows: every entry of every library.
        /// </summary>
        public int Count
        {
            get { return entries.Count; }
        }

        /// <summary>
        /// A new tile for the index-th entry: its id for the icon, drag data and description, its
        /// display name, its library as page, master and description source, and the hint button
        /// only when the library has a description or a help link for it (build B's Nnt.PnD.PjUg).
        /// </summary>
        public zQ6.eQZ EtbQ(int index)
        {
            oGq.PG7 entry = entries[index];
            FGa.TGu library = entry.HtYY();
            string link = library.gt6y(entry.ttY5());
            string description = hVv.VV2.DT1g(library.ft6M(entry.ttY5()));
            zQ6.eQZ item = new zQ6.eQZ(index);
            item.ImageId = entry.ttY5();
            item.DefaultStyleId = entry.ttY5();
            item.DescriptionId = entry.ttY5();
            item.Text = entry.vtYN();
            item.IsNewButton = description.Trim().Length != 0 || link.Length != 0;
            item.Link = link;
            item.HostPage = library;
            item.HostMaster = library;
            item.LinkValues = library;
            item.Ws7G(true);
            return item;
        }

        /// <summary>
        /// Expands or collapses a category; the first library that takes the change ends the
        /// loop.
        /// </summary>
        public void ctbG(zuJ.Duk category, bool expanded)
        {
            libraries.Any(library => library.rC6G(category, expanded));
        }

        /// <summary>
        /// True when every library holds the category expanded; with no libraries, true.
        /// </summary>
        public bool ttbE(zuJ.Duk category)
        {
            return libraries.All(library => library.qC61(category));
        }

        /// <summary>
        /// True when at least one library answers ct6h for the category; with no libraries, false.
        /// </summary>
        public bool RtbI(zuJ.Duk category)
        {
            return libraries.Any(library => library.ct6h(category));
        }
    }
}
