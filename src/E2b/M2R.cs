
/*
 * Casts the value to b24 and reports whether BvRB, given a table string, returns a byte array.
 */
namespace E2b
{
    using StringTable = wxDc.FxDB;
    public static class M2R
    {
        public static bool JvRE(this object value)
        {
            return ((I2Z.b24)value).BvRB(StringTable.bJku(296284)) is byte[];
        }
    }
}
