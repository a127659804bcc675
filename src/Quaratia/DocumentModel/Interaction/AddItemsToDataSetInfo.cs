/*
 * Keeps a private copy of a source table's column layout for an action that adds items to a data
 * set, along with a map from each source column id to the id of its counterpart in the copy. r1ro
 * builds the copy on first use and later brings it back in line with the source by deleting,
 * renaming, moving and inserting columns. RegisterRepeaterScope is what triggers that sync. n1rQ
 * swaps in a different table and rewires the map by column name. GetText and GetInfoText report a
 * count taken from the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using lLQ0;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    public class AddItemsToDataSetInfo : ActionInfo
    {
        /// <summary>
        /// Null until r1ro first runs or a table is assigned; while it is null, GetText returns
        /// empty text and GetInfoText uses a count of zero.
        /// </summary>
        private UJo.BJY addDataSet;

        /// <summary>
        /// Keyed by the id (RCFt) of a column in the table passed to r1ro, valued by the id of the
        /// matching column in AddDataSet; it has to stay in step with AddDataSet's columns.
        /// </summary>
        private readonly Dictionary<Guid, Guid> actualColToAddCol = new Dictionary<Guid, Guid>();

        public AddItemsToDataSetInfo(gzw.qzn page)
            : base(page)
        {
        }

        public AddItemsToDataSetInfo(gzw.qzn page, Guid setId)
            : base(page, setId)
        {
        }

        public override string GetText(CF6.oFZ widget = null)
        {
            if (AddDataSet != null)
            {
                return Localizer.Format(ELQe.ULf1(340652), AddDataSet.lTjr());
            }

            return string.Empty;
        }

        public override string GetInfoText(string formattedName, CF6.oFZ widget)
        {
            int num = ((AddDataSet != null) ? AddDataSet.lTjr() : 0);
            string arg = Localizer.Translate(ELQe.ULf1(340274));
            object obj = num;
            // Any count of 1 or less, including the zero used when AddDataSet is null, picks the
            // first of the two translated words; a count of 2 or more picks the second.
            object obj2 = ((num <= 1) ? Localizer.Translate(ELQe.ULf1(340680)) : Localizer.Translate(ELQe.ULf1(299588)));
            return string.Format(ELQe.ULf1(205688), formattedName, arg, obj, obj2);
        }

        public override void RegisterRepeaterScope(UJo.BJY copiedForPageId, UJo.BJY copiedForCmas)
        {
            // copiedForPageId is not used; with no source table there is nothing to mirror.
            if (copiedForCmas != null)
            {
                r1ro(copiedForCmas);
            }
        }

        public UJo.BJY AddDataSet
        {
            get
            {
                return addDataSet;
            }
            set
            {
                addDataSet = value;
            }
        }

        public IDictionary<Guid, Guid> ActualColToAddCol => actualColToAddCol;

        /// <summary>
        /// Returns true only from the sync branch, and only when a column was removed, renamed,
        /// moved or added; the first build always returns false.
        /// </summary>
        public bool r1ro(UJo.BJY actual)
        {
            bool result = false;
            if (AddDataSet == null)
            {
                // The new table is expected to already hold a column at index 0, which is renamed
                // rather than inserted; columns are inserted only from index 1 up.
                UJo.BJY newTable = new UJo.BJY(Vmsi());
                fJ1.EJ5 newColumn = newTable.fTj9(0);
                fJ1.EJ5 actualColumn = actual.fTj9(0);
                newColumn.Name = actualColumn.Name;
                actualColToAddCol[actualColumn.RCFt()] = newColumn.RCFt();
                int num = 1;
                while (num < actual.dTj8())
                {
                    actualColumn = actual.fTj9(num);
                    newTable.DTj5(num, true, null);
                    newColumn = newTable.fTj9(num);
                    newColumn.Name = actualColumn.Name;
                    actualColToAddCol[actualColumn.RCFt()] = newColumn.RCFt();
                    num++;
                }
                AddDataSet = newTable;
            }
            else
            {
                // Collected into a list first so the map is not changed while its keys are being
                // enumerated; a vTj2 result of -1 means the source no longer has that column.
                List<Guid> list = actualColToAddCol.Keys.Where((Guid id) => actual.vTj2(id) == -1).ToList();
                if (list.Any())
                {
                    result = true;
                }

                foreach (Guid item in list)
                {
                    // The copy's column is deleted before the map entry is removed, so the stored
                    // id is still there for the lookup.
                    AddDataSet.DeleteColumn(AddDataSet.vTj2(actualColToAddCol[item]));
                    actualColToAddCol.Remove(item);
                }

                // Example: source A,C,B with the map holding A and B and copy A,B. A is already at
                // 0; C is unmapped, so a column is inserted at 1, giving A,C',B; B is then already
                // at 2, and the result is true.
                int colIndex = 0;
                while (colIndex < actual.dTj8())
                {
                    fJ1.EJ5 actualColumn = actual.fTj9(colIndex);
                    if (actualColToAddCol.ContainsKey(actualColumn.RCFt()))
                    {
                        fJ1.EJ5 addColumn = AddDataSet.nTjd(actualColToAddCol[actualColumn.RCFt()]);
                        if (addColumn.Name != actualColumn.Name)
                        {
                            result = true;
                            addColumn.Name = actualColumn.Name;
                        }

                        int columnId = AddDataSet.vTj2(addColumn.RCFt());
                        int targetIndex = actual.vTj2(actualColumn.RCFt());
                        if (columnId != targetIndex)
                        {
                            result = true;
                            // Columns are handled left to right, so positions before colIndex are
                            // already settled when a column is moved.
                            AddDataSet.bTjn(columnId, targetIndex, fireEvents: true);
                        }
                    }
                    else
                    {
                        result = true;
                        AddDataSet.DTj5(colIndex, true, null);
                        fJ1.EJ5 addColumn = AddDataSet.fTj9(colIndex);
                        addColumn.Name = actualColumn.Name;
                        actualColToAddCol[actualColumn.RCFt()] = addColumn.RCFt();
                    }

                    colIndex++;
                }
            }

            return result;
        }

        /// <summary>
        /// Each mapped copy column's name is looked up in table and the map value is replaced with
        /// that column's id. Names are read from the old AddDataSet, so it is replaced only after
        /// the loop, and every mapped name must exist in table.
        /// </summary>
        public void n1rQ(UJo.BJY table)
        {
            // Keys are copied to a list because values are reassigned inside the loop.
            foreach (Guid item in actualColToAddCol.Keys.ToList())
            {
                Guid key = actualColToAddCol[item];
                string name = AddDataSet.nTjd(key).Name;
                Guid value = table.hTjH(name).RCFt();
                actualColToAddCol[item] = value;
            }
            AddDataSet = table;
        }

        public override string TypeName => ELQe.ULf1(305986);

        public override void LoadObjectData()
        {
        }
    }
}
