namespace Mxbv
{
    using fxbD;

    /// <summary>
    /// Numeric stays true, so the default Int/Float rule applies.
    /// </summary>
    public class gxbg : DataType
    {
        internal gxbg() {
        }
        public override string ToString() {
            return "integer";
        }
    }
}
