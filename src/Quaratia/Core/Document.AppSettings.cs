/*
 * Holds a document's settings and working state: view, style and publish defaults, the last-used
 * publish target, print settings, and several Guid collections. Most members are plain
 * field-backed accessors. The private Save and Load pairs are the only code that moves data: they
 * copy the sitemap, item-value and considered-delete-library collections to and from key-value
 * entries reached through Fngw(). Each Save writes under keys from fraD.xraI.qESJ, and its Load
 * reads the same keys back, so the two must stay equal. The static constructor fills
 * DocumentTypeId once, before the type is first used.
 */
using System;
using System.Collections.Generic;
using BGc;
using Kdn;
using Platform.Versioning;
using xDv;

namespace Quaratia.Core
{
    public partial class Document : MryA.pryg
    {
        /// <summary>
        /// Assigned only in the static constructor shown here, but it is public and not readonly,
        /// so any code can overwrite it later.
        /// </summary>
        public static Guid DocumentTypeId;

        /// <summary>
        /// The readonly modifier fixes only the reference; callers can still change the contents
        /// through the FileVersionHistory getter.
        /// </summary>
        private readonly IGt<global::Platform.Versioning.VersionNumber> fileVersionHistory = new IGt<VersionNumber>();
        private readonly IGt<global::Platform.Versioning.VersionNumber> assemblyVersionHistory = new IGt<VersionNumber>();

        /// <summary>
        /// The only constructor that sets defaults for the view, format painter style and publish
        /// options. Objects built with the id constructor keep Guid.Empty and null for these until
        /// the setters are called.
        /// </summary>
        public Document(SzW.rz2 project) : base(project)
        {
            CurrentAdaptiveView = dln.ulx.JYNA;
            FormatPainterStyle = new Err8.rrra(project, fraD.xraI.qESJ(311602), true);
            SetPublishOptions(new XDE.oDT(project));
            // LibraryCollapsedCategories has a private setter and is assigned only in
            // constructors. Each constructor must create it, or the getter returns null.
            LibraryCollapsedCategories = new IGt<Guid>();
        }

        /// <summary>
        /// Creates only the collapsed-category set. FormatPainterStyle and the publish options stay
        /// null here.
        /// </summary>
        public Document(SzW.rz2 project, Guid id) : base(project, id)
        {
            LibraryCollapsedCategories = new IGt<Guid>();
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(296666);
            }
        }

        public IGt<global::Platform.Versioning.VersionNumber> FileVersionHistory
        {
            get
            {
                return fileVersionHistory;
            }
        }

        public IGt<global::Platform.Versioning.VersionNumber> AssemblyVersionHistory
        {
            get
            {
                return assemblyVersionHistory;
            }
        }

        private Guid currentAdaptiveView;

        public Guid CurrentAdaptiveView
        {
            get
            {
                return currentAdaptiveView;
            }
            set
            {
                currentAdaptiveView = value;
            }
        }

        private Err8.rrra formatPainterStyle;

        public Err8.rrra FormatPainterStyle
        {
            get
            {
                return formatPainterStyle;
            }
            set
            {
                formatPainterStyle = value;
            }
        }

        private XDE.oDT publishOptions;

        /// <summary>
        /// Returns null on a document built with the id constructor until SetPublishOptions is
        /// called.
        /// </summary>
        public XDE.oDT GetPublishOptions()
        {
            return publishOptions;
        }

        public void SetPublishOptions(XDE.oDT options)
        {
            publishOptions = options;
        }

        private Guid activeItemId;

        public Guid GetActiveItemId()
        {
            return activeItemId;
        }

        public void SetActiveItemId(Guid a)
        {
            activeItemId = a;
        }

        private string prototypeId;

        public string PrototypeId
        {
            get
            {
                return prototypeId;
            }
            set
            {
                prototypeId = value;
            }
        }

        private Guid valderoPrototypeConfigId;

        public Guid ValderoPrototypeConfigId
        {
            get
            {
                return valderoPrototypeConfigId;
            }
            set
            {
                valderoPrototypeConfigId = value;
            }
        }

        private string lastUsedPublishAddress;

