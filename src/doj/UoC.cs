/*
 * Holds one document's shared settings and working state, reported under the type name
 * "GlobalVariables". It stores version histories, prototype and publish details, library id sets,
 * per-id widths, per-id info, id pairs with their member ids, hidden ids and print setup, mostly
 * behind plain getters and setters. The private Save and Load pairs move the library ids, widths
 * and hidden ids to and from the store returned by Lmsk(). Each Save method wraps every value as a
 * scalar and writes it into a list under a fixed key. The matching Load method reads the same key
 * back and replaces the in-memory collection with a new one.
 */
namespace doj
{
    using System;
    using System.Collections.Generic;
    using DalvoBex;
    using UxuM = global::Quaratia.SizeD;
    using moZ = global::Quaratia.DocumentModel.Printing.PrintSetup;
    using fXY;
    using Scalars;
    using gzw;
    using Common.Collections;
    using HxxX;
    using Jm8;
    using Jr9;
    using oP8;
    using pxsC;
    using SxQx = global::Quaratia.RectD;
    using QxsL;
    using Wgh;
    using wxDc;
    using Xo4;
    using yz5;

    public class UoC : gxsT
    {
        public static Guid T0oC = new Guid(@"{B3B183C0-5E6D-11DE-8A39-0800200C9A66}");
        /// <summary>
        /// Created by both constructors and never reassigned. Callers change its contents through
        /// the getter, never replace it.
        /// </summary>
        private readonly brh<SXF> fileVersionHistory;
        private readonly brh<SXF> assemblyVersionHistory;
        private Guid currentAdaptiveView;
        private lxxp formatPainterStyle;
        private moZ styleSettings;
        private Guid activeItemId;
        private string prototypeId;
        private Guid valderoPrototypeConfigId;
        private string lastUsedPublishAddress;
        private Guid lastUsedLoginId;
        private string lastUsedPublishHost;
        private string prototypeName;
        private string workspaceName;
        /// <summary>
        /// The field initializers here run for both constructors, so these collections are never
        /// null unless a setter such as P0ot or w0oy is handed null.
        /// </summary>
        private brh<Guid> libraryIds = new brh<Guid>();
        private brh<Guid> extraLibraryIds = new brh<Guid>();
        private List<ValueTypes.ValuePair<Guid, double>> widthEntries = new List<ValueTypes.ValuePair<Guid, double>>();
        private readonly Dictionary<Guid, aoL> infoById = new Dictionary<Guid, aoL>();
        private List<ValueTypes.ValuePair<Guid, Guid>> guidPairs = new List<ValueTypes.ValuePair<Guid, Guid>>(0);
        private ValueTypes.ValuePair<Guid, Guid> currentPair;
        private MultiValueDictionary<ValueTypes.ValuePair<Guid, Guid>, Guid> pairMembers = new MultiValueDictionary<ValueTypes.ValuePair<Guid, Guid>, Guid>();
        private brh<Guid> hiddenIds = new brh<Guid>();
        private brh<Guid> libraryCollapsedCategories;
        private bool isMarked;
        private bool isMetric;
        private UxuM printSize;
        private SxQx printMargins;
        private double printResolution;
        private bool isPrintPortrait;
        /// <summary>
        /// Sets up a new instance with starting values: a format painter style, the base adaptive
        /// view and fresh style settings built from the same document.
        /// </summary>
        public UoC(qzn document) : base(document)
        {
            this.FormatPainterStyle = new lxxp(document, @"FormatPainterStyle", true);
            this.assemblyVersionHistory = new brh<SXF>();
            this.CurrentAdaptiveView = Pma.BaseId;
            this.fileVersionHistory = new brh<SXF>();
            this.d07V(new moZ(document));
            this.LibraryCollapsedCategories = new brh<Guid>();
        }
        /// <summary>
        /// Unlike the other constructor, this one leaves FormatPainterStyle and the style settings
        /// null and CurrentAdaptiveView at Guid.Empty. Code using this path must set them before
        /// reading them.
        /// </summary>
        public UoC(qzn document, Guid id) : base(document, id)
        {
            this.fileVersionHistory = new brh<SXF>();
            this.assemblyVersionHistory = new brh<SXF>();
            this.LibraryCollapsedCategories = new brh<Guid>();
        }
        public override string TypeName
        {
            get
            {
                return @"GlobalVariables";
            }
        }
        public brh<SXF> FileVersionHistory
        {
            get
            {
                return this.fileVersionHistory;
            }
        }
        public brh<SXF> AssemblyVersionHistory
        {
            get
            {
                return this.assemblyVersionHistory;
            }
        }
        public Guid CurrentAdaptiveView
        {
            get
            {
                return this.currentAdaptiveView;
            }
            set
            {
                this.currentAdaptiveView = value;
            }
        }
        public lxxp FormatPainterStyle
        {
            get
            {
                return this.formatPainterStyle;
            }
            set
            {
                this.formatPainterStyle = value;
            }
        }
        public moZ j07F()
        {
            return this.styleSettings;
        }
        public void d07V(moZ value)
        {
            this.styleSettings = value;
        }
        public Guid P07f()
        {
            return this.activeItemId;
        }
        public void W075(Guid value)
        {
            this.activeItemId = value;
        }
        public string PrototypeId
        {
            get
            {
                return this.prototypeId;
            }
            set
            {
                this.prototypeId = value;
            }
        }
        public Guid ValderoPrototypeConfigId
        {
            get
            {
                return this.valderoPrototypeConfigId;
            }
            set
            {
                this.valderoPrototypeConfigId = value;
            }
        }
        public string LastUsedPublishAddress
        {
            get
            {
                return this.lastUsedPublishAddress;
            }
            set
            {
                this.lastUsedPublishAddress = value;
            }
        }
        public Guid LastUsedLoginId
        {
            get
            {
                return this.lastUsedLoginId;
            }
            set
            {
                this.lastUsedLoginId = value;
            }
        }
        public string LastUsedPublishHost
        {
            get
            {
                return this.lastUsedPublishHost;
            }
            set
            {
                this.lastUsedPublishHost = value;
            }
        }
        public string PrototypeName
        {
            get
            {
                return this.prototypeName;
            }
            set
            {
                this.prototypeName = value;
            }
        }
        public string WorkspaceName
        {
            get
            {
                return this.workspaceName;
            }
            set
            {
                this.workspaceName = value;
            }
        }
        public brh<Guid> w0ow()
        {
            return this.libraryIds;
        }
        public void P0ot(brh<Guid> value)
        {
            this.libraryIds = value;
        }
        /// <summary>
        /// Adds to whatever set w0ow currently returns, so after LoadLibraries or P0ot it updates
        /// the new set, not one fetched earlier.
        /// </summary>
        public void j07v(Guid id)
        {
            this.w0ow().Add(id);
        }
        public void g07s(Guid id)
        {
            this.w0ow().Remove(id);
        }
        public brh<Guid> c0oM()
        {
            return this.extraLibraryIds;
        }
        public void w0oy(brh<Guid> value)
        {
            this.extraLibraryIds = value;
        }
        public void K07m(Guid id)
        {
            this.c0oM().Add(id);
        }
        public void k07W(Guid id)
        {
            this.c0oM().Remove(id);
        }
        /// <summary>
        /// The extra library ids are written first, then the library ids, each under its own key.
        /// The same two keys are read back by LoadLibraries.
        /// </summary>
        private void SaveLibraries()
        {
            Azg extraList;
            extraList = new Azg();
            Azg libraryList;
            libraryList = new Azg();
            foreach (Guid id in this.c0oM())
            {
                extraList.Add((kxsj)global::Scalars.ScalarValue.Create(id));
            }
            foreach (Guid id in this.w0ow())
            {
                libraryList.Add((kxsj)global::Scalars.ScalarValue.Create(id));
            }
            this.Lmsk().CszB(FxDB.bJku(312348), extraList);
            this.Lmsk().CszB(FxDB.bJku(312388), libraryList);
        }
        /// <summary>
        /// Uses direct casts with no null check, unlike LoadHidden and LoadWidths. It then swaps in
        /// new sets, so references obtained earlier from w0ow or c0oM no longer reflect the stored
        /// ids.
        /// </summary>
        private void LoadLibraries()
        {
            Azg extraList;
            extraList = (Azg)this.Lmsk().Vszu(FxDB.bJku(312348));
            Azg libraryList;
            libraryList = (Azg)this.Lmsk().Vszu(FxDB.bJku(312388));
            List<Guid> extraIds;
            extraIds = new List<Guid>();
            List<Guid> ids;
            ids = new List<Guid>();
            foreach (kxsj item in extraList)
            {
                extraIds.Add((Guid)item);
            }
            foreach (kxsj item in libraryList)
            {
                ids.Add((Guid)item);
            }
            this.w0oy(new brh<Guid>(extraIds));
            this.P0ot(new brh<Guid>(ids));
        }
        public IEnumerable<ValueTypes.ValuePair<Guid, double>> Q0o0()
        {
            return this.widthEntries;
        }
        /// <summary>
        /// Copies the entries into a new list, so later changes to the caller's sequence do not
        /// reach this object.
        /// </summary>
        public void O0ov(IEnumerable<ValueTypes.ValuePair<Guid, double>> entries)
        {
            this.widthEntries = new List<ValueTypes.ValuePair<Guid, double>>(entries);
        }
        /// <summary>
        /// Replaces or adds the width for id. The old entry is removed and the new one is appended,
        /// so an updated id moves to the end. For example, [(A,10),(B,20)] followed by L07u(A,15)
        /// gives [(B,20),(A,15)].
        /// </summary>
        public void L07u(Guid id, double width)
        {
            // A nullable is used because ValuePair is a struct, so a default value could not be told
            // apart from a found entry.
            ValueTypes.ValuePair<Guid, double>? existing;
            existing = null;
            // Only the first entry with this id is found and removed. Duplicates loaded through
            // O0ov would survive.
            foreach (ValueTypes.ValuePair<Guid, double> entry in this.Q0o0())
            {
                if (entry.First == id)
                {
                    existing = entry;
                    break;
                }
            }
            if (existing != null)
            {
                this.widthEntries.Remove(existing.Value);
            }
            this.widthEntries.Add(new ValueTypes.ValuePair<Guid, double>(id, width));
        }
        /// <summary>
        /// Ids and widths go into two parallel lists in the same order, one of each per entry. That
        /// positional match is all LoadWidths has to pair them up again. Each width passes through
        /// LxHj.emQ2 before it is wrapped.
        /// </summary>
        private void SaveWidths()
        {
            Azg idList;
            idList = new Azg();
            Azg widthList;
            widthList = new Azg();
            foreach (ValueTypes.ValuePair<Guid, double> entry in this.Q0o0())
            {
                idList.Add((kxsj)global::Scalars.ScalarValue.Create(entry.First));
                widthList.Add((kxsj)global::Scalars.ScalarValue.Create(LxHj.emQ2(entry.Second)));
            }
            this.Lmsk().CszB(@"AloImp", idList);
            this.Lmsk().CszB(@"AloWidth", widthList);
        }
        /// <summary>
        /// If either list is absent the current entries are kept unchanged. Otherwise the whole
        /// list is replaced.
        /// </summary>
        private void LoadWidths()
        {
            Azg idList;
            idList = (Azg)this.Lmsk().Vszu(@"AloImp");
            Azg widthList;
            widthList = (Azg)this.Lmsk().Vszu(@"AloWidth");
            if (idList == null)
            {
                return;
            }
            if (widthList == null)
            {
                return;
            }
            List<ValueTypes.ValuePair<Guid, double>> entries;
            entries = new List<ValueTypes.ValuePair<Guid, double>>();
            List<Guid> ids;
            ids = new List<Guid>();
            foreach (kxsj item in idList)
            {
                ids.Add((Guid)item);
            }
            int index;
            index = 0;
            // Pairs the n-th width with the n-th id. So ids [A,B] and widths [w1,w2] give
            // (A,w1),(B,w2). This relies on both lists having the same length, as SaveWidths
            // writes them. LxHj.CmQf is the read-side counterpart of the emQ2 call used when
            // saving.
            foreach (kxsj item in widthList)
            {
                entries.Add(new ValueTypes.ValuePair<Guid, double>(ids[index], LxHj.CmQf(item)));
                index = index + 1;
            }
            this.O0ov(entries);
        }
        public aoL K07O(Guid id)
        {
            return zgc.jT4N<Guid, aoL>(this.infoById, id, null);
        }
        /// <summary>
        /// Indexer assignment adds a new id or overwrites the info already stored for it.
        /// </summary>
        public void H07R(Guid id, aoL info)
        {
            this.infoById[id] = info;
        }
        public IEnumerable<ValueTypes.ValuePair<Guid, Guid>> E0om()
        {
            return this.guidPairs;
        }
        /// <summary>
        /// Copies the pairs into a new list, so the caller's sequence is not kept.
        /// </summary>
        public void e0oW(IEnumerable<ValueTypes.ValuePair<Guid, Guid>> pairs)
        {
            this.guidPairs = new List<ValueTypes.ValuePair<Guid, Guid>>(pairs);
        }
        public ValueTypes.ValuePair<Guid, Guid> a0oJ()
        {
            return this.currentPair;
        }
        public void Q0ou(ValueTypes.ValuePair<Guid, Guid> pair)
        {
            this.currentPair = pair;
        }
        public brh<Guid> T07P(ValueTypes.ValuePair<Guid, Guid> pair)
        {
            return zgc.jTqX<Guid>(this.pairMembers[pair]);
        }
        /// <summary>
        /// Adds the id only when zgc.zT4Q returns false for the pair's current members. This keeps
        /// repeated calls from adding a second entry for the same pair and id.
        /// </summary>
        public void w071(ValueTypes.ValuePair<Guid, Guid> pair, Guid id)
        {
            if (!zgc.zT4Q<Guid>(this.pairMembers[pair], id))
            {
                this.pairMembers.Add(pair, id);
            }
        }
        public void q07K(ValueTypes.ValuePair<Guid, Guid> pair, Guid id)
        {
            this.pairMembers.Remove(pair, id);
        }
        public brh<Guid> C0o4()
        {
            return this.hiddenIds;
        }
        private void SetHiddenIds(brh<Guid> value)
        {
            this.hiddenIds = value;
        }
        public void V07Q(Guid id)
        {
            this.C0o4().Remove(id);
        }
        public void K07G(Guid id)
        {
            this.C0o4().Add(id);
        }
        /// <summary>
        /// Writes the hidden ids under the key "Hid", which LoadHidden reads.
        /// </summary>
        private void SaveHidden()
        {
            Azg hiddenList;
            hiddenList = new Azg();
            foreach (Guid id in this.C0o4())
            {
                hiddenList.Add((kxsj)global::Scalars.ScalarValue.Create(id));
            }
            this.Lmsk().CszB(@"Hid", hiddenList);
        }
        /// <summary>
        /// The "as" cast means a missing entry, or one that is not an Azg, leaves the current
        /// hidden set in place instead of failing.
        /// </summary>
        private void LoadHidden()
        {
            Azg hiddenList;
            hiddenList = this.Lmsk().Vszu(@"Hid") as Azg;
            if (hiddenList == null)
            {
                return;
            }
            List<Guid> ids;
            ids = new List<Guid>();
            foreach (kxsj item in hiddenList)
            {
                global::Scalars.ScalarValue value;
                // Each item is cast to ScalarValue before the Guid conversion, unlike the other
                // loaders, which cast the list item directly.
                value = (global::Scalars.ScalarValue)item;
                ids.Add((Guid)value);
            }
            this.SetHiddenIds(new brh<Guid>(ids));
        }
        public brh<Guid> LibraryCollapsedCategories
        {
            get
            {
                return this.libraryCollapsedCategories;
            }
            private set
            {
                this.libraryCollapsedCategories = value;
            }
        }
        /// <summary>
        /// In the shown code the flag starts false and is only ever set to true, through c07l. No
        /// public path clears it.
        /// </summary>
        public bool U0oi()
        {
            return this.isMarked;
        }
        private void SetMarked(bool value)
        {
            this.isMarked = value;
        }
        public void c07l()
        {
            this.SetMarked(true);
        }
        /// <summary>
        /// Sets all five print values together, so the unit system, paper size, margins, resolution
        /// and orientation stay consistent with each other.
        /// </summary>
        public void s07Z(bool metric, UxuM size, SxQx margins, double resolution, bool portrait)
        {
            this.IsMetric = metric;
            this.PrintSize = size;
            this.PrintMargins = margins;
            this.PrintResolution = resolution;
            this.IsPrintPortrait = portrait;
        }
        public bool IsMetric
        {
            get
            {
                return this.isMetric;
            }
            set
            {
                this.isMetric = value;
            }
        }
        public UxuM PrintSize
        {
            get
            {
                return this.printSize;
            }
            set
            {
                this.printSize = value;
            }
        }
        public SxQx PrintMargins
        {
            get
            {
                return this.printMargins;
            }
            set
            {
                this.printMargins = value;
            }
        }
        public double PrintResolution
        {
            get
            {
                return this.printResolution;
            }
            set
            {
                this.printResolution = value;
            }
        }
        public bool IsPrintPortrait
        {
            get
            {
                return this.isPrintPortrait;
            }
            set
            {
                this.isPrintPortrait = value;
            }
        }
        /// <summary>
        /// Clears the prototype, workspace and last-publish details to empty strings and
        /// Guid.Empty. ValderoPrototypeConfigId, the library sets and the print settings are left
        /// as they are.
        /// </summary>
        public void b07D()
        {
            this.PrototypeId = @"";
            this.PrototypeName = @"";
            this.WorkspaceName = @"";
            this.LastUsedPublishHost = @"";
            this.LastUsedPublishAddress = @"";
            this.LastUsedLoginId = Guid.Empty;
        }
    }
}
