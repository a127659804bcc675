
/*
 * Casts the value to string and returns true when it equals any of three string-table entries.
 */
namespace p2S
{
    using StringTable = wxDc.FxDB;
    public abstract class o2M
    {
        public static bool KvRl(object value)
        {
            return (string) value == StringTable.bJku(7832) || (string) value == StringTable.bJku(7782) || (string) value == StringTable.bJku(7862);
        }
    }
}