        public string LastUsedPublishAddress
        {
            get
            {
                return lastUsedPublishAddress;
            }
            set
            {
                lastUsedPublishAddress = value;
            }
        }

        private Guid lastUsedLoginId;

        public Guid LastUsedLoginId
        {
            get
            {
                return lastUsedLoginId;
            }
            set
            {
                lastUsedLoginId = value;
            }
        }

        private string lastUsedPublishHost;

        public string LastUsedPublishHost
        {
            get
            {
                return lastUsedPublishHost;
            }
            set
            {
                lastUsedPublishHost = value;
            }
        }

        private string prototypeName;

        public string PrototypeName
        {
            get
            {
                return prototypeName;
            }
            set
            {
                prototypeName = value;
            }
        }

        private string workspaceName;
        public string WorkspaceName
        {
            get
            {
                return workspaceName;
            }
            set
            {
                workspaceName = value;
            }
        }

        /// <summary>
        /// Starts empty. SetPublishedSitemapIds replaces the reference without copying, so later
        /// Add and Remove calls change the caller's own collection.
        /// </summary>
        private IGt<Guid> publishedSitemapIds = new IGt<Guid>();

        public IGt<Guid> GetPublishedSitemapIds()
        {
            return publishedSitemapIds;
        }

        public void SetPublishedSitemapIds(IGt<Guid> a)
        {
            publishedSitemapIds = a;
        }

        /// <summary>
        /// Goes through the getter, so it always acts on whichever collection was set most
        /// recently.
        /// </summary>
        public void AddPublishedSitemapId(Guid a)
        {
            GetPublishedSitemapIds().Add(a);
        }

        public void RemovePublishedSitemapId(Guid a)
        {
            GetPublishedSitemapIds().Remove(a);
        }

        private IGt<Guid> checkedInSitemapIds = new IGt<Guid>();

        public IGt<Guid> GetCheckedInSitemapIds()
        {
            return checkedInSitemapIds;
        }

         public void SetCheckedInSitemapIds(IGt<Guid> a)
         {
             checkedInSitemapIds = a;
         }

        public void AddCheckedInSitemapId(Guid a)
        {
            GetCheckedInSitemapIds().Add(a);
        }

        public void RemoveCheckedInSitemapId(Guid a)
        {
            GetCheckedInSitemapIds().Remove(a);
        }

        /// <summary>
        /// Wraps each Guid with Dry3.BryG.Create in enumeration order, giving one LzU.lzJ list per
        /// collection. An empty collection still writes an empty list under its key.
        /// </summary>
        private void SaveSitemapIds()
        {
            LzU.lzJ checkedInList;
            LzU.lzJ publishedList;
            using (IEnumerator<Guid> enumerator = GetCheckedInSitemapIds().GetEnumerator())
            {
                checkedInList = new LzU.lzJ();
                while (enumerator.MoveNext())
                {
                    Guid current = enumerator.Current;
                    checkedInList.Add(Dry3.BryG.Create(current));
                }
            }
            using (IEnumerator<Guid> enumerator = GetPublishedSitemapIds().GetEnumerator())
            {
                publishedList = new LzU.lzJ();
                while (enumerator.MoveNext())
                {
                    Guid current = enumerator.Current;
                    publishedList.Add(Dry3.BryG.Create(current));
                }
            }
            // These two keys must match the ones LoadSitemapIds reads, or a reload will not find
            // the saved lists.
            Fngw().SetValue(fraD.xraI.qESJ(312184), checkedInList);
            Fngw().SetValue(fraD.xraI.qESJ(312224), publishedList);
        }

