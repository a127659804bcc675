namespace HxbJ
{
    using fxbD;

    /// <summary>
    /// Not numeric, so any operation on this type gives Boolean.
    /// </summary>
    public class fxbk : DataType
    {
        internal fxbk() {
        }
        protected override bool Numeric => false;
        public override string ToString() {
            return "timestamp";
        }
    }
}
