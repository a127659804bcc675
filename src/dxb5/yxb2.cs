namespace dxb5
{
    using fxbD;

    /// <summary>
    /// Not numeric, so any operation on this type gives Boolean.
    /// </summary>
    public class yxb2 : DataType
    {
        internal yxb2() {
        }
        protected override bool Numeric => false;
        public override string ToString() {
            return "error";
        }
    }
}
