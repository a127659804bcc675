using System;
using Quaratia.DocumentModel;

namespace oRG
{
    public class Column : MryA.pryg
    {
        // Stores the column ID
        private Guid columnId;
        // Holds this column's data
        private readonly OverrideValues.OverridableValue<JRX.CellData> data;

        public Column(SzW.rz2 owner, Guid id)
            : base(owner, id)
        {
            // This constructor leaves columnId as Guid.Empty and the data as the default CellData,
            // whose Type is DataType's default value and whose Value is null.
            data = new OverrideValues.OverridableValue<JRX.CellData>(default(JRX.CellData), true);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Column(Guid id, string value, SzW.rz2 owner)
            : base(owner)
        {
            // The wrapper must exist before the Value setter below, which reads from it and writes
            // back through it.
            data = new OverrideValues.OverridableValue<JRX.CellData>(default(JRX.CellData), true);
            SetColumnId(id);
            Value = value;
        }

        /// <summary>
        /// Gets the guid of the column
        /// </summary>
        /// <returns>The guid of the column</returns>
        public Guid GetColumnId()
        {
            return columnId;
        }

        /// <summary>
        /// Sets the guid of the column 
        /// </summary>
        /// <param name="value">New column guid</param>
        public void SetColumnId(Guid value)
        {
            // Assign this column a new guid
            columnId = value;
        }

        /// <summary>
        /// Gets the Data for the Column
        /// </summary>
        /// <returns>The Data for this column</returns>
        public JRX.CellData GetData()
        {
            return data.Value;
        }

        /// <summary>
        /// Sets the data for this Column
        /// </summary>
        /// <param name="v">New data</param>
        private void SetData(JRX.CellData v)
        {
            data.Value = v;
        }

        /// <summary>
        /// Gets the value of the Column
        /// </summary>
        /// <returns>The value of the column</returns>
        public object Value
        {
            get
            {
                JRX.CellData v = GetData();
                return v.Value;
            }
            set
            {
                // CellData is a struct, so GetData returns a copy; the changed copy must be
                // written back through SetData or the change is lost.
                JRX.CellData v = GetData();
                v.SetValue(value);
                SetData(v);
            }
        }


        /// <summary>
        /// Gets the type of the column
        /// </summary>
        /// <returns>The type of the column</returns>
        public DataType Type
        {
            get
            {
                JRX.CellData v = GetData();
                return v.Type;
            }
        }

        /// <summary>
        /// Transform this column into a tuple
        /// </summary>
        /// <returns>This column as a tuple</returns>
        public ValueTypes.ValuePair<Guid, Guid> ToTuple()
        {
            // Pairs the column id with the result of the base class's vngU.
            return new ValueTypes.ValuePair<Guid, Guid>(this.GetColumnId(), this.vngU());
        }

        /// <summary>
        /// Flushes the column data with the given tag.
        /// </summary>
        /// <param name="tag">Tag of the flush</param>
        public void Flush(Interactions.OverrideOptions tag)
        {
            // Only the cell data is passed the tag here; columnId is a plain field and is not
            // passed to e2nF.
            data.e2nF(tag, null);
        }

        /// <summary>
        /// Gets the typename of the object as a string
        /// </summary>
        public override string TypeName { get { return ("Column"); } }
    }
}
