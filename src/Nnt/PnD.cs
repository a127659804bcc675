using AnR;
using EventHelpers;
using GAS;
using GAx;
using HVP;
using YnI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nnt
{
    public class PnD
    {
        private readonly WeakEvent _changedHandlers = new();

        private List<FAn> _libraries = new();
        private List<mn9> _categories = new();
        public List<QAb> sjUy = new();

        private string? _searchQuery;
        private List<mn9>? _filteredCategories;
        private List<QAb>? _filteredEntries;

        public void EjUR(EventHandler h)
        {
            _changedHandlers.Add(h, true);
        }

        public void LjUi(EventHandler h)
        {
            _changedHandlers.Remove(h);
        }

        public IEnumerable<FAn> KjUI() => _libraries;

        public void WjUE(IEnumerable<FAn> value)
        {
            // Categories are rebuilt before the search is reapplied, because ApplySearch filters
            // the freshly built entry list.
            _libraries = value.ToList();
            RebuildCategories();
            ApplySearch();
            _changedHandlers.Raise(this, EventArgs.Empty);
        }

        public void djUj()
        {
        }

        private bool IsSearchActive() => hUM.aUs.o2qP(_searchQuery);

        private void RebuildCategories()
        {
            sjUy = FHt.jHD.D2EN<FAn, QAb>(_libraries, library => library.gjXv(), false).ToList();
            _categories = GroupByCategory(sjUy);
        }

        private static List<mn9> GroupByCategory(IEnumerable<QAb> es)
        {
            // The dictionary finds a category's group by key, and the list keeps categories in
            // first-seen order, since dictionary enumeration order is not relied on.
            var categoryDict = new Dictionary<MnY, mn9>();
            var CategoryInfoList = new List<MnY>();
            foreach (var e in es)
            {
                var ei = e.cjXs();
                var categoryVw = FHt.jHD.G21f<MnY, mn9>(categoryDict, e.cjXs(), null);
                if (categoryVw is null)
                {
                    categoryVw = new mn9();
                    categoryVw.djmN(e.cjXs());
                    categoryVw.Fjm8(new List<QAb>());
                    categoryDict[ei] = categoryVw;
                    CategoryInfoList.Add(e.cjXs());
                }
                categoryVw.pjmC().Add(e);
            }
            // Each category appears once, in the order its first entry was met, holding its
            // entries in input order.
            return CategoryInfoList.Select(info => categoryDict[info]).ToList();
        }

        public IEnumerable<mn9> ujUO() => IsSearchActive() ? _filteredCategories : _categories;

        public void Search(string? query)
        {
            // Empty and null both clear the search; other text is lowercased once here so
            // MatchesSearch only lowercases the entry side.
            var q = string.IsNullOrEmpty(query) ? null! : query.ToLowerInvariant();
            // Listeners are notified only when the normalized query actually changes.
            if (_searchQuery != q)
            {
                _searchQuery = q;
                ApplySearch();
                _changedHandlers.Raise(this, EventArgs.Empty);
            }
        }

        private void ApplySearch()
        {
            // With no query the filtered lists are dropped, and callers read the unfiltered lists
            // instead.
            if (_searchQuery is null)
            {
                _filteredEntries = null;
                _filteredCategories = null;
                return;
            }
            _filteredEntries = sjUy.Where(MatchesSearch).ToList();
            _filteredCategories = GroupByCategory(_filteredEntries);
        }

        private bool MatchesSearch(QAb entry) => entry.MjXA().ToLowerInvariant().Contains(_searchQuery);

        public int Count => (IsSearchActive() ? _filteredEntries! : sjUy).Count;

        public qV4 PjUg(int iEntry)
        {
            var es = IsSearchActive() ? _filteredEntries! : sjUy;
            var e = es[iEntry];
            var library = e.vjX9();
            var libraryName = library.GjXw(e.HjX4());
            var rpName = DfF.nf1.i2JE(library.GjXW(e.HjX4()));
            var entry = new qV4(iEntry);
            entry.kMe(e.HjX4());
            entry.NMl(e.HjX4());
            entry.qM3(e.HjX4());
            entry.Text = e.MjXA();
            // The entry is flagged when either name is non-empty after trimming, e.g. a name of "
            // " alone does not count.
            entry.AMd(rpName.Trim().Length != 0 || libraryName.Length != 0);
            entry.Link = libraryName;
            entry.CMq(library);
            entry.PMc(library);
            entry.tMO(library);
            entry.iYUB(true);
            return entry;
        }

        /// <summary>
        /// Row Group Expand/Collapse Handler
        /// </summary>
        public void jjUq(MnY category, bool isExpanded)
        {
            // Any stops at the first library whose call returns true, so later libraries are not
            // called.
            _ = _libraries.Any(d => d.XFI2(category, isExpanded));
        }

        /// <summary>
        /// True only if every library agrees; with no libraries All returns true.
        /// </summary>
        public bool XjUY(MnY category) => _libraries.All(x => x.eFI4(category));

        /// <summary>
        /// With no libraries this returns false.
        /// </summary>
        public bool tjUn(MnY category) => _libraries.Any(x => x.ujXP(category));
    }
}
