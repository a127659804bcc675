/*
 * Equality extension: null matches only null; otherwise both values are cast to J9E.k9T and
 * compared by PgcB.
 */
using zli;

namespace l9v
{
    public static class B9h
    {
        public static bool PgcH(this object a, object b)
        {
            if (a == null)
            {
                var bothNull = b == null;
                return bothNull;
            }
            var equal = ((J9E.k9T)a).PgcB((J9E.k9T)b);
            return equal;
        }
    }
}
