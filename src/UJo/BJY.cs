using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Localization;

namespace UJo
{
    /// <summary>
    /// The data set of a repeater (build C; the readable RepeaterDataset): its columns, rows and
    /// cell values.
    /// </summary>
    public class BJY : pxsC.gxsT
    {
        /// <summary>The value of an empty cell (set by NJk.BJN's static constructor).</summary>
        public static NJk.BJN uTL2;

        private readonly Dictionary<string, string> imageNamesByKey = new Dictionary<string, string>();
        private readonly Dictionary<string, BmV.ImageAsset> imagesByName = new Dictionary<string, BmV.ImageAsset>();
        private readonly Dictionary<string, int> imageReferenceCounts = new Dictionary<string, int>();
        private YJv.oJ2 owner;
        private readonly global::Events.WeakEvent<fJF.oJJ> valueChanging = new global::Events.WeakEvent<fJF.oJJ>();
        private readonly global::Events.WeakEvent<fJF.oJJ> valueChanged = new global::Events.WeakEvent<fJF.oJJ>();
        private readonly global::Events.WeakEvent<EventArgs> datasetChanged = new global::Events.WeakEvent<EventArgs>();
        private readonly global::Overrides.OverridableValue<List<fJ1.EJ5>> columns = new global::Overrides.OverridableValue<List<fJ1.EJ5>>(null, true);
        private readonly global::Overrides.OverridableValue<List<yJ3.NJV>> rows = new global::Overrides.OverridableValue<List<yJ3.NJV>>(null, true);

        // As in the readable twin, a new data set starts with one default-named column and no
        // rows (build C's callers rely on it: AddItemsToDataSetInfo renames column 0 in place).
        // The hidden ids here, in TypeName, wTj6 and GetValue are the twin's StringTable ids, which
        // are build C's ids for the same strings (C's own files use 1512, 92988, 184272 and 289568
        // as the twin does: BmV.ImageAsset, fJ1.EJ5, Des.RepeaterView, QxbM.axbi).
        public BJY(gzw.qzn owner) : base(owner)
        {
            Columns = new List<fJ1.EJ5>();
            Rows = new List<yJ3.NJV>();
            DTj5(dTj8(), true, null);
        }

        public BJY(gzw.qzn owner, Guid id) : base(owner, id)
        {
            Columns = new List<fJ1.EJ5>();
            Rows = new List<yJ3.NJV>();
            DTj5(dTj8(), true, null);
        }

        public override string TypeName => wxDc.FxDB.bJku(291722);

        #region Images

        public IEnumerable<string> VTjP()
        {
            return imageNamesByKey.Keys;
        }

        /// <summary>The key must be registered, or the lookup throws.</summary>
        public BmV.ImageAsset VTjK(string key)
        {
            return qTjQ(imageNamesByKey[key]);
        }

        public BmV.ImageAsset qTjQ(string name)
        {
            if (imagesByName.ContainsKey(name))
            {
                return imagesByName[name];
            }
            return BmV.ImageAsset.Empty;
        }

        /// <summary>
        /// Stores an image in the data set under a name no other of its images has (a taken name
        /// is numbered from 0 before its extension, as the readable RegisterImage and build A's
        /// WIkm.SIkf); an image already stored keeps its name. Returns the stored image and its name.
        /// </summary>
        public ValueTypes.ValuePair<BmV.ImageAsset, string> VTj3(BmV.ImageAsset image, string name)
        {
            string key = image.GetHash();
            if (imageNamesByKey.TryGetValue(key, out string storedName))
            {
                return new ValueTypes.ValuePair<BmV.ImageAsset, string>(imagesByName[storedName], storedName);
            }
            string uniqueName = name;
            if (imagesByName.ContainsKey(name))
            {
                int dotIndex = name.LastIndexOf('.');
                string baseName = dotIndex != -1 ? name.Substring(0, dotIndex) : name;
                string extension = dotIndex != -1 ? wxDc.FxDB.bJku(1512) + name.Substring(dotIndex + 1) : "";
                int number = 0;
                while (imagesByName.ContainsKey(uniqueName = string.Format(wxDc.FxDB.bJku(291120), baseName, number, extension)))
                {
                    number++;
                }
            }
            imageNamesByKey[key] = uniqueName;
            imagesByName[uniqueName] = image;
            imageReferenceCounts[uniqueName] = 0;
            return new ValueTypes.ValuePair<BmV.ImageAsset, string>(image, uniqueName);
        }

