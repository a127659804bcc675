/*
 * Base for edits to a repeater's data object. It holds the data and the UpdateRepeater flag,
 * reports the owning repeater as the object to act on, and writes cell values while keeping image
 * assets in step. Marked is a plain stored flag.
 */
using System.Collections.Generic;

namespace Quaratia8
{
    public abstract class RepeaterDataEdit : CL3.EditBase, ycS.Vcn
    {
        private readonly OR9.TRR data;
        protected readonly bool UpdateRepeater;
        private bool marked;

        public OR9.TRR Data
        {
            get { return data; }
        }

        public bool Marked
        {
            get { return marked; }
            set { marked = value; }
        }

        protected RepeaterDataEdit(OR9.TRR data, bool updateRepeater = true) : base(true)
        {
            this.data = data;
            UpdateRepeater = updateRepeater;
        }

        #region public methods
        public override IEnumerable<FRF.sR1> JFsE()
        {
            Quaratia.DocumentModel.Objects.Repeater repeater = Data.c28G() as Quaratia.DocumentModel.Objects.Repeater;
            // The result is null when the owner is not a Repeater or when its BaseDiagram's B2zH()
            // returns true. Otherwise it is a one-element array.
            if (repeater == null || repeater.BaseDiagram.B2zH())
            {
                return null;
            }
            return new Quaratia.DocumentModel.Objects.Repeater[] { repeater };
        }

        public override IEnumerable<SzW.rz2> EditedOuterObjects
        {
            get
            {
                // This is an iterator, so TngZ() runs only when the sequence is enumerated, and
                // again on each enumeration.
                yield return Data.TngZ();
            }
        }
        #endregion

        #region protected methods
        protected void SetCellValue(JRX.CellData newValue, JRX.CellData oldValue, int row, int column, bool notify = true)
        {
            ApplyCellValue(newValue, oldValue, row, column, UpdateRepeater, notify);
        }

        protected void ApplyCellValue(JRX.CellData newValue, JRX.CellData oldValue, int row, int column, bool updateRepeater, bool notify)
        {
            // Row -1 is handled apart from cells. Only N2CC is called, with the new value's
            // t20a(), and no image calls are made.
            if (row == -1)
            {
                Data.N2CC(column, newValue.t20a(), notify);
                return;
            }
            // Image handling runs before the cell is written. The old value's image goes to L2Cl,
            // then the new value's image goes to M2CI and V2Cu.
            if (oldValue.Type == Quaratia.DocumentModel.DataType.Image)
            {
                Data.L2Cl(oldValue.GetImage());
            }
            if (newValue.Type == Quaratia.DocumentModel.DataType.Image)
            {
                Yl3.ImageAsset image = newValue.GetImage();
                Data.M2CI(image, newValue.t20a());
                Data.V2Cu(image);
            }
            // Unlike SetCellValue, this method takes updateRepeater explicitly, so callers can
            // override the edit's own flag.
            Data.L2C8(row, column, newValue, updateRepeater, notify);
        }

        protected void ResetRepeater()
        {
            Quaratia.DocumentModel.Objects.Repeater repeater = Data.c28G() as Quaratia.DocumentModel.Objects.Repeater;
            if (repeater == null)
            {
                return;
            }
            // ResetOnBeforeItemLoad runs whenever the owner is a repeater, but V28r runs only when
            // UpdateRepeater is set.
            repeater.ResetOnBeforeItemLoad();
            if (!UpdateRepeater)
            {
                return;
            }
            Data.V28r();
        }
        #endregion
    }
}
