using CIaT;
using GO01;
using KvmD;
using RIkh;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using tV0a;
using iygO;
using lLQ0;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Holds the rows an add-items action inserts into a repeater's data set, with its own table
    /// whose columns are kept matched to the target set's columns.
    /// </summary>
    public class AddItemsToDataSetInfo : ActionInfo
    {
        private WIkm addDataSet;

        /// <summary>
        /// Maps each column id in the target data set to the id of the matching column in
        /// AddDataSet; r1ro and n1rQ keep this in step with both tables.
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

        public override string GLPQ(AygU widget = null)
        {
            if (AddDataSet != null)
            {
                return AIVB.sIVi.CIVm(ELQe.ULf1(340652), AddDataSet.pI7c());
            }

            return string.Empty;
        }

        public override string bLPf(string formattedName, AygU widget)
        {
            // A null AddDataSet counts as zero rows, so the singular label is chosen.
            int num = ((AddDataSet != null) ? AddDataSet.pI7c() : 0);
            string arg = AIVB.sIVi.UIVh(ELQe.ULf1(340274));
            object obj = num;
            // One row or fewer takes the singular label, more than one takes the plural.
            object obj2 = ((num <= 1) ? AIVB.sIVi.UIVh(ELQe.ULf1(340680)) : AIVB.sIVi.UIVh(ELQe.ULf1(299588)));
            return string.Format(ELQe.ULf1(205688), formattedName, arg, obj, obj2);
        }

        public override void WLPo(WIkm copiedForPageId, WIkm copiedForCmas)
        {
            // When a copy has no target data set, the existing table and mapping stay as they are.
            if (copiedForCmas != null)
            {
                r1ro(copiedForCmas);
            }
        }

        public WIkm AddDataSet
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
        /// Builds or resyncs AddDataSet against the target set's columns and returns true only when
        /// an existing table had to change; the first build always returns false.
        /// </summary>
        public bool r1ro(WIkm actual)
        {
            bool result = false;
            if (AddDataSet == null)
            {
                // The new table starts with one column, so column 0 is renamed in place and only
                // columns from 1 up are inserted.
                WIkm newTable = new WIkm(Vmsi());
                wIaH newColumn = newTable.AIkC(0);
                wIaH actualColumn = actual.AIkC(0);
                newColumn.Name = actualColumn.Name;
                actualColToAddCol[actualColumn.bLCT()] = newColumn.bLCT();
                int num = 1;
                while (num < actual.GIk7())
                {
                    actualColumn = actual.AIkC(num);
                    newTable.pIk8(num, true, null);
                    newColumn = newTable.AIkC(num);
                    newColumn.Name = actualColumn.Name;
                    actualColToAddCol[actualColumn.bLCT()] = newColumn.bLCT();
                    num++;
                }
                AddDataSet = newTable;
            }
            else
            {
                // The list is taken before deleting, because entries cannot be removed from the
                // dictionary while its keys are being enumerated.
                List<Guid> list = actualColToAddCol.Keys.Where((Guid id) => actual.HIk5(id) == -1).ToList();
                if (list.Any())
                {
                    result = true;
                }

                foreach (Guid item in list)
                {
                    AddDataSet.DeleteColumn(actualColToAddCol[item]);
                    actualColToAddCol.Remove(item);
                }

                // Walking in target order and moving each column to its target index leaves
                // AddDataSet in the same order; for example, a column at 2 that belongs at 0 moves
                // to 0 before index 1 is looked at.
                int colIndex = 0;
                while (colIndex < actual.GIk7())
                {
                    wIaH actualColumn = actual.AIkC(colIndex);
                    if (actualColToAddCol.ContainsKey(actualColumn.bLCT()))
                    {
                        wIaH addColumn = AddDataSet.hIkD(actualColToAddCol[actualColumn.bLCT()]);
                        if (addColumn.Name != actualColumn.Name)
                        {
                            result = true;
                            addColumn.Name = actualColumn.Name;
                        }

                        // The index is read again on every pass, because earlier moves and inserts
                        // shift positions.
                        int columnId = AddDataSet.HIk5(addColumn.bLCT());
                        int targetIndex = actual.HIk5(actualColumn.bLCT());
                        if (columnId != targetIndex)
                        {
                            result = true;
                            AddDataSet.PI7x(columnId, targetIndex, fireEvent: true);
                        }
                    }
                    else
                    {
                        // A target column with no mapping gets a new column inserted at the same
                        // index, so order holds without a move.
                        result = true;
                        AddDataSet.pIk8(colIndex, true, null);
                        wIaH addColumn = AddDataSet.AIkC(colIndex);
                        addColumn.Name = actualColumn.Name;
                        actualColToAddCol[actualColumn.bLCT()] = addColumn.bLCT();
                    }

                    colIndex++;
                }
            }

            return result;
        }

        /// <summary>
        /// Swaps in a replacement table and maps columns again by name, so every mapped column's
        /// name must exist in the new table.
        /// </summary>
        public void n1rQ(WIkm table)
        {
            // The keys are copied first because the dictionary values are reassigned inside the
            // loop.
            foreach (Guid item in actualColToAddCol.Keys.ToList())
            {
                Guid key = actualColToAddCol[item];
                string name = AddDataSet.hIkD(key).Name;
                Guid value = table.nIkR(name).bLCT();
                actualColToAddCol[item] = value;
            }
            // Assigned last, because the loop reads the old table through AddDataSet.
            AddDataSet = table;
        }

        public override string TypeName => ELQe.ULf1(305986);
    }
}