        /// <summary>The image must already be registered, or the lookup throws.</summary>
        public void NTjG(BmV.ImageAsset image)
        {
            string name = imageNamesByKey[image.GetHash()];
            imageReferenceCounts[name] = imageReferenceCounts[name] + 1;
        }

        public void xTjE(BmV.ImageAsset image)
        {
            string name = imageNamesByKey[image.GetHash()];
            imageReferenceCounts[name] = imageReferenceCounts[name] - 1;
        }

        #endregion

        /// <summary>The widget (a repeater) the data set belongs to.</summary>
        public YJv.oJ2 PTLO()
        {
            return owner;
        }

        /// <summary>Sets the widget (a repeater) the data set belongs to.</summary>
        public void SetOwner(YJv.oJ2 value)
        {
            owner = value;
        }

        private void OnValueChanging(fJF.oJJ args)
        {
            valueChanging.Raise(this, args);
        }

        private void OnValueChanged(fJF.oJJ args)
        {
            valueChanged.Raise(this, args);
        }

        public event EventHandler DatasetChanged
        {
            add
            {
                datasetChanged.Add(value, true);
            }
            remove
            {
                datasetChanged.Remove(value);
            }
        }

        private void OnDatasetChanged()
        {
            datasetChanged.Raise(this, EventArgs.Empty);
        }

        public void KTLu()
        {
            OnDatasetChanged();
        }

        /// <summary>
        /// Applies an override step to the columns (deep-copied on override) and the rows (the
        /// list is copied and each row handles its own override).
        /// </summary>
        public void OnFullReevaluated(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest echo)
        {
            columns.fTWE(echo, list => list.Select(column => (fJ1.EJ5)column.Copy()).ToList());
            // When overriding or enabling, rows apply their settings before the row list is
            // swapped; otherwise the list is restored first and the rows see the restored list.
            if (echo.Override || echo.Enable)
            {
                foreach (yJ3.NJV row in Rows)
                {
                    row.MTAN(echo);
                }
                rows.fTWE(echo, list => new List<yJ3.NJV>(list));
            }
            else
            {
                rows.fTWE(echo, null);
                foreach (yJ3.NJV row in Rows)
                {
                    row.MTAN(echo);
                }
            }
        }

        /// <summary>
        /// Brings every page link in the data set up to date with the page it points to.
        /// </summary>
        public void mTjo()
        {
            for (int rowIndex = 0; rowIndex < lTjr(); rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < dTj8(); columnIndex++)
                {
                    NJk.BJN value = eTLs(rowIndex, columnIndex);
                    if (value.Type == Quaratia.DocumentModel.DataType.Page)
                    {
                        vzf.wzO page = uCEn().Wm04(value.cTAz());
                        // The whole refresh stops at the first page that no longer exists.
                        if (page == null)
                        {
                            return;
                        }
                        yTLW(rowIndex, columnIndex, new NJk.BJN(value.cTAz(), page.rmhH()), true, true);
                    }
                }
            }
        }

        #region Columns

        public List<fJ1.EJ5> Columns
        {
            get
            {
                return columns.Value;
            }
            private set
            {
                columns.Value = value;
            }
        }

        public int dTj8()
        {
            return Columns.Count;
        }

        public fJ1.EJ5 fTj9(int index)
        {
            if (index >= 0 && index < dTj8())
            {
                return Columns[index];
            }
            return null;
        }

        /// <summary>The match ignores case; the first such column wins.</summary>
        public fJ1.EJ5 hTjH(string name)
        {
            name = name.ToLower();
            return Columns.FirstOrDefault(column => column.Name.ToLower().Equals(name));
        }

        public fJ1.EJ5 nTjd(Guid id)
        {
            return fTj9(vTj2(id));
        }

