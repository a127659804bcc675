using System;
using System.Collections.Generic;
using System.Linq;
using KryN;
using MryA;
using SzW;

namespace Qlo
{
    /// <summary>
    /// A page entry of a sub-package record: a name, a page id and an ordered list of sub-package
    /// records.
    /// </summary>
    public sealed class Ml8 : pryg
    {
        private string name;
        private Guid pageId;
        private List<Jrye> entries;

        public Ml8(rz2 context, Guid id) : base(context, id)
        {
            entries = new List<Jrye>(0);
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Guid PageId
        {
            get { return pageId; }
            set { pageId = value; }
        }

        /// <summary>
        /// Entries are copied on set, so the page owns its own list.
        /// </summary>
        public IEnumerable<Jrye> Entries { get { return entries; } set { entries = new List<Jrye>(value); } }

        public override string TypeName { get { return fraD.xraI.qESJ(300122); } }

        /// <summary>
        /// Pages match on page id, name and entries.
        /// </summary>
        private bool SameAs(Ml8 other)
        {
            if (PageId != other.PageId) { return false; }
            if (Name != other.Name) { return false; }
            return Jrye.FnGa(Entries, other.Entries);
        }

        /// <summary>
        /// Both sides are ordered by page id first, so the result ignores input order; lists of
        /// different length never match.
        /// </summary>
        public static bool RYNv(IEnumerable<Ml8> first, IEnumerable<Ml8> second)
        {
            List<Ml8> orderedFirst = first.OrderBy(x => x.PageId).ToList();
            List<Ml8> orderedSecond = second.OrderBy(x => x.PageId).ToList();
            if (orderedFirst.Count != orderedSecond.Count) { return false; }
            for (int i = 0; i < orderedFirst.Count; i++) { if (!orderedFirst[i].SameAs(orderedSecond[i])) { return false; } }
            return true;
        }
    }
}
