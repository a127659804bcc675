namespace oOIL
{
    public partial class zOIq
    {
        /// <summary>
        /// Shows a property value's state: its value, or indeterminate when the selection holds
        /// several values.
        /// </summary>
        public void UOIY(Quaratia.DataModel.Properties.DataProperty<bool> value)
        {
            eOI3(value.Value, value.Indeterminate);
        }
    }
}
