using System;
using System.Collections.Generic;
using MV8j;
using zVPW;

namespace cywb
{
    /// <summary>
    /// Build A's settings stored with a document: version history, print settings, pane layouts,
    /// column widths, hidden and collapsed entries and the open tabs. Build C holds the same class
    /// as doj.UoC.
    /// </summary>
    public class aywj : wORE.RORG
    {
        /// <summary>
        /// Fixed id of the settings package. It must not change, because stored documents refer
        /// to it.
        /// </summary>
        public static Guid Oyt5 = new Guid("{B3B183C0-5E6D-11DE-8A39-0800200C9A66}");
        private readonly PVPe<tV0a.TV0l> fileVersionHistory = new PVPe<tV0a.TV0l>();
        private readonly PVPe<tV0a.TV0l> assemblyVersionHistory = new PVPe<tV0a.TV0l>();
        private List<ValueTypes.ValuePair<Guid, double>> widthEntries = new List<ValueTypes.ValuePair<Guid, double>>();
        private readonly Dictionary<Guid, RydY.WydB> layoutById = new Dictionary<Guid, RydY.WydB>();
        private List<ValueTypes.ValuePair<Guid, Guid>> tabs = new List<ValueTypes.ValuePair<Guid, Guid>>(0);
        private ValueTypes.ValuePair<Guid, Guid> currentTab;
        private readonly PVPe<Guid> hiddenIds = new PVPe<Guid>();
        private readonly PVPe<Guid> libraryCollapsedCategories = new PVPe<Guid>();
        private bool printSettingsSet;

        public aywj(cOam.GOad owner) : this(owner, Guid.NewGuid())
        {
        }

        public aywj(cOam.GOad owner, Guid id) : base(owner, id)
        {
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(304748); }
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }

        public PVPe<tV0a.TV0l> FileVersionHistory
        {
            get { return this.fileVersionHistory; }
        }

        public PVPe<tV0a.TV0l> AssemblyVersionHistory
        {
            get { return this.assemblyVersionHistory; }
        }

        public IEnumerable<ValueTypes.ValuePair<Guid, double>> Xytw()
        {
            return this.widthEntries;
        }

        /// <summary>
        /// Keeps one width per id: an existing entry for the id is removed and the new one goes
        /// last.
        /// </summary>
        public void Ayww(Guid id, double width)
        {
            this.widthEntries.RemoveAll(entry => entry.First == id);
            this.widthEntries.Add(new ValueTypes.ValuePair<Guid, double>(id, width));
        }

        /// <summary>The layout stored for the key, or null.</summary>
        public RydY.WydB Rywm(Guid key)
        {
            RydY.WydB layout;
            return this.layoutById.TryGetValue(key, out layout) ? layout : null;
        }

        /// <summary>Overwrites any layout already stored for the key.</summary>
        public void Hywh(Guid key, RydY.WydB layout)
        {
            this.layoutById[key] = layout;
        }

        /// <summary>The open tabs, each a package id and an object id.</summary>
        public IEnumerable<ValueTypes.ValuePair<Guid, Guid>> wytm()
        {
            return this.tabs;
        }

        public ValueTypes.ValuePair<Guid, Guid> mytQ()
        {
            return this.currentTab;
        }

        public void zytf(ValueTypes.ValuePair<Guid, Guid> tab)
        {
            this.currentTab = tab;
        }

        public PVPe<Guid> Uytn()
        {
            return this.hiddenIds;
        }

        public void hyw7(Guid id)
        {
            this.hiddenIds.Remove(id);
        }

        public void QywD(Guid id)
        {
            this.hiddenIds.Add(id);
        }

        public PVPe<Guid> LibraryCollapsedCategories
        {
            get { return this.libraryCollapsedCategories; }
        }

        /// <summary>Whether the print settings were set once (cyw6); never cleared here.</summary>
        public bool LytZ()
        {
            return this.printSettingsSet;
        }

        public void cyw6()
        {
            this.printSettingsSet = true;
        }

        /// <summary>Sets all print settings together.</summary>
        public void eywP(bool metric, global::Geometry.Size2D size, BAW8.BoundingBox margins, double resolution, bool portrait)
        {
            this.IsMetric = metric;
            this.PrintSize = size;
            this.PrintMargins = margins;
            this.PrintResolution = resolution;
            this.IsPrintPortrait = portrait;
        }

        public bool IsMetric { get; set; }

        public global::Geometry.Size2D PrintSize { get; set; }

        public BAW8.BoundingBox PrintMargins { get; set; }

        public double PrintResolution { get; set; }

        public bool IsPrintPortrait { get; set; }
    }
}
