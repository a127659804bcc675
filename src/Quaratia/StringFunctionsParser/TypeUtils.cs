/*
 * Only Int and Float count as numeric; every other Type value returns false.
 */
namespace Quaratia.StringFunctionsParser
{
    public static class TypeUtils
    {
        public static bool IsNumeric(this Type a)
        {
            if (a == Type.Int)
                return true;
            return a == Type.Float;
        }
    }
}
