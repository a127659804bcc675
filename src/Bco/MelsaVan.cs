/*
 * Defines undoable edits for table data and for object layout. Cc8 fixes a row and column at
 * construction and passes that row to the data object for inserting or deleting. hcJ inserts on
 * commit and deletes on rollback, and TcH does the reverse. scG groups edits, takes its data and
 * selection queries from its first edit, and finishes every commit or rollback by optionally
 * resetting a repeater and then calling V28r on the data. Wcd checks a pasted cell grid against
 * the table, renaming clashing header names and trimming overflow columns, and forwards commit and
 * rollback to a group edit that zqjN must set first. UcX and acY capture object geometry, format
 * and connector ends before a change, and UcX.Apply writes its captured state back.
 */
namespace Bco
{
    /// <summary>
    /// Row and Column are readonly, so one instance always acts on the same row; InsertRow and
    /// DeleteRow pass that row together with the base class's Eqrb value to Data.
    /// </summary>
    public abstract class Cc8 : OcA.Scg
    {
        private readonly int rowIndex;
        private readonly int columnIndex;
        public int Row
        {
            get
            {
                return rowIndex;
            }
        }
        public int Column
        {
            get
            {
                return columnIndex;
            }
        }
        /// <summary>
        /// The option flag is forwarded to the base constructor unchanged; row and column are
        /// stored only after the base is built.
        /// </summary>
        protected Cc8(OR9.TRR data, int row, int column, bool option = true) : base(data, option)
        {
            Lraj.eraw.uYtZJ6();
            rowIndex = row;
            columnIndex = column;
        }
        protected void InsertRow()
        {
            Data.g2CM(Row, Eqrb);
        }
        protected void DeleteRow()
        {
            Data.DeleteRow(Row, Eqrb);
        }
    }
}
namespace xcU
{
    /// <summary>
    /// The row change is applied before base.Commit or base.RollBack runs, so the base step sees
    /// the table with the row already inserted (commit) or removed (rollback).
    /// </summary>
    public class hcJ : Bco.Cc8
    {
        public hcJ(OR9.TRR data, int row, int column, bool option = true) : base(data, row, column, option)
        {
            Lraj.eraw.uYtZJ6();
        }
        public override void Commit()
        {
            InsertRow();
            base.Commit();
        }
        public override void RollBack()
        {
            DeleteRow();
            base.RollBack();
        }
    }
}
namespace mc6
{
    /// <summary>
    /// Mirror of hcJ: committing removes the row and rolling back restores it, again before the
    /// base step; option has no default here.
    /// </summary>
    public class TcH : Bco.Cc8
    {
        public TcH(OR9.TRR data, int row, int column, bool option) : base(data, row, column, option)
        {
            Lraj.eraw.uYtZJ6();
        }
        public override void Commit()
        {
            DeleteRow();
            base.Commit();
        }
        public override void RollBack()
        {
            InsertRow();
            base.RollBack();
        }
    }
}
namespace Mc3
{
    public class scG : yLB.CompositeEdit, ycS.Vcn
    {
        /// <summary>
        /// Read through Nqja by Finish; when true, the repeater's before-item-load handling is
        /// reset after each commit or rollback.
        /// </summary>
        private bool resetItemLoad;
        [System.Runtime.CompilerServices.SpecialName]
        public bool Nqja()
        {
            return resetItemLoad;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void WqjH(bool value)
        {
            resetItemLoad = value;
        }
        /// <summary>
        /// Selection is taken entirely from the first edit returned by kg8Q, not merged across all
        /// grouped edits.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<FRF.sR1> GetObjectsToSelect(bool option = false)
        {
            return FHt.jHD.First<CL3.EditBase>(kg8Q()).GetObjectsToSelect(option);
        }
        public override System.Collections.Generic.IEnumerable<FRF.sR1> JFsE()
        {
            return FHt.jHD.First<CL3.EditBase>(kg8Q()).JFsE();
        }
        public void Add(CL3.EditBase edit)
        {
            base.Add(edit);
        }
        public void Add(CL3.EditBase[] edits)
        {
            base.Add(edits);
        }
        /// <summary>
        /// Finish runs after the base so the repeater reset and V28r see the state left by every
        /// grouped edit.
        /// </summary>
        public override void Commit()
        {
            base.Commit();
            Finish();
        }
        public override void RollBack()
        {
            base.RollBack();
            Finish();
        }
        /// <summary>
        /// Data is read once into a local; the repeater comes from data.c28G() viewed as Repeater,
        /// and V28r is called whether or not the flag is set.
        /// </summary>
        private void Finish()
        {
            OR9.TRR data = Data;
            if (Nqja())
            {
                ((object)data.c28G() as Quaratia.DocumentModel.Objects.Repeater).ResetOnBeforeItemLoad();
            }
            data.V28r();
        }
        /// <summary>
        /// The group has no data of its own; it uses the Data of its first edit seen as OcA.Scg.
        /// </summary>
        public OR9.TRR Data
        {
            get
            {
                return ((object)FHt.jHD.First<CL3.EditBase>(kg8Q()) as OcA.Scg).Data;
            }
        }
    }
}
namespace pcf
{
    public class Wcd : OcA.Scg
    {
        /// <summary>
        /// Keyed by column index; holds the replacement header cell for an existing or added column
        /// whose name clashed with a pasted header name.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<int, JRX.CellData> sq7Y;
        /// <summary>
        /// Number of pasted columns that fall past the table's last column; forced to 0 when
        /// addColumns is false.
        /// </summary>
        public readonly int Iq7n;
        /// <summary>
        /// Number of pasted rows that fall past the row count given by I2CZ().
        /// </summary>
        public readonly int Iq7c;
        /// <summary>
        /// True when startRow is -1, meaning the first grid row is pasted as column names.
        /// </summary>
        public readonly bool iq7I;
        private bool cancelled;
        private Mc3.scG groupEdit;
        private readonly int firstRow;
        private readonly int firstColumn;
        private readonly int rowCount;
        private readonly int columnCount;
        /// <summary>
        /// The base is built with false, and the cells array is changed in place, so the caller
        /// sees renamed headers and trimmed rows.
        /// </summary>
        public Wcd(OR9.TRR data, JRX.CellData[][] cells, int startColumn, int startRow, bool addColumns) : base(data, false)
        {
            Lraj.eraw.uYtZJ6();
            sq7Y = new System.Collections.Generic.Dictionary<int, JRX.CellData>();
            firstColumn = startColumn;
            firstRow = startRow;
            // YqjC returns firstRow, so firstRow must be assigned before this line. Example:
            // I2CZ() is 10, startRow 7 and 5 rows pasted gives 3 available rows and Iq7c 2.
            int availableRows = data.I2CZ() - YqjC();
            rowCount = cells.Length;
            Iq7c = global::MathUtilities.MathExtensions.Max(0, rowCount - availableRows);
            int availableColumns = data.Columns.Count - Uqjt();
            // Column count is taken from cells[0] alone, so an empty grid throws here.
            columnCount = cells[0].Length;
            Iq7n = global::MathUtilities.MathExtensions.Max(0, columnCount - availableColumns);
            int trimCount = 0;
            // Without adding columns the overflow becomes a trim count, and every row is cut to
            // fit later on.
            if (!addColumns)
            {
                trimCount = Iq7n;
                Iq7n = 0;
            }
            iq7I = startRow == -1;
            if (iq7I)
            {
                JRX.CellData[] header = cells[0];
                // Existing names minus those the header will overwrite. Example: names A,B,C,D,
                // startColumn 1, header length 2 removes B and C, leaving A and D; Min stops the
                // removal at the list end.
                System.Collections.Generic.List<string> remainingNames = new System.Collections.Generic.List<string>(data.q28R());
                remainingNames.RemoveRange(startColumn, global::MathUtilities.MathExtensions.Min(cells[0].Length, remainingNames.Count - startColumn));
                System.Collections.Generic.List<string> allNames = new System.Collections.Generic.List<string>(data.q28R());
                // allNames gets the existing names plus the names data.d2CT returns for a count of
                // header length + startColumn - K2C4().
                System.Collections.Generic.List<string> addedNames = FHt.jHD.c2ed<string>(data.d2CT(cells[0].Length + startColumn - data.K2C4()));
                allNames.AddRange((System.Collections.Generic.IEnumerable<string>)addedNames);
                System.Collections.Generic.List<string> duplicates = new System.Collections.Generic.List<string>();
                for (int o = 0; o < header.Length; ++o)
                {
                    JRX.CellData cell = header[o];
                    string name = cell.t20a();
                    string error;
                    // ColumnName may change name through ref. On failure a message is shown, the
                    // cancelled flag is set, and the constructor returns at once, so later
                    // headers, duplicate handling and trimming are skipped.
                    if (!OR9.TRR.ColumnName(ref name, remainingNames, out error))
                    {
                        ShowError(error);
                        return;
                    }
                    cell.F20Z(name);
                    // The accepted name joins remainingNames so later header cells are checked
                    // against it, as when two pasted headers are equal.
                    remainingNames.Add(name);
                    // Clashes are counted against existing names, added names and earlier headers
                    // alike.
                    if (allNames.Contains(name))
                    {
                        duplicates.Add(name);
                    }
                    allNames.Add(name);
                    // The updated cell is stored back into the header array.
                    header[o] = cell;
                }
                // Each clashing name is located as an existing column via B2CA and z2Cx, or else
                // by its place among added names counted from K2C4(). Example: added names X1,X2
                // with K2C4() 4 gives X2 the index 5. If neither finds it, the entry is keyed -1.
                foreach (string duplicate in duplicates)
                {
                    pRH.CRU column = data.B2CA(duplicate);
                    int index;
                    if (MryA.pryg.op_Inequality((object)column, (object)null))
                    {
                        index = data.z2Cx(column.KFZy());
                    }
                    else
                    {
                        index = -1;
                    }
                    if (index == -1)
                    {
                        int position = data.K2C4();
                        foreach (string added in addedNames)
                        {
                            if (added == duplicate)
                            {
                                index = position;
                                break;
                            }
                            ++position;
                        }
                    }
                    string name = duplicate;
                    string error;
                    // The new name is checked against allNames, which already holds every pasted
                    // header, so the renamed column cannot take a pasted name.
                    if (!OR9.TRR.ColumnName(ref name, allNames, out error))
                    {
                        ShowError(error);
                        return;
                    }
                    allNames.Add(name);
                    sq7Y[index] = new JRX.CellData(name);
                }
            }
            // Each row keeps its first length - trimCount cells. Example: a 5-cell row with
            // trimCount 2 keeps cells 0 to 2.
            if (trimCount > 0)
            {
                for (int t = 0; t < cells.Length; ++t)
                {
                    JRX.CellData[] rowCells = cells[t];
                    JRX.CellData[] trimmed = new JRX.CellData[rowCells.Length - trimCount];
                    for (int n = 0; n < trimmed.Length; ++n)
                    {
                        trimmed[n] = rowCells[n];
                    }
                    cells[t] = trimmed;
                }
            }
        }
        /// <summary>
        /// Any error both informs the user and marks the edit cancelled, which Pqjv reports.
        /// </summary>
        private void ShowError(string message)
        {
            B7o.O78.jq5V().kFRq(message, B7o.O78.DqyT, Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.None);
            bqjX(true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool Pqjv()
        {
            return cancelled;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void bqjX(bool value)
        {
            cancelled = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private Mc3.scG GetGroupEdit()
        {
            return groupEdit;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void zqjN(Mc3.scG value)
        {
            groupEdit = value;
        }
        /// <summary>
        /// The group edit set through zqjN runs first; without it this call fails on null.
        /// </summary>
        public override void Commit()
        {
            GetGroupEdit().Commit();
            base.Commit();
        }
        public override void RollBack()
        {
            GetGroupEdit().RollBack();
            base.RollBack();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int YqjC()
        {
            return firstRow;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Uqjt()
        {
            return firstColumn;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Cq7r()
        {
            return rowCount;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int eq77()
        {
            return columnCount;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Kq7O()
        {
            // Last row index the paste reaches, capped by the row count. Example: I2CZ() 10, first
            // row 7, 5 rows gives Min(10, 12) - 1 = 9.
            return global::MathUtilities.MathExtensions.Min(Data.I2CZ(), YqjC() + Cq7r()) - 1;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Dq7g()
        {
            // Same rule for columns, capped by K2C4(); columns past it are not counted.
            return global::MathUtilities.MathExtensions.Min(Data.K2C4(), Uqjt() + eq77()) - 1;
        }
    }
}
namespace pci
{
    /// <summary>
    /// Snapshot of one object's format, rect, rotation, fit flags and table state, taken at
    /// construction.
    /// </summary>
    public class UcX : qLL.yLD<FRF.sR1>
    {
        private readonly bct.FcD formatState;
        internal readonly DrxM.prxs Xq73;
        internal readonly double bq7F;
        private readonly bool fitWidth;
        private readonly bool fitHeight;
        private readonly Quaratia.DocumentModel.Objects.Table.TableState tableState;
        /// <summary>
        /// Only the first matching type branch runs. Fit flags stay false for other types, and the
        /// table state covers a menu's contained table, a table itself, or a cell's containing
        /// table.
        /// </summary>
        public UcX(FRF.sR1 target) : base(target)
        {
            Quaratia.DocumentModel.Objects.VectorShape shape;
            Quaratia.DocumentModel.Objects.SelectionButton button;
            Quaratia.DocumentModel.Objects.ImageBox image;
            Quaratia.DocumentModel.Objects.DynamicPanel panel;
            Quaratia.DocumentModel.Objects.MenuObject menu;
            Quaratia.DocumentModel.Objects.Table table;
            Quaratia.DocumentModel.Objects.TableCell cell;
            Lraj.eraw.uYtZJ6();
            formatState = new bct.FcD(target);
            Xq73 = target.Rect;
            bq7F = target.Rotation;
            if ((shape = target as Quaratia.DocumentModel.Objects.VectorShape) != null)
            {
                fitWidth = shape.AutoFitWidth;
                fitHeight = shape.AutoFitHeight;
            }
            else if ((button = target as Quaratia.DocumentModel.Objects.SelectionButton) != null)
            {
                fitWidth = button.AutoFitWidth;
            }
            else if ((image = target as Quaratia.DocumentModel.Objects.ImageBox) != null)
            {
                fitWidth = image.FitToImage;
            }
            else if ((panel = target as Quaratia.DocumentModel.Objects.DynamicPanel) != null)
            {
                fitWidth = panel.FitToContent;
            }
            else if ((menu = target as Quaratia.DocumentModel.Objects.MenuObject) != null)
            {
                tableState = new Quaratia.DocumentModel.Objects.Table.TableState(menu.ContainedTable);
            }
            else if ((table = target as Quaratia.DocumentModel.Objects.Table) != null)
            {
                tableState = new Quaratia.DocumentModel.Objects.Table.TableState(table);
            }
            else if ((cell = target as Quaratia.DocumentModel.Objects.TableCell) != null)
            {
                tableState = new Quaratia.DocumentModel.Objects.Table.TableState(cell.ContainingTable);
            }
        }
        /// <summary>
        /// RgjJ runs on the target before anything is restored. Fit flags are set before
        /// formatState.Apply, and the table state after it; Xq73 and bq7F are not written back
        /// here.
        /// </summary>
        public override void Apply()
        {
            Quaratia.DocumentModel.Objects.SelectionButton button;
            Quaratia.DocumentModel.Objects.ImageBox image;
            Quaratia.DocumentModel.Objects.DynamicPanel panel;
            xqr3.RgjJ();
            FRF.sR1 target = xqr3;
            Quaratia.DocumentModel.Objects.VectorShape shape = target as Quaratia.DocumentModel.Objects.VectorShape;
            if (shape != null)
            {
                shape.AutoFitWidth = fitWidth;
                shape.AutoFitHeight = fitHeight;
            }
            else if ((button = target as Quaratia.DocumentModel.Objects.SelectionButton) != null)
            {
                button.AutoFitWidth = fitWidth;
            }
            else if ((image = target as Quaratia.DocumentModel.Objects.ImageBox) != null)
            {
                image.FitToImage = fitWidth;
            }
            else if ((panel = target as Quaratia.DocumentModel.Objects.DynamicPanel) != null)
            {
                panel.FitToContent = fitWidth;
            }
            formatState.Apply();
            if (tableState != null)
            {
                tableState.Apply();
            }
            // The object is updated for the view that pjF.pYXz picks from its current adaptive
            // view.
            xqr3.Update(lj5.pjF.pYXz(xqr3.CurrentAdaptiveView));
        }
    }
}
namespace FcR
{
    /// <summary>
    /// Records geometry for a set of objects at construction so later code can look up their
    /// earlier rect, rotation, layer rect and free connector ends.
    /// </summary>
    public class acY : bcF.Fc1
    {
        /// <summary>
        /// Created on the first jq7J call, so EditedOuterObjects returns null until one is added.
        /// </summary>
        private System.Collections.Generic.List<SzW.rz2> editedOuterObjects;
        private readonly System.Collections.Generic.Dictionary<FRF.sR1, DrxM.prxs> rects;
        private readonly System.Collections.Generic.Dictionary<FRF.sR1, System.Nullable<DrxM.prxs>> layerRects;
        private readonly System.Collections.Generic.Dictionary<FRF.sR1, double> rotations;
        private readonly System.Collections.Generic.Dictionary<Quaratia.DocumentModel.Objects.Connector, irxv.srxh> startPoints;
        private readonly System.Collections.Generic.Dictionary<Quaratia.DocumentModel.Objects.Connector, irxv.srxh> endPoints;
        public acY(System.Collections.Generic.IEnumerable<FRF.sR1> objects = null) : base(objects, false)
        {
            Lraj.eraw.uYtZJ6();
            rects = new System.Collections.Generic.Dictionary<FRF.sR1, DrxM.prxs>();
            layerRects = new System.Collections.Generic.Dictionary<FRF.sR1, System.Nullable<DrxM.prxs>>();
            rotations = new System.Collections.Generic.Dictionary<FRF.sR1, double>();
            startPoints = new System.Collections.Generic.Dictionary<Quaratia.DocumentModel.Objects.Connector, irxv.srxh>();
            endPoints = new System.Collections.Generic.Dictionary<Quaratia.DocumentModel.Objects.Connector, irxv.srxh>();
            // The possibly null argument is replaced by the result of c2ed before being enumerated
            // and passed to Diagram.
            objects = FHt.jHD.c2ed<FRF.sR1>(objects);
            // NqGJ is set from the connectors in the diagram of the given objects, not only those
            // among the objects.
            NqGJ = FHt.jHD.I2eH<Quaratia.DocumentModel.Objects.Connector>(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(CRj.LogicExtensions.Diagram(objects).DiagramObjects));
            using (System.Collections.Generic.IEnumerator<FRF.sR1> enumerator = objects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FRF.sR1 item = enumerator.Current;
                    Quaratia.DocumentModel.Objects.Connector connector = item as Quaratia.DocumentModel.Objects.Connector;
                    if (connector != null)
                    {
                        // Only ends not attached to an object are recorded, so kq7A and Nq76 throw
                        // KeyNotFoundException for attached ends.
                        if (MryA.pryg.op_Equality((object)connector.StartObj, (object)null))
                        {
                            startPoints[connector] = connector.StartPoint;
                        }
                        if (MryA.pryg.op_Equality((object)connector.EndObj, (object)null))
                        {
                            endPoints[connector] = connector.EndPoint;
                        }
                    }
                    rects[item] = item.Rect;
                    rotations[item] = item.Rotation;
                    Quaratia.DocumentModel.Objects.Layer layer = item.GetLayer();
                    // Null is stored when the object has no layer, so Oq74 can return null rather
                    // than throw.
                    layerRects[item] = ((object)layer != null) ? new DrxM.prxs?(layer.Rect) : default(DrxM.prxs?);
                }
            }
        }
        public override System.Collections.Generic.IEnumerable<SzW.rz2> EditedOuterObjects
        {
            get
            {
                return editedOuterObjects;
            }
        }
        public void jq7J(SzW.rz2 outerObject)
        {
            if (editedOuterObjects == null)
            {
                editedOuterObjects = new System.Collections.Generic.List<SzW.rz2>();
            }
            editedOuterObjects.Add(outerObject);
        }
        /// <summary>
        /// Connectors get a ConnState and every other object gets a UcX snapshot.
        /// </summary>
        public override tLR.hLY GetState(FRF.sR1 target)
        {
            tLR.hLY state;
            Quaratia.DocumentModel.Objects.Connector connector = target as Quaratia.DocumentModel.Objects.Connector;
            if (connector != null)
            {
                state = new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(connector);
            }
            else
            {
                state = new pci.UcX(target);
            }
            return state;
        }
        /// <summary>
        /// These lookups use the dictionary indexer, so an object not passed to the constructor
        /// throws KeyNotFoundException.
        /// </summary>
        public System.Nullable<DrxM.prxs> Oq74(FRF.sR1 target)
        {
            return layerRects[target];
        }
        public DrxM.prxs Qq7d(FRF.sR1 target)
        {
            return rects[target];
        }
        public double wq7k(FRF.sR1 target)
        {
            return rotations[target];
        }
        public irxv.srxh kq7A(Quaratia.DocumentModel.Objects.Connector connector)
        {
            return startPoints[connector];
        }
        public irxv.srxh Nq76(Quaratia.DocumentModel.Objects.Connector connector)
        {
            return endPoints[connector];
        }
    }
}