        /// <summary>
        /// Casts every stored entry back to Guid and replaces both collections with new instances.
        /// References that callers took earlier from the getters no longer see later changes.
        /// </summary>
        private void LoadSitemapIds()
        {
            LzU.lzJ checkedInList = (LzU.lzJ)Fngw().GetValue(fraD.xraI.qESJ(312184));
            LzU.lzJ publishedList = (LzU.lzJ)Fngw().GetValue(fraD.xraI.qESJ(312224));
            List<Guid> list = new List<Guid>();
            List<Guid> list2 = new List<Guid>();
            using (IEnumerator<dryh.Vryk> enumerator = checkedInList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    dryh.Vryk current = enumerator.Current;
                    list.Add((Guid)current);
                }
            }
            using (IEnumerator<dryh.Vryk> enumerator = publishedList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    dryh.Vryk current = enumerator.Current;
                    list2.Add((Guid)current);
                }
            }
            SetCheckedInSitemapIds(new IGt<Guid>(list));
            SetPublishedSitemapIds(new IGt<Guid>(list2));
        }

        /// <summary>
        /// Holds Guid and double pairs. SetItemValue keeps at most one pair per Guid, but
        /// SetItemValues copies its input as given, duplicates included.
        /// </summary>
        private List<ValueTypes.ValuePair<Guid, double>> itemValues = new List<ValueTypes.ValuePair<Guid, double>>();

        /// <summary>
        /// Hands out the live list as an IEnumerable, so callers see later updates but cannot add
        /// through this reference.
        /// </summary>
        public IEnumerable<ValueTypes.ValuePair<Guid, double>> GetItemValues()
        {
            return itemValues;
        }

        public void SetItemValues(IEnumerable<ValueTypes.ValuePair<Guid, double>> a)
        {
            itemValues = new List<ValueTypes.ValuePair<Guid, double>>(a);
        }

        /// <summary>
        /// Scans for the first pair whose First equals a, removes that pair with List.Remove, then
        /// appends the new pair. Example: from [(A,1),(B,2)], calling SetItemValue(A,5) gives
        /// [(B,2),(A,5)], so an updated entry moves to the end. If a is not found, the pair is
        /// simply appended.
        /// </summary>
        public void SetItemValue(Guid a, double b)
        {
            // The nullable tells "not found" apart from a pair that holds default values.
            ValueTypes.ValuePair<Guid, double>? existing = default(ValueTypes.ValuePair<Guid, double>?);
            using (IEnumerator<ValueTypes.ValuePair<Guid, double>> enumerator = GetItemValues().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ValueTypes.ValuePair<Guid, double> current = enumerator.Current;
                    if (!(current.First == a))
                    {
                        continue;
                    }
                    existing = new ValueTypes.ValuePair<Guid, double>?(current);
                    break;
                }
            }
            if (existing.HasValue)
            {
                itemValues.Remove(existing.Value);
            }
            itemValues.Add(new ValueTypes.ValuePair<Guid, double>(a, b));
        }

        /// <summary>
        /// Splits the pairs into two parallel lists in the same order: ids go into idList as they
        /// are, and values pass through arNh.erNk.bndG first. Position i in one list belongs with
        /// position i in the other, and LoadItemValues depends on that.
        /// </summary>
        private void SaveItemValues()
        {
            LzU.lzJ valueList;
            LzU.lzJ idList;
            using (IEnumerator<ValueTypes.ValuePair<Guid, double>> enumerator = GetItemValues().GetEnumerator())
            {
                valueList = new LzU.lzJ();
                idList = new LzU.lzJ();
                while (enumerator.MoveNext())
                {
                    ValueTypes.ValuePair<Guid, double> current = enumerator.Current;
                    valueList.Add(Dry3.BryG.Create(arNh.erNk.bndG(current.Second)));
                    idList.Add(Dry3.BryG.Create(current.First));
                }
            }
            Fngw().SetValue(fraD.xraI.qESJ(312282), idList);
            Fngw().SetValue(fraD.xraI.qESJ(312316), valueList);
        }

        /// <summary>
        /// Rebuilds the pairs by position. Example: ids [A,B] with values [1.5,2] become
        /// [(A,1.5),(B,2)]. Each value makes one pair, paired with the id at the same index.
        /// </summary>
        private void LoadItemValues()
        {
            LzU.lzJ idList = (LzU.lzJ)Fngw().GetValue(fraD.xraI.qESJ(312282));
            LzU.lzJ valueList = (LzU.lzJ)Fngw().GetValue(fraD.xraI.qESJ(312316));
            // If either key has no stored list, the method returns and the current item values
            // stay unchanged.
            if (idList == null || valueList == null)
            {
                return;
            }
            List<Guid> list = new List<Guid>();
            List<ValueTypes.ValuePair<Guid, double>> list2 = new List<ValueTypes.ValuePair<Guid, double>>();
            using (IEnumerator<dryh.Vryk> enumerator = idList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    dryh.Vryk current = enumerator.Current;
                    list.Add((Guid)current);
                }
            }
            // Counts values read so far and picks the matching id from list.
            int num = 0;
            using (IEnumerator<dryh.Vryk> enumerator = valueList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    dryh.Vryk current = enumerator.Current;
                    // Reads each stored value back through arNh.erNk.UndO, the counterpart of the
                    // bndG call used on save.
                    list2.Add(new ValueTypes.ValuePair<Guid, double>(list[num], arNh.erNk.UndO(current)));
                    num++;
                }
            }
            SetItemValues(list2);
        }

        /// <summary>
        /// SetItemInfo writes through the dictionary indexer, so a second call with the same Guid
        /// replaces the earlier MDh; a null MDh is stored as is.
        /// </summary>
        private readonly Dictionary<Guid, MDh> itemInfos = new Dictionary<Guid, MDh>();

        public MDh GetItemInfo(Guid a)
        {
            return FHt.jHD.G21f<Guid, MDh>(itemInfos, a, null);
        }

        public void SetItemInfo(Guid a, MDh b)
        {
            itemInfos[a] = b;
        }

        /// <summary>
        /// SetItemPairs copies its input into a new list, so later changes to the caller's sequence
        /// do not reach this field.
        /// </summary>
        private List<ValueTypes.ValuePair<Guid, Guid>> itemPairs = new List<ValueTypes.ValuePair<Guid, Guid>>(0);

        public IEnumerable<ValueTypes.ValuePair<Guid, Guid>> GetItemPairs()
        {
            return itemPairs;
        }

        public void SetItemPairs(IEnumerable<ValueTypes.ValuePair<Guid, Guid>> a)
        {
            itemPairs = new List<ValueTypes.ValuePair<Guid, Guid>>(a);
        }

        private ValueTypes.ValuePair<Guid, Guid> currentPair;

        public ValueTypes.ValuePair<Guid, Guid> GetCurrentPair()
        {
            return currentPair;
        }

        public void SetCurrentPair(ValueTypes.ValuePair<Guid, Guid> a)
        {
            currentPair = a;
        }

        /// <summary>
        /// Maps one pair key to several member Guids.
        /// </summary>
        private MultiMaps.MultiValueDictionary<ValueTypes.ValuePair<Guid, Guid>, Guid> pairMembers = new MultiMaps.MultiValueDictionary<ValueTypes.ValuePair<Guid, Guid>, Guid>();

        public IGt<Guid> GetPairMembers(ValueTypes.ValuePair<Guid, Guid> a)
        {
            return FHt.jHD.I2eH(pairMembers[a]);
        }

        /// <summary>
        /// Adds b only when FHt.jHD.D21i returns false for the key's current members and b.
        /// </summary>
        public void AddPairMember(ValueTypes.ValuePair<Guid, Guid> a, Guid b)
        {
            if (!FHt.jHD.D21i(pairMembers[a], b))
            {
                pairMembers.Add(a, b);
            }
        }

        public void RemovePairMember(ValueTypes.ValuePair<Guid, Guid> a, Guid b)
        {
            pairMembers.Remove(a, b);
        }

        /// <summary>
        /// Replaced only by LoadConsideredDeleteLibraries through the private setter. Add and
        /// Remove act on the current instance.
        /// </summary>
        private IGt<Guid> consideredDeleteLibraries = new IGt<Guid>();
        public IGt<Guid> GetConsideredDeleteLibraries()
        {
            return consideredDeleteLibraries;
        }

        private void SetConsideredDeleteLibraries(IGt<Guid> value)
        {
            consideredDeleteLibraries = value;
        }

        public void RemoveConsideredDeleteLibrary(Guid a)
        {
            GetConsideredDeleteLibraries().Remove(a);
        }

        public void AddConsideredDeleteLibrary(Guid a)
        {
            GetConsideredDeleteLibraries().Add(a);
        }

        /// <summary>
        /// Writes the whole set as one list under a single key, in enumeration order; an empty set
        /// still writes an empty list.
        /// </summary>
        private void SaveConsideredDeleteLibraries()
        {
            LzU.lzJ libraryList;
            using (IEnumerator<Guid> enumerator = GetConsideredDeleteLibraries().GetEnumerator())
            {
                libraryList = new LzU.lzJ();
                while (enumerator.MoveNext())
                {
                    Guid current = enumerator.Current;
                    libraryList.Add(Dry3.BryG.Create(current));
                }
            }
            Fngw().SetValue(fraD.xraI.qESJ(312774), libraryList);
        }

        /// <summary>
        /// Reads with the as operator, so a missing or differently typed value leaves the current
        /// set unchanged. Each entry is cast to Dry3.BryG before Guid, so an entry of another type
        /// throws InvalidCastException.
        /// </summary>
        private void LoadConsideredDeleteLibraries()
        {
            LzU.lzJ libraryList = Fngw().GetValue(fraD.xraI.qESJ(312774)) as LzU.lzJ;
            if (libraryList != null)
            {
                List<Guid> list = new List<Guid>();
                using (IEnumerator<dryh.Vryk> enumerator = libraryList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Dry3.BryG current = (Dry3.BryG)enumerator.Current;
                        list.Add((Guid)current);
                    }
                }
                SetConsideredDeleteLibraries(new IGt<Guid>(list));
            }
        }

        private IGt<Guid> libraryCollapsedCategories;

        public IGt<Guid> LibraryCollapsedCategories
        {
            get
            {
                return libraryCollapsedCategories;
            }
            private set
            {
                libraryCollapsedCategories = value;
            }
        }

        /// <summary>
        /// Starts false. EnableInputPage is the only public way to change it and sets it only to
        /// true; no code here sets it back.
        /// </summary>
        private bool hasInputPage;

        public bool HasInputPage()
        {
            return hasInputPage;
        }

        private void SetHasInputPage(bool a)
        {
            hasInputPage = a;
        }

        public void EnableInputPage()
        {
            SetHasInputPage(true);
        }

        /// <summary>
        /// Assigns all five print values in one call through their property setters, with no
        /// checks, so any value is stored as given.
        /// </summary>
        public void SetPrintSettings(bool isMetric, xrnm.wrnp printSize, NrVy.prKz printMargins, double printResolution, bool isPrintPortrait)
        {
            IsMetric = isMetric;
            PrintSize = printSize;
            PrintMargins = printMargins;
            PrintResolution = printResolution;
            IsPrintPortrait = isPrintPortrait;
        }

        private bool isMetric;

        public bool IsMetric
        {
            get
            {
                return isMetric;
            }
            set
            {
                isMetric = value;
            }
        }

        private xrnm.wrnp printSize;

        public xrnm.wrnp PrintSize
        {
            get
            {
                return printSize;
            }
            set
            {
                printSize = value;
            }
        }

        private NrVy.prKz printMargins;

        public NrVy.prKz PrintMargins
        {
            get
            {
                return printMargins;
            }
            set
            {
                printMargins = value;
            }
        }

        private double printResolution;

        public double PrintResolution
        {
            get
            {
                return printResolution;
            }
            set
            {
                printResolution = value;
            }
        }

        private bool isPrintPortrait;

        public bool IsPrintPortrait
        {
            get
            {
                return isPrintPortrait;
            }
            set
            {
                isPrintPortrait = value;
            }
        }

        /// <summary>
        /// Clears the remembered publish target to empty strings and an empty login id.
        /// ValderoPrototypeConfigId is not touched and keeps its value.
        /// </summary>
        public void ResetLastUsedPublishInfo()
        {
            // After a reset these strings are empty rather than null, even though the fields start
            // out null before any assignment.
            PrototypeId = "";
            PrototypeName = "";
            LastUsedPublishAddress = "";
            LastUsedPublishHost = "";
            WorkspaceName = "";
            LastUsedLoginId = System.Guid.Empty;
        }

        /// <summary>
        /// Runs once, before the type is first used. The Guid string constructor throws
        /// FormatException if the text is not a valid Guid format, and that makes the Document type
        /// unusable.
        /// </summary>
        static Document()
        {
            DocumentTypeId = new Guid(fraD.xraI.qESJ(312846));
        }
    }
}
