/*
 * Stores the table behind a repeater: an ordered list of column descriptions and a list of rows,
 * each row holding one cell per column, keyed by the column's identifier. Both lists live in
 * cached saveables, so the override settings decide which list is current. Structural edits raise
 * DatasetChanged before they change anything, and cell or column-name edits raise ValueChanging
 * and ValueChanged around the assignment. A registry of images, kept in three dictionaries, gives
 * each image a unique name and counts its uses; it is rebuilt from the image cells after loading.
 * The class also records which widget ids were copied to which, so copies can be traced back to
 * their originals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Model;
using Quaratia.Reporting;
using Quaratia.Translation;
using Quaratia.Validation;
using QuaratiaReferences;
using Plugins;
using Wintellect.PowerCollections;
using StringUtil = global::MelsaVan.StringExtensions;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel
{
    /// <summary>
    /// This class holds all the logic for the data sets of a repeater.
    /// </summary>
    public class RepeaterDataset : Saveable, IVariableContainer
    {
        public static DatasetValue DefaultValue;

        /// <summary>
        /// Maps an image's key to the unique name it was registered under. It is kept in step with
        /// imagesByName and imageReferenceCounts: registering adds to all three and removing drops
        /// from all three.
        /// </summary>
        private readonly Dictionary<string, string> imageNamesByKey = new Dictionary<string, string>();
        /// <summary>
        /// Maps each registered name to its image; the reverse direction of imageNamesByKey.
        /// </summary>
        private readonly Dictionary<string, ImageResource> imagesByName = new Dictionary<string, ImageResource>();
        /// <summary>
        /// Use count per registered name. It starts at 0 on registration and is changed only
        /// through AddImageReference and RemoveImageReference; RemoveUnusedImages drops names whose
        /// count is 0.
        /// </summary>
        private readonly Dictionary<string, int> imageReferenceCounts = new Dictionary<string, int>();
        private BaseDiagramObject owner;
        private RepeaterDataset parentDataset;
        /// <summary>
        /// Maps an original widget id to the ids of all its copies. A list is used because one
        /// original can be copied more than once.
        /// </summary>
        private readonly Dictionary<Guid, List<Guid>> copiedIds = new Dictionary<Guid, List<Guid>>();
        private readonly global::lIy9.WeakEvent<DatasetValueChangeEventArgs> valueChanging = new global::lIy9.WeakEvent<DatasetValueChangeEventArgs>();
        private readonly global::lIy9.WeakEvent<DatasetValueChangeEventArgs> valueChanged = new global::lIy9.WeakEvent<DatasetValueChangeEventArgs>();
        private readonly global::pIyO.SimpleWeakEvent datasetChanged = new global::pIyO.SimpleWeakEvent();
        /// <summary>
        /// Column descriptions. The list is read and replaced through Columns, and ApplyOverride
        /// decides which list is current.
        /// </summary>
        private readonly CachedSaveable<List<DatasetColumnProperties>> columns = new CachedSaveable<List<DatasetColumnProperties>>(null, true);
        /// <summary>
        /// Row list. It is read and replaced through Rows, and ApplyOverride decides which list is
        /// current.
        /// </summary>
        private readonly CachedSaveable<List<RowData>> rows = new CachedSaveable<List<RowData>>(null, true);
        private readonly global::pIyO.SimpleWeakEvent refreshRequested = new global::pIyO.SimpleWeakEvent();

        /// <summary>
        /// Reset creates empty lists, then AddColumn adds one default-named column. A new data set
        /// therefore starts with one column and no rows, and it raises DatasetChanged once.
        /// </summary>
        public RepeaterDataset(Project project) : base(project)
        {
            Reset();
            AddColumn();
        }

        public RepeaterDataset(Project project, Guid id) : base(project, id)
        {
            Reset();
            AddColumn();
        }

        #region Images

        /// <summary>
        /// Returns the live key collection of the registry, not a snapshot.
        /// </summary>
        public IEnumerable<string> ImageKeys()
        {
            return imageNamesByKey.Keys;
        }

        public IEnumerable<ImageResource> Images()
        {
            return imagesByName.Values;
        }

        /// <summary>
        /// Registers an image under a name that is unique within this data set. An image that is already
        /// registered keeps its existing name.
        /// </summary>
        public Pair<ImageResource, string> RegisterImage(ImageResource image, string name)
        {
            if (imageNamesByKey.ContainsKey(image.GetKey()))
            {
                name = imageNamesByKey[image.GetKey()];
                image = imagesByName[name];
            }
            else
            {
                // A new image whose name is taken gets a numbered variant. The base name is the
                // text before the last dot, and the extension is a string-table entry followed by
                // the text after that dot; a name with no dot gets no extension. Numbers are tried
                // from 0 upward, so with the name and number 0 already taken, the first free
                // candidate uses number 1.
                if (imagesByName.ContainsKey(name))
                {
                    int dotIndex = name.LastIndexOf('.');
                    string baseName = dotIndex != -1 ? name.Substring(0, dotIndex) : name;
                    string extension = dotIndex != -1 ? StringTable.Get(1512) + name.Substring(dotIndex + 1) : "";
                    int number = 0;
                    while (true)
                    {
                        string candidate = string.Format(StringTable.Get(291120), baseName, number, extension);
                        if (!imagesByName.ContainsKey(candidate))
                        {
                            name = candidate;
                            break;
                        }
                        number++;
                    }
                }
                imageNamesByKey[image.GetKey()] = name;
                imagesByName[name] = image;
                // A new name starts with zero uses. A caller that places the image in a cell must
                // call AddImageReference, as OnLoadComplete does.
                imageReferenceCounts[name] = 0;
            }
            return new Pair<ImageResource, string>(image, name);
        }

        /// <summary>
        /// Forgets every registered image that is no longer referenced.
        /// </summary>
        public void RemoveUnusedImages()
        {
            // The names to drop are gathered first because the dictionary can't be changed while
            // its keys are being enumerated.
            List<string> unused = new List<string>();
            foreach (string name in imageReferenceCounts.Keys)
            {
                if (imageReferenceCounts[name] == 0)
                {
                    unused.Add(name);
                }
            }

            foreach (string name in unused)
            {
                // The key is read from the stored image so that the entry in imageNamesByKey can
                // be removed as well.
                ImageResource image = imagesByName[name];
                string key = image.GetKey();
                imageNamesByKey.Remove(key);
                imagesByName.Remove(name);
                imageReferenceCounts.Remove(name);
            }
        }

        /// <summary>
        /// The key must be registered. An unknown key throws KeyNotFoundException from the
        /// dictionary lookup, while an unknown name in GetImageByName gives ImageResource.Empty.
        /// </summary>
        public ImageResource GetImageByKey(string key)
        {
            return GetImageByName(imageNamesByKey[key]);
        }

        public ImageResource GetImageByName(string name)
        {
            if (imagesByName.ContainsKey(name))
            {
                return imagesByName[name];
            }
            return ImageResource.Empty;
        }

        /// <summary>
        /// The image must already be registered, otherwise the dictionary lookups throw. The count
        /// is found through key to name, so two different image objects that share a key share one
        /// count.
        /// </summary>
        public void AddImageReference(ImageResource image)
        {
            string name = imageNamesByKey[image.GetKey()];
            int count = imageReferenceCounts[name];
            imageReferenceCounts[name] = count + 1;
        }

        /// <summary>
        /// Takes one use off the count stored under the image's name. RemoveUnusedImages drops only
        /// entries whose count is exactly 0.
        /// </summary>
        public void RemoveImageReference(ImageResource image)
        {
            string name = imageNamesByKey[image.GetKey()];
            int count = imageReferenceCounts[name];
            imageReferenceCounts[name] = count - 1;
        }

        #endregion

        #region Copying

        public BaseDiagramObject Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        public RepeaterDataset ParentDataset
        {
            get
            {
                return parentDataset;
            }
            // Giving the data set a new parent empties the copy map, so ids recorded under the old
            // parent are not kept.
            set
            {
                parentDataset = value;
                ClearCopiedIds();
            }
        }

        public Dictionary<Guid, List<Guid>> CopiedIds
        {
            get
            {
                return copiedIds;
            }
        }

        public void ClearCopiedIds()
        {
            CopiedIds.Clear();
        }

        /// <summary>
        /// Records the ids of a widget and its copy, walking down through all of their children.
        /// </summary>
        public void MapCopiedIds(BaseDiagramObject original, BaseDiagramObject copy)
        {
            AddCopiedId(original.GetId(), copy.GetId());
            List<BaseDiagramObject> originalChildren = new List<BaseDiagramObject>();
            List<BaseDiagramObject> copiedChildren = new List<BaseDiagramObject>();

            // Children are collected from three sources in a fixed order, the same for both
            // widgets: container children, the children of a referenced page's diagram, and then
            // each panel diagram of a dynamic panel by index.
            IDiagramObjectContainer originalContainer = original as IDiagramObjectContainer;
            if (originalContainer != null)
            {
                IDiagramObjectContainer copiedContainer = (IDiagramObjectContainer)copy;
                originalChildren.AddRange(originalContainer.DiagramObjects);
                copiedChildren.AddRange(copiedContainer.DiagramObjects);
            }

            ReferenceDiagramObject originalReference = original as ReferenceDiagramObject;
            if (originalReference != null)
            {
                ReferenceDiagramObject copiedReference = (ReferenceDiagramObject)copy;
                originalChildren.AddRange(originalReference.ReferredPage.Diagram.DiagramObjects);
                copiedChildren.AddRange(copiedReference.ReferredPage.Diagram.DiagramObjects);
            }

            DynamicPanel originalPanel = original as DynamicPanel;
            if (originalPanel != null)
            {
                DynamicPanel copiedPanel = (DynamicPanel)copy;
                for (int i = 0; i < originalPanel.PanelDiagrams.Count(); i++)
                {
                    originalChildren.AddRange(originalPanel.GetPanelDiagram(i).DiagramObjects);
                    copiedChildren.AddRange(copiedPanel.GetPanelDiagram(i).DiagramObjects);
                }
            }

            // Each pair of children is handled in turn, so the map covers the whole subtree below
            // the copied widget.
            for (int i = 0; i < originalChildren.Count; i++)
            {
                MapCopiedIds(originalChildren[i], copiedChildren[i]);
            }

            // For a repeater, the copy is given the original's data set and base diagram instead
            // of separate copies. The original's data set is made a child of this one; setting
            // ParentDataset also clears that data set's own copy map.
            Repeater originalRepeater = original as Repeater;
            if (originalRepeater != null)
            {
                Repeater copiedRepeater = (Repeater)copy;
                originalRepeater.Data.ParentDataset = this;
                copiedRepeater.Data = originalRepeater.Data;
                copiedRepeater.BaseDiagram = originalRepeater.BaseDiagram;
            }
        }

        /// <summary>
        /// Creates the list the first time an original id is seen. Later copies of the same
        /// original are appended, so the same copy id can appear more than once.
        /// </summary>
        public void AddCopiedId(Guid originalId, Guid copyId)
        {
            if (!CopiedIds.ContainsKey(originalId))
            {
                CopiedIds[originalId] = new List<Guid>();
            }
            CopiedIds[originalId].Add(copyId);
        }

        #endregion

        #region Change Listening

        public event EventHandler<DatasetValueChangeEventArgs> ValueChanging
        {
            add
            {
                valueChanging.Add(value, true);
            }
            remove
            {
                valueChanging.Remove(value);
            }
        }

        private void OnValueChanging(DatasetValueChangeEventArgs args)
        {
            valueChanging.Raise(this, args);
        }

        public event EventHandler<DatasetValueChangeEventArgs> ValueChanged
        {
            add
            {
                valueChanged.Add(value, true);
            }
            remove
            {
                valueChanged.Remove(value);
            }
        }

        private void OnValueChanged(DatasetValueChangeEventArgs args)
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

        /// <summary>
        /// Raises DatasetChanged for callers outside the class. The internal edit methods raise it
        /// before they change anything.
        /// </summary>
        public void NotifyDatasetChanged()
        {
            OnDatasetChanged();
        }

        public event EventHandler RefreshRequested
        {
            add
            {
                refreshRequested.Add(value, true);
            }
            remove
            {
                refreshRequested.Remove(value);
            }
        }

        public void RaiseRefreshRequested()
        {
            refreshRequested.Raise(this, EventArgs.Empty);
        }

        #endregion

        #region Overrides

        public bool RowsOverridden
        {
            get
            {
                return rows.Overridden;
            }
        }

        /// <summary>
        /// Columns are overridden with a list of copies made with Copy(), so changes under the
        /// override leave the base columns alone. Rows are overridden with a new list that holds
        /// the same RowData objects.
        /// </summary>
        public void ApplyOverride(OverrideSettings settings)
        {
            columns.ApplyOverride(settings, list => list.Select(column => (DatasetColumnProperties)column.Copy()).ToList());
            // When the override is turned on or enabled, each existing row gets the settings
            // before the row list is switched. Otherwise the list is switched first and the rows
            // of the list then current get the settings.
            if (settings.Override || settings.Enable)
            {
                foreach (RowData row in Rows)
                {
                    row.ApplyOverride(settings);
                }
                rows.ApplyOverride(settings, list => new List<RowData>(list));
            }
            else
            {
                rows.ApplyOverride(settings, null);
                foreach (RowData row in Rows)
                {
                    row.ApplyOverride(settings);
                }
            }
        }

        #endregion

        /// <summary>
        /// Assigns the lists through the Columns and Rows setters, which store them in the cached
        /// saveables.
        /// </summary>
        private void Reset()
        {
            Columns = new List<DatasetColumnProperties>();
            Rows = new List<RowData>();
        }

        /// <summary>
        /// Brings every page link in the data set up to date with the page it points to.
        /// </summary>
        public void RefreshPageLinks()
        {
            // Goes through every cell in row-major order and rewrites each Page cell with its text
            // and the reference of the sitemap page that the text finds. The loop stops at the
            // first Page cell whose page is not found, and later cells are not visited. The
            // rewrite is done through SetCellValue, so it raises DatasetChanged and the value
            // events.
            for (int rowIndex = 0; rowIndex < GetRowCount(); rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < GetColumnCount(); columnIndex++)
                {
                    DatasetValue value = GetCellValue(rowIndex, columnIndex);
                    if (value.Type == DataType.Page)
                    {
                        var page = GetProject().GetSitemap().FindPage(value.GetText());
                        if (page == null)
                        {
                            return;
                        }
                        SetCellValue(rowIndex, columnIndex, new DatasetValue(value.GetText(), page.GetReference()), true, true);
                    }
                }
            }
        }

        #region Columns

        public List<DatasetColumnProperties> Columns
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

        public int GetColumnCount()
        {
            return Columns.Count;
        }

        public DatasetColumnProperties GetColumn(Guid id)
        {
            return GetColumn(GetColumnIndex(id));
        }

        /// <summary>
        /// An out-of-range index, including the -1 that GetColumnIndex returns for an unknown id,
        /// gives null instead of throwing.
        /// </summary>
        public DatasetColumnProperties GetColumn(int index)
        {
            if (index >= 0 && index < GetColumnCount())
            {
                return Columns[index];
            }
            return null;
        }

        /// <summary>
        /// Compares lower-cased names, so "Price" finds a column named "PRICE". The first match
        /// wins, and null is returned when nothing matches.
        /// </summary>
        public DatasetColumnProperties GetColumnByName(string name)
        {
            name = name.ToLower();
            return Columns.FirstOrDefault(column => column.Name.ToLower().Equals(name));
        }

        public DatasetColumnProperties GetColumnByLinkedWidget(WidgetPath linkedWidgetPath)
        {
            return Columns.FirstOrDefault(column => column.HasLinkedWidget() && column.GetLinkedWidget().Matches(linkedWidgetPath));
        }

        public Guid GetColumnId(int index)
        {
            if (index >= 0 && index < Columns.Count)
            {
                return Columns[index].Identifier;
            }
            return Guid.Empty;
        }

        public int GetColumnIndex(Guid id)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].Identifier == id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Checks a proposed column name and makes it unique among the taken names.
        /// </summary>
        public static bool ColumnName(ref string name, IEnumerable<string> takenNames, out string errorMessage)
        {
            if (StringUtil.IsBlank(name))
            {
                errorMessage = Translator.Translate(StringTable.Get(291146));
                return false;
            }
            if (!new Regex(StringTable.Get(291266)).Match(name).Success)
            {
                errorMessage = Translator.Translate(StringTable.Get(291324));
                return false;
            }
            name = name.Replace(StringTable.Get(3272), StringTable.Get(68758));
            if (name.Length > 50)
            {
                name = name.Substring(0, 50);
            }
            string candidate = name;
            errorMessage = Translator.Translate(StringTable.Get(291546));
            int suffix = 1;
            while (true)
            {
                // The taken names are checked again for every candidate. The loop ends only when a
                // free candidate is found, so a finite set of taken names always gives a result.
                if (takenNames.All(takenName => takenName != candidate))
                {
                    name = candidate;
                    errorMessage = "";
                    return true;
                }
                candidate = name + suffix.ToString();
                suffix++;
            }
        }

        public void AddColumn()
        {
            int count = GetColumnCount();
            InsertColumn(count, true, null);
        }

        /// <summary>
        /// DatasetChanged is raised before the column is inserted. Every existing row then gets an
        /// empty cell for the new column, so each row keeps one cell per column.
        /// </summary>
        public void InsertColumn(int index, bool fireEvents = true, string name = null)
        {
            if (fireEvents)
                OnDatasetChanged();
            DatasetColumnProperties column = new DatasetColumnProperties(GetProject(), name ?? NextColumnName());
            Columns.Insert(index, column);
            foreach (RowData row in Rows)
            {
                row.Add(new DatasetCell(column.Identifier, "", GetProject()));
            }
        }

        public IEnumerable<string> GetColumnNames()
        {
            return Columns.Select(column => column.Name);
        }

        public IEnumerable<string> GetColumnNames(bool bracketed)
        {
            return Columns.Select(column => GetColumnNamePrefix(bracketed) + column.Name);
        }

        /// <summary>
        /// Drops the last character of the prefix. The prefix must not be empty, because Substring
        /// would then get a negative length and throw.
        /// </summary>
        public static string GetTrimmedColumnNamePrefix(bool bracketed)
        {
            string prefix = GetColumnNamePrefix(bracketed);
            return prefix.Substring(0, prefix.Length - 1);
        }

        public static string GetColumnNamePrefix(bool bracketed)
        {
            if (bracketed)
            {
                return StringTable.Get(291672);
            }
            return StringTable.Get(92988);
        }

        /// <summary>
        ///     Deletes the data set column with the specified id.
        /// </summary>
        /// <param name="id"> The id of the column to delete. </param>
        public void DeleteColumn(Guid id)
        {
            // An unknown id gives index -1, and the indexer on the next call then throws
            // ArgumentOutOfRangeException.
            DeleteColumn(GetColumnIndex(id), true);
        }

        /// <summary>
        ///     Deletes the data set column at the specified index.
        /// </summary>
        /// <param name="index"> Index of the column to delete. </param>
        /// <param name="fireEvents">Whether to notify data set change listeners before the delete operation.</param>
        public void DeleteColumn(int index, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            // The column object is read before it is removed so that each row can drop its cell
            // for that column.
            DatasetColumnProperties theCol = Columns[index];
            Columns.RemoveAt(index);
            foreach (var row in Rows)
            {
                row.Remove(theCol);
            }
        }

        public void MoveColumn(int fromIndex, int toIndex, bool fireEvents = true)
        {
            // Indices out of range return at once, before DatasetChanged is raised. Both indices
            // refer to the list as it is before the move.
            if (fromIndex < 0 || fromIndex >= GetColumnCount() || toIndex < 0 || toIndex >= GetColumnCount())
                return;
            if (fireEvents)
                OnDatasetChanged();
            DatasetColumnProperties column = GetColumn(fromIndex);
            Columns.RemoveAt(fromIndex);
            Columns.Insert(toIndex, column);
        }

        /// <summary>
        /// The index must be valid: GetColumn returns null for a bad index, and the call on it then
        /// throws.
        /// </summary>
        public void LinkColumnToWidget(WidgetPath linkedWidgetPath, int index, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            GetColumn(index).SetLinkedWidget(linkedWidgetPath);
        }

        /// <summary>
        /// Uses the first name that GetUnusedColumnNames produces.
        /// </summary>
        private string NextColumnName()
        {
            return GetUnusedColumnNames(1).First();
        }

        /// <summary>
        /// Produces default column names whose numbers are not yet in use.
        /// </summary>
        public IEnumerable<string> GetUnusedColumnNames(int count)
        {
            // The method is an iterator, so the used numbers are collected only when enumeration
            // begins. Existing names that start with the default prefix and end in a whole number
            // count as used. For example, with P1 and P3 taken, asking for two names gives P2 and
            // then P4.
            List<int> numbers = new List<int>();
            IEnumerable<string> suffixes = GetColumnNames()
                .Where(columnName => columnName.StartsWith(StringTable.Get(184272)))
                .Select(columnName => columnName.Substring(StringTable.Get(184272).Length));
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
                yield return StringTable.Get(184272) + candidate.ToString();
                // The candidate is moved past the number it just produced, so one call never
                // returns the same name twice.
                candidate++;
            }
        }

        public void RenameColumn(int index, string name, bool fireEvents = true)
        {
            DatasetColumnProperties column = GetColumn(index);
            // Row index -1 in the event arguments marks a change to a column header rather than to
            // a cell.
            DatasetValueChangeEventArgs args = new DatasetValueChangeEventArgs(new DatasetValue(column.Name), new DatasetValue(name), -1, index);
            if (fireEvents)
                OnValueChanging(args);
            column.Name = name;
            if (fireEvents)
                OnValueChanged(args);
        }

        #endregion

        #region Variables

        /// <summary>
        /// Only names of exactly two dot-separated parts are resolved. The first part must match
        /// one of two string-table entries, ignoring case, and the second part is looked up as a
        /// column name, also ignoring case. Any other name gives null.
        /// </summary>
        public IVariable GetVarByName(string name)
        {
            string[] parts = name.Split('.');
            if (parts.Length != 2)
            {
                return null;
            }
            string prefix = parts[0].ToLower();
            if (prefix == StringTable.Get(289568) || prefix == StringTable.Get(291698))
            {
                return GetColumnByName(parts[1]);
            }
            return null;
        }

        public IEnumerable<string> VariableNames
        {
            get
            {
                return Columns.Select(column => column.Name);
            }
        }

        #endregion

        #region Rows

        public List<RowData> Rows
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

        public int GetRowCount()
        {
            return Rows.Count;
        }

        public Guid GetRowId(int index)
        {
            return Rows[index].GetId();
        }

        /// <summary>
        /// Throws InvalidOperationException when no row has the id, because First is used instead
        /// of FirstOrDefault.
        /// </summary>
        public int GetRowIndex(Guid id)
        {
            return Rows.IndexOf(Rows.First(row => row.GetId() == id));
        }

        public void AddRow(bool fireEvents = true)
        {
            int count = GetRowCount();
            InsertRow(count, fireEvents);
        }

        /// <summary>
        /// The new row gets one empty cell per current column, built by CreateEmptyCell in column
        /// order. DatasetChanged is raised before the insert.
        /// </summary>
        public void InsertRow(int index, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            RowData row = new RowData(GetProject());
            foreach (DatasetCell cell in Columns.Select(CreateEmptyCell))
            {
                row.Add(cell);
            }
            Rows.Insert(index, row);
        }

        /// <summary>
        ///   Removes the row at the specified index.
        /// </summary>
        /// <param name = "index">The index to remove at. The range is [0, +Inf) and must be valid.</param>
        public void DeleteRow(int index, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            Rows.RemoveAt(index);
        }

        /// <summary>
        /// DatasetChanged is raised before the move. toIndex refers to the list after the row has
        /// been taken out, and invalid indices throw from the list.
        /// </summary>
        public void MoveRow(int fromIndex, int toIndex, bool fireEvents = true)
        {
            if (fireEvents)
                OnDatasetChanged();
            RowData row = Rows[fromIndex];
            Rows.RemoveAt(fromIndex);
            Rows.Insert(toIndex, row);
        }

        public void SortRows(Comparison<RowData> comparison)
        {
            Rows.Sort(comparison);
        }

        #endregion

        #region Values

        /// <summary>
        /// The argument is cast to string, so any other non-null type throws InvalidCastException.
        /// </summary>
        public static DatasetValue CreateTextValue(object text)
        {
            return new DatasetValue((string)text);
        }

        public static DatasetValue CreateIdValue(Guid id)
        {
            return new DatasetValue(id);
        }

        public static DatasetValue CreateImageValue(ImageResource image, object text)
        {
            return new DatasetValue(image, (string)text);
        }

        public static DatasetValue CreateLiteralValue(object literal)
        {
            return new DatasetValue((StringLiteral)literal);
        }

        /// <summary>
        /// Creates a cell value from the content of a widget: its image for image widgets, otherwise its text.
        /// </summary>
        public static DatasetValue CreateValueFromWidget(object widget)
        {
            ImageBox imageBox = widget as ImageBox;
            if (imageBox != null)
            {
                ImageResource image = imageBox.Image;
                if (!image.IsEmpty())
                {
                    return CreateImageValue(imageBox.Image, Translator.Translate(StringTable.Get(198898)));
                }
                return DatasetValue.Empty;
            }
            if (StringUtil.IsBlank(((BaseDiagramObject)widget).Text))
            {
                return DatasetValue.Empty;
            }
            return CreateTextValue(((BaseDiagramObject)widget).Text);
        }

        public DatasetCell GetCell(int rowIndex, int columnIndex)
        {
            // Only the upper bound is checked here. A negative column index throws from the list
            // indexer.
            if (columnIndex < Columns.Count)
            {
                return GetCell(rowIndex, Columns[columnIndex]);
            }
            return null;
        }

        private DatasetCell GetCell(int rowIndex, DatasetColumnProperties column)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count)
            {
                return null;
            }
            if (column == null)
            {
                return null;
            }
            return Rows[rowIndex].GetCell(column.Identifier);
        }

        /// <summary>
        /// Yields cells in row-major order. For example, with 2 rows and 3 columns the order is
        /// (0,0), (0,1), (0,2), (1,0), (1,1), (1,2).
        /// </summary>
        private IEnumerable<DatasetCell> AllCells()
        {
            for (int rowIndex = 0; rowIndex < GetRowCount(); rowIndex++)
            {
                RowData row = Rows[rowIndex];
                for (int columnIndex = 0; columnIndex < GetColumnCount(); columnIndex++)
                {
                    yield return row.GetCellForColumn(GetColumn(columnIndex));
                }
            }
        }

        /// <summary>
        /// Returns the value at the given position. A row index of -1 stands for the column header.
        /// </summary>
        public DatasetValue GetCellValue(int rowIndex, int columnIndex)
        {
            // A header or a position outside the table gives DatasetValue.Empty instead of null,
            // so callers can read the value's type without checking.
            if (rowIndex == -1)
            {
                DatasetColumnProperties column = GetColumn(columnIndex);
                if (column == null)
                {
                    return DatasetValue.Empty;
                }
                return new DatasetValue(column.Name);
            }
            DatasetCell cell = GetCell(rowIndex, columnIndex);
            if (cell == null)
            {
                return DatasetValue.Empty;
            }
            return cell.GetValue();
        }

        public void SetCellValue(int rowIndex, int columnIndex, DatasetValue value, bool notifyDataset = true, bool notifyValue = true)
        {
            SetCellValue(rowIndex, Columns[columnIndex], value, notifyDataset, notifyValue);
        }

        /// <summary>
        /// A row index out of range or a null column makes the call do nothing. When the checks
        /// pass, DatasetChanged is raised first, then ValueChanging with the old and new values,
        /// then the cell's inner value is replaced, and ValueChanged is raised last.
        /// </summary>
        public void SetCellValue(int rowIndex, DatasetColumnProperties column, DatasetValue value, bool notifyDataset = true, bool notifyValue = true)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count)
                return;
            if (column == null)
                return;
            if (notifyDataset)
                OnDatasetChanged();
            DatasetCell cell = Rows[rowIndex].GetCell(column.Identifier);
            DatasetValueChangeEventArgs args = new DatasetValueChangeEventArgs(cell.GetValue(), value, rowIndex, Columns.IndexOf(column));
            if (notifyValue)
                OnValueChanging(args);
            cell.Value = value.Value;
            if (notifyValue)
                OnValueChanged(args);
        }

        /// <summary>
        /// The column index is looked up once before the rows are searched. The result is (row,
        /// column) for the first row whose cell in that column has the id, or (-1, -1) when no row
        /// has it.
        /// </summary>
        public Pair<int, int> FindCell(Guid columnId, Guid cellId)
        {
            Pair<int, int> notFound = new Pair<int, int>(-1, -1);
            int columnIndex = GetColumnIndex(columnId);
            for (int rowIndex = 0; rowIndex < GetRowCount(); rowIndex++)
            {
                if (Rows[rowIndex].GetCell(columnId).GetId() == cellId)
                {
                    return new Pair<int, int>(rowIndex, columnIndex);
                }
            }
            return notFound;
        }

        private DatasetCell CreateEmptyCell(DatasetColumnProperties column)
        {
            return new DatasetCell(column.Identifier, "", GetProject());
        }

        #endregion

        public override string TypeName
        {
            get
            {
                return StringTable.Get(291722);
            }
        }

        protected override void OnLoadComplete()
        {
            // After loading, each image cell that holds a non-empty image is registered and
            // counted once. This rebuilds the use counts from the loaded cells, and it is done
            // before the base class finishes loading.
            foreach (DatasetCell cell in AllCells())
            {
                DatasetValue value = cell.GetValue();
                ImageResource image = value.GetImage();
                if (value.Type != DataType.Image)
                    continue;
                if (image == ImageResource.Empty)
                    continue;
                RegisterImage(image, value.GetImageName());
                AddImageReference(image);
            }
            base.OnLoadComplete();
        }
    }
}
