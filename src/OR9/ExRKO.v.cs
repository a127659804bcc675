/*
 * Keeps a table of named columns and rows of cells, along with a registry of the images those
 * cells hold. Columns and rows live in two overridable lists. Each row holds one cell per column,
 * keyed by the column's Guid, so every column insert or delete is repeated in every row. Images
 * are registered under a unique file-like name with a per-name reference count; OnLoadComplete
 * fills the registry from image cells and U2CE prunes names whose count is 0. Edits raise a
 * changing event first, and cell writes also raise cell-changing and cell-changed events around
 * the write; Q2Ci records which Guids were copied to which while walking two parallel object
 * trees.
 */
namespace OR9
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class TRR : MryA.pryg, ArM4.XrME
    {
        public static JRX.CellData f28x;
        /// <summary>
        /// Maps an image's GetKey() result to its registered name. M2CI and U2CE keep it in step
        /// with imageByName and referenceCounts.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> nameByImageKey;
        private readonly System.Collections.Generic.Dictionary<string, Yl3.ImageAsset> imageByName;
        /// <summary>
        /// Holds a count per registered name. It is set to 0 on registration, raised by V2Cu and
        /// lowered by L2Cl, and U2CE removes names whose count is exactly 0.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, int> referenceCounts;
        private FRF.sR1 owner;
        private TRR sourceTable;
        /// <summary>
        /// Maps a source Guid to every Guid it was copied to, in the order they were recorded. J2CR
        /// clears it, and so does each call to e28q.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<Guid>> copiedIds;
        private readonly WeakEvents.WeakEvent<aRY.CellChangedEventArgs> cellChangingHandlers;
        private readonly WeakEvents.WeakEvent<aRY.CellChangedEventArgs> cellChangedHandlers;
        private readonly EventHelpers.WeakEvent changingHandlers;
        /// <summary>
        /// Backing store for Columns. Reset assigns its value, and o2Cy can override it, copying
        /// each column with Copy.
        /// </summary>
        private readonly OverrideValues.OverridableValue<System.Collections.Generic.List<pRH.CRU>> columnList;
        /// <summary>
        /// Backing store for Rows. When o2Cy overrides it, the new list holds the same row objects.
        /// </summary>
        private readonly OverrideValues.OverridableValue<System.Collections.Generic.List<ERd.ColumnCollection>> rowList;
        private readonly EventHelpers.WeakEvent updatedHandlers;

        public System.Collections.Generic.IEnumerable<string> w2Cn()
        {
            return this.nameByImageKey.Keys;
        }

        public System.Collections.Generic.IEnumerable<Yl3.ImageAsset> i2Cc()
        {
            return this.imageByName.Values;
        }

        public FRF.sR1 c28G()
        {
            return this.owner;
        }

        public void w28O(FRF.sR1 a)
        {
            this.owner = a;
        }

        /// <summary>
        /// Registers an image under a name, or returns the existing registration. If the image's
        /// key is already known, the stored name and stored image are returned and the given name
        /// is ignored. Otherwise, if the name is taken, a number is inserted before its last dot,
        /// counting from 0. For example, with 'logo.png' and 'logo0.png' taken, 'logo1.png' is
        /// chosen; a name with no dot gets the number appended. A new entry starts at count 0, so
        /// callers such as OnLoadComplete follow up with V2Cu.
        /// </summary>
        public ValueTypes.ValuePair<Yl3.ImageAsset, string> M2CI(Yl3.ImageAsset a, string b)
        {
            if (this.nameByImageKey.ContainsKey(a.GetKey()))
            {
                b = this.nameByImageKey[a.GetKey()];
                a = this.imageByName[b];
            }
            else
            {
                if (this.imageByName.ContainsKey(b))
                {
                    int dotIndex = b.LastIndexOf('.');
                    string baseName = (dotIndex != -1) ? b.Substring(0, dotIndex) : b;
                    string extension = (dotIndex != -1) ? ("." + b.Substring(dotIndex + 1)) : "";
                    int counter = 0;
                    while (true)
                    {
                        string candidate = string.Format("{0}{1}{2}", baseName, counter, extension);
                        if (!this.imageByName.ContainsKey(candidate))
                        {
                            b = candidate;
                            break;
                        }
                        counter++;
                    }
                }
                this.nameByImageKey[a.GetKey()] = b;
                this.imageByName[b] = a;
                this.referenceCounts[b] = 0;
            }
            return new ValueTypes.ValuePair<Yl3.ImageAsset, string>(a, b);
        }

        /// <summary>
        /// Removes every image whose reference count is exactly 0 from all three maps. Names are
        /// collected first and removed in a second loop, because removing entries from
        /// referenceCounts while enumerating its Keys would throw.
        /// </summary>
        public void U2CE()
        {
            System.Collections.Generic.List<string> unused = new System.Collections.Generic.List<string>();
            foreach (string name in this.referenceCounts.Keys)
            {
                if (this.referenceCounts[name] == 0)
                {
                    unused.Add(name);
                }
            }
            foreach (string name in unused)
            {
                Yl3.ImageAsset image = this.imageByName[name];
                string imageKey = image.GetKey();
                this.nameByImageKey.Remove(imageKey);
                this.imageByName.Remove(name);
                this.referenceCounts.Remove(name);
            }
        }

        /// <summary>
        /// Looks up by image key: an unknown key throws KeyNotFoundException from the dictionary
        /// indexer. An unknown name passed to z2C1, by contrast, falls back to ImageAsset.Default.
        /// </summary>
        public Yl3.ImageAsset c2Ce(string a)
        {
            return this.z2C1(this.nameByImageKey[a]);
        }

        public Yl3.ImageAsset z2C1(string a)
        {
            return this.imageByName.ContainsKey(a) ? this.imageByName[a] : Yl3.ImageAsset.Default;
        }

        /// <summary>
        /// The image must already be registered through M2CI, since both lookups use the indexer
        /// and throw otherwise.
        /// </summary>
        public void V2Cu(Yl3.ImageAsset a)
        {
            string key = this.nameByImageKey[a.GetKey()];
            int count = this.referenceCounts[key];
            this.referenceCounts[key] = count + 1;
        }

        /// <summary>
        /// Mirror of V2Cu. The count is not clamped at 0, and U2CE removes only names whose count
        /// equals 0 exactly.
        /// </summary>
        public void L2Cl(Yl3.ImageAsset a)
        {
            string key = this.nameByImageKey[a.GetKey()];
            int count = this.referenceCounts[key];
            this.referenceCounts[key] = count - 1;
        }

        public TRR Y28g()
        {
            return this.sourceTable;
        }

        /// <summary>
        /// Setting the source table always clears copiedIds, so mappings recorded against an
        /// earlier source are not kept.
        /// </summary>
        public void e28q(TRR a)
        {
            this.sourceTable = a;
            this.J2CR();
        }

        public System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<Guid>> u28n()
        {
            return this.copiedIds;
        }

        public void J2CR()
        {
            this.u28n().Clear();
        }

        /// <summary>
        /// Walks a source object and its copy in parallel, recording the source's vngU Guid against
        /// the copy's. Children come from container contents, from the referred page's diagram for
        /// a reference object, and from each panel diagram of a dynamic panel. They are paired by
        /// position, so the copy needs the same children in the same order. Repeaters are handled
        /// after the recursion: the source's data is given this table through e28q, and the copy
        /// then shares that data object and the base diagram.
        /// </summary>
        public void Q2Ci(FRF.sR1 a, FRF.sR1 b)
        {
            this.y2C3(a.vngU(), b.vngU());
            System.Collections.Generic.List<FRF.sR1> sources = new System.Collections.Generic.List<FRF.sR1>();
            System.Collections.Generic.List<FRF.sR1> targets = new System.Collections.Generic.List<FRF.sR1>();
            Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = a as Quaratia.DocumentModel.Objects.IDiagramObjectContainer;
            if (container != null)
            {
                // A hard cast: if the first argument is a container, the second must be one too,
                // or an InvalidCastException is thrown.
                Quaratia.DocumentModel.Objects.IDiagramObjectContainer targetContainer = (Quaratia.DocumentModel.Objects.IDiagramObjectContainer) b;
                sources.AddRange(container.DiagramObjects);
                targets.AddRange(targetContainer.DiagramObjects);
            }
            Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceObject = a as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
            if (referenceObject != null)
            {
                Quaratia.DocumentModel.Objects.ReferenceDiagramObject targetReference = (Quaratia.DocumentModel.Objects.ReferenceDiagramObject) b;
                sources.AddRange(referenceObject.ReferredPage.Diagram.DiagramObjects);
                targets.AddRange(targetReference.ReferredPage.Diagram.DiagramObjects);
            }
            Quaratia.DocumentModel.Objects.DynamicPanel panel = a as Quaratia.DocumentModel.Objects.DynamicPanel;
            if (panel != null)
            {
                Quaratia.DocumentModel.Objects.DynamicPanel targetPanel = (Quaratia.DocumentModel.Objects.DynamicPanel) b;
                // Panel diagrams are counted on the source only, and the copy is read at the same
                // indices.
                for (int i = 0; i < System.Linq.Enumerable.Count<EIy.G9z>(panel.PanelDiagrams); i++)
                {
                    sources.AddRange(panel.GetPanelDiagram(i).DiagramObjects);
                    targets.AddRange(targetPanel.GetPanelDiagram(i).DiagramObjects);
                }
            }
            // Loops over the source count and indexes targets with the same j.
            for (int j = 0; j < sources.Count; j++)
            {
                this.Q2Ci(sources[j], targets[j]);
            }
            Quaratia.DocumentModel.Objects.Repeater repeater = a as Quaratia.DocumentModel.Objects.Repeater;
            if (repeater != null)
            {
                Quaratia.DocumentModel.Objects.Repeater targetRepeater = (Quaratia.DocumentModel.Objects.Repeater) b;
                repeater.Data.e28q(this);
                targetRepeater.Data = repeater.Data;
                targetRepeater.BaseDiagram = repeater.BaseDiagram;
            }
        }

        /// <summary>
        /// Creates the list the first time a source Guid is seen, then appends to it; duplicate
        /// targets are kept.
        /// </summary>
        public void y2C3(Guid a, Guid b)
        {
            if (!this.u28n().ContainsKey(a))
            {
                this.u28n()[a] = new System.Collections.Generic.List<Guid>();
            }
            this.u28n()[a].Add(b);
        }

        public void i283(System.EventHandler<aRY.CellChangedEventArgs> a)
        {
            this.cellChangingHandlers.Add(a, true);
        }

        public void l28F(System.EventHandler<aRY.CellChangedEventArgs> a)
        {
            this.cellChangingHandlers.Remove(a);
        }

        /// <summary>
        /// Raised by f2Ct and N2CC before a value changes, with the old and new data in the args.
        /// </summary>
        private void OnCellChanging(aRY.CellChangedEventArgs a)
        {
            this.cellChangingHandlers.Raise(this, a);
        }

        public void j285(System.EventHandler<aRY.CellChangedEventArgs> a)
        {
            this.cellChangedHandlers.Add(a, true);
        }

        public void A28y(System.EventHandler<aRY.CellChangedEventArgs> a)
        {
            this.cellChangedHandlers.Remove(a);
        }

        private void OnCellChanged(aRY.CellChangedEventArgs a)
        {
            this.cellChangedHandlers.Raise(this, a);
        }

        public void n284(System.EventHandler a)
        {
            this.changingHandlers.Add(a, true);
        }

        public void b28d(System.EventHandler a)
        {
            this.changingHandlers.Remove(a);
        }

        /// <summary>
        /// Called by most editing methods before they mutate, and by V28r on demand.
        /// </summary>
        private void OnChanging()
        {
            this.changingHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// All collections are created before Reset and w2C9 run, because Reset assigns through the
        /// overridable lists and w2C9 inserts a column. A new table therefore starts with one
        /// column named 'col1' and no rows, and it raises a changing event while doing so.
        /// </summary>
        public TRR(SzW.rz2 a, Guid b) : base(a, b)
        {
            this.nameByImageKey = new System.Collections.Generic.Dictionary<string, string>();
            this.imageByName = new System.Collections.Generic.Dictionary<string, Yl3.ImageAsset>();
            this.referenceCounts = new System.Collections.Generic.Dictionary<string, int>();
            this.copiedIds = new System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<Guid>>();
            this.cellChangingHandlers = new WeakEvents.WeakEvent<aRY.CellChangedEventArgs>();
            this.cellChangedHandlers = new WeakEvents.WeakEvent<aRY.CellChangedEventArgs>();
            this.changingHandlers = new EventHelpers.WeakEvent();
            // Created with a null value; Reset assigns an empty list a few lines later.
            this.columnList = new OverrideValues.OverridableValue<System.Collections.Generic.List<pRH.CRU>>(null, true);
            this.rowList = new OverrideValues.OverridableValue<System.Collections.Generic.List<ERd.ColumnCollection>>(null, true);
            this.updatedHandlers = new EventHelpers.WeakEvent();
            this.Reset();
            this.w2C9();
        }

        public bool s28I()
        {
            return this.rowList.Overridden;
        }

        /// <summary>
        /// Applies override options to both lists. Columns are copied one by one with Copy; rows
        /// are copied shallowly into a new list holding the same row objects. When the options
        /// override or enable, each current row is flushed before the row list switches. Otherwise
        /// the list switches first, and the rows flushed are those of the resulting list, because
        /// Rows is read after the switch.
        /// </summary>
        public void o2Cy(Interactions.OverrideOptions a)
        {
            this.columnList.e2nF(a, list => list.Select(column => (pRH.CRU) column.Copy()).ToList());
            if (a.Override || a.Enable)
            {
                foreach (ERd.ColumnCollection row in this.Rows)
                {
                    row.Flush(a);
                }
                this.rowList.e2nF(a, list => new System.Collections.Generic.List<ERd.ColumnCollection>(list));
            }
            else
            {
                this.rowList.e2nF(a, null);
                foreach (ERd.ColumnCollection row in this.Rows)
                {
                    row.Flush(a);
                }
            }
        }

        private void Reset()
        {
            this.Columns = new System.Collections.Generic.List<pRH.CRU>();
            this.Rows = new System.Collections.Generic.List<ERd.ColumnCollection>();
        }

        /// <summary>
        /// Rewrites each Page cell with its page id and the value jnjj gives for the widget found
        /// for that id, raising change events for each cell. The scan goes row by row, and a page
        /// id with no widget ends the whole scan at that point, so later cells are left unchanged.
        /// </summary>
        public void K2CJ()
        {
            for (int row = 0; row < this.I2CZ(); row++)
            {
                for (int column = 0; column < this.K2C4(); column++)
                {
                    JRX.CellData value = this.h2C0(row, column);
                    if (value.Type == Quaratia.DocumentModel.DataType.Page)
                    {
                        MzC.xzO widget = this.TngZ().pFVH().UnOh(value.GetPageId());
                        if (widget == null)
                        {
                            return;
                        }
                        this.L2C8(row, column, new JRX.CellData(value.GetPageId(), widget.jnjj()), true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Reads columnList's current value, which reflects any override applied through o2Cy.
        /// </summary>
        public System.Collections.Generic.List<pRH.CRU> Columns
        {
            get
            {
                return this.columnList.Value;
            }
            private set
            {
                this.columnList.Value = value;
            }
        }

        public int K2C4()
        {
            return this.Columns.Count;
        }

        public pRH.CRU b2Cd(Guid a)
        {
            return this.s2Ck(this.z2Cx(a));
        }

        /// <summary>
        /// An out-of-range index yields null instead of throwing. b2Cd relies on this, because z2Cx
        /// returns -1 for an unknown Guid.
        /// </summary>
        public pRH.CRU s2Ck(int a)
        {
            return ((a >= 0) && (a < this.K2C4())) ? this.Columns[a] : null;
        }

        /// <summary>
        /// Matches case-insensitively by lowercasing both sides; if names repeat, the first match
        /// wins.
        /// </summary>
        public pRH.CRU B2CA(string a)
        {
            string name = a.ToLower();
            return System.Linq.Enumerable.FirstOrDefault<pRH.CRU>(this.Columns, column => column.Name.ToLower().Equals(name));
        }

        public pRH.CRU N2C6(J9E.k9T a)
        {
            // Considers only columns for which v201 is true.
            return System.Linq.Enumerable.FirstOrDefault<pRH.CRU>(this.Columns, column => column.v201() && column.E20I().PgcB(a));
        }

        /// <summary>
        /// Returns Guid.Empty for an out-of-range index rather than throwing.
        /// </summary>
        public Guid H2Cs(int a)
        {
            return ((a >= 0) && (a < this.Columns.Count)) ? this.Columns[a].KFZy() : Guid.Empty;
        }

        public int z2Cx(Guid a)
        {
            for (int i = 0; i < this.Columns.Count; i++)
            {
                if (this.Columns[i].KFZy() == a)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Validates and normalises a proposed name in place. The pattern succeeds if any single
        /// character is a word character, '|' or '-'. Spaces become underscores and the result is
        /// cut to 50 characters. If that name is taken, digits from 1 upward are appended to the
        /// cut name, so 'Price', with 'Price' and 'Price1' taken, becomes 'Price2', and the
        /// appended digits can push the length past 50. errorMessage holds the duplicate text while
        /// searching and is set to empty on success.
        /// </summary>
        public static bool ColumnName(ref string name, System.Collections.Generic.IEnumerable<string> takenNames, out string errorMessage)
        {
            if (hUM.aUs.D2qK(name))
            {
                errorMessage = DfF.nf1.i2JE("An interaction name must be entered.");
                return false;
            }
            if (!new System.Text.RegularExpressions.Regex(@"[\w|\-]").Match(name).Success)
            {
                errorMessage = DfF.nf1.i2JE("Column name may contain only letters, numbers, dashes, and underscores.");
                return false;
            }
            name = name.Replace(' ', '_');
            if (name.Length > 50)
            {
                name = name.Substring(0, 50);
            }
            string candidate = name;
            errorMessage = DfF.nf1.i2JE("An interaction with this name already exists.");
            int num = 1;
            while (true)
            {
                if (System.Linq.Enumerable.All<string>(takenNames, takenName => takenName != candidate))
                {
                    name = candidate;
                    errorMessage = "";
                    return true;
                }
                candidate = name + num.ToString();
                num++;
            }
        }

        public void w2C9()
        {
            this.v2Cm(this.K2C4(), true, null);
        }

        /// <summary>
        /// Inserts a new column at the index, which must lie between 0 and Count, and appends an
        /// empty cell for it to each existing row. Because cells are matched by Guid, appending at
        /// the end of a row is correct whatever the column index. w2C9 passes Count, which appends
        /// the column.
        /// </summary>
        public void v2Cm(int a, bool b = true, string c = null)
        {
            if (b)
            {
                this.OnChanging();
            }
            pRH.CRU column = new pRH.CRU(this.TngZ(), (c == null) ? this.NewColumnName() : c);
            this.Columns.Insert(a, column);
            foreach (ERd.ColumnCollection row in this.Rows)
            {
                row.Add(new oRG.Column(column.KFZy(), "", this.TngZ()));
            }
        }

        public System.Collections.Generic.IEnumerable<string> k2CU()
        {
            return from c in this.Columns select c.Name;
        }

        /// <summary>
        /// Prefixes each column name with 'OnPage:' or 'OnCase:'. J2CL returns the same prefix
        /// without its trailing colon.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> p2CQ(bool a)
        {
            return System.Linq.Enumerable.Select<pRH.CRU, string>(this.Columns, column => U2Ch(a) + column.Name);
        }

        public static string J2CL(bool a)
        {
            string str = U2Ch(a);
            return str.Substring(0, str.Length - 1);
        }

        public static string U2Ch(bool a)
        {
            return a ? "OnPage:" : "OnCase:";
        }

        public void DeleteColumn(Guid id)
        {
            this.DeleteColumn(this.z2Cx(id), true);
        }

        /// <summary>
        /// The index is not range-checked. The Guid overload passes -1 for an unknown Guid, which
        /// makes Columns[index] throw ArgumentOutOfRangeException after the changing event has
        /// already fired.
        /// </summary>
        public void DeleteColumn(int index, bool fireEvents = true)
        {
            if (fireEvents)
            {
                this.OnChanging();
            }
            pRH.CRU column = this.Columns[index];
            this.Columns.RemoveAt(index);
            foreach (ERd.ColumnCollection row in this.Rows)
            {
                row.Remove(column);
            }
        }

        /// <summary>
        /// Moves a column. An out-of-range source or target does nothing and raises no event. Rows
        /// are untouched because cells are looked up by Guid. The target index applies after
        /// removal, so moving 0 to 2 in [A,B,C] gives [B,C,A].
        /// </summary>
        public void W2Co(int a, int b, bool c = true)
        {
            if ((a >= 0) && (a < this.K2C4()))
            {
                if (b < 0)
                {
                    return;
                }
                if (b >= this.K2C4())
                {
                    return;
                }
                if (c)
                {
                    this.OnChanging();
                }
                pRH.CRU column = this.s2Ck(a);
                this.Columns.RemoveAt(a);
                this.Columns.Insert(b, column);
            }
        }

        /// <summary>
        /// s2Ck returns null for a bad index, so an out-of-range index fails with
        /// NullReferenceException after the changing event has fired.
        /// </summary>
        public void c2CK(J9E.k9T a, int b, bool c = true)
        {
            if (c)
            {
                this.OnChanging();
            }
            this.s2Ck(b).J20E(a);
        }

        private string NewColumnName()
        {
            return System.Linq.Enumerable.First<string>(this.d2CT(1));
        }

        /// <summary>
        /// Lazily yields the requested number of names of the form 'col' plus N, skipping every N
        /// already used by a column name of that shape. With col1 and col3 present, d2CT(2) yields
        /// col2 and col4. The yielded names are not recorded, so two calls made before inserting
        /// return the same names. Suffixes are read with int.TryParse, so 'col01' also counts as 1.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> d2CT(int a)
        {
            System.Collections.Generic.List<int> usedNumbers = new System.Collections.Generic.List<int>();
            foreach (string suffix in this.k2CU().Where(columnName => columnName.StartsWith("col")).Select(columnName => columnName.Substring("col".Length)))
            {
                int number;
                if (int.TryParse(suffix, out number))
                {
                    usedNumbers.Add(number);
                }
            }
            System.Linq.IOrderedEnumerable<int> sortedNumbers = usedNumbers.OrderBy(x => x);
            int produced = 0;
            int candidate = 1;
            while (produced < a)
            {
                if (!sortedNumbers.Contains(candidate))
                {
                    yield return "col" + candidate.ToString();
                    produced++;
                }
                candidate++;
            }
        }

        /// <summary>
        /// Accepts exactly one dot, so 'x.y.z' and 'y' both return null. The prefix comparison is
        /// case-insensitive, and the part after the dot is matched against column names by B2CA.
        /// </summary>
        public srMT.irMv GetVarByName(string a)
        {
            string[] parts = a.Split('.');
            if (parts.Length == 2)
            {
                string prefix = parts[0].ToLower();
                if ((prefix == "varprefix1") || (prefix == "varprefix2"))
                {
                    return this.B2CA(parts[1]);
                }
            }
            return null;
        }

        /// <summary>
        /// Public setter: assigning replaces rowList's current value, and cells in the new rows are
        /// expected to be keyed by the current columns' Guids.
        /// </summary>
        public System.Collections.Generic.List<ERd.ColumnCollection> Rows
        {
            get
            {
                return this.rowList.Value;
            }
            set
            {
                this.rowList.Value = value;
            }
        }

        public int I2CZ()
        {
            return this.Rows.Count;
        }

        public Guid f2CP(int a)
        {
            return this.Rows[a].vngU();
        }

        /// <summary>
        /// First throws InvalidOperationException when no row has the Guid, so this never returns
        /// -1.
        /// </summary>
        public int N2CW(Guid a)
        {
            return this.Rows.IndexOf(System.Linq.Enumerable.First<ERd.ColumnCollection>(this.Rows, row => row.vngU() == a));
        }

        public void X2Cw(bool a = true)
        {
            this.g2CM(this.I2CZ(), a);
        }

        /// <summary>
        /// Builds a row with one empty cell per column, keyed by column Guid and in current column
        /// order, then inserts it at the index.
        /// </summary>
        public void g2CM(int a, bool b = true)
        {
            if (b)
            {
                this.OnChanging();
            }
            ERd.ColumnCollection row = new ERd.ColumnCollection(this.TngZ());
            foreach (oRG.Column cell in from column in this.Columns select new oRG.Column(column.KFZy(), "", this.TngZ()))
            {
                row.Add(cell);
            }
            this.Rows.Insert(a, row);
        }

        public void DeleteRow(int index, bool fireEvents = true)
        {
            if (fireEvents)
            {
                this.OnChanging();
            }
            this.Rows.RemoveAt(index);
        }

        /// <summary>
        /// Unlike W2Co, there is no range check, and the changing event fires before the indexes
        /// are used. Moving 0 to 2 in [A,B,C] gives [B,C,A].
        /// </summary>
        public void Q2Ca(int a, int b, bool c = true)
        {
            if (c)
            {
                this.OnChanging();
            }
            ERd.ColumnCollection item = this.Rows[a];
            this.Rows.RemoveAt(a);
            this.Rows.Insert(b, item);
        }

        /// <summary>
        /// Sorts in place without raising any event.
        /// </summary>
        public void x2CH(System.Comparison<ERd.ColumnCollection> a)
        {
            this.Rows.Sort(a);
        }

        public static JRX.CellData J2CV(object a)
        {
            return new JRX.CellData((string) a);
        }

        public static JRX.CellData t2CD(Guid a)
        {
            return new JRX.CellData(a);
        }

        public static JRX.CellData O2Cp(Yl3.ImageAsset a, object b)
        {
            return new JRX.CellData(a, (string) b);
        }

        public static JRX.CellData i2Cv(object a)
        {
            return new JRX.CellData((Quaratia.DocumentModel.Expressions.StringLiteral) a);
        }

        /// <summary>
        /// Turns an object into cell data. An image box gives image data with placeholder text, or
        /// J20C when its image is empty. Anything else is cast to FRF.sR1 and its Text is used,
        /// giving J20C when D2qK is true for that text.
        /// </summary>
        public static JRX.CellData e2CX(object a)
        {
            Quaratia.DocumentModel.Objects.ImageBox box = a as Quaratia.DocumentModel.Objects.ImageBox;
            if (box != null)
            {
                Yl3.ImageAsset image = box.Image;
                if (image.IsEmpty())
                {
                    return JRX.CellData.J20C;
                }
                return O2Cp(box.Image, DfF.nf1.i2JE("Image data would need to be fetched remotely"));
            }
            if (hUM.aUs.D2qK(((FRF.sR1) a).Text))
            {
                return JRX.CellData.J20C;
            }
            return J2CV(((FRF.sR1) a).Text);
        }

        /// <summary>
        /// Only the upper column bound is checked here, so a negative column index throws from the
        /// list indexer. Row bounds are checked in GetCell.
        /// </summary>
        public oRG.Column S2CB(int a, int b)
        {
            if (b < this.Columns.Count)
            {
                return this.GetCell(a, this.Columns[b]);
            }
            return null;
        }

        private oRG.Column GetCell(int a, pRH.CRU b)
        {
            if ((a >= 0) && (a < this.Rows.Count) && (b != null))
            {
                return this.Rows[a].GetColumn(b.KFZy());
            }
            return null;
        }

        /// <summary>
        /// Visits cells row by row in column order. The counts are re-read on each pass, so
        /// changing Columns or Rows during enumeration changes which cells are visited.
        /// </summary>
        private System.Collections.Generic.IEnumerable<oRG.Column> EnumerateCells()
        {
            for (int rowIndex = 0; rowIndex < this.I2CZ(); rowIndex++)
            {
                ERd.ColumnCollection row = this.Rows[rowIndex];
                for (int columnIndex = 0; columnIndex < this.K2C4(); columnIndex++)
                {
                    yield return row.GetColumn(this.s2Ck(columnIndex));
                }
            }
        }

        /// <summary>
        /// Row -1 addresses the header and returns the column name as cell data. Missing cells and
        /// columns give J20C.
        /// </summary>
        public JRX.CellData h2C0(int a, int b)
        {
            if (a == -1)
            {
                pRH.CRU column = this.s2Ck(b);
                if (column == null)
                {
                    return JRX.CellData.J20C;
                }
                return new JRX.CellData(column.Name);
            }
            oRG.Column cell = this.S2CB(a, b);
            if (cell == null)
            {
                return JRX.CellData.J20C;
            }
            return cell.GetData();
        }

        /// <summary>
        /// Renames a column as a header-cell edit, with row -1 in the event args, matching h2C0's
        /// header row. Unlike f2Ct, it raises no changing event.
        /// </summary>
        public void N2CC(int a, string b, bool c = true)
        {
            pRH.CRU column = this.s2Ck(a);
            aRY.CellChangedEventArgs args = new aRY.CellChangedEventArgs(new JRX.CellData(column.Name), new JRX.CellData(b), -1, a);
            if (c)
            {
                this.OnCellChanging(args);
            }
            column.Name = b;
            if (c)
            {
                this.OnCellChanged(args);
            }
        }

        public void L2C8(int a, int b, JRX.CellData c, bool d = true, bool e = true)
        {
            this.f2Ct(a, this.Columns[b], c, d, e);
        }

        /// <summary>
        /// A row out of range or a null column is ignored. The order is: changing event, then
        /// cell-changing with old and new data, then the write, then cell-changed. The fourth
        /// argument controls the first event and the fifth the other two. Only Value is copied from
        /// the new data onto the cell.
        /// </summary>
        public void f2Ct(int a, pRH.CRU b, JRX.CellData c, bool d = true, bool e = true)
        {
            if ((a >= 0) && (a < this.Rows.Count))
            {
                if (b == null)
                {
                    return;
                }
                if (d)
                {
                    this.OnChanging();
                }
                oRG.Column cell = this.Rows[a].GetColumn(b.KFZy());
                aRY.CellChangedEventArgs args = new aRY.CellChangedEventArgs(cell.GetData(), c, a, this.Columns.IndexOf(b));
                if (e)
                {
                    this.OnCellChanging(args);
                }
                cell.Value = c.Value;
                if (e)
                {
                    this.OnCellChanged(args);
                }
            }
        }

        /// <summary>
        /// The first Guid names a column, found once before the loop. Returns the row and column of
        /// the first row whose cell for that column has a vngU equal to the second Guid, or (-1,
        /// -1) if there is none.
        /// </summary>
        public ValueTypes.ValuePair<int, int> O2Cz(Guid a, Guid b)
        {
            ValueTypes.ValuePair<int, int> notFound = new ValueTypes.ValuePair<int, int>(-1, -1);
            int column = this.z2Cx(a);
            for (int i = 0; i < this.I2CZ(); i++)
            {
                if (this.Rows[i].GetColumn(a).vngU() == b)
                {
                    return new ValueTypes.ValuePair<int, int>(i, column);
                }
            }
            return notFound;
        }

        public void V28r()
        {
            this.OnChanging();
        }

        public void B28A(System.EventHandler a)
        {
            this.updatedHandlers.Add(a, true);
        }

        public void U286(System.EventHandler a)
        {
            this.updatedHandlers.Remove(a);
        }

        /// <summary>
        /// Raises the updated event with EventArgs.Empty. The editing methods here raise the
        /// changing event instead.
        /// </summary>
        public void Q28j()
        {
            this.updatedHandlers.Raise(this, EventArgs.Empty);
        }

        public override string TypeName
        {
            get
            {
                return "Table";
            }
        }

        public System.Collections.Generic.IEnumerable<string> q28R()
        {
            return from c in this.Columns select c.Name;
        }

        /// <summary>
        /// Registers the image of each image cell and counts one reference per cell, so an image
        /// shared by two cells gets a count of 2 and U2CE keeps it. The cell's t20a value is
        /// offered as the name. base.OnLoadComplete runs only after the registry is built.
        /// </summary>
        protected override void OnLoadComplete()
        {
            foreach (oRG.Column cell in this.EnumerateCells())
            {
                JRX.CellData value = cell.GetData();
                Yl3.ImageAsset image = value.GetImage();
                if ((value.Type == Quaratia.DocumentModel.DataType.Image) && (image != Yl3.ImageAsset.Default))
                {
                    this.M2CI(image, value.t20a());
                    this.V2Cu(image);
                }
            }
            base.OnLoadComplete();
        }
    }
}
