/*
 * Holds a named sub-package record: an entry, a sub-package id, a flag, lists of loaded package
 * ids and a list of Ml8 entries. Each constructor passes a context, and optionally an id, to the
 * base class. Setting Name raises the WFsD event through a WeakEvent that is created lazily. InGw
 * compares two records by Name, SubPackageId and then entries. FnGa extends that comparison to two
 * sequences by keying each on SubPackageId and comparing them position by position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Qlo;
using SzW;
using FHt;
using EventHelpers;
using dryV;
using MryA;
using Glf;
using kHp;

namespace KryN
{
    public sealed class Jrye : pryg, old
    {
        private Ml8 entry;
        private Guid subPackageId;
        private bool isSubPackage;
        private List<Guid> loadedScreenshotPackages;
        private List<Guid> loadedRdoPackages;
        private string name;
        private List<Ml8> entries;
        private WeakEvent nameChangedHandlers;

        public Ml8 Entry
        {
            get { return entry; }
            set { entry = value; }
        }
        public Guid SubPackageId
        {
            get { return subPackageId; }
            set { subPackageId = value; }
        }
        public bool IsSubPackage
        {
            get { return isSubPackage; }
            set { isSubPackage = value; }
        }

        /// <summary>
        /// The setters copy the incoming sequence with ToList, so later changes to the caller's
        /// collection don't show here; a null value throws inside ToList.
        /// </summary>
        public IEnumerable<Guid> LoadedScreenshotPackages { get { return loadedScreenshotPackages; } set { loadedScreenshotPackages = value.ToList(); } }
        public IEnumerable<Guid> LoadedRdoPackages { get { return loadedRdoPackages; } set { loadedRdoPackages = value.ToList(); } }

        public Jrye(rz2 context) : base(context)
        {
            loadedScreenshotPackages = new List<Guid>();
            loadedRdoPackages = new List<Guid>();
            // The entries list starts empty; the Entries setter replaces it with a fresh copy
            // instead of keeping the caller's list.
            entries = new List<Ml8>(0);
        }

        public Jrye(rz2 context, Guid id) : base(context, id)
        {
            loadedScreenshotPackages = new List<Guid>();
            loadedRdoPackages = new List<Guid>();
            entries = new List<Ml8>(0);
        }

        public event EventHandler WFsD
        {
            add
            {
                // The handler store is created on the first subscription, so an instance with no
                // listeners allocates none; remove and raise both tolerate it being null.
                if (this.nameChangedHandlers == null) { this.nameChangedHandlers = new WeakEvent(); }
                this.nameChangedHandlers.Add(value, true);
            }
            remove { this.nameChangedHandlers?.Remove(value); }
        }

        private void OnNameChanged(EventArgs e) { this.nameChangedHandlers?.Raise(this, e); }

        public string Name
        {
            get { return name; }
            // The event fires on every assignment, even when the new name equals the old one.
            set { name = value; OnNameChanged(EventArgs.Empty); }
        }

        /// <summary>
        /// Copies the sequence into a new list, so the stored entries are detached from the
        /// caller's collection; null throws.
        /// </summary>
        public IEnumerable<Ml8> Entries { get { return entries; } set { entries = new List<Ml8>(value); } }

        public string XnOj() { return fraD.xraI.qESJ(18378); }

        public override string TypeName { get { return "subidvers"; } }

        public bool InGw(Jrye other)
        {
            // other must not be null. Names compare with string ==, so two null names count as
            // equal.
            if (Name != other.Name) { return false; }
            if (SubPackageId != other.SubPackageId) { return false; }
            return Ml8.RYNv(Entries, other.Entries);
        }

        public bool inGM(Jrye other)
        {
            return !InGw(other);
        }

        public static bool FnGa(IEnumerable<Jrye> first, IEnumerable<Jrye> second)
        {
            // Each sequence goes through jHD.u2Et with SubPackageId as the key and then through
            // jHD.c2ed. The result has Count and an indexer, so the loop below can pair items by
            // position.
            var orderedFirst = jHD.c2ed<Jrye>(jHD.u2Et<Jrye, Guid>(first, new VHP<Jrye, Guid>(x => x.SubPackageId)));
            var orderedSecond = jHD.c2ed<Jrye>(jHD.u2Et<Jrye, Guid>(second, new VHP<Jrye, Guid>(x => x.SubPackageId)));

            // Different counts mean unequal: two items against three returns false without
            // comparing any pair.
            if (orderedFirst.Count != orderedSecond.Count) { return false; }

            // Stops at the first pair that differs in Name, SubPackageId or entries; two empty
            // sequences reach true.
            for (var i = 0; i < orderedFirst.Count; i++) { if (orderedFirst[i].inGM(orderedSecond[i])) { return false; } }

            return true;
        }
    }
}