        public int vTj2(Guid id)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].RCFt() == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public IEnumerable<string> ITLI()
        {
            return Columns.Select(column => column.Name);
        }

        /// <summary>
        /// Column names as an expression refers to them, each behind GetColumnNamePrefix(target)
        /// (readable RepeaterDataset; A: WIkm.wIk2, B: TRR.p2CQ).
        /// </summary>
        public IEnumerable<string> GetColumnNames(bool target)
        {
            return Columns.Select(column => GetColumnNamePrefix(target) + column.Name);
        }

        /// <summary>
        /// The prefix without its last character; an empty prefix would make Substring throw
        /// (A: WIkm.KIkp, B: TRR.J2CL).
        /// </summary>
        public static string GetTrimmedColumnNamePrefix(bool target)
        {
            string prefix = GetColumnNamePrefix(target);
            return prefix.Substring(0, prefix.Length - 1);
        }

        /// <summary>
        /// The target form or the plain form of the column prefix (ids as in the readable
        /// RepeaterDataset; A: WIkm.tIkz, B: TRR.U2Ch).
        /// </summary>
        public static string GetColumnNamePrefix(bool target)
        {
            if (target)
            {
                return wxDc.FxDB.bJku(291672);
            }
            return wxDc.FxDB.bJku(92988);
        }

        /// <summary>
        /// Inserts a column at index and gives every row an empty cell for it; listeners are told
        /// before the change. A null name gives the next unused default name (NextColumnName).
        /// </summary>
        public void DTj5(int index, bool fireEvents = true, string name = null)
        {
            if (fireEvents)
                OnDatasetChanged();
            fJ1.EJ5 column = new fJ1.EJ5(Vmsi(), name ?? NextColumnName());
            Columns.Insert(index, column);
            foreach (yJ3.NJV row in Rows)
            {
                row.Add(CreateEmptyCell(column));
            }
        }

        private string NextColumnName()
        {
            return wTj6(1).First();
        }

        /// <summary>
        /// Default column names (the prefix and a number) whose numbers no column uses yet, the
        /// lowest first (readable twin: GetUnusedColumnNames).
        /// </summary>
        public IEnumerable<string> wTj6(int count)
        {
            List<int> numbers = new List<int>();
            IEnumerable<string> suffixes = ITLI()
                .Where(columnName => columnName.StartsWith(wxDc.FxDB.bJku(184272)))
                .Select(columnName => columnName.Substring(wxDc.FxDB.bJku(184272).Length));
            foreach (string suffix in suffixes)
            {
                int number;
                if (int.TryParse(suffix, out number))
                {
                    numbers.Add(number);
                }
            }
            IOrderedEnumerable<int> usedNumbers = numbers.OrderBy(x => x);

            int candidate = 1;
            for (int produced = 0; produced < count; produced++)
            {
                while (usedNumbers.Contains(candidate))
                {
                    candidate++;
                }
                yield return wxDc.FxDB.bJku(184272) + candidate.ToString();
                // The candidate moves past each number it yields, so one call never returns the
                // same name twice.
                candidate++;
            }
        }

        /// <summary>Deletes the column at index (which must be valid) and each row's cell for it.</summary>
        public void DeleteColumn(int index, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            fJ1.EJ5 column = Columns[index];
            Columns.RemoveAt(index);
            foreach (yJ3.NJV row in Rows)
            {
                row.Remove(column);
            }
        }

        /// <summary>Out-of-range indexes are ignored without notifying listeners.</summary>
        public void bTjn(int fromIndex, int toIndex, bool fireEvents = true)
        {
            if (fromIndex < 0 || fromIndex >= dTj8() || toIndex < 0 || toIndex >= dTj8())
                return;
            if (fireEvents)
                OnDatasetChanged();
            fJ1.EJ5 column = fTj9(fromIndex);
            Columns.RemoveAt(fromIndex);
            Columns.Insert(toIndex, column);
        }

        /// <summary>Renames a column; the events carry row -1, the header, as in eTLs.</summary>
        public void xTLm(int index, string name, bool fireEvents = true)
        {
            fJ1.EJ5 column = fTj9(index);
            fJF.oJJ args = new fJF.oJJ(new NJk.BJN(column.Name), new NJk.BJN(name), -1, index);
            if (fireEvents)
                OnValueChanging(args);
            column.Name = name;
            if (fireEvents)
                OnValueChanged(args);
        }

        #endregion

        #region Rows

        public List<yJ3.NJV> Rows
        {
            get
            {
                return rows.Value;
            }
            set
            {
                rows.Value = value;
            }
        }

        public int lTjr()
        {
            return Rows.Count;
        }

        public Guid GetDataSetIDAtIndex(int index)
        {
            return Rows[index].EmsJ();
        }

        public int IndexOfDataSetID(Guid id)
        {
            // First throws if no row has the id, rather than returning -1.
            return Rows.IndexOf(Rows.First(row => row.EmsJ() == id));
        }

        /// <summary>Adds a row at the end.</summary>
        public void zTjA(bool fireEvents = true)
        {
            STjj(lTjr(), fireEvents);
        }

        /// <summary>Inserts a row with one empty cell per column.</summary>
        public void STjj(int index, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            yJ3.NJV row = new yJ3.NJV(Vmsi());
            foreach (gJP.MJl cell in Columns.Select(CreateEmptyCell))
            {
                row.Add(cell);
            }
            Rows.Insert(index, row);
        }

        public void DeleteRow(int index, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            Rows.RemoveAt(index);
        }

        public void MoveRow(int fromIndex, int toIndex, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            yJ3.NJV row = Rows[fromIndex];
            Rows.RemoveAt(fromIndex);
            Rows.Insert(toIndex, row);
        }

        #endregion

        #region Values

        /// <summary>Only the upper column bound is checked; a negative column index throws.</summary>
        public gJP.MJl DTLT(int rowIndex, int columnIndex)
        {
            if (columnIndex < Columns.Count)
            {
                return GetCell(rowIndex, Columns[columnIndex]);
            }
            return null;
        }

        private gJP.MJl GetCell(int rowIndex, fJ1.EJ5 column)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count || column == null)
            {
                return null;
            }
            return Rows[rowIndex].cTAc(column.RCFt());
        }

        /// <summary>The value at a position; row -1 stands for the column header.</summary>
        public NJk.BJN eTLs(int rowIndex, int columnIndex)
        {
            if (rowIndex == -1)
            {
                fJ1.EJ5 column = fTj9(columnIndex);
                if (column == null)
                {
                    return NJk.BJN.CTjm;
                }
                return new NJk.BJN(column.Name);
            }
            gJP.MJl cell = DTLT(rowIndex, columnIndex);
            if (cell == null)
            {
                return NJk.BJN.CTjm;
            }
            return cell.lTAd();
        }

        public void yTLW(int rowIndex, int columnIndex, NJk.BJN value, bool notifyDataset = true, bool notifyValue = true)
        {
            LTLB(rowIndex, Columns[columnIndex], value, notifyDataset, notifyValue);
        }

        public void LTLB(int rowIndex, fJ1.EJ5 column, NJk.BJN value, bool notifyDataset = true, bool notifyValue = true)
        {
            // An invalid row or a null column returns before any event is raised.
            if (rowIndex < 0 || rowIndex >= Rows.Count || column == null)
                return;
            if (notifyDataset)
                OnDatasetChanged();
            gJP.MJl cell = Rows[rowIndex].cTAc(column.RCFt());
            // The event carries the old value, read before the cell is written.
            fJF.oJJ args = new fJF.oJJ(cell.lTAd(), value, rowIndex, Columns.IndexOf(column));
            if (notifyValue)
                OnValueChanging(args);
            // Only the inner value is copied, so the cell keeps its identity.
            cell.Value = value.Value;
            if (notifyValue)
                OnValueChanged(args);
        }

        /// <summary>
        /// The (row, column) of the cell with cellId in the given column, or (-1, -1). Each row
        /// must have a cell for the column.
        /// </summary>
        public ValueTypes.ValuePair<int, int> pTLJ(Guid columnId, Guid cellId)
        {
            int columnIndex = vTj2(columnId);
            for (int rowIndex = 0; rowIndex < lTjr(); rowIndex++)
            {
                if (Rows[rowIndex].cTAc(columnId).EmsJ() == cellId)
                {
                    return new ValueTypes.ValuePair<int, int>(rowIndex, columnIndex);
                }
            }
            return new ValueTypes.ValuePair<int, int>(-1, -1);
        }

        /// <summary>
        /// Rebuilds the image registry from the loaded cells, one reference per image cell, before
        /// the base runs (the readable RepeaterDataset.OnLoadComplete, build A's WIkm.yLCi).
        /// </summary>
        protected override void OnLoadComplete()
        {
            for (int rowIndex = 0; rowIndex < lTjr(); rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < dTj8(); columnIndex++)
                {
                    NJk.BJN value = Rows[rowIndex].bTAe(fTj9(columnIndex)).lTAd();
                    BmV.ImageAsset image = value.aTjw();
                    if (value.Type != Quaratia.DocumentModel.DataType.Image || image == BmV.ImageAsset.Empty)
                        continue;
                    VTj3(image, value.PTAL());
                    NTjG(image);
                }
            }
            base.OnLoadComplete();
        }

        private gJP.MJl CreateEmptyCell(fJ1.EJ5 column)
        {
            gJP.MJl cell = new gJP.MJl(Vmsi(), Guid.NewGuid());
            cell.WTAo(column.RCFt());
            cell.Value = "";
            return cell;
        }

        #endregion

        /// <summary>
        /// Checks a proposed column name and makes it unique among the taken names.
        /// </summary>
        public static bool ColumnName(ref string name, IEnumerable<string> takenNames, out string errorMessage)
        {
            if (global::MelsaVan.StringExtensions.IsBlank(name))
            {
                errorMessage = Localizer.Translate(wxDc.FxDB.bJku(291146));
                return false;
            }
            if (!new Regex(wxDc.FxDB.bJku(291266)).Match(name).Success)
            {
                errorMessage = Localizer.Translate(wxDc.FxDB.bJku(291324));
                return false;
            }
            name = name.Replace(wxDc.FxDB.bJku(3272), wxDc.FxDB.bJku(68758));
            // The limit applies before the numeric suffix is added, so a unique name can be longer
            // than 50 characters.
            if (name.Length > 50)
            {
                name = name.Substring(0, 50);
            }
            string candidate = name;
            int suffix = 1;
            while (takenNames.Any(takenName => takenName == candidate))
            {
                candidate = name + suffix.ToString();
                suffix++;
            }
            name = candidate;
            errorMessage = "";
            return true;
        }

        public static NJk.BJN mTLw(object text)
        {
            return new NJk.BJN((string)text);
        }

        public static NJk.BJN uTLt(Guid id)
        {
            return new NJk.BJN(id);
        }

        public static NJk.BJN KTLh(BmV.ImageAsset image, object text)
        {
            return new NJk.BJN(image, (string)text);
        }

        public static NJk.BJN OTLM(object literal)
        {
            return new NJk.BJN((Quaratia.DocumentModel.Expressions.StringLiteral)literal);
        }

        /// <summary>
        /// A cell value made from a widget's content: an image box gives its image (labelled with
        /// the translated image label), or the empty value when it has none; any other widget
        /// (which must be an oJ2) gives its text, or the empty value when that is blank (readable
        /// twin: RepeaterDataset.CreateValueFromWidget).
        /// </summary>
        public static NJk.BJN GetValue(object widget)
        {
            Quaratia.DocumentModel.Objects.ImageBox imageBox = widget as Quaratia.DocumentModel.Objects.ImageBox;
            if (imageBox != null)
            {
                BmV.ImageAsset image = imageBox.Image;
                if (!image.IsEmpty())
                {
                    return KTLh(imageBox.Image, Localizer.Translate(wxDc.FxDB.bJku(198898)));
                }
                return NJk.BJN.CTjm;
            }
            if (global::MelsaVan.StringExtensions.IsBlank(((YJv.oJ2)widget).Text))
            {
                return NJk.BJN.CTjm;
            }
            return mTLw(((YJv.oJ2)widget).Text);
        }
    }
}
